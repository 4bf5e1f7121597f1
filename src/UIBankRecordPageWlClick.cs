/*
 * Handles a click on a record entry by reading the text of the sibling "time" label, playing a
 * button sound and asking LobbyManager for replay pages for that text. Which request is sent
 * depends on mCurClickType, which defaults to Lobby until SetClickType or ApplyClickType changes
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using neo;
using LuaFramework.UI.Common;
using neo.Network;
using LuaFramework;
using neo.TcpSocket;
using DG.Tweening;

internal sealed class UIBankRecordPageWlClick : MonoBehaviour, IPointerClickHandler
{
    internal enum eClickType
    {
        Lobby,
        NumberGame,
    }

    eClickType mCurClickType;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks without an entered object do nothing.
        if (eventData.pointerEnter != null)
        {
            // The parent needs a child named "time" with a Text component, or this line throws.
            string cur_date_info = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;

            MonoSingleton<SoundManager>.GetInstance().PlayEffect(EnumSoundList.Btn_RandomQuick);
            string[] dateSplits = cur_date_info.Split(' ');

            // Keeps only the text before the first space: "A B" becomes "A", and text with no
            // space stays whole.
            cur_date_info = dateSplits[0];
            switch(mCurClickType)
            {
                case eClickType.Lobby:
                    MonoSingleton<LobbyManager>.GetInstance().NtfReplaySPages(67, cur_date_info, 1);
                    break;
                case eClickType.NumberGame:
                    Debug.Log("cur is number game 。。。。 ");
                    MonoSingleton<LobbyManager>.GetInstance().NtfReplaySPagesSeperate(88, cur_date_info, 1);
                    break;
            }
        }

    }

    internal void SetClickType(eClickType clickType)
    {
        mCurClickType = clickType;
    }

    /// <summary>
    /// Lets other code trigger the same handling without a real pointer event.
    /// </summary>
    public void HandleClick(PointerEventData eventData)
    {
        OnPointerClick(eventData);
    }

    internal void ApplyClickType(eClickType clickType)
    {
        mCurClickType = clickType;
    }
}
