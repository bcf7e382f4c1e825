using System;



namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// History entry, holding the input tokens, their count, the computed value and a display flag.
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

    /// <summary>
    /// Doubly linked history of recent inputs, oldest at the head, holding at most 11 entries.
    /// </summary>
    class InputArrayRegQ
    {
        public event EventHandler OnChange;
        
        public DLIST L;
        public DNODE curPointer;
        public int total;

        public InputArrayRegQ()
        {
            total = 0;
            curPointer = null;

            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }

        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            dest = new string[79];
            for (int i = 0; i < n; i++) dest[i] = src[i];
        }

        /// <summary>
        /// A new entry always becomes the current one, so browsing restarts from the newest.
        /// </summary>
        public void add(string[] input, Fraction value, int n, bool displayDo)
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

            curPointer = p;

            total++;

            // Past 11 entries the oldest is dropped; remove() decrements total.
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
        /// Removing the last remaining entry sets pHead to null before pHead.pPrev is written,
        /// which throws.
        /// </summary>
        public void remove()
        {
            if (L.pHead != null)
            {
                DNODE p = L.pHead;

                L.pHead = L.pHead.pNext;
                L.pHead.pPrev= null;

                if (L.pHead == null) L.pTail = null;
            }

            total--;
        }

        /// <summary>
        /// With no current entry the ref arguments are left unchanged. The token array is returned
        /// as a fresh 79-slot copy.
        /// </summary>
        public void pop(ref string[] output, ref Fraction value, ref int total, ref bool DisplayDo)
        {
            if (curPointer == null) return;

            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }

        /// <summary>
        /// Moving past either end sets curPointer to null, and a later move would throw; pop then
        /// does nothing.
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

        DNODE getNode(string[] x, Fraction value, int n, bool displayDo)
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
