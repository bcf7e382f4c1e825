using System;

namespace MIVIREX.Memory
{
    public class DNODE
    {
        public String[] member;
        public double value;
        public int total;
        public bool DisplayPS;
        public DNODE pPrev;
        public DNODE pNext;
    }

    public class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }

    /// <summary>
    /// Doubly linked history of entered expressions; curPointer marks the entry shown, and at most
    /// 11 entries are kept.
    /// </summary>
    public class InputArray
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;
        public InputArray()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }
        /// <summary>
        /// Always allocates a fresh 79-slot array, so n must not exceed 79; slots from n onward
        /// stay null.
        /// </summary>
        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }


        public event EventHandler OnChange;
        /// <summary>
        /// Appends at the tail and points curPointer at the new entry; the 12th add drops the
        /// oldest head so total stays at 11.
        /// </summary>
        public void add(string[] input, double value, int n, bool displayPS)
        {
            DNODE p = getNode(input, value, n, displayPS);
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
            curPointer = p;
            total++;
            if (total > 11)
            {
                remove();
            }

            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// total is decremented even when the list is already empty, so calling this on an empty
        /// list drives total negative.
        /// </summary>
        public void remove()
        {
            if (L.pHead != null)
            {
                L.pHead = L.pHead.pNext;
                if (L.pHead != null) L.pHead.pPrev = null;
                if (L.pHead == null) L.pTail = null;
            }
            total--;
        }
        /// <summary>
        /// Leaves every ref argument untouched when no entry is selected, so callers must pre-set
        /// defaults.
        /// </summary>
        public void pop(ref string[] output, ref double value, 
                        ref int total, ref bool DisplayPS)
        {
            if (curPointer == null)
                return;

            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayPS = curPointer.DisplayPS;
        }
        /// <summary>
        /// Throws if curPointer is null; at the head it becomes null, after which pop does nothing
        /// until add resets it.
        /// </summary>
        public void moveUp()
        {
            curPointer = curPointer.pPrev;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        public void moveDown()
        {
            curPointer = curPointer.pNext;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// The node gets its own copy of the token array, so later edits to the caller's array do
        /// not alter history.
        /// </summary>
        private DNODE getNode(string[] x, double value, int n, bool displayPS)
        {
            DNODE p = new DNODE();
            if (p == null) return null;

            copyArrayString(ref p.member, x, n);
            p.value = value;
            p.total = n;
            p.DisplayPS = displayPS;

            p.pPrev = null;
            p.pNext = null;
            return p;
        }
    }
}
