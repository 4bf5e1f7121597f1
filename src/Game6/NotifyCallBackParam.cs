/*
 * Parses a Seven Poker message. Read stores the sub-command in wRoomEvent and uses JsonUtility to
 * deserialize the JSON into the field for that code, leaving the others null. Codes 1 and 2 share
 * callInData, and 4 and 5 share sendBetData. Codes 7 and 8 parse the same type but land in
 * resultData and endWinData. The module initializer registers Read under game key "6".
 */
using Poker7Proto;
using UnityEngine;

/// <summary>
/// A Seven Poker game message as the root reads it from event 9: the sub command (wRoomEvent) and
/// its reply in the field the root reads for it.
/// </summary>
public class NotifyCallBackParam
{
    public int wRoomEvent;
    public SC_SUBS_CALL_IN callInData;
    public SC_SUBS_SET_FULL setFullData;
    public SC_SUBS_SEND_BET sendBetData;
    public SC_SUBS_SEND_HAND_CARD handCardData;
    public SC_SUBS_COMP_CARDS_RES resultData;
    public SC_SUBS_COMP_CARDS_RES endWinData;
    public SC_SUBS_GAME_START gameStartData;
    public SC_SUBS_GAME_STATUS seqData;
    public SC_SUBS_ROOM_BACKLOBBY backLobbyData;
    public SC_SUBS_REFRESH_BALANCE refreshBalanceData;

    public static NotifyCallBackParam Read(int subCmd, string json)
    {
        NotifyCallBackParam param = new NotifyCallBackParam();
        param.wRoomEvent = subCmd;
        // Codes without a case, such as 11, 12, 14 or anything above 15, yield only wRoomEvent.
        // The JSON is not kept.
        switch (subCmd)
        {
            case 1:
            case 2: param.callInData = JsonUtility.FromJson<SC_SUBS_CALL_IN>(json); break;
            case 3: param.setFullData = JsonUtility.FromJson<SC_SUBS_SET_FULL>(json); break;
            case 4:
            case 5: param.sendBetData = JsonUtility.FromJson<SC_SUBS_SEND_BET>(json); break;
            case 6: param.handCardData = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(json); break;
            case 7: param.resultData = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json); break;
            // This is the same type as case 7, stored in a separate field so a handler can tell 8
            // apart without checking wRoomEvent.
            case 8: param.endWinData = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json); break;
            case 9: param.gameStartData = JsonUtility.FromJson<SC_SUBS_GAME_START>(json); break;
            case 10: param.seqData = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(json); break;
            case 13: param.backLobbyData = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(json); break;
            case 15: param.refreshBalanceData = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(json); break;
        }
        return param;
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void RegisterGame6Reader()
    {
        // Replaces any reader stored earlier under "6".
        LobbyManager.GameMessageReaders["6"] = (sub, json) => Read(sub, json);
    }
}
