// Protocol messages of the game-12 table (OGLOK) that the table games share: the request for one
// history entry's details (answered with RouletteProto.SC_SUBS_QUERY_HISTORY_Detail).
using System;

namespace OGLOKProto
{
    [Serializable]
    public class CS_SUBS_QUERY_HISTORY_Detail
    {
        public int historyUniqueId;
    }
}
