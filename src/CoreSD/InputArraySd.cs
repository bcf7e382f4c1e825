using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.CoreComp;
using MIVIREX.DisplayScreen;
using System.Windows.Forms;
namespace MIVIREX.CoreSD
{
    class DNODE
    {
        public String[] member;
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
        public DLIST()
        {

        }
    }
    /// <summary>
    /// Holds the history of entries as a doubly linked list; curPointer marks the entry being
    /// recalled and total counts the nodes.
    /// </summary>
    class InputArraySd
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;
        public event EventHandler OnChange;
        public InputArraySd()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }
        /// <summary>
        /// Always allocates a fresh 79-slot array, so n must not exceed 79 or the copy throws
        /// IndexOutOfRangeException; slots past n stay null.
        /// </summary>
        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];			     			
        }
        /// <summary>
        /// Appends a new entry at the tail and makes it the current one; OnChange fires after the
        /// oldest entry may have been dropped.
        /// </summary>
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
            this.curPointer = p;            
            total++;

            // Caps the history at 11 entries: the twelfth add drops the head, so total goes back
            // to 11.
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
        /// Drops the oldest entry. total is decremented even when the list is already empty, so a
        /// call on an empty list makes it negative.
        /// </summary>
        public void remove()
        {
            if (L.pHead != null)
            {                
                DNODE p = L.pHead;
                L.pHead = L.pHead.pNext;

                if (L.pHead == null)
                    L.pTail = null;
                else
                    L.pHead.pPrev = null;
                
            }
            this.total--;
        }
        /// <summary>
        /// Copies the current entry into the ref arguments; when nothing is selected they are left
        /// exactly as the caller passed them.
        /// </summary>
        public void pop(ref string[] output, ref Fraction value, ref int total, ref bool DisplayDo)
        {
            if (this.curPointer == null)
                return;
            // output gets its own array, so later edits to it do not change the stored node.
            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }
        /// <summary>
        /// No null check: at the head curPointer becomes null, and a further moveUp or moveDown
        /// then throws NullReferenceException.
        /// </summary>
        public void moveUp()
        {
            this.curPointer = this.curPointer.pPrev;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        public void moveDown()
        {
            this.curPointer = this.curPointer.pNext;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Builds an unlinked node holding a copy of the first n tokens of x.
        /// </summary>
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
