using System;
using System.Windows.Forms;

namespace MIVIREX.CoreComp
{
	internal class InputScreenComp
	{

		/// <summary>
		/// Cursor index into screen; ranges from 0 to n, where n means the cursor sits after the
		/// last entry.
		/// </summary>
		public int posCursor;
		public int padLeft;
		public int padRight;
		/// <summary>
		/// Each entry spans one or more cells; its cells are positive except the last, which holds
		/// the negated value and marks the entry's end.
		/// </summary>
		public int[] screen;
		public int n;
		public event EventHandler OnChange;

		public InputScreenComp()
		{
			n = 0;
			posCursor = 0;
			padLeft = 0;
			// The visible window is padLeft to padRight inclusive, so 0..11 gives twelve cells.
			padRight = 11;
			screen = new int[900];
		}

		///<summary>
		/// Cập nhật lại vị trí Fromate
		/// Nếu hiển thị của chuỗi nhập vượt quá 12 ký tự thì hiển thị thêm
		///</summary>
		public void refreshAdd()
		{

			// While the window's right edge still lies past the end of the input, no scrolling is
			// needed.
			if (padRight > n)
				return;

			padRight = padLeft + 11;
			// Scroll right one whole entry at a time until the entry under the cursor fits inside
			// the window.
			if (padRight < posCursor + xdNumberDuong() - 1)
			{

				padLeft = padLeft + xdNumberDuong(padLeft);
				padRight = padLeft + 11;

				while (padRight < posCursor + xdNumberDuong() - 1)
				{

					padLeft = padLeft + xdNumberDuong(padLeft);
					padRight = padLeft + 11;
				}
			}

			// generate event
			if (OnChange != null)
			{
				EventArgs e = new EventArgs();
				OnChange(this, e);
			}
		}

		///<summary>
		/// Thêm ký tự số (hoặc phép toán Add ) vào màn hình nhập
		/// Tham số  : spt nếu a[] là số thì sẽ lững lượng ký số là số đếm được trừ thêm 2 (là sổ âm)
		/// Tham số  : a mảng số để thêm vào
		///</summary>
		public void add(int[] a, int spt, bool statusInsert)
		{
			int i, k;

			// -    nếu  true chèn vào trước con trỏ
			// -    dùng để tính toán phép toán sau
			// - nếu false chèn vào sau vị trí con trỏ
			if (statusInsert == false)
			{

				// i is the length difference between the new entry and the one it overwrites;
				// positive means the tail shifts right, negative means it shifts left.
				i = (int)((double)spt - xdNumberDuong());
				if (i > 0)
				{
					for (k = (int)((double)n - 1); k >= (double)posCursor + 1; k += -1)
						screen[k + i] = screen[k];

				}
				else
				{
					for (k = (int)((double)posCursor + spt); k <= (double)n + i - 1; k++)
						screen[k] = screen[k - i];
				}

				for (k = 0; k <= (double)spt - 1; k++)
					screen[(int)((double)k + posCursor)] = a[k];

				// Negating the last cell turns the run into a terminated entry, so a holds
				// positive values on entry.
				screen[(int)((double)spt - 1 + posCursor)] = -a[(int)((double)spt - 1)];

				if (posCursor >= n) // add at last
				{
					n = (int)((double)n + spt);
				}
				else // add into
				{
					n = (int)((double)n + i);
				}
				posCursor = (int)((double)posCursor + spt);
			}
			else
			{
				// Insert mode shifts the whole tail, including the entry at the cursor, right by
				// spt cells.
				for (k = n - 1; k >= posCursor; k += -1)
					screen[k + spt] = screen[k];

				for (k = 0; k <= spt - 1; k++)
					screen[k + posCursor] = a[k];

				screen[spt - 1 + posCursor] = -a[spt - 1];

				posCursor += spt;
				n += spt;
			}

			refreshAdd();
			
			// generate event
			if (OnChange != null)
			{
				EventArgs e = new EventArgs();
				OnChange(this, e);
			}
		}

		///<summary>
		/// Dịch vị trí con trỏ sang trái một vị trí
		///</summary>
		public void moveLeft()
		{

			// Step back over the whole previous entry, not one cell.
			posCursor = (int)((double)posCursor - xdNumberDuongTruoc(posCursor));

			if (padLeft > posCursor)
			{
				padLeft = posCursor;
				padRight = padLeft + 11;
			}

			int k = xdNumberDuongTruoc(padLeft);
			// Pull the window left by one entry when that still leaves the cursor's entry visible.
			if (!(padLeft - k + 11 < posCursor + xdNumberDuong() - 1))
			{
				padLeft = (int)((double)padLeft - k);
				padRight = padLeft + 11;
			}

			// generate event
			if (OnChange != null)
			{
				EventArgs e = new EventArgs();
				OnChange(this, e);
			}
		}

