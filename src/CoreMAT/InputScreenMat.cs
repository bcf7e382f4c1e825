namespace MIVIREX.CoreMAT
{
    using System;
    using DisplayScreen;
    
    /// <summary>
    /// Input line stored as a flat array in which each key entry spans several cells: every cell is
    /// positive except the last, which is stored negated. For example, an entry 5,6 is stored as
    /// 5,-6.
    /// </summary>
    internal class InputScreenMat
    {
        public event EventHandler OnChange;
        public int posCursor;

        /// <summary>
        /// padLeft and padRight bound a 12-cell window that is always padLeft to padLeft+11.
        /// </summary>
        public int padLeft;
        public int padRight;
        public int[] screen;
        public int n;


        public InputScreenMat()
        {
            this.n = 0;
            this.posCursor = 0;
            this.padLeft = 0;
            this.padRight = 11;
            // The buffer is fixed at 900 cells, and nothing here checks that n stays within it.
            this.screen = new int[900];

        }

        /// <summary>
        /// Moves the window right by whole entries until the entry under the cursor ends inside it.
        /// Nothing moves while the line still fits.
        /// </summary>
        public void refreshAdd()
        {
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
            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }

        }
        public void add(int[] a, int spt, bool statusInsert)
        {
            int length;
            int i;
            if (statusInsert == false)
            {
                // In overwrite mode, length is the size difference between the new entry and the
                // one it replaces. Positive means the tail shifts right; otherwise it shifts left.
                length = spt - xdNumberDuong();
                if (length > 0)
                {
                    for (i = n - 1; i > posCursor; i--)
                    {
                        this.screen[i + length] = this.screen[i];
                    }

                }
                else
                {
                    for (i = posCursor + spt; i < n + length; i++)
                    {
                        this.screen[i] = this.screen[i - length];
                    }

                }
                for (i = 0; i < spt; i++)
                {
                    this.screen[i + this.posCursor] = a[i];
                }
                // Marks the end of the entry by negating its last cell.
                this.screen[spt - 1 + this.posCursor] = -a[spt - 1];
                // At the end of the line nothing is replaced, so n grows by the whole entry.
                if (this.posCursor >= this.n)
                {
                    this.n += spt;
                }
                else
                {
                    this.n += length;
                }
                this.posCursor = this.posCursor + spt;
            }
            else
            {
                // In insert mode the tail from the cursor onward shifts right by spt.
                for (i = n - 1; i >= posCursor; i--)
                {
                    this.screen[i + spt] = this.screen[i];

                }
                for (i = 0; i < spt; i++)
                {
                    this.screen[i + this.posCursor] = a[i];
                }
                this.screen[spt - 1 + this.posCursor] = -a[spt - 1];
                this.posCursor = this.posCursor + spt;
                this.n += spt;
            }
            refreshAdd();

            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }

        }
        public void moveLeft()
        {

            // Steps back over one whole entry. If the cursor moves before the window, the window
            // snaps to start at the cursor.
            this.posCursor -= xdNumberDuongTruoc(this.posCursor);
            if (this.padLeft > this.posCursor)
            {
                this.padLeft = this.posCursor;
                this.padRight = this.padLeft + 11;
            }
            int leng = xdNumberDuongTruoc(this.padLeft);
            // Scrolls left by one more entry while the cursor's entry still fits in the window.
            if (this.padLeft - leng + 11 >= this.posCursor + xdNumberDuong() - 1)
            {
                this.padLeft -= leng;
                this.padRight = this.padLeft + 11;
            }
            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }
        }
        public void moveRight()
        {
            if (this.posCursor >= this.n) return;
            this.posCursor = this.posCursor + xdNumberDuong();
            refreshAdd();
            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }
        }

        public void remove(bool statusInsert)
        {
            // In insert mode, deletes the entry before the cursor; in overwrite mode, the entry
            // under it.
            if (statusInsert == true) moveLeft();
            int xdSo = xdNumberDuong();
            this.n -= xdSo;
            for (int i = posCursor; i < this.n; i++)
            {
                this.screen[i] = this.screen[i + xdSo];
            }
            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }
        }
        public void reNew()
        {
            this.n = 0;
            this.posCursor = 0;
            this.padLeft = 0;
            this.padRight = 11;
            if (OnChange != null)
            {
                EventArgs args = new EventArgs();
                OnChange(this, args);

            }
        }
        /// <summary>
        /// Fills a with the 12 visible cells as positive values, and pads past the end of the line
        /// with blank. a needs at least 12 elements.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int right = padRight;
            if (padRight >= n) right = n - 1;
            for (int i = padLeft; i <= right; i++)
            {
                if (screen[i] < 0)
                    a[i - padLeft] = -screen[i];
                else
                    a[i - padLeft] = screen[i];
            }
            for (int i = right + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }

        public int pop(int blank)
        {
            // Past the end of the line it returns blank.
            if (posCursor >= n) return blank;
            if (screen[posCursor] < 0) return -screen[posCursor];
            else return screen[posCursor];
        }

        /// <summary>
        /// Cells in the entry starting at the cursor, counted up to and including the negative end
        /// cell. At the end of the line it returns 1, so the cursor can show a slot.
        /// </summary>
        private int xdNumberDuong()
        {
            if (this.posCursor > n)
                return 0;
            else if (posCursor == n)
                return 1;
            else
            {
                int i = posCursor;
                while (screen[i] > 0)
                {
                    i++;
                }
                return i - posCursor + 1;
            }

        }
        /// <summary>
        /// Length of the entry ending just before pos. It scans back from pos-2 because pos-1 is
        /// that entry's negative end cell.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;

            else
            {
                int i = pos - 2;
                if (i < 0) return 1;
                if (i == 0 && screen[i] == 0)
                    return 1;

                while (i >= 0 && screen[i] > 0)
                {
                    i--;

                }
                return pos - i - 1;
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
                    i++;
                }
                return i - pos + 1;
            }
        }
    }

}
