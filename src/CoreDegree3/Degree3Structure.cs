/*
 * Holds the state behind a cubic-equation mode. InputScreenDegree3 edits the entered key codes,
 * Degree3Solve finds the roots of a·x³+b·x²+c·x+d with complex coefficients, and Degree3Status
 * steps through the four coefficients and then the roots. In the screen buffer each key token
 * fills consecutive cells, and the code in its last cell is stored negated. Cursor moves, deletion
 * and the 12-cell view window padLeft..padRight all step over whole tokens, which they find
 * through that sign. Moving down past the last coefficient runs Degree3Status.solve, which
 * reorders or completes the roots whenever Degree3Solve.Solve returns false.
 */
using System;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreDegree3
{
	class InputScreenDegree3
	{
		public event EventHandler OnChange;
		public int posCursor;
		public int padLeft;
		public int padRight;
		/// <summary>
		/// Because a negative code marks the last cell of a token, readers take the absolute value.
		/// </summary>
		public int[] screen;
		public int n;

		public InputScreenDegree3()
		{
			n = 0;
			posCursor = 0;
			padLeft = 0;
			padRight = 11;
			screen = new int[900];
		}

		public void refreshAdd()
		{

			// While padRight is past n no scrolling is needed, and the method returns without
			// raising OnChange.
			if (padRight > n) return;
			padRight = padLeft + 11;
			// Scrolls right one whole token at a time until the window, 12 cells from padLeft,
			// reaches the last cell of the token under the cursor.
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
		public void add(int[] a, int spt, bool statusInsert)
		{
			if (statusInsert == false)
			{
				// Overwrite replaces the token at the cursor, so the tail moves by the difference
				// in length. At the end of the text xdNumberDuong returns 1 and n grows by spt
				// instead.
				int delta = spt - xdNumberDuong();
				if (delta > 0)
				{
					for (int i = n - 1; i > posCursor; i--)
					{
						screen[i + delta] = screen[i];
					}
				}
				else
				{
					for (int i = posCursor + spt; i < n + delta; i++)
					{
						screen[i] = screen[i - delta];
					}
				}
				for (int i = 0; i < spt; i++)
				{
					screen[i + posCursor] = a[i];
				}
				// Negating the last written code marks where the token ends, which the
				// xdNumberDuong helpers rely on.
				screen[spt - 1 + posCursor] = -a[spt - 1];
				if (posCursor < n) n += delta;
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


		public void moveLeft()
		{
			posCursor -= xdNumberDuongTruoc(posCursor);
			if (padLeft > posCursor)
			{
				padLeft = posCursor;
				padRight = padLeft + 11;
			}
			// Also scrolls back one token if a window starting there would still cover the token
			// under the cursor.
			int x = xdNumberDuongTruoc(padLeft);
			if (padLeft - x + 11 >= posCursor + xdNumberDuong() - 1)
			{
				padLeft -= x ;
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

		public void remove(bool statusInsert)
		{

			// In insert mode the token left of the cursor is removed, so the cursor first moves
			// onto it.
			if (statusInsert)
				moveLeft();
			int delta = xdNumberDuong();
			n -= delta;
			for (int i = posCursor; i < n; i++)
			{
				screen[i] = screen[i + delta];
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
		/// Copies the 12 visible cells into a as absolute codes and fills cells past the end of the
		/// text with blank, so a needs at least 12 entries.
		/// </summary>
		public void pop(int blank, ref int[] a)
		{
			int tmpRight = padRight;
			if(padRight>=n) tmpRight=n-1;
			for (int i = padLeft; i <= tmpRight; i++)
			{
				if (screen[i] < 0) a[i - padLeft] = -screen[i];
				else a[i - padLeft] = screen[i];
			}
			for (int i = tmpRight+1; i <= padRight; i++)
			{
				a[i - padLeft] = blank;
			}
		}
		public int pop(int blank)
		{
			if (posCursor >= n) return blank;
			else if (screen[posCursor] < 0) return -screen[posCursor];
			return screen[posCursor];
		}

		/// <summary>
		/// Gives the length of the token at the cursor by counting up to and including the first
		/// non-positive cell. For example, cells [5,7,-3] give 3; at the end of the text a one-cell
		/// slot is assumed.
		/// </summary>
		private int xdNumberDuong()
		{
			if (posCursor > n) return 0;
			else if (posCursor == n) return 1;

			int i = posCursor;
			while (screen[i] > 0)
			{
				i++;
			}
			return i - posCursor+1;
		}

		/// <summary>
		/// Gives the length of the token ending before pos. Cell pos-1 is that token's negative
		/// end, so the scan starts at pos-2. For example, cells [-4,5,7,-3] with pos 4 stop at i 0,
		/// giving 4-0-1 = 3.
		/// </summary>
		private int xdNumberDuongTruoc(int pos)
		{
			if (pos == 0) return 0;
			int i = pos - 2;
			if (i < 0) return 1;
			if (i == 0 && screen[i] == 0) return 1;
			while (i >= 0 && screen[i] > 0)
			{
				i--;
			}
			return pos - i - 1;
		}

		private int xdNumberDuong(int pos)
		{
			if (pos > n) return 0;
			else if (pos == n) return 1;

			int i = pos;
			while (screen[i] > 0)
			{
				i++;
			}
			return i - pos + 1;
		}
	}
    class Degree3Solve
    {
    	private CmplxNumber a, b, c, d;
    	public int soNghiem;
    	public CmplxNumber[] tapNghiem;
    	public Degree3Solve(CmplxNumber _a, CmplxNumber _b, CmplxNumber _c, CmplxNumber _d)
    	{
    		tapNghiem = new CmplxNumber[3];
    		a = _a;
    		b = _b;
    		c = _c;
    		d = _d;
    	}
    	/// <summary>
    	/// Returns true when the roots are final (d is zero, or a triple root) and false in the
    	/// other cases, whose roots Degree3Status reorders or completes.
    	/// </summary>
    	public bool Solve()
    	{
    		// With d zero, x = 0 is a root and the other two come from a·x²+b·x+c. A zero
    		// discriminant gives a double root, which is counted as two roots.
    		if (d == CmplxNumber.num0)
    		{
    			CmplxNumber delta = b*b - (CmplxNumber)4.0*a*c;
    			tapNghiem[0] = CmplxNumber.num0;
    			tapNghiem[0].inDaiSo = -1;
    			tapNghiem[1] = (CmplxNumber.num0 - b + MathCmplx.Sqrt(delta))/((CmplxNumber)2.0*a);
    			tapNghiem[2] = (CmplxNumber.num0 - b - MathCmplx.Sqrt(delta))/((CmplxNumber)2.0*a);
    			tapNghiem[1].inDaiSo = -1;
    			tapNghiem[2].inDaiSo = -1;
    			if(delta==CmplxNumber.num0) soNghiem = 2;
    			else soNghiem = 3;
    			return true;
    		}
    		b /= a;
    		c /= a;
    		d /= a;
    		a = (CmplxNumber)1.0;
    		// Neu bai toan khong thong thuong chut nao
    		
    		CmplxNumber p = c - b*b/(CmplxNumber)3.0;
    		CmplxNumber q = d + (CmplxNumber)2.0*b*b*b/(CmplxNumber)27.0 - b*c/(CmplxNumber)3.0;
    		if (p == CmplxNumber.num0 && q == CmplxNumber.num0)
    		{
    			soNghiem = 1;
    			tapNghiem[0] = CmplxNumber.num0 - b/(CmplxNumber)3.0;
    			return true;
    		}
    		// checker is four times the discriminant q²/4 + p³/27. A real part within 1e-10 of
    		// zero is treated as zero, and only real parts choose the branch.
    		CmplxNumber checker = q*q + (CmplxNumber)4.0*p*p*p/(CmplxNumber)27.0;
    		if (MathFraction.Abs(checker.Real) <= (Fraction)1e-10) checker = CmplxNumber.num0;
    		// For a positive value there is one real root by Cardano's formula, and a negative
    		// radicand uses −∛(−x). For example, t³+3t−4 gives checker 20, and ∛4.236 − ∛0.236 ≈
    		// 1.618 − 0.618 = 1.
    		if(checker.Real > CmplxNumber.num0.Real)
    		{
    			soNghiem = 1;
    			CmplxNumber x = (CmplxNumber.num0 - q + MathCmplx.Sqrt(checker))/(CmplxNumber)2.0;
    			if(x.Real >= CmplxNumber.num0.Real) tapNghiem[0] = MathCmplx.Pow(x, (CmplxNumber)1.0/(CmplxNumber)3.0);
    			else tapNghiem[0] = CmplxNumber.num0 - MathCmplx.Pow(CmplxNumber.num0-x, (CmplxNumber)1.0/(CmplxNumber)3.0);
    			x = (CmplxNumber.num0 - q - MathCmplx.Sqrt(checker))/(CmplxNumber)2.0;
    			if(x.Real >= CmplxNumber.num0.Real) tapNghiem[0] += MathCmplx.Pow(x, (CmplxNumber)1.0/(CmplxNumber)3.0);
    			else tapNghiem[0] -= MathCmplx.Pow(CmplxNumber.num0-x, (CmplxNumber)1.0/(CmplxNumber)3.0);
    		}
    		// A negative discriminant gives three real roots by the trigonometric form. The
    		// arc-cosine takes +q, so base2 is negated for any q other than 0 (where the roots
    		// are symmetric and either sign gives them).
    		if(checker.Real < CmplxNumber.num0.Real)
    		{
    			soNghiem = 3; 
    			CmplxNumber alpha = (CmplxNumber)Math.Acos((q*MathCmplx.Sqrt((CmplxNumber)27.0)/MathCmplx.Sqrt((CmplxNumber)(-4.0)*MathCmplx.Pow(p, (CmplxNumber)3.0))).Real.Value);
    			CmplxNumber base2 = MathCmplx.Sqrt((CmplxNumber)(-4.0)*p/(CmplxNumber)3.0);
    			if (q.Real != CmplxNumber.num0.Real) base2 = CmplxNumber.num0 - base2;
    			CmplxNumber pi = (CmplxNumber)Math.PI;
    			tapNghiem[0] = base2 * (CmplxNumber)Math.Cos((alpha/(CmplxNumber)3.0).Real.Value);
    			tapNghiem[1] = base2 * (CmplxNumber)Math.Cos(((alpha+(CmplxNumber)2.0*pi)/(CmplxNumber)3.0).Real.Value);
    			tapNghiem[2] = base2 * (CmplxNumber)Math.Cos(((alpha+(CmplxNumber)4.0*pi)/(CmplxNumber)3.0).Real.Value);
    		}
    		// For zero there is a single root 3q/p and a double root −3q/(2p). For example,
    		// t³−3t+2 (p −3, q 2) gives −2 and 1.
    		if(checker.Real == CmplxNumber.num0.Real)
    		{
    			soNghiem = 2;
    			tapNghiem[0] = (CmplxNumber)3.0 * q / p;
    			tapNghiem[1] = (CmplxNumber)(-3.0) * q / (CmplxNumber)2.0 / p;
    		}
    		for (int i = 0; i < soNghiem; i++)
    		{
    			tapNghiem[i] = tapNghiem[i] - b / (CmplxNumber)3.0;
    		}
    		// When the normalised d has a zero real part, any root whose real part is below 1e-15
    		// in magnitude becomes zero.
    		for (int i = 0; i < soNghiem; i++)
    		{
    			if (MathFraction.Abs(tapNghiem[i].Real) < (Fraction)1e-15)
    			{
    				if (d.Real == Fraction.num0)
    				{
    					tapNghiem[i] = CmplxNumber.num0;
    				}
    			}
    		}
    		return false;
    	}
    }
	class Degree3Status
	{
		private CmplxNumber[] heso;
		private int iHeso;

		private CmplxNumber[] tapNghiem;
		private int iNghiem;

		private int soNghiem;
		public bool isShowResult;

		public int SoNghiem
		{
			get
			{
				return soNghiem;
			}
		}
		public event EventHandler changeStatus;

		public void restart()
		{
			soNghiem = 0;
			iNghiem = 0;
			isShowResult = false;
			iHeso = 0;
		}
		/// <summary>
		/// Does synthetic division of the cubic by (x − tapNghiem[0]), giving the quotient q4·x² +
		/// q3·x + q2; the remainder is not computed.
		/// </summary>
		private void chiaHorner(ref CmplxNumber q4, ref CmplxNumber q3, ref CmplxNumber q2)
		{
			CmplxNumber a1 = tapNghiem[0];
			CmplxNumber a = heso[0];
			CmplxNumber b = heso[1];
			CmplxNumber c = heso[2];
			CmplxNumber d = heso[3];
			q4 = a;
			q3 = q4 * a1 + b;
			q2 = q3 * a1 + c;
		}
		public void xdNghiemAo()
		{
			CmplxNumber a = CmplxNumber.num0, b = CmplxNumber.num0, c = CmplxNumber.num0;
			chiaHorner(ref a, ref b, ref c);
			CmplxNumber delta = b * b - (CmplxNumber)4.0 * a * c;
			tapNghiem[1] = (CmplxNumber.num0 - b + MathCmplx.Sqrt(delta))/((CmplxNumber)2.0 * a);
			tapNghiem[2] = (CmplxNumber.num0 - b - MathCmplx.Sqrt(delta))/((CmplxNumber)2.0 * a);
		}

		public Degree3Status()
		{
			heso = new CmplxNumber[4];
			for (int i = 0; i < 4; i++)
				heso[i] = CmplxNumber.num0;
			iHeso = 0;

			tapNghiem = new CmplxNumber[3];
			iNghiem = 0;
		}

		public void solve()
		{
			// A zero leading coefficient means the equation is not a cubic.
			if (heso[0] == CmplxNumber.num0) throw new MathError();
			CmplxNumber a = heso[0];
			CmplxNumber b = heso[1];
			CmplxNumber c = heso[2];
			CmplxNumber d = heso[3];
			Degree3Solve x = new Degree3Solve(a,b,c,d);
			if (heso[0] == CmplxNumber.num0) throw new MathError();
			if (x.Solve() == true)
			{
				soNghiem = x.soNghiem;
				for (int i = 0; i < soNghiem; i++)
				{
					tapNghiem[i] = x.tapNghiem[i];
					tapNghiem[i].inDaiSo = -1;
				}
			}
			else
			{
				if (x.soNghiem == 3)
				{
					tapNghiem[0] = x.tapNghiem[1];
					tapNghiem[1] = x.tapNghiem[0];
					tapNghiem[2] = x.tapNghiem[2];
					soNghiem = 3;
				}
				else if (x.soNghiem == 2)
				{
					tapNghiem[0] = x.tapNghiem[0];
					tapNghiem[1] = x.tapNghiem[1];
					soNghiem = 2;
				}
				else
				{
					// Cardano found one root, so the other two come from dividing the cubic by it.
					tapNghiem[0] = x.tapNghiem[0];
					xdNghiemAo();
					soNghiem = 3;
				}
				tapNghiem[0].inDaiSo = -1;
				tapNghiem[1].inDaiSo = -1;
				tapNghiem[2].inDaiSo = -1;
			}
		}

		/// <summary>
		/// Going past the last coefficient solves and shows the roots, and going past the last root
		/// returns to coefficient entry. changeStatus is raised only on these switches.
		/// </summary>
		public void moveDown()
		{
			if (isShowResult == false)
			{
				iHeso++;
				if (iHeso >= 4)
				{
					iHeso = 0;
					iNghiem = 0;
					isShowResult = true;
					solve();
					if (changeStatus != null)
					{
						EventArgs e = new EventArgs();
						changeStatus(this, e);
					}
				}
			}
			else
			{
				iNghiem++;
				if (iNghiem >= soNghiem)
				{
					iHeso = 0;
					iNghiem = 0;
					isShowResult = false;
					if (changeStatus != null)
					{
						EventArgs e = new EventArgs();
						changeStatus(this, e);
					}
				}
			}
		}

		/// <summary>
		/// Moves within the current list and stops at its end, without switching lists or solving.
		/// </summary>
		public void moveDownLightly()
		{
			if (isShowResult == false)
			{
				iHeso++;
				if (iHeso >= 4)
				{
					iHeso--;
				}
			}
			else
			{
				iNghiem++;
				if (iNghiem >= soNghiem)
				{
					iNghiem--;
				}
			}
		}

		public void moveUpLightly()
		{
			if (isShowResult == false)
			{
				iHeso--;
				if (iHeso < 0)
				{
					iHeso++;
				}
			}
			else
			{
				iNghiem--;
				if (iNghiem < 0)
				{
					iNghiem++;
				}
			}
		}

		public CmplxNumber popValue
		{
			get
			{
				if (isShowResult == false) return heso[iHeso];
				return tapNghiem[iNghiem];
			}
		}

		public Degree3Position popPosition
		{
			get
			{
				// Coefficients map to positions 0–3 and roots to 4 onward.
				if (isShowResult)
					return (Degree3Position)(4 + iNghiem);
				return (Degree3Position)iHeso;
			}	
		}

		public bool padUp
		{
			get
			{
				if (isShowResult == false) return iHeso != 0;
				return iNghiem != 0;
			}
		}

		public bool padDown
		{
			get
			{
				if (isShowResult == false) return iHeso != 3;
				if (soNghiem == 1) return false;
				return iNghiem != soNghiem - 1;
			}
		}

		public bool isNghiemAo
		{
			get
			{
				if (isShowResult == false) return false;
				if (tapNghiem[iNghiem].Image == Fraction.num0) return false;
				return true;
			}
		}

		/// <summary>
		/// Does nothing while roots are shown; otherwise it writes the value and its inDegree into
		/// the selected coefficient.
		/// </summary>
		public void store(Fraction x)
		{
			if (isShowResult == true)
				return;
			heso[iHeso] = (CmplxNumber)x;
			heso[iHeso].inDegree = x.inDegree;
			heso[iHeso].inDaiSo = 1;
		}
	}
}