		///<summary>
		/// Dịch vị trí của con trỏ sang phải một vị trí
		///</summary>
		public void moveRight()
		{
			if (posCursor >= n)
			{
				return;
			}

			posCursor = (int)((double)posCursor + xdNumberDuong());
			refreshAdd();

			// generate event
			if (OnChange != null)
			{
				EventArgs e = new EventArgs();
				OnChange(this, e);
			}
		}

		///<summary>
		/// Xóa nhập vào bên phải con trỏ, nếu có cờ Insert thì xóa bên trái
		///</summary>
		public void remove(bool statusInsert)
		{

			// In insert mode the entry before the cursor is deleted; otherwise the entry at the
			// cursor is.
			if (statusInsert == true)
			// nếu cờ Insert (Change Mode) là true thì xem đây la lệnh xóa nên mình dịch con trỏ về bên trái
				moveLeft();

			int k = xdNumberDuong();
			// k counts cells of the entry at the cursor; with the cursor at n it is 1.
			n = n - k;

			for (int i = posCursor; i <= (double)n - 1; i++)
				screen[i] = screen[(int)((double)i + k)];

			// generate event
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

			// generate event
			if (OnChange != null)
			{
				EventArgs e = new EventArgs();
				OnChange(this, e);
			}
		}

		///<summary>
		/// Lấy ra 12 ký tự của màn hình nhập với các tham số sau
		/// TH: số có chữ số thu về chuỗi ký số
		/// TH: phép toán nguyên thu về -ký tự(với ký tự chỉ loại số hay loại phép toán)
		/// Tham số Blank: chuỗi ký tự trả về khi mục hiển thị kết thúc chuỗi nhập n
		///</summary>
		public void pop(int blank, ref int[] a)
		{
			int k = padRight;
			// Past the end of input, the remaining window cells are filled with blank.
			if (padRight >= n)
				k = n - 1;

			for  (int i = padLeft; i <= k; i++)
			{
				if (screen[i] < 0)
					a[i - padLeft] = -screen[i];
				else
					a[i - padLeft] = screen[i];
			}

			for (int i = k + 1; i <= padRight; i++)
				a[i - padLeft] = blank;
		}

		///<summary>
		/// Lấy ký tự nằm trưóc con trỏ màn hình nhập
		/// NẾU TRẢ VỀ DƯƠNG thì là ký số
		/// NẾU TRẢ VỀ ÂM thì là phép toán
		///</summary>
		public int pop(int blank)
		{
			if (posCursor >= n)
				return blank;
			else if (screen[posCursor] < 0)
				return -screen[posCursor];
			else
				return screen[posCursor];
		}

		///<summary>
		/// Xác định hiển thị sau con trỏ có bao nhiêu ký tự
		///</summary>
		private int xdNumberDuong()
		{

			// At n it returns 1 so the cursor still occupies one visible cell.
			if (posCursor > n)
				return 0;
			else if (posCursor == n)
				return 1;
			else
			{

				int k = posCursor;
				// Scan to the first non-positive cell, the end marker; the count includes it.
				while (screen[k] > 0)
					k++;

				return (k - posCursor + 1);
			}
		}

		///<summary>
		/// Xác định hiển thị trước con trỏ có bao nhiêu ký tự
		///</summary>
		private int xdNumberDuongTruoc(int pos)
		{

			if (pos == 0)
				return 0;
			else
			{
				// pos-1 is the end marker of the previous entry, so scanning starts one cell
				// before it.
				int k = pos - 2;
				if (k < 0)
					return 1;
				else if (k == 0 && screen[k] == 0)
					return 1;
				else
				{

					// Stop at the previous entry's end marker or the start of the array; the entry
					// length is the distance back to it.
					while (k >= 0 && screen[k] > 0)
						k += -1;

					return (pos - k - 1);
				}
			}
		}

		///<summary>
		/// Xác định hiển thị sau padLeft có bao nhiêu ký tự
		///</summary>
		private int xdNumberDuong(int pos)
		{

			if (pos > n)
				return 0;
			else if (pos == n)
				return 1;
			else
			{

				int k = pos;
				while (screen[k] > 0)
					k++;

				return (k - pos + 1);
			}
		}

	}

}
