/*
 * Scrolls broadcast messages across a horizontal and a vertical marquee. Every tenth frame, Update
 * calls funcPlayNext. When nothing is playing, it dequeues a message from the LobbyManager queue
 * and strips a game-id prefix that must match mCurGameId unless the message starts with '0'. It
 * then applies the game 7 table-type filter and the game 17 split before calling Play. Play
 * forwards the part after '^' to game 6's root, kills running tweens and starts new ones. bPlaying
 * gates the queue, and the tween's completion clears it, chains the next message and hides the
 * root when nothing follows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using UnityEngine.SceneManagement;
using DG.Tweening;

public class UIBroadcastForVertical : MonoBehaviour
{
    [SerializeField]
    GameObject m_ShowRootH;

    [SerializeField]
    GameObject m_ShowRootV;

    [SerializeField]
    Text m_ValueTextH;

    [SerializeField]
    Text m_ValueTextV;

    bool bPlaying = false;

    Tweener _showHTw;
    Tweener _showVTw;

    /// <summary>
    /// "-1" marks an unset id that Start replaces with the active scene name; its length decides
    /// how many leading characters of each message count as the game id.
    /// </summary>
    public string mCurGameId = "-1";

    void Start()
    {
        if (mCurGameId == "-1") {
            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }

    void Update()
    {
        // Polling every 10 frames means, at 60 fps for example, about six checks per second.
        if (Time.frameCount % 10 == 0) {
            funcPlayNext();
        }
    }

    void OnDestroy()
    {
        m_ValueTextH = null;
        m_ValueTextV = null;
    }

    public void Play(string msg)
    {
        string[] _parts = msg.Split('^');
        // For "Hello^X", "Hello" is scrolled and game 6 receives "X"; the first part is scrolled
        // in every game.
        if (mCurGameId.CompareTo("6") == 0 && _parts.Length >= 2 && UIGame6Root.GetInstance() != null) {
            UIGame6Root.GetInstance().OnBroadcast(_parts[1]);
        }

        // Kill(false) does not complete the old tweens, so their OnComplete callbacks neither
        // clear bPlaying nor dequeue another message.
        if (_showHTw != null) {
            _showHTw.Kill(false);
        }
        if (_showVTw != null) {
            _showVTw.Kill(false);
        }

        _showHTw = funcCreateTween(m_ValueTextH, m_ShowRootH, _parts[0]);
        _showVTw = funcCreateTween(m_ValueTextV, m_ShowRootV, _parts[0]);
    }

    public void Notify(string msg)
    {
    }

    private bool funcPlayNext()
    {
        if (MonoSingleton<LobbyManager>.GetInstance().GetBroadcastQueue().Count > 0 && !bPlaying) {
            string _msg = MonoSingleton<LobbyManager>.GetInstance().GetBroadcastQueue().Dequeue();
            if (string.IsNullOrEmpty(_msg)) {
                return false;
            }

            // With mCurGameId "7", the message "724Win" gives id "7" and remainder "24Win"; a
            // message starting with '0' passes any id but still loses the same number of
            // characters.
            string _gameId = _msg.Substring(0, mCurGameId.Length);
            if (_msg[0] != '0' && _gameId != mCurGameId) {
                return false;
            }

            _msg = _msg.Remove(0, mCurGameId.Length);
            if (!funcCheckTableType(ref _msg)) {
                return false;
            }
            if (!funcCheckGame17(ref _msg)) {
                return false;
            }

            // Set before Play so later polls skip the queue until a tween completes.
            bPlaying = true;
            Play(_msg);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only in game 7, the prefix "24", "36" or "50" must match the current table type, "00" passes
    /// for any table, and anything else is rejected with msg set to null. On success the two
    /// characters are removed, so "36Win" at T36 becomes "Win".
    /// </summary>
    private bool funcCheckTableType(ref string msg)
    {
        bool _ret = true;
        if (mCurGameId.Equals("7")) {
            if (msg.StartsWith("24")) {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24) {
                    msg = null;
                    _ret = false;
                }
            } else if (msg.StartsWith("36")) {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36) {
                    msg = null;
                    _ret = false;
                }
            } else if (msg.StartsWith("50")) {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50) {
                    msg = null;
                    _ret = false;
                }
            } else if (msg.StartsWith("00")) {
                _ret = true;
            } else {
                msg = null;
                _ret = false;
            }

            if (msg != null) {
                msg = msg.Remove(0, 2);
            }
        }
        return _ret;
    }

    /// <summary>
    /// Only in game 17, text before the first backtick goes to the game 17 root and text after it
    /// becomes the message; with no backtick the message stays whole. It always returns true.
    /// </summary>
    private bool funcCheckGame17(ref string msg)
    {
        bool _ret = true;
        if (mCurGameId.Equals("17")) {
            string[] _parts = msg.Split('`');
            if (_parts.Length > 1) {
                if (Game17.UIGame17Root.GetInstance() != null) {
                    Game17.UIGame17Root.GetInstance().OnBroadcast(_parts[0]);
                }
                msg = _parts[1];
            } else {
                msg = _parts[0];
            }
        }
        return _ret;
    }

    private Tweener funcCreateTween(Text valueText, GameObject showRoot, string msg)
    {
        if (valueText == null || showRoot == null) {
            return null;
        }

        showRoot.SetActive(true);
        valueText.text = msg;

        float _areaWidth = m_ValueTextH.transform.parent.GetComponent<RectTransform>().rect.width;
        float _space = 100f;
        float _distance = m_ValueTextH.preferredWidth + _areaWidth + _space;
        // The text moves at 60 units per second: with an area 800 wide and text 300 wide, distance
        // is 1200, one pass takes 20 s, and it starts at x 850.
        float _duration = _distance / 60f;
        float _startX = _areaWidth + _space / 2f;
        float _endX = -(valueText.preferredWidth + _space / 2f);

        Vector3 _pos = valueText.rectTransform.anchoredPosition;
        _pos.x = _startX;
        valueText.rectTransform.anchoredPosition = _pos;

        return valueText.rectTransform.DOAnchorPosX(_endX, _duration, false)
            .SetEase(Ease.Linear)
            .SetLoops(3)
            .OnComplete(() => {
                bPlaying = false;
                if (!funcPlayNext()) {
                    showRoot.SetActive(false);
                }
            });
    }
}
