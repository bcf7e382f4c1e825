using System;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Input line stored as glyph codes in screen[0..n); each item is a run of positive codes whose
    /// last code is stored negated, so a sign change marks the end of one item.
    /// </summary>
    class InputScreenUnknown2
    {
        public int posCursor, padLeft, padRight;
        public int[] screen;
        public int n;
        public event EventHandler OnChange;
        public InputScreenUnknown2()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            // The visible window is padLeft..padRight inclusive, twelve cells, so padRight is
            // always padLeft + 11 after any scroll.
            padRight = 11;
            screen = new int[900];
        }
        public void refreshAdd()
        {
            // While the whole line still fits inside the window there is nothing to scroll.
            if (padRight > n) return;

            padRight = padLeft + 11;
            // Scroll right one whole item at a time until the last cell of the item under the
            // cursor falls inside the window, so items are never cut at the left edge.
            if (padRight < posCursor + xdNumberDuong() - 1)
            {
                padLeft += xdNumberDuong(padLeft);
                padRight = padLeft + 11;
                while (padRight < posCursor + xdNumberDuong() - 1)
                {
                    padLeft += xdNumberDuong(padLeft);
                    padRight = padLeft + 11;
                }
            }
            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        /// <summary>
        /// Writes the spt codes of a into the line at the cursor; statusInsert true shifts the tail
        /// right, false overwrites the item under the cursor, growing or shrinking the tail by the
        /// size difference buoc.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            int buoc;
            if (!statusInsert)
            {
                // Example: overwriting a 1-cell item with a 3-cell item gives buoc 2, so the tail
                // moves two cells right; a negative buoc moves it left instead.
                buoc = spt - xdNumberDuong();
                if (buoc > 0)
                {
                    for (int i = n - 1; i > posCursor; i--)
                    {
                        screen[i + buoc] = screen[i];
                    }
                }
                else
                {
                    for (int i = posCursor + spt; i < n + buoc; i++)
                    {
                        screen[i] = screen[i - buoc];
                    }
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                // Negate the last code so the new item keeps the end-of-item marker.
                screen[spt - 1 + posCursor] = -a[spt - 1];
                // At the end of the line nothing is overwritten, so the full length is added.
                if (posCursor >= n) n += spt;
                else n += buoc;
                posCursor += spt;
            }
            else
            {
                for (int i = n - 1; i >= posCursor; i--)
                {
                    screen[i + spt] = screen[i];
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt - 1];
                posCursor += spt;
                n += spt;
            }

            refreshAdd();
            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        public void moveLeft()
        {
            //Nhan nut tro ve truoc

            posCursor -= xdNumberDuongTruoc(posCursor);

            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }

            //Xet tu left ve truoc co de thi lui lai
            int padLeftPrev = xdNumberDuongTruoc(padLeft);
            if (padLeft - padLeftPrev + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= padLeftPrev;
                padRight = padLeft + 11;
            }

            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        public void moveRight()
        {
            if (posCursor >= n) return;
            posCursor += xdNumberDuong();
            refreshAdd();
            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        public void remove(bool statusInsert)
        {
            // In insert mode delete removes the item before the cursor, so move onto it first.
            if (statusInsert) moveLeft();

            int nD = xdNumberDuong();
            n -= nD;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + nD];
            }
            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        public void reNew()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            if (OnChange != null)
            {
                EventArgs eArg = new EventArgs();
                OnChange(this, eArg);
            }
        }
        /// <summary>
        /// Copies the twelve visible cells into a without the end markers, padding cells past the
        /// end of the line with blank.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int posRight = padRight;
            if (padRight >= n) posRight = n - 1;

            for (int i = padLeft; i <= posRight; i++)
            {
                if (screen[i] < 0) a[i - padLeft] = -screen[i];
                else a[i - padLeft] = screen[i];
            }
            for (int i = posRight + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }
        /// <summary>
        /// Returns the code under the cursor, or blank when the cursor sits after the last item.
        /// </summary>
        public int pop(int blank)
        {
            if (posCursor >= n) return blank;
            else if (screen[posCursor] < 0) return -screen[posCursor];
            else return screen[posCursor];
        }
        /// <summary>
        /// Length in cells of the item starting at the cursor: scans positive codes up to the
        /// negative end marker; at the end of the line counts as one cell.
        /// </summary>
        private int xdNumberDuong()
        {
            if (posCursor > n) return 0;
            else if (posCursor == n) return 1;
            else
            {
                int curPos = posCursor;
                while (screen[curPos] > 0)
                {
                    curPos++;
                }
                return (curPos - posCursor + 1);
            }
        }
        /// <summary>
        /// Length of the item ending just before pos, found by scanning back from pos - 2 to the
        /// previous item's negative end marker.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;
            int curPos = pos - 2;
            if (curPos < 0) return 1;
            else
            {
                if (curPos == 0 && screen[curPos] == 0) return 1;
                while (curPos >= 0 && screen[curPos] > 0)
                {
                    curPos--;
                }
                return pos - curPos - 1;
            }
        }
        private int xdNumberDuong(int pos)
        {
            if (pos > n) return 0;
            else if (pos == n) return 1;
            else
            {
                int curPos = pos;
                while (screen[curPos] > 0)
                {
                    curPos++;
                }
                return (curPos - pos + 1);
            }
        }
    }
}
