using UnityEngine;

/// <summary>
/// The seat's card calls that UIGame4Player makes and the poker view had no method for: clearing,
/// showing and turning the cards, the chips out this turn and the winner mark.
/// </summary>
public partial class UIGame4PlayerPoker
{
    /// <summary>Hides every card and the card text, keeping the player on the seat.</summary>
    public void ClearCardPoker()
    {
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
        SetCardType(string.Empty);
        ResetPlayerFastResult();
    }

    public Transform GetPokerResult()
    {
        return mHandCardRoot == null ? transform : mHandCardRoot.transform;
    }

    public long GetTurnChip()
    {
        return mPlayerChip == null ? 0 : mPlayerChip.GetChipCount();
    }

    public void HidePlayerpocker()
    {
        if (mHandCardRoot != null)
        {
            mHandCardRoot.SetActive(false);
        }
    }

    public void ShowWinEffect()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetIsWinner(true);
        }
    }

    public void HideWinEffect()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.SetIsWinner(false);
        }
    }

    /// <summary>The own hand: its faces on the open cards, shown at once.</summary>
    public void InitCardPoker(int[] cards, bool isVertical)
    {
        if (mHandCardRoot != null)
        {
            mHandCardRoot.SetActive(true);
        }
        SetTouXiang(cards);
        for (int i = 0; i < mOpenPokerArray.Length && i < cards.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(true);
        }
    }

    /// <summary>The own hand dealt: its faces, turned by the seat's angle.</summary>
    public void SetCardPoker(int[] cards, bool isVertical, float angle)
    {
        InitCardPoker(cards, isVertical);
        SetPokerRotate(angle);
    }

    public void InitLocalPlayerState()
    {
        ClearCardPoker();
        ShowWait(false);
    }

    /// <summary>The chips this seat has out this turn; a seat out of the hand shows none.</summary>
    public void SetCoinPool(long turnJetton, bool isPlaying)
    {
        if (mPlayerChip == null)
        {
            return;
        }
        if (isPlaying && turnJetton > 0)
        {
            mPlayerChip.RefreshChip(ChouMaType.CALL, turnJetton, true);
        }
        else
        {
            mPlayerChip.Init();
        }
    }

    /// <summary>A gift thrown at another chair: the view has no art for it, so nothing shows.</summary>
    public void SetEmitEffect(int targetChairId, int premium)
    {
    }

    public void SetPlayerTempRotate(string id, float angle)
    {
        if (GetPlayerId() == id)
        {
            SetPokerRotate(angle);
        }
    }

    public void SetPokerRotate(float angle)
    {
        if (mHandCardRoot != null)
        {
            mHandCardRoot.transform.localRotation = Quaternion.Euler(0, 0, angle);
        }
    }
}
