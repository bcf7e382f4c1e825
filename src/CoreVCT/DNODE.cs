using System;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// One entry in the input history. It holds a copy of the keyed tokens, the result, and the
    /// display flag, linked to its neighbours.
    /// </summary>
    class DNODE
    {
        public String[] member;
        public Vector value;
        public int total;
        public bool DisplayDo;
        public DNODE pPrev;
        public DNODE pNext;
    }
}

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Head is the oldest history entry and tail the newest. Both are null when the list is empty.
    /// </summary>
    class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }
}
