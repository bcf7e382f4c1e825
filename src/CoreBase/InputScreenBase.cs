using System;

namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Scrolling input line. A key may span several cells; its last cell is stored negated, so
    /// positive cells mean "more of this key follows". The visible window is padLeft..padRight,
    /// twelve cells wide.
    /// </summary>
    class InputScreenBase
    {
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        public int n;

        public event EventHandler OnChange;

        public InputScreenBase()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }

        /// <summary>
        /// Slides the window right one key at a time until the whole key at the cursor fits. Does
        /// nothing while the line still fits.
        /// </summary>
        public void refreshAdd()
        {
            if (padRight > n)
                return;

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

            if (this.OnChange != null)
            {
                EventArgs b = new EventArgs();
                OnChange(this, b);
            }
        }

        /// <summary>
        /// Overwrite mode replaces the key at the cursor, shifting the tail by the size difference
        /// thua. Insert mode shifts the tail by spt. Example: replacing a 1-cell key with a 3-cell
        /// one gives thua 2.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            int thua, i;
            if (!statusInsert)
            {
                thua = spt - xdNumberDuong();

                if (thua > 0)
                {
                    for (i = n - 1; i > posCursor; --i)
                    {
                        screen[i + thua] = screen[i];
                    }
                }
                else
                {
                    for (i = posCursor + spt; i < n + thua; ++i)
                    {
                        screen[i] = screen[i - thua];
                    }
                }

                for (i = 0; i < spt; ++i)
                {
                    screen[i + posCursor] = a[i];
                }
                // Marks the end of the new key by negating its last cell.
                screen[spt - 1 + posCursor] = -a[spt - 1];

                // At the end of the line nothing is replaced, so the whole key length is added.
                if (posCursor >= n)
                    n += spt;
                else
                    n += thua;

                posCursor += spt;
            }
            else
            {
                for (i = n - 1; i >= posCursor; --i)
                {
                    screen[i + spt] = screen[i];
                }

                for (i = 0; i < spt; ++i)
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
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Moves back one whole key, then scrolls the window left as far as it can while the key at
        /// the cursor still fits.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }

            int i = xdNumberDuongTruoc(padLeft);
            if (padLeft - i + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= i;
                padRight = padLeft + 11;
            }

            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        public void moveRight()
        {
            if (posCursor >= n)
                return;

            posCursor += xdNumberDuong();
            refreshAdd();

            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// In insert mode deletion acts on the key before the cursor, as backspace does; otherwise
        /// the key under the cursor is removed.
        /// </summary>
        public void remove(bool statusInsert)
        {
            int i;

            if (statusInsert)
                moveLeft();

            int j = xdNumberDuong();

            n -= j;
            for (i = posCursor; i < n; ++i)
            {
                screen[i] = screen[i + j];
            }

            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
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
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Fills twelve display cells from the window, un-negating key ends and padding past the
        /// line end with blank.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int finRight = padRight;

            if (padRight >= n)
                finRight = n - 1;

            int i;
            for (i = padLeft; i <= finRight; ++i)
            {
                if (screen[i] < 0)
                    a[i - padLeft] = -screen[i];
                else
                    a[i - padLeft] = screen[i];
            }

            for (i = finRight + 1; i <= padRight; ++i)
            {
                a[i - padLeft] = blank;
            }
        }

        public int pop(int blank)
        {
            if (posCursor >= n)
                return blank;
            else if (screen[posCursor] < 0)
                return -screen[posCursor];
            else
                return screen[posCursor];
        }

        /// <summary>
        /// Length of the key at the cursor, found by scanning to the next negative cell. At the
        /// line end it counts as one empty cell.
        /// </summary>
        private int xdNumberDuong()
        {
            if (posCursor > n)
                return 0;
            else if (posCursor == n)
                return 1;
            else
            {
                int i = posCursor;
                while (screen[i] > 0)
                {
                    ++i;
                }
                return i - posCursor + 1;
            }
        }

        /// <summary>
        /// Length of the key just before pos: scans back from pos-2 to the previous key's negative
        /// end mark.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0)
                return 0;
            else
            {
                int i = pos - 2;
                if (i < 0)
                    return 1;
                else if (i == 0 && screen[i] == 0)
                    return 1;
                else
                {
                    while (i >= 0 && screen[i] > 0)
                    {
                        --i;
                    }
                    return pos - i - 1;
                }
            }
        }

        private int xdNumberDuong(int pos)
        {
            if (pos > n)
                return 0;
            else if (pos == n)
                return 1;
            else
            {
                int i = pos;
                while (screen[i] > 0)
                {
                    ++i;
                }
                return i - pos + 1;
            }
        }
    }
}
