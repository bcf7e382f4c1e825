#region

using System;

#endregion

namespace MIVIREX.CoreREGQ
{
    // InputScreenRegQ
    internal class InputScreenRegQ
    {
        /// <summary>
        /// The line is stored as cell codes. One item can span several cells: every cell but the
        /// last is positive, and the last is stored negated to mark the item's end. The visible
        /// window is padLeft..padRight inclusive, 12 cells wide.
        /// </summary>
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        public int n;
        public event EventHandler OnChange;
        public InputScreenRegQ()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }
        /// <summary>
        /// When the line outgrows the window, the window is shifted right one whole item at a time
        /// until the item under the cursor fits.
        /// </summary>
        public void refreshAdd()
        {
            if (padRight <= n)
            {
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
                    var e = new EventArgs();
                    OnChange(this, e);
                }
            }
            return;
        }
        /// <summary>
        /// a holds spt cells for one item. Overwrite mode replaces the item at the cursor and moves
        /// the tail by the size difference. Example: 3 cells over a 1-cell item moves the tail 2
        /// cells right. Insert mode pushes the tail spt cells right.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            int bufferLen;
            if (statusInsert == false)
            {
                bufferLen = spt - xdNumberDuong();
                if (bufferLen > 0)
                {
                    for (int i = n - 1; i > posCursor; i--)
                    {
                        screen[i + bufferLen] = screen[i];
                    }
                }
                else
                {
                    for (int i = posCursor + spt; i < n + bufferLen; i++)
                    {
                        screen[i] = screen[i - bufferLen];
                    }
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                // Negate the last cell so the item's end can be found.
                screen[spt - 1 + posCursor] = -a[spt - 1];
                if (posCursor >= n)
                    n += spt;
                else
                    n += bufferLen;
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
                var e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Steps the cursor back one whole item and scrolls the window left if the cursor would
        /// leave it.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int num = xdNumberDuongTruoc(padLeft);
            if (padLeft - num + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= num;
                padRight = padLeft + 11;
            }
            if (OnChange != null)
            {
                var e = new EventArgs();
                OnChange(this, e);
            }
        }
        public void moveRight()
        {
            if (posCursor >= n)
            {
                return;
            }
            posCursor += xdNumberDuong();
            refreshAdd();
            if (OnChange != null)
            {
                var e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// In insert mode this deletes the item before the cursor; otherwise it deletes the item
        /// under the cursor. The tail is moved left by that item's cell count.
        /// </summary>
        public void remove(bool statusInsert)
        {
            if (statusInsert)
                moveLeft();
            int num = xdNumberDuong();
            n -= num;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + num];
            }
            if (OnChange != null)
            {
                var e = new EventArgs();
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
                var e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Fills a with the window's cells made positive. Cells past the end of the line get the
        /// blank code.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int toimax = padRight;
            if (padRight >= n)
            {
                toimax = n - 1;
            }
            for (int i = padLeft; i <= toimax; i++)
            {
                if (screen[i] < 0)
                    a[i - padLeft] = -screen[i];
                else
                    a[i - padLeft] = screen[i];
            }
            for (int i = toimax + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }
        public int pop(int blank)
        {
            if (posCursor >= n)
            {
                return blank;
            }
            if (screen[posCursor] < 0)
                return -screen[posCursor];
            return screen[posCursor];
        }
        /// <summary>
        /// Cell count of the item at the cursor, counted up to and including its negative end cell.
        /// At the end of the line this is 1, which leaves room for the cursor.
        /// </summary>
        private int xdNumberDuong()
        {
            if (posCursor > n)
            {
                return 0;
            }
            if (posCursor == n)
            {
                return 1;
            }
            int result = posCursor;
            while (screen[result] > 0)
            {
                result++;
            }
            return result - posCursor + 1;
        }
        /// <summary>
        /// Cell count of the item ending just before pos. The scan starts at pos-2, because pos-1
        /// is that item's negative end cell, and walks back over positive cells.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0)
            {
                return 0;
            }
            int i = pos - 2;
            if (i < 0)
            {
                return 1;
            }
            if (i == 0 && screen[i] == 0)
            {
                return 1;
            }
            while (i >= 0 && screen[i] > 0)
            {
                i--;
            }
            return pos - i - 1;
        }
        private int xdNumberDuong(int pos)
        {
            if (pos > n)
            {
                return 0;
            }
            if (pos == n)
            {
                return 1;
            }
            int result = pos;
            while (screen[result] > 0)
            {
                result++;
            }
            return result - pos + 1;
        }
    }
}
