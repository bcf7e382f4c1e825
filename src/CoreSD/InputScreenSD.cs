/*
 * Keeps typed input as an int array of key codes. Each entry spans one or more cells and its last
 * cell is stored negated, so a cell at or below zero ends an entry. The cursor moves by whole
 * entries, and add and remove shift the tail to open or close room. padLeft..padRight mark a
 * 12-cell window that refreshAdd and moveLeft scroll so the entry under the cursor stays visible.
 * pop copies that window out with signs removed, and the editing methods raise OnChange after a
 * change.
 */
using System;

namespace MIVIREX.CoreSD
{
    internal class InputScreenSd
    {
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        /// <summary>
        /// Count of cells in use; posCursor ranges from 0 to n.
        /// </summary>
        public int n;
        public event EventHandler OnChange;
        public InputScreenSd()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }
        /// <summary>
        /// Nothing happens, not even the OnChange notice, while padRight is past n. Otherwise
        /// padLeft advances one whole entry at a time. This continues until the last cell of the
        /// cursor's entry, posCursor + size − 1, lies at or left of padRight.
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
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// In overwrite mode, kc is spt minus the size of the entry under the cursor, and the tail
        /// moves by kc cells. Replacing a 2-cell entry with a 3-cell one gives kc = 1, a shift of
        /// one cell right. In insert mode the tail from the cursor on moves spt cells right. Either
        /// way the last new cell is negated as the end marker, and the cursor lands just after the
        /// new entry.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            int kc, i;
            if (!statusInsert)
            {
                kc = spt - xdNumberDuong();
                if (kc > 0)
                {
                    for (i = n - 1; i > posCursor; i--)
                    {
                        screen[i + kc] = screen[i];
                    }
                }
                else
                {
                    for (i = posCursor + spt; i < n + kc; i++)
                    {
                        screen[i] = screen[i - kc];
                    }
                }
                for (i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt - 1];
                // At the end of input xdNumberDuong reports 1 although nothing is overwritten, so
                // n grows by spt rather than kc.
                if (posCursor >= n) n += spt;
                else n += kc;
                posCursor += spt;
            }
            else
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
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Steps back over the previous entry; at position 0 there is no move. If the cursor left
        /// the window, the window starts at the cursor. It then scrolls back one more entry when
        /// the cursor's entry still fits inside the 12 cells.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int n0 = xdNumberDuongTruoc(padLeft);
            if (padLeft - n0 + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= n0;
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
            if (posCursor >= n) return;
            posCursor += xdNumberDuong();
            refreshAdd();
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// In insert mode this deletes the entry before the cursor, like backspace; otherwise it
        /// deletes the entry under the cursor. The following cells move spt places left.
        /// </summary>
        public void remove(bool statusInsert)
        {
            if (statusInsert) moveLeft();
            int spt = xdNumberDuong();
            n -= spt;
            for (int i = posCursor; i < n; i++)
                screen[i] = screen[i + spt];
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// Resets the counters and the window only; old codes stay in screen but lie beyond n.
        /// </summary>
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
        /// Fills a from index 0 with the window cells, signs stripped, and window cells past the
        /// end of input get blank. a must hold at least padRight − padLeft + 1 items.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int b = padRight;
            if (padRight >= n) b = n - 1;
            for (int i = padLeft; i <= b; i++)
            {
                if (screen[i] < 0)
                {
                    a[i - padLeft] = -screen[i];
                }
                else a[i - padLeft] = screen[i];
            }
            for (int i = b + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }
        public int pop(int blank)
        {
            if (posCursor >= n) return blank;
            if (screen[posCursor] < 0)
            {
                return -screen[posCursor];
            }
            return screen[posCursor];
        }
        /// <summary>
        /// Walks right over positive cells and counts the terminating cell too, so [3, 4, −9] gives
        /// 3. At the end of input the result is 1, and past the end it is 0.
        /// </summary>
        int xdNumberDuong()
        {
            if (posCursor > n) return 0;
            if (posCursor == n) return 1;
            int a = posCursor;
            while (screen[a] > 0) a++;
            return a - posCursor + 1;
        }
        /// <summary>
        /// Size of the entry ending just before pos. It starts at pos − 2 to skip that entry's
        /// negated last cell, then walks left while cells are positive. With [5, −7, 3, 4, −9] and
        /// pos 5, a stops at 1 and the result is 5 − 1 − 1 = 3.
        /// </summary>
        int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;
            int a = pos - 2;
            if (a < 0) return 1;
            if (a == 0 && screen[a] == 0) return 1;
            while (a >= 0 && screen[a] > 0)
            {
                a--;
            }
            return pos - a - 1;
        }
        int xdNumberDuong(int pos)
        {
            if (pos > n) return 0;
            if (pos == n) return 1;
            int a = pos;
            while (screen[a] > 0)
            {
                a++;
            }
            return a - pos + 1;
        }
    }   
}
