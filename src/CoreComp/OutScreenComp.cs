using System;
using MIVIREX.Config;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.LCD;
namespace MIVIREX.CoreComp
{
	/// <summary>
	/// Renders a Fraction onto the LCD: arrayR holds 11 digit cells (index 0 is rightmost), arrayRm
	/// 10 separator marks between them, arrayExp 3 exponent cells.
	/// </summary>
	public class OutScreenComp
	{
		public OutScreenComp()
		{
			this.r9m = OutScreen.r9m;
			this.r8m = OutScreen.r8m;
			this.r7m = OutScreen.r7m;
			this.r6m = OutScreen.r6m;
			this.r5m = OutScreen.r5m;
			this.r4m = OutScreen.r4m;
			this.r3m = OutScreen.r3m;
			this.r2m = OutScreen.r2m;
			this.r1m = OutScreen.r1m;
			this.r0m = OutScreen.r0m;
			this.r10 = OutScreen.r10;
			this.r9 = OutScreen.r9;
			this.r8 = OutScreen.r8;
			this.r7 = OutScreen.r7;
			this.r6 = OutScreen.r6;
			this.r5 = OutScreen.r5;
			this.r4 = OutScreen.r4;
			this.r3 = OutScreen.r3;
			this.r2 = OutScreen.r2;
			this.r1 = OutScreen.r1;
			this.r0 = OutScreen.r0;
			this.exp0 = OutScreen.exp0;
			this.exp1 = OutScreen.exp1;
			this.exp2 = OutScreen.exp2;
			this.x10 = OutScreen.x10;
			this.angleP = OutScreen.angleP;
			this.riP = OutScreen.riP;
			this.iP = OutScreen.iP;
			this.arrayR = new LCDPictureBox[]
			{
				this.r0,
				this.r1,
				this.r2,
				this.r3,
				this.r4,
				this.r5,
				this.r6,
				this.r7,
				this.r8,
				this.r9,
				this.r10
			};
			this.arrayRm = new LCDPictureBox[]
			{
				this.r0m,
				this.r1m,
				this.r2m,
				this.r3m,
				this.r4m,
				this.r5m,
				this.r6m,
				this.r7m,
				this.r8m,
				this.r9m
			};
			this.arrayExp = new LCDPictureBox[]
			{
				this.exp0,
				this.exp1,
				this.exp2
			};
		}

		/// <summary>
		/// Assigning a new value resets iEng to -1, so the next engineering step starts from the
		/// value's own exponent.
		/// </summary>
		private Fraction ans
		{
			get
			{
				return this.mAns;
			}
			set
			{
				this.iEng = -1;
				this.mAns = value;
			}
		}

		public void refresh()
		{
			this.Draw(this.ans);
		}

		public void Draw()
		{
			this.ans = StaMemoryComp.Ans;
			if (this.ans.inDegree == 1)
			{
				this.DrawDegree();
				this.inNumberStatus = NumberStatus.Degree;
				return;
			}
			if (this.ans.CanDrawFraction)
			{
				this.DrawFraction(this.ans);
				// Fraction display mode is PhanSo + 1, so the enum values after the fraction base
				// must follow the PhanSo setting's order.
				this.inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
				return;
			}
			this.DrawNotFraction(this.ans);
			this.inNumberStatus = NumberStatus.ThapPhan;
		}

		public void Draw(Fraction x)
		{
			this.ans = x;
			if (this.ans.inDegree == 1)
			{
				this.DrawDegree();
				this.inNumberStatus = NumberStatus.Degree;
				return;
			}
			if (this.ans.CanDrawFraction)
			{
				this.DrawFraction(this.ans);
				this.inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
				return;
			}
			this.DrawNotFraction(this.ans);
			this.inNumberStatus = NumberStatus.ThapPhan;
		}

		public void DrawABCDC()
		{
			Fraction fraction = default(Fraction);
			// Toggles between the ABC and DC forms; if the value is not a fraction and cannot be
			// parsed into one, nothing is redrawn and the mode stays as it was.
			if (this.inNumberStatus == NumberStatus.ABC)
			{
				if (this.ans.CanDrawFraction)
				{
					this.DrawFraction(this.ans, true);
				}
				else
				{
					if (!this.ans.TryToParseFraction(ref fraction))
					{
						return;
					}
					this.DrawFraction(fraction, true);
				}
				this.inNumberStatus = NumberStatus.DC;
				return;
			}
			if (this.ans.CanDrawFraction)
			{
				this.DrawFraction(this.ans, false);
			}
			else
			{
				if (!this.ans.TryToParseFraction(ref fraction))
				{
					return;
				}
				this.DrawFraction(fraction, false);
			}
			this.inNumberStatus = NumberStatus.ABC;
		}

