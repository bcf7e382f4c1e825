/*
 * Keeps an editable sequence of multi-cell tokens in a fixed 900-cell buffer, with a cursor and a
 * 12-cell visible window from padLeft to padRight. Each token is stored as positive cells closed
 * by one negated cell, so the helpers find a token's length by scanning for the first non-positive
 * cell. add, remove and the move methods therefore step the cursor by whole tokens. After edits
 * and moves the window scrolls by whole tokens so the cursor's token stays visible, and OnChange
 * is raised; pop reads cells back as absolute values.
 */
using System;

namespace MIVIREX.CoreUnknown3
{
    class InputScreenUnknown3
    {
        /// <summary>
        /// Cell index of the cursor; it equals n when the cursor sits after the last token.
        /// </summary>
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        /// <summary>
        /// Count of used cells; pop treats cells at n and beyond as blank.
        /// </summary>
        public int n;
        public event EventHandler OnChange;

        public InputScreenUnknown3()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }

        /// <summary>
        /// Scrolls only when padRight is no longer past the content end. padLeft then advances one
        /// whole token at a time until the end of the cursor's token, posCursor + length − 1, is at
        /// or left of padRight. For example, with padLeft 0, padRight 11 and a 3-cell token at
        /// cursor 10, its end 12 exceeds 11, so padLeft skips the first token.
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
                EventArgs x = new EventArgs();
                OnChange(this, x);
            }
        }

        /// <summary>
        /// Writes a[0..spt−1] at the cursor, negates the last cell as the terminator and moves the
        /// cursor past the new token. In overwrite mode, later cells shift by minus, the new length
        /// minus the old one; replacing a 1-cell token with a 3-cell one shifts them two cells
        /// right. In insert mode, every cell from the cursor on shifts right by spt.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            if (!statusInsert)
            {
                int minus = spt - xdNumberDuong();
                if (minus > 0)
                {
                    for (int i = n - 1; i > posCursor; i--)
                    {
                        screen[i + minus] = screen[i];
                    }
                }
                else
                {
                    for (int i = posCursor + spt; i < n + minus; i++)
                        screen[i] = screen[i - minus];
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt-1];
                // At the content end there is no old token, so n grows by the whole spt.
                if (posCursor < n) n += minus;
                else n += spt;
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
                screen[spt - 1 + posCursor] = -a[spt-1];
                posCursor += spt;
                n += spt;
            }
            refreshAdd();
            if (OnChange != null)
            {
                EventArgs x = new EventArgs();
                OnChange(this, x);
            }
        }

        /// <summary>
        /// Steps back over the previous token, and does not move at cell 0. If the cursor lands
        /// left of the window, the window restarts at the cursor. Otherwise the window moves back
        /// one token, but only if the cursor's token still ends inside it afterwards.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int cntt = xdNumberDuongTruoc(padLeft);
            if (padLeft - cntt + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= cntt;
                padRight = padLeft + 11;
            }
            if (OnChange != null)
            {
                EventArgs x = new EventArgs();
                OnChange(this, x);
            }
        }

        public void moveRight()
        {
            if (posCursor >= n) return ;
            posCursor += xdNumberDuong();
            refreshAdd();
            if (OnChange != null)
            {
                EventArgs x = new EventArgs();
                OnChange(this, x);
            }
        }

        /// <summary>
        /// In insert mode this deletes the token before the cursor by first moving onto it;
        /// otherwise it deletes the token under the cursor, closing the gap by shifting later cells
        /// left.
        /// </summary>
        public void remove(bool statusInsert)
        {
            if (statusInsert)
                moveLeft();
            int xd = xdNumberDuong();
            n -= xd;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + xd];
            }
            if (OnChange != null)
            {
                EventArgs x = new EventArgs();
                OnChange(this, x);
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
                EventArgs x = new EventArgs();
                OnChange(this, x);
            }
        }

        /// <summary>
        /// Copies the 12 window cells into a[0..11] as absolute values, so a needs at least 12
        /// slots; window cells at or past n get blank.
        /// </summary>
        public void pop(int blank,ref int[] a)
        {
            int au = padRight;
            if (padRight >= n) au = n - 1;
            for (int cnt = padLeft; cnt <= au; cnt++)
            {
                if (screen[cnt] < 0) a[cnt - padLeft] = -screen[cnt];
                else a[cnt - padLeft] = screen[cnt];
            }
            for (int cnt = au + 1; cnt <= padRight; cnt++)
                a[cnt - padLeft] = blank;
        }

        public int pop(int blank)
        {
            if (posCursor >= n) return blank;
            if (screen[posCursor] < 0) return -screen[posCursor];
            return screen[posCursor];
        }

        /// <summary>
        /// Length of the token at the cursor, counting its terminator; it is 1 at the content end
        /// and 0 past it.
        /// </summary>
        private int xdNumberDuong() 
        {
            if (posCursor > n) return 0;
            if (posCursor == n) return 1;
            int cnt = posCursor;
            while (screen[cnt] > 0)
                cnt++;
            return cnt - posCursor + 1;
        }

        /// <summary>
        /// Length of the token ending just before pos, found by walking back from pos − 2 to the
        /// previous terminator. With tokens at cells 0–1 and 2–4 and pos 5, vt stops at 1, giving 5
        /// − 1 − 1 = 3.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;
            else
            {
                int vt = pos - 2;
                if (vt < 0) return 1;
                if (vt == 0 && screen[vt] == 0) return 1;
                while (vt >= 0 && screen[vt] > 0) vt--;
                return pos - vt - 1;
            }
        }

        private int xdNumberDuong(int pos)
        {
            if (pos > n) return 0;
            if (pos == n) return 1;
            int cnt = pos;
            while (screen[cnt] > 0)
                cnt++;
            return cnt - pos + 1;
        }
    }
}
