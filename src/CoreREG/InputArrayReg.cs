using System;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// One stored calculation: its input tokens, result value, token count and display flag, linked
    /// both ways.
    /// </summary>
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
    }

    /// <summary>
    /// History of past calculations, kept to at most 11 entries, oldest dropped first.
    /// </summary>
    class InputArrayReg
    {
        public DLIST L;
        public DNODE curPointer;
        public int total;

        //su kien cap nhat
        private EventHandler cc;
        public event EventHandler OnChange
        {
            add { lock (this) { cc += value; } }
            remove { lock (this) { cc -= value; } }
        }

        public InputArrayReg()
        {
            total = 0;
            curPointer = null;

            L = new DLIST();
            L.pHead = null;
            L.pTail = null;     // bien nay luon tro den last
        }

        //copy many 1 sang many 2
        public void copyArrayString(ref String[] dest, String[] src, int n)
        {
            // Allocates a fresh 79-slot array, so the stored node never shares the caller's array.
            dest = new String[79];
            for (int i = 0; i < n; i++) dest[i] = src[i];
        }

        //them mot ptu nhanh
        public void add(String[] input, Fraction value, int n, bool displayDo)
        {
            DNODE p = getNode(input, value, n, displayDo);
            if (p == null) return;
            if (L.pHead == null)
            {
                L.pHead = p;        // luon tro den dau
                L.pTail = L.pHead;  // luon tro den cuoi
            }
            else
            {
                L.pTail.pNext = p;
                p.pPrev = L.pTail;
                L.pTail = p;
            }
            // A new entry becomes the recall position.
            curPointer = p;
            total++;
            // Past 11 entries the oldest is dropped to keep the history bounded.
            if (total > 11)
            {
                remove();
            }

            if (cc != null)
            {
                EventArgs e = new EventArgs();
                cc(this, e);
            }
        }

        // xóa nhanh phần tử đầu mảng
        public void remove()
        {
            if (L.pHead != null)
            {
                DNODE p = L.pHead;
                L.pHead = L.pHead.pNext;
                L.pHead.pPrev = null;   // thêm phần tử thì pPrev luôn bằng null
                if (L.pHead == null) L.pTail = null;
            }
            total--;
        }

        /// <summary>
        /// Copies out the entry under the recall position; with no entry the outputs are left
        /// unchanged.
        /// </summary>
        public void pop(ref String[] output, ref Fraction value, ref int total, ref bool DisplayDo)
        {
            if (curPointer == null) return;
            this.copyArrayString(ref output, curPointer.member, curPointer.total);
            value = curPointer.value;
            total = curPointer.total;
            DisplayDo = curPointer.DisplayDo;       
        }

        public void moveUp()
        {
            // Steps to an older entry; becomes null past the oldest.
            curPointer = curPointer.pPrev;
            if (cc != null)
            {
                EventArgs e = new EventArgs();
                cc(this, e);
            }
        }

        public void moveDown()
        {
            // Steps to a newer entry; becomes null past the newest.
            curPointer = curPointer.pNext;
            if (cc != null)
            {
                EventArgs e = new EventArgs();
                cc(this, e);
            }
        }

        //lay nhanh 1ptu
        private DNODE getNode(String[] x, Fraction value, int n, bool displayDo)
        {
            DNODE p = new DNODE();
            if (p == null) return null;
            else
            {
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
}