		public void DrawEngUp()
		{
			string[] array = this.ans.ConvertToEng(Configure.DisplayInteger).Split(new char[]
			{
				'E'
			});
			string text = array[0];
			text = this.normalizeStringNumber(text);
			string text2 = "+000";
			if (array.Length == 2)
			{
				text2 = array[1];
			}
			// First press only records the current exponent; later presses raise it by 3 and shift
			// the mantissa down to match.
			if (this.iEng != -1)
			{
				this.iEng += 3;
				int num = Convert.ToInt32(text2);
				int num2 = this.iEng - num;
				// If the target exponent is below the actual one, this step is undone and the
				// other direction is tried; e.g. iEng 0 against exponent +5 gives -5, so 0+3+3-3 =
				// 3 is drawn by DrawEngDown.
				if (num2 < 0)
				{
					this.iEng += 3;
					this.DrawEngDown();
					return;
				}
				Fraction value = (Fraction)((double)Convert.ToDouble(text));
				value /= MathFraction.Pow((Fraction)10.0, (Fraction)((double)num2));
				string[] array2 = value.ConvertToIntegerString(22).Split(new char[]
				{
					'E'
				});
				// If the shifted mantissa still needs an exponent, the step is undone and the
				// display is left unchanged.
				if (array2.Length != 1 && (array2.Length != 2 || !(array2[1] == "")))
				{
					this.iEng -= 3;
					return;
				}
				text = array2[0];
				text = this.normalizeStringNumber(text);
				num = this.iEng;
				string str = "";
				// Exponent is zero-padded to three digits with an explicit sign; e.g. -6 becomes
				// "-006".
				if (Math.Abs(num) < 10)
				{
					str = "00" + Math.Abs(num).ToString();
				}
				else if (Math.Abs(num) < 100)
				{
					str = "0" + Math.Abs(num).ToString();
				}
				else
				{
					str = Math.Abs(num).ToString();
				}
				if (num < 0)
				{
					str = "-" + str;
				}
				else
				{
					str = "+" + str;
				}
				text2 = str;
			}
			else
			{
				this.iEng = Convert.ToInt32(text2);
			}
			this.DrawPreE(text);
			this.DrawPostEEng(text2);
		}

		public void DrawEngDown()
		{
			string[] array = this.ans.ConvertToEng(Configure.DisplayInteger).Split(new char[]
			{
				'E'
			});
			string text = array[0];
			text = this.normalizeStringNumber(text);
			string text2 = "+000";
			if (array.Length == 2)
			{
				text2 = array[1];
			}
			if (this.iEng != -1)
			{
				this.iEng -= 3;
				int num = Convert.ToInt32(text2);
				int num2 = num - this.iEng;
				if (num2 < 0)
				{
					this.iEng -= 3;
					this.DrawEngUp();
					return;
				}
				Fraction value = (Fraction)((double)Convert.ToDouble(text));
				value *= MathFraction.Pow((Fraction)10.0, (Fraction)((double)num2));
				string[] array2 = value.ConvertToIntegerString(Configure.DisplayInteger).Split(new char[]
				{
					'E'
				});
				// DrawEngDown uses the configured width rather than 22, so a mantissa that no
				// longer fits undoes the step.
				if (array2.Length != 1)
				{
					this.iEng += 3;
					return;
				}
				text = array2[0];
				text = this.normalizeStringNumber(text);
				num = this.iEng;
				string str = "";
				if (Math.Abs(num) < 10)
				{
					str = "00" + Math.Abs(num).ToString();
				}
				else if (Math.Abs(num) < 100)
				{
					str = "0" + Math.Abs(num).ToString();
				}
				else
				{
					str = Math.Abs(num).ToString();
				}
				if (num < 0)
				{
					str = "-" + str;
				}
				else
				{
					str = "+" + str;
				}
				text2 = str;
			}
			else
			{
				this.iEng = Convert.ToInt32(text2);
			}
			this.DrawPreE(text);
			this.DrawPostEEng(text2);
		}

