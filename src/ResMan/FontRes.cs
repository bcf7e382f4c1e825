using MIVIREX.DisplayScreen;
using System.Windows.Forms;

namespace MIVIREX.ResMan
{
	/// <summary>
	/// Glyph identifiers for the display font; values are implicit and sequential from 1, so
	/// inserting a member shifts every later value.
	/// </summary>
	public enum FontRes
	{
		/// <summary>
		/// Starting at 1 leaves 0 free, so no glyph has the value zero.
		/// </summary>
		num0 = 1,
		num1,
		num2,
		num3,
		num4,
		num5,
		num6,
		num7,
		num8,
		num9,

		/// <summary>
		/// Small digit variants, one per digit in the same order as num0 to num9.
		/// </summary>
		numS0,
		numS1,
		numS2,
		numS3,
		numS4,
		numS5,
		numS6,
		numS7,
		numS8,
		numS9,
		
		/// <summary>
		/// Uppercase letters follow directly after the small digits.
		/// </summary>
		A,
		B,
		C,
		D,
		E,
		F,
		G,
		H,
		I,
		J,
		K,
		L,
		M,
		N,
		O,
		P,
		Q,
		R,
		S,
		T,
		U,
		V,
		W,
		X,
		Y,
		Z,

		/// <summary>
		/// Lowercase letters in alphabetical order.
		/// </summary>
		a,
		b,
		c,
		d,
		e,
		f,
		g,
		h,
		i,
		j,
		k,
		l,
		m,
		n,
		o,
		p,
		q,
		r,
		s,
		t,
		u,
		v,
		w,
		x,
		y,
		z,

		os,
		hHoa,
		aInS,
		bInS,
		cInS,
		xMu,
		yMu,
		Mu4,
		alpha,
		lamda,
		grama,
		deltaThg,
		epsilon,
		G1,
		phi,

		unfinite,

		/// <summary>
		/// A second digit set, kept in digit order like the others.
		/// </summary>
		char0,
		char1,
		char2,
		char3,
		char4,
		char5,
		char6,
		char7,
		char8,
		char9,
		charS1,
		charS2,
		charS3,
		add,
		cheo,
		chinhhop,
		closeBrace,
		commaf,
		div,
		dot,
		eInS,
		equal,
		gt,
		hoi,
		minus1,
		mu,
		multi,
		negative,
		nhay,
		openBrace,
		phanso,
		pi,
		square,
		squareroot,
		tohop,
		tichphan,
		xsmall,
		minus,
		blank,
		cube,
		_10,

		/// <summary>
		/// Cursor, arrow and blank glyphs used for editing and layout.
		/// </summary>
		arrow,
		comma_blank,
		c_blank,
		cursor,
		insert,
		minusbfix,
		b_blank,
		minusbfix_blank,
		minusb,
		minusc_blank,
		minusc,
		dotb,

		/// <summary>
		/// Bold letters and base fix glyphs used for base-n display.
		/// </summary>
		pSob,
		aBold,
		bBold,
		cBold,
		dBold,
		eBold,
		fBold,
		dcfix,
		hcfix,
		bcfix,
		ocfix,

		/// <summary>
		/// Hexadecimal digit glyphs A to F.
		/// </summary>
		numA,
		numB,
		numC,
		numD,
		numE,
		numF,
		degree,
		CmplxAngle,
		degreeOut,

		colon,
		delta,
		greater,
		eHoa,

		/// <summary>
		/// Metric prefix glyphs in the order declared.
		/// </summary>
		fara,
		pico,
		nano,
		micro,
		mili,
		kilo,
		mega,
		giga,
		tetra,
		microThg,
		
		dotUp,
		semicolon,
		sigma,
		minus1low,
		xNgang,
		yNgang,

		/// <summary>
		/// The comma on its own line still separates x10_blank from lit.
		/// </summary>
		tilde,
		x10,
		x10_blank
		,
		lit,
		percent,
		rMu,
		gMu,
		commab,
		sharp

    }
}
