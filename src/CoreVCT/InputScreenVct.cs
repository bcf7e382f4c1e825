/*
 * Holds an editing buffer of int codes in which each item spans consecutive cells, and only its
 * last cell is stored negated. The cursor moves by whole items, and a 12-cell window from padLeft
 * to padRight scrolls to keep the item under the cursor visible. add writes an item, remove
 * deletes one, and the two pop overloads read the window or the code under the cursor. OnChange is
 * raised after edits and moves.
 */
using System;
using MIVIREX.Exceptions;


namespace MIVIREX.CoreVCT
{
    internal class InputScreenVct
    {
        /// <summary>
        /// The index of the first cell of the item under the cursor; it equals n at the end of the
        /// content.
        /// </summary>
        public int posCursor;
        /// <summary>
        /// padLeft and padRight bound the visible window, inclusive at both ends, with padRight
        /// kept at padLeft + 11.
        /// </summary>
        public int padLeft;
        public int padRight;
        /// <summary>
        /// An item's cells hold positive codes except the last, which holds its code negated; an
        /// item is read forward up to its first non-positive cell.
        /// </summary>
        public int[] screen;
        public int n;
        public event EventHandler OnChange;
        public InputScreenVct()
        {
            n = 0;
            posCursor = 0;
            padLeft = 0;
            padRight = 11;
            screen = new int[900];
        }
        /// <summary>
        /// Does nothing while the content ends before padRight; otherwise it advances padLeft one
        /// item at a time until the last cell of the item under the cursor fits in the window.
        /// Example: with one-cell items and the cursor at cell 13, padLeft moves from 0 to 2, so
        /// padRight reaches 13.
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
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// a supplies spt cells, and the last is stored negated. When statusInsert is true, every
        /// cell from the cursor shifts right by spt. When it is false, the item under the cursor is
        /// replaced and later cells shift by the size difference: writing 3 cells over a 1-cell
        /// item moves the rest right by 2. The cursor ends after the new item, and refreshAdd may
        /// raise OnChange too, so one add can raise it twice.
        /// </summary>
        public void add(int[] a, int spt, bool statusInsert)
        {
            if (!statusInsert)
            {
                int padding = spt - xdNumberDuong();
                if (padding > 0)
                {
                    for (int i = n - 1; i > posCursor; --i)
                    {
                        screen[i + padding] = screen[i];
                    }
                }
                else
                {
                    for (int i = posCursor + spt; i < n + padding; i++)
                    {
                        screen[i] = screen[i - padding];
                    }
                }
                for (int i = 0; i < spt; ++i)
                {
                    screen[i + posCursor] = a[i];
                }
                screen[spt - 1 + posCursor] = -a[spt - 1];
                // At the end of the content n grows by the whole item; elsewhere it grows by the
                // size difference.
                if (posCursor >= n)
                    n += spt;
                else
                    n += padding;
                posCursor += spt;
            }
            else
            {
                for (int i = n - 1; i >= posCursor; i--)
                {
                    screen[i + spt] = screen[i];
                }
                for (int i = 0; i < spt; ++i)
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
        /// Steps back over the previous item and moves the window start to the cursor if the cursor
        /// has left the window. It then pulls the window back one more item when the item under the
        /// cursor would still fit.
        /// </summary>
        public void moveLeft()
        {
            posCursor -= xdNumberDuongTruoc(posCursor);
            if (padLeft > posCursor)
            {
                padLeft = posCursor;
                padRight = padLeft + 11;
            }
            int duocRutGon = xdNumberDuongTruoc(padLeft);
            if (padLeft - duocRutGon + 11 >= posCursor + xdNumberDuong() - 1)
            {
                padLeft -= duocRutGon;
                padRight = padLeft + 11;
            }
            if (OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        /// <summary>
        /// At the end of the content nothing happens; otherwise the cursor skips the whole item
        /// under it.
        /// </summary>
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
        /// When statusInsert is true the item before the cursor is deleted, otherwise the item
        /// under it; later cells shift left over it.
        /// </summary>
        public void remove(bool statusInsert)
        {
            if (statusInsert)
                moveLeft();
            int spt = xdNumberDuong();
            n -= spt;
            for (int i = posCursor; i < n; i++)
            {
                screen[i] = screen[i + spt];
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
        /// Fills a[0..11] with the window's cells without their signs, using blank for window cells
        /// past the content, so a needs at least 12 slots.
        /// </summary>
        public void pop(int blank, ref int[] a)
        {
            int r = padRight;
            if (padRight >= n) r = n - 1;
            for (int i = padLeft; i <= r; i++)
                if (screen[i] < 0)
                    a[i - padLeft] = -screen[i];
                else a[i - padLeft] = screen[i];
            for (int i = r + 1; i <= padRight; i++)
                a[i - padLeft] = blank;
        }
        /// <summary>
        /// Returns the first cell of the item under the cursor without its sign, or blank at the
        /// end of the content.
        /// </summary>
        public int pop(int blank)
        {
            if (posCursor >= n)
                return blank;
            if (screen[posCursor] < 0)
                return -screen[posCursor];
            return screen[posCursor];
        }
        /// <summary>
        /// Gives the length of the item at posCursor, counted up to and including its first
        /// non-positive cell: 1 at the end of the content, 0 beyond it.
        /// </summary>
        int xdNumberDuong()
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
                    i++;
                }
                return i - posCursor + 1;
            }
        }
        /// <summary>
        /// Gives the length of the item that ends just before pos. The scan starts at pos - 2
        /// because pos - 1 is that item's negated last cell, then walks left over positive cells.
        /// Example: cells 5, -7, 3, -4 with pos 4 stop at index 1 and give 2.
        /// </summary>
        int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0)
                return 0;
            else
            {
                int i = pos - 2;
                if (i < 0)
                    return 1;
                if (i == 0 && screen[i] == 0)
                    return 1;
                while (i >= 0 && screen[i] > 0)
                {
                    i--;
                }
                return pos - i - 1;
            }
        }
        /// <summary>
        /// Same count as xdNumberDuong() but from any start index.
        /// </summary>
        int xdNumberDuong(int pos)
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