		public void DrawThapPhanPhanSo()
		{
			if (this.inNumberStatus == NumberStatus.ThapPhan)
			{
				Fraction fraction = default(Fraction);
				if (this.ans.CanDrawFraction)
				{
					this.DrawFraction(this.ans);
				}
				else
				{
					if (!this.ans.TryToParseFraction(ref fraction))
					{
						return;
					}
					this.DrawFraction(fraction);
				}
				this.inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
				return;
			}
			this.DrawNotFraction(this.ans);
			this.inNumberStatus = NumberStatus.ThapPhan;
		}

		public void DrawDegreeThapPhan()
		{
			if (this.inNumberStatus == NumberStatus.Degree)
			{
				this.DrawNotFraction(this.ans);
				this.inNumberStatus = NumberStatus.ThapPhan;
				return;
			}
			if (!this.ans.CanDrawDegree)
			{
				return;
			}
			this.DrawDegree();
			this.inNumberStatus = NumberStatus.Degree;
		}

		public void DrawFraction(Fraction x)
		{
			string fraction = x.ConvertToString(Configure.PhanSo != 0);
			int[] array = new int[11];
			this.transToScreenOutput(fraction, ref array);
			for (int i = 0; i < 11; i++)
			{
				this.arrayR[i].Image = array[i];
			}
			this.DrawPostE("");
			for (int i = 0; i < 10; i++)
			{
				this.arrayRm[i].Image = 131;
			}
		}

		public void DrawFraction(Fraction x, bool isDC)
		{
			string fraction = x.ConvertToString(isDC);
			int[] array = new int[11];
			this.transToScreenOutput(fraction, ref array);
			for (int i = 0; i < 11; i++)
			{
				this.arrayR[i].Image = array[i];
			}
			this.DrawPostE("");
			for (int i = 0; i < 10; i++)
			{
				this.arrayRm[i].Image = 131;
			}
		}

		/// <summary>
		/// Maps exponents from -15 to 12 in steps of 3 to prefix glyphs; any other value falls back
		/// to the glyph for 12.
		/// </summary>
		public int convertToEng(int k)
		{
			switch (k)
			{
			case -15:
				return 166;
			case -12:
				return 167;
			case -9:
				return 168;
			case -6:
				return 169;
			case -3:
				return 170;
			case 3:
				return 171;
			case 6:
				return 172;
			case 9:
				return 173;
			case 12:
				return 174;
			}
			return 174;
		}

		public void DrawEng(Fraction x)
		{
			string[] array = x.ConvertToEng(Configure.DisplayInteger).Split(new char[]
			{
				'E'
			});
			string fraction = array[0];
			fraction = this.normalizeStringNumber(fraction);
			string text = "+000";
			if (array.Length == 2)
			{
				text = array[1];
			}
			this.DrawPreE(fraction);
			this.DrawPostE(text);
			int num = Convert.ToInt32(text);
			if (num != 0)
			{
				// Exponents outside -15..12 have no prefix glyph, so the engineering indicator is
				// turned off instead.
				if (num < -15 || num > 12)
				{
					Configure.disableEng();
					return;
				}
				Screen.e11.Image = this.convertToEng(num);
				Screen.e10.Image = 127;
				Configure.enableEng();
			}
		}

		public void DrawNotFraction(Fraction x)
		{
			if (Configure.Eng)
			{
				this.DrawEng(x);
				return;
			}
			string[] array = x.ConvertToIntegerString(Configure.DisplayInteger).Split(new char[]
			{
				'E'
			});
			string fraction = array[0];
			fraction = this.normalizeStringNumber(fraction);
			string st = "";
			if (array.Length == 2)
			{
				st = array[1];
			}
			this.DrawPreE(fraction);
			this.DrawPostE(st);
		}

		private int changeNumberToID(char st, int vt)
		{
			if (st != '-')
			{
				// Digit '0'..'9' map to glyph ids 1..10; a minus uses a different glyph in the
				// leftmost cell (position 10).
				return 1 + (int)(st - '0');
			}
			if (vt != 10)
			{
				return 138;
			}
			return 135;
		}

