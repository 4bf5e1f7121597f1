using System;
using UnityEngine;

namespace Game17New
{
    /// <summary>
    /// The Five Dragon New room list; each row (UIRoomDragonNewPageItem) shows one room.
    /// </summary>
    internal sealed class UIRoomDragonNewPage : MonoBehaviour
    {
        /// <summary>One room of the list: its id, the name of the player in it (empty when
        /// free) and its minor and mini jackpots.</summary>
        [Serializable]
        internal class a
        {
            public int roomId;
            public string bzg;
            public long bzh;
            public long bzi;
        }
    }
}
