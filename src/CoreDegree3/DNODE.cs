using MIVIREX;
using MIVIREX.CoreDegree3;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreDegree3.InternalProcess;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// List node for one stored entry: its tokens, its value and a total, with a flag for showing
    /// it in degrees.
    /// </summary>
    class DNODE
    {
        public string[] member;
        public Fraction value;
        public int total;

        public bool DisplayDo;

        public DNODE pPrev;
        public DNODE pNext;
    }
    class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }
}