		/// <summary>
		/// Returns how many characters follow the first occurrence of key, or -1 if it is absent;
		/// e.g. "12.34" with '.' gives 2.
		/// </summary>
		public static int stringChar(string st, char key)
		{
			int num = 0;
			int length = st.Length;
			while (num < length && st[num] != key)
			{
				num++;
			}
			if (num >= length)
			{
				return -1;
			}
			return length - num - 1;
		}

		/// <summary>
		/// Removes the dot and returns the number of digits after it (0 if none), which DrawPreE
		/// uses as the mark position; "12.34" becomes "1234" and returns 2.
		/// </summary>
		public static int whereDot(ref string st)
		{
			int num = OutScreenComp.stringChar(st, '.');
			if (num >= 0)
			{
				int length = st.Length;
				char[] array = st.ToCharArray();
				for (int i = length - 1 - num; i < length - 1; i++)
				{
					array[i] = array[i + 1];
				}
				array[length - 1] = '\0';
				st = new string(array, 0, length - 1);
			}
			else
			{
				num = 0;
			}
			return num;
		}

		private string normalizeStringNumber(string st)
		{
			string text = "";
			int num = 0;
			int num2 = 0;
			// Keeps at most 10 digits, not counting dot or minus, so the result fits the digit
			// cells.
			while (num < st.Length && num2 < 10)
			{
				if (st[num] != '.' && st[num] != '-')
				{
					num2++;
				}
				num++;
			}
			if (num < st.Length)
			{
				text = st.Remove(num);
			}
			else
			{
				text = st;
			}
			// A dot is always present so the trailing zero trim below stops at it instead of
			// eating integer digits.
			if (!text.Contains("."))
			{
				text += ".";
			}
			// Trailing zeros are trimmed only in Norm (DisplayInteger 20 and up); Fix and Sci keep them.
			if (Configure.DisplayInteger >= 20)
			{
				while (text[text.Length - 1] == '0')
				{
					text = text.Remove(text.Length - 1);
				}
			}
			return text;
		}

		private void transToScreenOutput(string fraction, ref int[] output)
		{
			int length = fraction.Length;
			for (int i = length - 1; i >= 0; i--)
			{
				if (fraction[i] != '|')
				{
					// Characters are written right-to-left, so output[0] is the last character of
					// the string.
					output[length - 1 - i] = this.changeNumberToID(fraction[i], length - 1 - i);
				}
				else
				{
					output[length - 1 - i] = 142;
				}
			}
			if (length < 10)
			{
				for (int i = length; i < 10; i++)
				{
					output[i] = 136;
				}
			}
			// Cell 10 gets the blank glyph only when the text is shorter than 11; an 11-character
			// text fills it.
			if (length < 11)
			{
				output[10] = 137;
			}
		}

		private void transToScreenOutputE(string st, ref int[] output)
		{
			int length = st.Length;
			if (length == 0)
			{
				output[0] = 132;
				output[1] = 132;
				output[2] = 139;
				return;
			}
			// Expects a sign followed by three digits such as "+012"; only the last two digits are
			// drawn, into cells 1 and 0.
			if (st[0] != '-')
			{
				output[2] = 139;
			}
			else
			{
				output[2] = 140;
			}
			for (int i = 2; i < 4; i++)
			{
				output[3 - i] = (int)(11 + (st[i] - '0'));
			}
		}

		private int transToScreenOutputNotFaction(string st, ref int[] output)
		{
			int result = OutScreenComp.whereDot(ref st);
			int length = st.Length;
			for (int i = length - 1; i >= 0; i--)
			{
				output[length - 1 - i] = this.changeNumberToID(st[i], length - 1 - i);
			}
			if (length < 10)
			{
				for (int i = length; i < 10; i++)
				{
					output[i] = 136;
				}
			}
			if (length < 11)
			{
				output[10] = 137;
			}
			return result;
		}

		private int transToScreenOutputDegree(string st, ref int[] output)
		{
			int num = st.Length - 1 - st.IndexOf('.');
			st = st.Replace(".", "");
			int length = st.Length;
			for (int i = length - 1; i >= 0; i--)
			{
				if (st[i] != '`')
				{
					output[length - 1 - i] = this.changeNumberToID(st[i], length - 1 - i);
				}
				else
				{
					output[length - 1 - i] = 161;
				}
			}
			if (length < 10)
			{
				for (int i = length; i < 10; i++)
				{
					output[i] = 136;
				}
			}
			if (length < 11)
			{
				output[10] = 137;
			}
			return num;
		}

