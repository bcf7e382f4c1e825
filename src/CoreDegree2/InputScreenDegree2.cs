/*
 * Keeps the keyed-in entry as a flat int buffer of display codes, with a cursor and a 12-cell
 * visible window, and raises OnChange after changes. Each key is stored as a group of cells whose
 * codes are positive except the last, which is stored negated. That sign is the only group
 * boundary, so xdNumberDuong and xdNumberDuongTruoc find group lengths by scanning for a
 * non-positive cell. add, moveLeft and moveRight move the cursor only by whole groups, and
 * refreshAdd and moveLeft slide padLeft by whole groups so the cursor's group stays inside
 * padLeft..padRight. pop reads cells back with the sign removed, for drawing.
 */
using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreDegree2
{
    class InputScreenDegree2
    {
        /// <summary>
        /// Index in screen where the next key goes, kept on a group's first cell or at n.
        /// </summary>
        public int posCursor;
        /// <summary>
        /// padLeft and padRight bound the visible window inclusively; padRight is always set to
        /// padLeft + 11, giving the 12 cells that pop copies out.
        /// </summary>
        public int padLeft;
        public int padRight;
        /// <summary>
        /// Only indices below n are in use; reNew resets n without clearing the cells.
        /// </summary>
        public int[] screen;
        public int n;

        public InputScreenDegree2()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }

        public event EventHandler OnChange;

        /// <summary>
        /// Scrolls the window right until the end of the cursor's group (posCursor + group length -
        /// 1) is no later than padRight. padLeft steps by the length of the group that starts at
        /// padLeft, so the window always begins on a group boundary. While padRight is still past n
        /// it returns early, without raising OnChange. Example: padLeft 0 and the cursor at 11 on a
        /// 3-cell group give an end of 13 &gt; 11, so padLeft jumps by the first group's length and
        /// the test is repeated.
        /// </summary>
        public void refreshAdd()
        {            
            if (padRight > n) return;
            padRight = padLeft+11;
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
        /// Writes the spt codes in a as one group at the cursor and moves the cursor past it. In
        /// overwrite mode the group at the cursor is replaced: dlength is the size difference, the
        /// tail shifts by it, and n changes by dlength, or by spt when the cursor was at the end.
        /// Example: overwriting a 3-cell group with a 1-cell key gives dlength -2, so the tail
        /// moves 2 cells left. In insert mode the tail moves right by spt. The codes in a must be
        /// positive, because the negated last one is what marks the group end.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)//0 overwrite.: xem nhu 1 so moi
        {
            if (!statusInsert)
            {
                int dlength = spt - xdNumberDuong();
                if (dlength > 0)
                {
                    // Growing: the tail moves right starting from the end, so no cell is
                    // overwritten before it is copied.
                    for (int i = n - 1; i > posCursor; i--)
                    {
                        screen[i + dlength] = screen[i];
                    }
                }
                else
                {
                    // Shrinking or same size: copying runs forward from the end of the new group,
                    // pulling each cell -dlength places left.
                    for (int i = posCursor + spt; i < n + dlength; i++)
                    {
                        screen[i] = screen[i - dlength];
                    }
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                // Negating the last code marks the group end that the length scans stop at.
                screen[spt - 1 + posCursor] = -a[spt - 1];
                // At the end there was no old group to replace (xdNumberDuong gave 1 for it), so
                // all spt cells are new.
                if (posCursor >= n) n += spt;
                else
                    n += dlength;
                posCursor += spt;
            }
            else
            {
                //cchen
                for (int i = n - 1; i >= posCursor; i--)
                {
                    // Every cell from the cursor on moves right by spt, walking from the end so
                    // nothing is overwritten before it is copied.
                    screen[i + spt] = screen[i];
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt - 1];
                posCursor += spt;
                n+= spt;
            }
            refreshAdd();
        
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Steps the cursor back over the whole previous group. If the cursor is now left of the
        /// window, the window snaps to start at the cursor. Then padLeft steps back by one more
        /// group when that still keeps the cursor's group end within the 12 cells, so the window
        /// shows as much to the left as fits. At position 0 the previous-group length is 0, so
        /// nothing moves.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int ban = xdNumberDuongTruoc(padLeft);
            if (padLeft - ban + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= ban;
                padRight = padLeft + 11;
            }

            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Steps over the group under the cursor and lets refreshAdd scroll; does nothing once the
        /// cursor is at the end of the entry.
        /// </summary>
        public void moveRight()
        {
            if (posCursor < n)
            {
                posCursor += xdNumberDuong();
                refreshAdd();
                if (OnChange != null)
                {
                    EventArgs e = new EventArgs();
                    OnChange(this, e);
                }
            }
        }

        /// <summary>
        /// Deletes one whole group and pulls the tail left over it. In insert mode the cursor first
        /// moves back one group, so the group before the cursor is removed. In overwrite mode the
        /// group under the cursor is removed and the cursor index stays put. The window is not
        /// rescrolled here.
        /// </summary>
        public void remove(bool statusInsert)
        {
            if (statusInsert)
                moveLeft();
            int duongLength = xdNumberDuong();
            n -= duongLength;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + duongLength];
            }
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Empties the entry by resetting the counts and the window; old cells stay in screen but
        /// lie at or beyond n and are ignored.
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
        /// Copies the 12 visible cells into a starting at index 0, with the end-of-group sign
        /// removed, and fills cells past n with blank. a must hold at least padRight - padLeft + 1
        /// = 12 items.
        /// </summary>
        public void pop(int blank,ref int[] a)
        {
            int padHighest = padRight;
            if (padRight >= n) padHighest = n - 1;
            for (int i = padLeft; i <= padHighest; i++)
            {
                if (screen[i] < 0)
                {
                    a[i - padLeft] = -screen[i];
                }
                else
                {
                    a[i - padLeft] = screen[i];
                }
            }
            for (int i = padHighest + 1; i <= padRight; i++)
            {
                a[i - padLeft] = blank;
            }
        }

        /// <summary>
        /// Returns the unsigned code under the cursor, or blank when the cursor is at or past n.
        /// </summary>
        public int pop(int blank)
        {
            if (posCursor >= n)
            {
                return blank;
            }
            else
            {
                if (screen[posCursor] < 0)
                {
                    return -screen[posCursor];
                }
                else
                {
                    return screen[posCursor];
                }
            }
        }

        /// <summary>
        /// Length of the group starting at the cursor: counts positive cells up to and including
        /// the first non-positive one. Example: cells 4, 7, -2 from the cursor give 3. At n it
        /// returns 1, so callers treat the end as a one-cell slot; past n it returns 0.
        /// </summary>
        private int xdNumberDuong()
        {
            if (posCursor > n) return 0;
            else if (posCursor == n) return 1;
            else
            {
                int chen = posCursor;
                while (screen[chen] > 0)
                {
                    chen++;
                }
                return chen - posCursor + 1;
            }
        }

        /// <summary>
        /// Length of the group ending just before pos. The scan starts at pos - 2 because pos - 1
        /// is that group's own negated end cell, then walks back over positive cells to the
        /// previous group's end. Example: screen 5, -7, 3, 4, -9 and pos 5: s goes 3, 2 and stops
        /// at 1, giving 5 - 1 - 1 = 3. pos 0 gives 0 and pos 1 gives 1.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0) return 0;
            else
            {
                int s = pos - 2;
                if (s < 0) return 1;
                else
                {
                    if ((s == 0) && (screen[s] == 0)) return 1;
                    while ((s >= 0) && (screen[s] > 0))
                    {
                        s--;
                    }
                    return pos - s - 1;
                }
            }
        }
        /// <summary>
        /// Same scan as xdNumberDuong() but from any pos; refreshAdd uses it to find how far
        /// padLeft moves.
        /// </summary>
        private int xdNumberDuong(int pos)
        {
            if (pos > n) return 0;
            else if (pos == n) return 1;
            else
            {
                int chen = pos;
                while (screen[chen] > 0)
                {
                    chen++;
                }
                return chen - pos + 1;
            }
        }
    }
}
