using System;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// Doubly linked history of entered expressions; holds at most 11 entries, dropping the oldest
    /// when a twelfth is added.
    /// </summary>
    class InputArrayDegree3
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;

        public event EventHandler OnChange;

        public InputArrayDegree3()
        {
            this.total = 0;
            this.curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }

        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            // A fresh 79-slot array is always allocated, so n must not exceed 79 and the copy
            // never shares storage with src.
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }

        public void add(string[] input, Fraction value, int n, bool displayDo)
        {
            DNODE p = getNode(input, value, n, displayDo);
            if (p == null)
                return;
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

            // A new entry becomes the current one, so browsing restarts from the newest item after
            // every add.
            curPointer = p;
            total++;

            // Trimming happens after the append, so the list briefly holds 12 nodes before the
            // head is dropped.
            if (total > 11)
            {
                this.remove();
            }

            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Removes the oldest entry at the head; total is decremented even when the list is already
        /// empty.
        /// </summary>
        public void remove()
        {
            if (L.pHead != null)
            {
                L.pHead = L.pHead.pNext;
                L.pHead.pPrev = null;
                if (L.pHead == null)
                    L.pTail = null;
            }
            total--;
        }

        /// <summary>
        /// Leaves all outputs unchanged when there is no current entry.
        /// </summary>
        public void pop(ref string[] output, ref Fraction value, ref int total, ref bool DisplayDo)
        {
            if (this.curPointer == null)
                return;

            this.copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }

        /// <summary>
        /// The caller must check that a previous node exists; moving past the head leaves
        /// curPointer null.
        /// </summary>
        public void moveUp()
        {
            curPointer = curPointer.pPrev;
            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        public void moveDown()
        {
            curPointer = curPointer.pNext;
            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        private DNODE getNode(string[] x, Fraction value, int n, bool displayDo)
        {
            DNODE p = new DNODE();
            if (p == null)
                return null;

            this.copyArrayString(ref p.member, x, n);
            p.value = value;
            p.total = n;
            p.DisplayDo = displayDo;

            p.pPrev = null;
            p.pNext = null;

            return p;
        }
    }
}