		public void DrawPostE(string st2)
		{
			if (st2 == "+000")
			{
				st2 = "";
			}
			// In Sci mode an exponent field is always shown, even when it is zero.
			if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
			{
				st2 = "+000";
			}
			int[] array = new int[11];
			this.transToScreenOutputE(st2, ref array);
			if (st2 != "")
			{
				this.x10.Image = 183;
			}
			else
			{
				this.x10.Image = 184;
			}
			// The shared x10 cell starts hidden and the generic screen hides it again (messages);
			// COMP marks the exponent by its image, so the cell stays shown unless Eng hides it.
			this.x10.Visible = !Configure.Eng;
			for (int i = 0; i < 3; i++)
			{
				this.arrayExp[i].Image = array[i];
			}
		}

		public void DrawPostEEng(string st2)
		{
			int[] array = new int[11];
			this.transToScreenOutputE(st2, ref array);
			if (st2 != "")
			{
				this.x10.Image = 183;
			}
			else
			{
				this.x10.Image = 184;
			}
			for (int i = 0; i < 3; i++)
			{
				this.arrayExp[i].Image = array[i];
			}
		}

		public void DrawPreE(string st1)
		{
			int[] array = new int[11];
			int num = this.transToScreenOutputNotFaction(st1, ref array);
			for (int i = 0; i < 11; i++)
			{
				this.arrayR[i].Image = array[i];
			}
			for (int i = 0; i < 10; i++)
			{
				if (i == num)
				{
					// Configure.Dot swaps which glyph is used for the decimal mark and which for
					// the group mark.
					if (Configure.Dot)
					{
						this.arrayRm[i].Image = 141;
					}
					else
					{
						this.arrayRm[i].Image = 189;
					}
				}
				else if (i > num && array[i] <= 10 && array[i] >= 1 && (i - num) % 3 == 0)
				{
					if (Configure.Dot)
					{
						this.arrayRm[i].Image = 189;
					}
					else
					{
						this.arrayRm[i].Image = 141;
					}
				}
				else
				{
					this.arrayRm[i].Image = 131;
				}
			}
		}

		public void DrawDegree()
		{
			int[] array = new int[11];
			int num = this.transToScreenOutputDegree(this.ans.ConvertToDegree(), ref array);
			for (int i = 0; i < 11; i++)
			{
				this.arrayR[i].Image = array[i];
			}
			for (int i = 0; i < 10; i++)
			{
				if (i == num)
				{
					if (Configure.Dot)
					{
						this.arrayRm[i].Image = 141;
					}
					else
					{
						this.arrayRm[i].Image = 189;
					}
				}
				else
				{
					this.arrayRm[i].Image = 131;
				}
			}
		}

		public LCDPictureBox r10;

		public LCDPictureBox r9;

		public LCDPictureBox r8;

		public LCDPictureBox r7;

		public LCDPictureBox r6;

		public LCDPictureBox r5;

		public LCDPictureBox r4;

		public LCDPictureBox r3;

		public LCDPictureBox r2;

		public LCDPictureBox r1;

		public LCDPictureBox r0;

		public LCDPictureBox r0m;

		public LCDPictureBox r1m;

		public LCDPictureBox r2m;

		public LCDPictureBox r3m;

		public LCDPictureBox r4m;

		public LCDPictureBox r5m;

		public LCDPictureBox r6m;

		public LCDPictureBox r7m;

		public LCDPictureBox r8m;

		public LCDPictureBox r9m;

		public LCDPictureBox x10;

		public LCDPictureBox exp1;

		public LCDPictureBox exp0;

		public LCDPictureBox exp2;

		public LCDPictureBox angleP;

		public LCDPictureBox riP;

		public LCDPictureBox iP;

		public LCDPictureBox[] arrayR;

		public LCDPictureBox[] arrayRm;

		public LCDPictureBox[] arrayExp;

		private int iEng;

		private Fraction mAns;

		private NumberStatus inNumberStatus;
	}
}
