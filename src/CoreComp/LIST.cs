/*
 * Keeps an append-only singly linked chain of nodes, each holding its own copy of a string array
 * and its count. The list tracks its head, its tail for constant-time appends, and a cursor that
 * starts at the first node and can only step forward.
 */
namespace MIVIREX.CoreComp
{
    class NODE
    {
        public string[] stArray;
        public int nStArray;
        public NODE pNext;
    }
    class LIST
    {
        public NODE curPointer;
        public NODE pHead;
        public NODE pTail;

        public LIST()
        {
            curPointer = null;
            pHead = null;
            pTail = null;
        }
        public void add(string[] input, int n)
        {
            NODE p = getNode(input, n);
            if (p == null) return;

            // The first node becomes head, tail and cursor at once; later nodes only move the
            // tail, so the cursor stays where it was.
            if (pHead == null)
            {
                pHead = p;
                pTail = pHead;
                curPointer = p;
            }
            else
            {
                pTail.pNext = p;
                pTail = p;
            }
        }

        /// <summary>
        /// Past the last node the cursor becomes null, and calling this again then throws a
        /// NullReferenceException.
        /// </summary>
        public void moveDown()
        {
            curPointer = curPointer.pNext;
        }

        private void copyArrayString(ref string[] dest, string[] src, int n)
        {
            // The copy always has 79 slots whatever n is, so n above 79 throws
            // IndexOutOfRangeException and slots from n onward stay null.
            dest = new string[79];
            for (int i = 0; i < n; i++) dest[i] = src[i];
        }

        private NODE getNode(string[] x, int n)
        {
            NODE pTemp = new NODE();
            
            if (pTemp == null) return null;
            copyArrayString(ref pTemp.stArray, x, n);
            pTemp.nStArray = n;
            pTemp.pNext = null;
            return pTemp;
        }
    }
}
