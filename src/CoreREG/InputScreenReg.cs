using System;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Screen cells of the input line plus the cursor and the 12-cell visible window
    /// padLeft..padRight. A token spans several cells; every cell but its last is positive and the
    /// last is stored negated, so token boundaries can be found.
    /// </summary>
    class InputScreenReg
    {
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        public int n;

        private EventHandler cb;
        public event EventHandler OnChange
        {
            add { lock (this) { cb += value; } }
            remove { lock (this) { cb -= value; } }
        }

        public InputScreenReg()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;   //mac dinh bang 11

            screen = new int[900];
        }

        /// <summary>
        /// Scrolls the window right, one whole token at a time, until the token under the cursor
        /// fits inside it.
        /// </summary>
        public void refreshAdd()
        {
            // Nothing to scroll while the whole input still fits in the window.
            if (padRight > n) return;
            padRight = padLeft + 11;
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
            if (cb != null)
            {
                EventArgs e = new EventArgs();
                cb(this, e);
            }
        }
        // cap nhat giá trị của InputScreenReg bằng mảng số a, số spt chiều dài mảng số a
        // trạng thái trạng thái chèn hoặc overwrite
        public void add(int[] a, int spt, bool statusInsert)
        {
            int xd, i;
            if (!statusInsert)  //overwrite
            {
                // xd is how many cells the new token is longer than the one it overwrites;
                // negative means shorter.
                xd = spt - xdNumberDuong();
                if (xd > 0)
                {
                    for (i = n - 1; i > posCursor; i--)
                    {
                        screen[i + xd] = screen[i];
                    }
                }
                else
                {
                    for (i = posCursor + spt; i < n + xd; i++)
                    {
                        screen[i] = screen[i - xd];
                    }
                }
                for (i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                // Negates the last cell of the token to mark where it ends.
                screen[spt - 1 + posCursor] = -a[spt - 1];
                // Overwriting at the end grows the line by the whole token; inside it grows only
                // by the size difference.
                if (posCursor >= n) n += spt;
                else n += xd;
                posCursor += spt;
            }
            else //insert
            {
                for (i = n - 1; i >= posCursor; i--)
                {
                    screen[i + spt] = screen[i];
                }
                for (i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt - 1];
                posCursor += spt;
                n += spt;
            }
            refreshAdd();
            if (cb != null)
            {
                EventArgs e = new EventArgs();
                cb(this, e);
            }
        }

        public void moveLeft()
        {
            // Moves back by the full length of the previous token, not one cell.
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int xd = xdNumberDuongTruoc(padLeft);
            // Scrolls back one token when the window still covers the cursor's token after doing
            // so.
            if (padLeft - xd + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= xd;
                padRight = padLeft + 11;
            }
            if (cb != null)
            {
                EventArgs e = new EventArgs();
                cb(this, e);
            }
        }

        public void moveRight()
        {
            if (posCursor >= n) return;
            posCursor += xdNumberDuong();
            refreshAdd();
            if (cb != null)
            {
                EventArgs e = new EventArgs();
                cb(this, e);
            }
        }

        public void remove(bool statusInsert)
        {
            // In insert mode the delete removes the token before the cursor, so the cursor steps
            // back onto it first.
            if (statusInsert) moveLeft();
            int xd = xdNumberDuong();
            n -= xd;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + xd];
            }
            if (cb != null)
            {
                EventArgs e = new System.EventArgs();
                cb(this, e);
            }
        }

        public void reNew()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            if (cb != null)
            {
                EventArgs e = new EventArgs();
                cb(this, e);
            }
        }

        /// <summary>
        /// Copies the visible window into a, absolute values so the end marks vanish; cells past
        /// the input end get blank. a must hold at least 12 entries.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int t = padRight;
            if (padRight >= n) t = n - 1;
            for (int i = padLeft; i <= t; i++)
            {
                if (screen[i] < 0) a[i - padLeft] = -screen[i];
                else a[i - padLeft] = screen[i];
            }
            for (int i = t + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }

        /// <summary>
        /// Returns the cell under the cursor, or blank when the cursor is at the end.
        /// </summary>
        public int pop(int blank)
        {
            if (posCursor >= n) return blank;
            else if (screen[posCursor] < 0) return -screen[posCursor];
            else return screen[posCursor];
        }

        /// <summary>
        /// Length of the token starting at the cursor: counts positive cells up to the negative end
        /// cell. At the end returns 1 so the cursor may step past the input.
        /// </summary>
        private int xdNumberDuong()
        {
            if (posCursor > n) return 0;
            else if (posCursor == n) return 1;
            else
            {
                int t = posCursor;
                while (screen[t] > 0)
                {
                    t++;
                }
                return t - posCursor + 1;
            }
        }

        /// <summary>
        /// Length of the token ending just before pos, found by walking back past positive cells to
        /// the previous token's end mark.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;
            int t = pos - 2;
            // With pos 1 the previous token is a single cell.
            if (t < 0) return 1;
            else if (t == 0 && screen[t] == 0) return 1;
            else
            {
                while (t >= 0 && screen[t] > 0)
                {
                    t--;
                }
                return pos - t - 1;
            }
        }

        private int xdNumberDuong(int pos)
        {
            if (pos > n) return 0;
            else if (pos == n) return 1;
            else
            {
                int t = pos;
                while (screen[t] > 0)
                {
                    t++;
                }
                return t - pos + 1;
            }
        }
    }
}
