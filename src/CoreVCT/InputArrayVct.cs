using System;
namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// History of previous inputs, kept as a doubly linked list with a browse cursor. Listeners are
    /// notified on every change.
    /// </summary>
    class InputArrayVct
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;
        private event EventHandler eh;
        public event EventHandler OnChange
        {
            add
            {
                eh += value;
            }
            remove
            {
                eh -= value;
            }
        }
        public InputArrayVct()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }
        public void copyArrayString(ref String[] dest, String[] src, int n)
        {
            // Allocates a fresh 79-slot array so the stored entry never shares the caller's
            // buffer. 79 matches the input length limit.
            dest = new String[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }
        public void add(String[] input, Vector value, int n, bool displayDo)
        {
            DNODE p = getNode(input, value, n, displayDo);
            if (p == null) return;
            if (L.pHead == null)
            {
                L.pHead = p;
                L.pTail = L.pHead;
            }
            else
            {
                L.pTail.pNext = p;
                p.pPrev = L.pTail;
                L.pTail = p;
            }
            // A new entry always moves the browse cursor to the newest item.
            curPointer = p;
            total++;
            // With the 12th entry the oldest one is dropped, so the count returns to 11.
            if (total > 11) // only save 11-last input
            {
                remove();
            }
            if (eh != null)
            {
                EventArgs e = new EventArgs();
                eh(this, e);
            }
        }
        /// <summary>
        /// Drops the oldest entry at the head. The count is decremented in every case.
        /// </summary>
        public void remove()
        {
            if (L.pHead != null)
            {
                L.pHead = L.pHead.pNext;
                L.pHead.pPrev = null;
                if (L.pHead == null) L.pTail = null;
            }
            total--;
        }
        public void pop(ref String[] output, ref Vector value, ref int total, ref bool DisplayDo)
        {
            // With no current entry, the outputs are left exactly as the caller passed them.
            if (curPointer == null) return;
            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }
        public void moveUp()
        {
            // Moving past either end leaves the cursor null, after which pop does nothing.
            curPointer = curPointer.pPrev;
            if (eh != null)
            {
                EventArgs e = new EventArgs();
                eh(this, e);
            }
        }
        public void moveDown()
        {
            curPointer = curPointer.pNext;
            if (eh != null)
            {
                EventArgs e = new EventArgs();
                eh(this, e);
            }
        }
        DNODE getNode(String[] x, Vector value, int n, bool displayDo)
        {
            DNODE p = new DNODE();
            if (p == null) return null;
            copyArrayString(ref p.member, x, n);
            p.value = value;
            p.total = n;
            p.DisplayDo = displayDo;
            p.pPrev = null;
            p.pNext = null;
            return p;
        }
    }
}
