/*
 * Keeps a history of at most 11 entries in a doubly linked list, each with its own copy of a
 * string array and its count, a CmplxNumber and a flag. add appends at the tail, makes the new
 * entry current and drops the oldest once there are more than 11. The cursor moves with moveUp,
 * moveDown, gotoHead and gotoTail, and pop copies the current entry out through its ref
 * parameters. OnChange is raised after add and after each cursor move.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.CoreCMPLX;


namespace MIVIREX.CoreCMPLX
{
    /// <summary>
    /// member holds the first total strings, in an array sized 79.
    /// </summary>
    public class DNODE//Node in a doubly linked list
    {
        public string[] member;
        public CmplxNumber value;
        public int total;
        public bool DisplayDo;
        public DNODE pPrev;
        public DNODE pNext;
    }
    public class DLIST
    {
        public DNODE pHead;
        public DNODE pTail;
    }
    public class InputArrayCmplx
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;
        public event EventHandler OnChange;
        public InputArrayCmplx()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }
        /// <summary>
        /// Always allocates a new 79-slot array for dest and copies the first n items, so n must
        /// not exceed 79 or the length of src, and dest never shares storage with src.
        /// </summary>
        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }
        public void add(string[] input, CmplxNumber value, int n, bool displayDo)
        {
            DNODE p = getNode(input, value, n, displayDo);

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
            // The cursor is set before eviction, so it stays on the new tail even when the head is
            // dropped.
            curPointer = p;
            total++;

            // The twelfth entry pushes out the oldest, which keeps total at 11.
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
        /// Unlinks the oldest entry and leaves curPointer as it is.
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
        /// With no current entry the outputs stay as they were; otherwise output receives a fresh
        /// copy of the stored strings.
        /// </summary>
        public void pop(ref string[] output, ref CmplxNumber value, ref int total, ref bool DisplayDo)
        {
            if (curPointer == null)
                return;
            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }
        /// <summary>
        /// Moves toward older entries; stepping past the head leaves curPointer null, after which
        /// pop writes nothing.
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
        public void gotoTail()
        {
            curPointer = L.pTail;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        public void gotoHead()
        {
            curPointer = L.pHead;
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Builds a detached node that holds its own copy of the strings.
        /// </summary>
        DNODE getNode(string[] x, CmplxNumber value, int n, bool displayDo)
        {
            DNODE p = new DNODE();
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
