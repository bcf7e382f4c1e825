using System;
using System.Windows.Forms;

namespace MIVIREX.CoreBase
{
    /// <summary>
    /// History entry: the token array, its value, the token count and a display flag, doubly
    /// linked.
    /// </summary>
    class DNODE
    {
        public string[] member;
        public BaseNumber value;
        public int total;
        public bool DisplayDo;
        public DNODE pPrev, pNext;
    }
    class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }
    /// <summary>
    /// History list capped at 11 entries, dropping the oldest first; curPointer marks the entry
    /// being viewed.
    /// </summary>
    class InputArrayBase
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;
        public event EventHandler OnChange;
        public InputArrayBase()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }
        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            // dest is always reallocated to 79 slots, so n must not exceed 79.
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }
        public void add(string[] input, BaseNumber value, int n, bool displayDo)
        {
            DNODE ptr = getNode(input, value, n, displayDo);

            if (ptr == null)
                return;
            if (L.pHead == null)
            {
                L.pHead = ptr;
                L.pTail = L.pHead;
            }
            else
            {
                L.pTail.pNext = ptr;
                ptr.pPrev = L.pTail;
                L.pTail = ptr;
            }
            
            // Adding an entry moves the view to the newest one.
            curPointer = ptr;
            total++;

            // With 12 entries the head is dropped to keep 11.
            if (total > 11)
            {
                remove();
            }

            if (OnChange != null)
            {
                EventArgs arg = new EventArgs();
                OnChange(this, arg);
            }
                
        }
        /// <summary>
        /// Drops the oldest entry; total is decremented even when the list is empty.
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
        /// Does nothing when no entry is selected, leaving the outputs unchanged.
        /// </summary>
        public void pop(ref string[] output, ref BaseNumber value, ref int total, ref bool DisplayDo)
        {
            if (curPointer == null) return;
            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }

        /// <summary>
        /// Callers must ensure curPointer is non-null; at the head it becomes null.
        /// </summary>
        public void moveUp()
        {
            curPointer = curPointer.pPrev;
            if (OnChange != null)
            {
                EventArgs arg = new EventArgs();
                OnChange(this, arg);
            }
        }
        /// <summary>
        /// Callers must ensure curPointer is non-null; past the tail it becomes null.
        /// </summary>
        public void moveDown()
        {
            curPointer = curPointer.pNext;
            if (OnChange != null)
            {
                EventArgs arg = new EventArgs();
                OnChange(this, arg);
            }
        }
        private DNODE getNode(string[] x, BaseNumber value, int n, bool displayDo)
        {
            DNODE ptr = new DNODE();
            if (ptr == null)
                return null;
            copyArrayString(ref ptr.member, x, n);
            ptr.value = value;
            ptr.total = n;
            ptr.DisplayDo = displayDo;
            ptr.pPrev = null;
            ptr.pNext = null;
            return ptr;
        }
    }
}
