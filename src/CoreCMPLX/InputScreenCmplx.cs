using System;

namespace MIVIREX.CoreCMPLX
{
    /// <summary>
    /// Input line of up to 900 cells shown through an 11-cell window [padLeft, padRight]. A
    /// negative cell marks the last cell of a multi-cell item, so an item runs over positive cells
    /// and ends at the first cell that is not positive.
    /// </summary>
    public class InputScreenCmplx
    {
        public int posCursor;
        public int padLeft;
        public int padRight;
        public int[] screen;
        public int n;

        public event EventHandler OnChange;

        #region Hàm:: Khởi tạo

        /// <summary>
        /// Hàm khởi tạo InputScreen 11 số
        /// </summary>
        public InputScreenCmplx()
        {
            this.n = 0;
            this.posCursor = 0;
            this.padLeft = 0;
            this.padRight = 11;
            this.screen = new int[900];
        }
        #endregion

        #region Hàm:: Thay đổi màn hình 11 số

        /// <summary>
        /// Hàm refresh màn hình theo phép toán thêm dấu
        /// </summary>
        public void refreshAdd()
        {
            if (this.padRight > this.n)
                return;

            // Shifts the window right one item at a time until the whole item at the cursor fits
            // inside it.
            this.padRight = this.padLeft + 11;
            if (this.padRight < this.posCursor + this.xdNumberDuong() - 1)
            {
                this.padLeft += this.xdNumberDuong(this.padLeft);
                this.padRight = this.padLeft + 11;
                while (this.padRight < this.posCursor + this.xdNumberDuong() - 1)
                {
                    this.padLeft += this.xdNumberDuong(this.padLeft);
                    this.padRight = this.padLeft + 11;
                }
            }

            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }


        /// <summary>
        /// Hàm thêm một số (nguyên, hữu tỷ hoặc phân số) vào Màn hình
        /// </summary>
        /// <param name="a">Số hạng muốn thêm submodule</param>
        /// <param name="spt">số phần tử của số hạng thêm vào</param>
        public void add(int[] a, int spt, bool statusInsert)
        {
            if (statusInsert == false)
            {
                // In overwrite mode k is the size difference between the new item and the one it
                // replaces; the tail is moved right when k > 0 and left otherwise.
                int k = spt - xdNumberDuong();
                if (k > 0)
                {
                    for (int i = n - 1; i > posCursor; i--)
                    {
                        screen[i + k] = screen[i];
                    }
                }
                else
                {
                    for (int i = posCursor + spt; i < n + k; i++)
                    {
                        screen[i] = screen[i - k];
                    }
                }
                for (int i = 0; i < spt; i++)
                {
                    screen[i + posCursor] = a[i];      //Thêm input
                }
                // Negating the last cell marks the end of the new item.
                screen[spt - 1 + posCursor] = -a[spt - 1];

                // At the end of the line nothing is overwritten, so the full item length is added.
                if (posCursor >= n)
                    n += spt;
                else
                    n += k;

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

            this.refreshAdd();
            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Hàm cập nhật hiển thị số trong Màn hình sang bên phải
        /// </summary>
        public void moveLeft()
        {
            // Steps back over one whole item, then scrolls the window left when the previous item
            // still fits alongside the cursor item.
            this.posCursor -= this.xdNumberDuongTruoc(posCursor);
            if (this.padLeft > this.posCursor)
            {
                this.padLeft = this.posCursor;
                this.padRight = this.padLeft + 11;
            }

            int k = this.xdNumberDuongTruoc(padLeft);
            if (this.padLeft - k + 11 >= this.posCursor + this.xdNumberDuong() - 1)
            {
                this.padLeft -= k;
                this.padRight = this.padLeft + 11;
            }

            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Hàm cập nhật hiển thị số trong Màn hình sang bên trái
        /// </summary>
        public void moveRight()
        {
            if (this.posCursor >= this.n)
                return;

            this.posCursor += this.xdNumberDuong();
            this.refreshAdd();
            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Hàm xóa số tại con nháy trên Màn hình input
        /// </summary>
        public void remove(bool statusInsert)
        {
            // In insert mode the item before the cursor is deleted, as with backspace; otherwise
            // the item under the cursor is deleted.
            if (statusInsert == true)
                this.moveLeft();

            int k = this.xdNumberDuong();
            this.n -= k;
            for (int i = posCursor; i < n; i++)
            {
                this.screen[i] = this.screen[i + k];
            }

            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }

        /// <summary>
        /// Hàm chuyển InputScreen về trạng thái rỗng
        /// </summary>
        public void reNew()
        {
            this.n = 0;
            this.posCursor = 0;
            this.padLeft = 0;
            this.padRight = 11;

            if (this.OnChange != null)
            {
                EventArgs e = new EventArgs();
                OnChange(this, e);
            }
        }
        #endregion

        #region Hàm:: Lấy số trong màn hình input ra ngoài

        /// <summary>
        /// Hàm trả về các số trên màn hình input
        /// </summary>
        /// <param name="blank">Kí tự trống</param>
        /// <param name="a">Dãy ký tự trả về</param>
        public void pop(int blank, ref int[] a)
        {
            // Copies the visible window into a with end markers stripped; cells past the end of
            // the input are filled with blank, so a needs at least 12 slots.
            int t = this.padRight;
            if (this.padRight >= this.n)
                t = this.n - 1;

            for (int i = this.padLeft; i <= t; i++)
                if (this.screen[i] < 0)
                    a[i - this.padLeft] = -this.screen[i];
                else
                    a[i - this.padLeft] = this.screen[i];

            for (int i = t + 1; i <= this.padRight; i++)
                a[i - this.padLeft] = blank;//Số trống trên ouput
        }

        /// <summary>
        /// Hàm trả về số kết thúc bởi dấu tại postion
        /// </summary>
        /// <param name="blank">Kí tự trống</param>
        public int pop(int blank)
        {
            if (this.posCursor >= n)
                return blank;

            if (this.screen[posCursor] < 0)
                return -this.screen[posCursor];

            return this.screen[posCursor];
        }
        #endregion


        #region Hàm:: Lấy vị trí con nháy


        /// <summary>
        /// Xác định kích thước của số kết thúc bởi dấu tại posCursor trên màn input
        /// </summary>
        /// <returns>Kích thước ss của số tại vị trí hiện tại của con nháy</returns>
        private int xdNumberDuong()
        {
            if (this.posCursor > this.n)
                return 0;
            // At the end of the input the cursor stands on an empty cell, counted as size 1.
            if (this.posCursor == n)
                return 1;

            int k = this.posCursor;
            while (this.screen[k] > 0)
            {
                k++;
            }

            return k - this.posCursor + 1;
        }

        /// <summary>
        /// Size of the item that ends just before pos, found by scanning back from pos-2 over
        /// positive cells.
        /// </summary>
        private int xdNumberDuongTruoc(int pos)
        {
            if (pos == 0)
                return 0;

            int k = pos - 2;
            if (k < 0)
                return 1;

            if (k == 0 && this.screen[k] == 0)
                return 1;

            while (k >= 0 && this.screen[k] > 0)
            {
                k--;
            }

            return pos - k - 1;
        }

        /// <summary>
        /// Xác định kích thước của số kết thúc bởi dấu tại pos trên màn input
        /// </summary>
        /// <returns>Kích thước ss của số tại vị trí pos</returns>
        private int xdNumberDuong(int pos)
        {
            if (pos > this.n)
                return 0;
            if (pos == n)
                return 1;

            int k = pos;
            while (this.screen[k] > 0)
            {
                k++;
            }

            return k - pos + 1;
        }
        #endregion
    }
}
