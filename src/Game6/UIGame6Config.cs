using UnityEngine;

namespace Game6
{
    /// <summary>
    /// The round states of Seven Poker as the server sends them (gameStatus, mGameState).
    /// </summary>
    public enum GameStatus
    {
        enGameState_noStart = 0,
        enGameState_waitRestart_0,
        enGameState_waitBet_1,
        enGameState_sendCard_1,
        enGameState_waitBet_2,
        enGameState_sendCard_2,
        enGameState_waitBet_3,
        enGameState_sendCard_3,
        enGameState_waitBet_4,
        enGameState_sendCard_4,
        enGameState_CompareCard,
        enGameState_CompareCard_2,
        enGameState_waitCompareCard,
    }

    /// <summary>
    /// Seven Poker's page paths, tween times and art lookups.
    /// </summary>
    public static class UIGame6Config
    {
        public delegate void CountJumpDelegate();

        public const string S_GAME6_TISHIPAGE = "Game6/UIGame6TishiPage";
        public const string S_GAME6_TIPSPAGE = "Game6/UIGame6TipsPage";
        public const string S_GAME6_EDITFULPAGE = "Game6/UIGame6EditFULPage";
        public const string S_GAME6_RULERPAGE = "Game6/UIGame6RulesPage";
        public const string S_GAME6_CHIPSPAGE = "Game6/UIGame6ButChipsPage";
        public const string S_GAME6_HISTORYPAGE = "Game6/UIGame6HistoryPage";
        public const string S_GAME6_LOADING = "Prefabs/UI/waitTipsPage";

        public const float TWEEN_BUTTON_FLY_TIME = 0.3f;
        public const float TWEEN_FLASHING_TIME_IMG = 0.3f;
        public const float TWEEN_FLASHING_TIME_TEXT = 1.5f;
        public const int TWEEN_JAPPY_COUNT = 2;
        public const float TWEEN_JAPPY_TIME_ALL = 3f;
        public const float TWEEN_JPTEXT_TIME = 0.5f;
        public const float TWEEN_PLAY_TIME = 1f;
        public const float TWEEN_SELECT_WITE_TIME = 0.5f;
        public const float TWEEN_SHOWCARD_TIME = 0.3f;

        /// <summary>Periode shown with leading zeros, 8 digits.</summary>
        public static string GetPeriodeStr(int uniqueId)
        {
            return uniqueId.ToString("D8");
        }

        /// <summary>
        /// The card's art, as UIGame6Root.GetPoker reads the card: a block of 16 a suit (D, H, C, S), rank 1-13 in each.
        /// </summary>
        public static Sprite GetPokerSprite(int card)
        {
            return UIGame6Root.GetPoker(card);
        }

        /// <summary>
        /// Sport view: the card's rank (card % 16) picks the number art (0-12) and its suit (card / 16) the figure art
        /// (0-3); hearts and diamonds are red.
        /// </summary>
        public static void GetSportModeImage(int card, out int num, out int type, out Color color)
        {
            if (card < 1 || card > 61 || card % 16 == 0 || card % 16 > 13)
            {
                num = -1;
                type = -1;
                color = Color.white;
                return;
            }
            num = card % 16 - 1;
            type = card / 16;
            color = type < 2 ? Color.red : Color.black;
        }
    }

    /// <summary>
    /// Base of Seven Poker's dialog pages (buy chips, full-house value, tips, exit box).
    /// </summary>
    public class UIGame6DialogBase : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
