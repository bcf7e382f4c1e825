using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// One history entry: tokens, value, token count and display flag, doubly linked.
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
    /// Expression history kept as a doubly linked list, with curPointer as the entry being browsed.
    /// </summary>
    class InputArrayUnknown2
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;

        public InputArrayUnknown2()
        {
            total = 0;
            curPointer = null;
            L = new DLIST();
            L.pHead = null;
            L.pTail = null;
        }

        public void copyArrayString(ref string[] dest, string[] src, int n)
        {
            // A fresh 79-slot array is always allocated, so n must be no more than 79. Slots past
            // n stay null.
            dest = new string[79];
            for (int i = 0; i < n; i++)
                dest[i] = src[i];
        }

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
            // Adding always moves the browse position to the newest entry.
            curPointer = p;
            total++;

            // Only 11 entries are kept. The oldest is dropped when a 12th is added.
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

        public void remove()
        {
            if (L.pHead != null)
            {
                L.pHead = L.pHead.pNext;
                // This assumes at least two nodes. With one node, pHead becomes null and this line
                // throws.
                L.pHead.pPrev = null;
                if (L.pHead == null) L.pTail = null;
            }
            total--;
        }

        public void pop(ref string[] output, ref Fraction value, ref int total, ref bool DisplayDo)
        {
            // With an empty history the ref outputs are left unchanged.
            if (curPointer == null) return;
            copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;
        }

        public void moveUp()
        {
            // No bounds check. At the oldest entry curPointer becomes null, and the next move
            // throws.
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

        public event EventHandler OnChange;

        private DNODE getNode(string[] x, Fraction value, int n, Boolean displayDo)
        {
            DNODE newDNODE = new DNODE();
            copyArrayString(ref newDNODE.member, x, n);
            newDNODE.value = value;
            newDNODE.total = n;
            newDNODE.DisplayDo = displayDo;
            newDNODE.pPrev = null;
            newDNODE.pNext = null;
            return newDNODE;
        }
    }
}
