/*
 * Turns calculator key tokens and a few message strings into sequences of integer glyph codes for
 * a display. convertToScreen is the entry point: it checks the token against a fixed list, writes
 * the matching codes from index 0 of the caller's array and reports how many it wrote in n. Tokens
 * beginning with "[CONST" or "[CONV" are passed to convertCONST or convertCONV, which keep the
 * same array-and-count contract. Nothing is kept between calls, and the only outside state read is
 * the click handler checked for the token "E". The caller supplies an array big enough for the
 * longest sequence, except for two CONV entries that hand back a new array of their own.
 */
using System;

namespace MIVIREX.ResMan {
	/// <summary>
	/// Holds no state: every member is static, and each method writes only through its two ref
	/// arguments.
	/// </summary>
	public static class ConvertToScreen {
		/// <summary>
		/// Writes the codes for one "[CONVnn]" token, nn from 01 to 40, and leaves the count in n.
		/// Matching uses string equality, so a null or unlisted token such as "[CONV41]" takes no
		/// branch and returns with n = 0 and the array untouched. convertToScreen behaves
		/// differently: it writes 127 for unknown input. Every sequence holds the code 130 exactly
		/// once. Each even-numbered entry is the odd-numbered entry before it with the two groups
		/// around 130 swapped. For example, [CONV01] gives 55, 60, 130, 49, 59 and [CONV02] gives
		/// 49, 59, 130, 55, 60.
		/// </summary>
		public static void convertCONV(String st, ref int[] screen, ref int n) {
			// Reset before any branch, so a caller that reuses n from an earlier call sees only
			// this token's count, and every branch fills from index 0.
			n = 0;
			if (st == "[CONV01]") {
				screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 130;
screen[n++] = 49;
screen[n++] = 59;

			}
			else if (st == "[CONV02]") {
				screen[n++] = 49;
screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 55;
screen[n++] = 60;

			}
			else if (st == "[CONV03]") {
				screen[n++] = 52;
screen[n++] = 66;
screen[n++] = 130;
screen[n++] = 59;

			}
			else if (st == "[CONV04]") {
				screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 52;
screen[n++] = 66;

			}
			else if (st == "[CONV05]") {
				screen[n++] = 71;
screen[n++] = 50;
screen[n++] = 130;
screen[n++] = 59;

			}
			else if (st == "[CONV06]") {
				screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 71;
screen[n++] = 50;

			}
			else if (st == "[CONV07]") {
				screen[n++] = 59;
screen[n++] = 55;
screen[n++] = 58;
screen[n++] = 51;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 59;

			}
			else if (st == "[CONV08]") {
				screen[n++] = 57;
screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 59;
screen[n++] = 55;
screen[n++] = 58;
screen[n++] = 51;

			}
			else if (st == "[CONV09]") {
				screen[n++] = 60;
screen[n++] = 127;
screen[n++] = 59;
screen[n++] = 55;
screen[n++] = 58;
screen[n++] = 51;
screen[n++] = 130;
screen[n++] = 59;

			}
			else if (st == "[CONV10]") {
				screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 60;
screen[n++] = 127;
screen[n++] = 59;
screen[n++] = 55;
screen[n++] = 58;
screen[n++] = 51;

			}
			else if (st == "[CONV11]") {
				screen[n++] = 47;
screen[n++] = 49;
screen[n++] = 64;
screen[n++] = 51;
screen[n++] = 130;
screen[n++] = 59;
screen[n++] = 121;

			}
			else if (st == "[CONV12]") {
				screen[n++] = 59;
screen[n++] = 121;
screen[n++] = 130;
screen[n++] = 47;
screen[n++] = 49;
screen[n++] = 64;
screen[n++] = 51;

			}
			else if (st == "[CONV13]") {
				// [CONV13] and [CONV15] differ only in their sixth code, 39 against 31. The
				// mirrored [CONV14] and [CONV16] differ the same way, in their eighth code.
				screen[n++] = 53;
screen[n++] = 47;
screen[n++] = 58;
screen[n++] = 118;
screen[n++] = 41;
screen[n++] = 39;
screen[n++] = 105;
screen[n++] = 130;
screen[n++] = 185;

			}
			else if (st == "[CONV14]") {
				screen[n++] = 185;
screen[n++] = 130;
screen[n++] = 53;
screen[n++] = 47;
screen[n++] = 58;
screen[n++] = 118;
screen[n++] = 41;
screen[n++] = 39;
screen[n++] = 105;

			}
			else if (st == "[CONV15]") {
				screen[n++] = 53;
screen[n++] = 47;
screen[n++] = 58;
screen[n++] = 118;
screen[n++] = 41;
screen[n++] = 31;
screen[n++] = 105;
screen[n++] = 130;
screen[n++] = 185;

			}
			else if (st == "[CONV16]") {
				screen[n++] = 185;
screen[n++] = 130;
screen[n++] = 53;
screen[n++] = 47;
screen[n++] = 58;
screen[n++] = 118;
screen[n++] = 41;
screen[n++] = 31;
screen[n++] = 105;

			}
			else if (st == "[CONV17]") {
				screen[n++] = 62;
screen[n++] = 49;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 59;

			}
			else if (st == "[CONV18]") {
				screen[n++] = 57;
screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 62;
screen[n++] = 49;

			}
			else if (st == "[CONV19]") {
				screen[n++] = 57;
screen[n++] = 59;
screen[n++] = 103;
screen[n++] = 54;
screen[n++] = 130;
screen[n++] = 59;
screen[n++] = 103;
screen[n++] = 65;

			}
			else if (st == "[CONV20]") {
				screen[n++] = 59;
screen[n++] = 103;
screen[n++] = 65;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 59;
screen[n++] = 103;
screen[n++] = 54;

			}
			else if (st == "[CONV21]") {
				screen[n++] = 61;
screen[n++] = 72;
screen[n++] = 130;
screen[n++] = 53;

			}
			else if (st == "[CONV22]") {
				screen[n++] = 53;
screen[n++] = 130;
screen[n++] = 61;
screen[n++] = 72;

			}
			else if (st == "[CONV23]") {
				screen[n++] = 58;
screen[n++] = 48;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 53;

			}
			else if (st == "[CONV24]") {
				screen[n++] = 57;
screen[n++] = 53;
screen[n++] = 130;
screen[n++] = 58;
screen[n++] = 48;

			}
			else if (st == "[CONV25]") {
				screen[n++] = 47;
screen[n++] = 66;
screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 36;
screen[n++] = 47;

			}
			else if (st == "[CONV26]") {
				screen[n++] = 36;
screen[n++] = 47;
screen[n++] = 130;
screen[n++] = 47;
screen[n++] = 66;
screen[n++] = 59;

			}
			else if (st == "[CONV27]") {
				screen[n++] = 59;
screen[n++] = 59;
screen[n++] = 28;
screen[n++] = 53;
screen[n++] = 130;
screen[n++] = 36;
screen[n++] = 47;

			}
			else if (st == "[CONV28]") {
				screen[n++] = 36;
screen[n++] = 47;
screen[n++] = 130;
screen[n++] = 59;
screen[n++] = 59;
screen[n++] = 28;
screen[n++] = 53;

			}
			else if (st == "[CONV29]") {
				screen[n++] = 54;
screen[n++] = 62;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 43;

			}
			else if (st == "[CONV30]") {
				screen[n++] = 57;
screen[n++] = 43;
screen[n++] = 130;
screen[n++] = 54;
screen[n++] = 62;

			}
			else if (st == "[CONV31]") {
				// [CONV31] and [CONV32] are the longest entries that write into the caller's
				// array, at ten codes each, so that array needs at least ten slots for them.
				screen[n++] = 57;
screen[n++] = 53;
screen[n++] = 52;
screen[n++] = 103;
screen[n++] = 49;
screen[n++] = 59;
screen[n++] = 121;
screen[n++] = 130;
screen[n++] = 36;
screen[n++] = 47;

			}
			else if (st == "[CONV32]") {
				screen[n++] = 36;
screen[n++] = 47;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 53;
screen[n++] = 52;
screen[n++] = 103;
screen[n++] = 49;
screen[n++] = 59;
screen[n++] = 121;

			}
			else if (st == "[CONV33]") {
				screen[n++] = 57;
screen[n++] = 53;
screen[n++] = 52;
screen[n++] = 108;
screen[n++] = 59;
screen[n++] = 130;
screen[n++] = 30;

			}
			else if (st == "[CONV34]") {
				screen[n++] = 30;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 53;
screen[n++] = 52;
screen[n++] = 108;
screen[n++] = 59;

			}
			else if (st == "[CONV35]") {
				// [CONV35] and [CONV36] are the only 11-code entries. Instead of writing into the
				// caller's array, they replace it through the ref parameter with a new 11-element
				// array. After the call, the caller's reference points to an array of exactly this
				// length, holding only these codes.
				screen = new int[11];
				// n is already 0 from the top of the method. Setting it again makes the fill start
				// at index 0 of the freshly allocated array.
				n = 0;
				screen[n++] = 58;
screen[n++] = 48;
screen[n++] = 52;
screen[n++] = 103;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 121;
screen[n++] = 130;
screen[n++] = 57;
screen[n++] = 36;
screen[n++] = 47;

			}
			else if (st == "[CONV36]") {
				screen = new int[11];
				n = 0;
				screen[n++] = 57;
screen[n++] = 36;
screen[n++] = 47;
screen[n++] = 130;
screen[n++] = 58;
screen[n++] = 48;
screen[n++] = 52;
screen[n++] = 103;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 121;

			}
			else if (st == "[CONV37]") {
				// Both groups around 130 begin with 159, the code convertToScreen writes alone for
				// "[degree]".
				screen[n++] = 159;
screen[n++] = 26;
screen[n++] = 130;
screen[n++] = 159;
screen[n++] = 23;

			}
			else if (st == "[CONV38]") {
				screen[n++] = 159;
screen[n++] = 23;
screen[n++] = 130;
screen[n++] = 159;
screen[n++] = 26;

			}
			else if (st == "[CONV39]") {
				screen[n++] = 30;
screen[n++] = 130;
screen[n++] = 23;
screen[n++] = 47;
screen[n++] = 58;

			}
			else if (st == "[CONV40]") {
				screen[n++] = 23;
screen[n++] = 47;
screen[n++] = 58;
screen[n++] = 130;
screen[n++] = 30;

			}

			return;
		}
		/// <summary>
		/// Writes the one to three codes for a "[CONSTnn]" token, nn from 01 to 40, and sets n. As
		/// in convertCONV, a null or unlisted token leaves n = 0 with nothing written. Because of
		/// that, convertToScreen returns an empty result for such a token rather than its 127
		/// fallback. The longest entries, [CONST14], [CONST15] and [CONST40], need three slots.
		/// </summary>
		public static void convertCONST(String st, ref int[] screen, ref int n) {
			n = 0;
			if (st == "[CONST01]") {
				screen[n++] = 59;
screen[n++] = 62;

			}
			else if (st == "[CONST02]") {
				screen[n++] = 59;
screen[n++] = 60;

			}
			else if (st == "[CONST03]") {
				screen[n++] = 59;
screen[n++] = 51;

			}
			else if (st == "[CONST04]") {
				screen[n++] = 59;
screen[n++] = 175;

			}
			else if (st == "[CONST05]") {
				// This entry is one of several that end in code 73. The others are [CONST28],
				// [CONST32] to [CONST34], [CONST36] and [CONST37].
				screen[n++] = 47;
screen[n++] = 73;

			}
			else if (st == "[CONST06]") {
				screen[n++] = 54;

			}
			else if (st == "[CONST07]") {
				screen[n++] = 175;
screen[n++] = 34;

			}
			else if (st == "[CONST08]") {
				screen[n++] = 175;
screen[n++] = 22;

			}
			else if (st == "[CONST09]") {
				screen[n++] = 74;

			}
			else if (st == "[CONST10]") {
				screen[n++] = 81;

			}
			else if (st == "[CONST11]") {
				screen[n++] = 64;
screen[n++] = 51;

			}
			else if (st == "[CONST12]") {
				screen[n++] = 82;
screen[n++] = 49;

			}
			else if (st == "[CONST13]") {
				screen[n++] = 83;
screen[n++] = 62;

			}
			else if (st == "[CONST14]") {
				// [CONST14] and [CONST15] extend the two codes of [CONST12], 82 and 49, with one
				// more code each: 62 or 60.
				screen[n++] = 82;
screen[n++] = 49;
screen[n++] = 62;

			}
			else if (st == "[CONST15]") {
				screen[n++] = 82;
screen[n++] = 49;
screen[n++] = 60;

			}
			else if (st == "[CONST16]") {
				screen[n++] = 38;
screen[n++] = 88;

			}
			else if (st == "[CONST17]") {
				screen[n++] = 67;

			}
			else if (st == "[CONST18]") {
				// [CONST18] to [CONST21] share the leading code 169, which convertToScreen also
				// writes alone for "<micro>". [CONST33] pairs the same code with 73.
				screen[n++] = 169;
screen[n++] = 62;

			}
			else if (st == "[CONST19]") {
				screen[n++] = 169;
screen[n++] = 51;

			}
			else if (st == "[CONST20]") {
				screen[n++] = 169;
screen[n++] = 60;

			}
			else if (st == "[CONST21]") {
				screen[n++] = 169;
screen[n++] = 175;

			}
			else if (st == "[CONST22]") {
				screen[n++] = 26;

			}
			else if (st == "[CONST23]") {
				screen[n++] = 51;

			}
			else if (st == "[CONST24]") {
				screen[n++] = 34;
screen[n++] = 21;

			}
			else if (st == "[CONST25]") {
				screen[n++] = 57;

			}
			else if (st == "[CONST26]") {
				screen[n++] = 42;
screen[n++] = 59;

			}
			else if (st == "[CONST27]") {
				screen[n++] = 38;

			}
			else if (st == "[CONST28]") {
				// [CONST28] to [CONST30] all begin with 23 and differ only in their second code:
				// 73, 99 or 100.
				screen[n++] = 23;
screen[n++] = 73;

			}
			else if (st == "[CONST29]") {
				screen[n++] = 23;
screen[n++] = 99;

			}
			else if (st == "[CONST30]") {
				screen[n++] = 23;
screen[n++] = 100;

			}
			else if (st == "[CONST31]") {
				screen[n++] = 84;

			}
			else if (st == "[CONST32]") {
				screen[n++] = 85;
screen[n++] = 73;

			}
			else if (st == "[CONST33]") {
				screen[n++] = 169;
screen[n++] = 73;

			}
			else if (st == "[CONST34]") {
				screen[n++] = 87;
screen[n++] = 73;

			}
			else if (st == "[CONST35]") {
				screen[n++] = 53;

			}
			else if (st == "[CONST36]") {
				screen[n++] = 86;
screen[n++] = 73;

			}
			else if (st == "[CONST37]") {
				screen[n++] = 46;
screen[n++] = 73;

			}
			else if (st == "[CONST38]") {
				screen[n++] = 66;

			}
			else if (st == "[CONST39]") {
				screen[n++] = 86;

			}
			else if (st == "[CONST40]") {
				screen[n++] = 47;
screen[n++] = 66;
screen[n++] = 59;

			}

			return;
		}
		/// <summary>
		/// Turns one key token into glyph codes and sets n to their count. For example, "[sin]"
		/// yields 65, 55, 60, 127 with n = 4, and "7" yields 96 with n = 1. The caller's array must
		/// hold at least as many entries as the longest branch, which is 12 for "Can't solve". st
		/// must not be null: CompareOrdinal treats null as less than any string, so a null token
		/// falls through to st.StartsWith and throws NullReferenceException.
		/// </summary>
		public static void convertToScreen(String st, ref int[] screen, ref int n) {
			// Every branch writes from index 0, so on return screen[0] to screen[n - 1] hold the
			// result. Slots at index n and beyond keep whatever the caller's array held before.
			n = 0;
			// String.CompareOrdinal compares UTF-16 code units exactly, so matching is
			// case-sensitive and whitespace-sensitive. "[SIN]" or "7 " matches no branch and ends
			// at the final else with code 127.
			if (String.CompareOrdinal(st, "0") == 0) {
				// Digits map to consecutive codes: digit d becomes 89 + d, so "0" gives 89 and "9"
				// gives 98. The digit branches are spread between the operator branches, but since
				// each test is an exact match, their order does not change any result.
				screen[n++] = 89;
			}
			else if (String.CompareOrdinal(st, "1") == 0) {
				screen[n++] = 90;
			}
			else if (String.CompareOrdinal(st, ".") == 0) {
				screen[n++] = 108;
			}
			else if (String.CompareOrdinal(st, "2") == 0) {
				screen[n++] = 91;
			}
			else if (String.CompareOrdinal(st, "3") == 0) {
				screen[n++] = 92;
			}
			else if (String.CompareOrdinal(st, "[+]") == 0) {
				screen[n++] = 102;
			}
			else if (String.CompareOrdinal(st, "[-]") == 0) {
				screen[n++] = 126;
			}
			else if (String.CompareOrdinal(st, "4") == 0) {
				screen[n++] = 93;
			}
			else if (String.CompareOrdinal(st, "5") == 0) {
				screen[n++] = 94;
			}
			else if (String.CompareOrdinal(st, "6") == 0) {
				screen[n++] = 95;
			}
			else if (String.CompareOrdinal(st, "[x]") == 0) {
				screen[n++] = 115;
			}
			else if (String.CompareOrdinal(st, "[P]") == 0) {
				screen[n++] = 104;
			}
			else if (String.CompareOrdinal(st, "[:]") == 0) {
				screen[n++] = 107;
			}
			else if (String.CompareOrdinal(st, "[C]") == 0) {
				screen[n++] = 123;
			}
			else if (String.CompareOrdinal(st, "7") == 0) {
				screen[n++] = 96;
			}
			else if (String.CompareOrdinal(st, "8") == 0) {
				screen[n++] = 97;
			}
			else if (String.CompareOrdinal(st, "9") == 0) {
				screen[n++] = 98;
			}
			else if (String.CompareOrdinal(st, "[lg]") == 0) {
				// Multi-code function names here and further down close with 127. That is also the
				// single code the final else writes for an unrecognized token.
				screen[n++] = 58;
screen[n++] = 61;
screen[n++] = 53;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[ln]") == 0) {
				screen[n++] = 58;
screen[n++] = 60;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "-") == 0) {
				screen[n++] = 116;
			}
			else if (String.CompareOrdinal(st, "[sin]") == 0) {
				screen[n++] = 65;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[sinh]") == 0) {
				// A hyperbolic form inserts 54 before the closing 127, and an inverse form inserts
				// 113, the code of "[^-1]". [arcsinh] inserts both in that order, giving 65, 55,
				// 60, 54, 113, 127 with n = 6. The cos and tan families follow the same pattern
				// after their own three leading codes.
				screen[n++] = 65;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 54;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arcsin]") == 0) {
				screen[n++] = 65;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arcsinh]") == 0) {
				screen[n++] = 65;
screen[n++] = 55;
screen[n++] = 60;
screen[n++] = 54;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[cos]") == 0) {
				screen[n++] = 49;
screen[n++] = 61;
screen[n++] = 65;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[cosh]") == 0) {
				screen[n++] = 49;
screen[n++] = 61;
screen[n++] = 65;
screen[n++] = 54;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arccos]") == 0) {
				screen[n++] = 49;
screen[n++] = 61;
screen[n++] = 65;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arccosh]") == 0) {
				screen[n++] = 49;
screen[n++] = 61;
screen[n++] = 65;
screen[n++] = 54;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[tan]") == 0) {
				screen[n++] = 66;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[tanh]") == 0) {
				screen[n++] = 66;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 54;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arctan]") == 0) {
				screen[n++] = 66;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[arctanh]") == 0) {
				screen[n++] = 66;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 54;
screen[n++] = 113;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "(") == 0) {
				screen[n++] = 118;
			}
			else if (String.CompareOrdinal(st, ")") == 0) {
				screen[n++] = 105;
			}
			else if (String.CompareOrdinal(st, "[sqrt]") == 0) {
				screen[n++] = 122;
			}
			else if (String.CompareOrdinal(st, "[cuberoot]") == 0) {
				// [cuberoot] is the "[x³]" code 128 followed by the "[sqrt]" code 122. [root]
				// likewise puts 125 before 122.
				screen[n++] = 128;
screen[n++] = 122;

			}
			else if (String.CompareOrdinal(st, "[x²]") == 0) {
				// The superscript characters in "[x²]" and "[x³]" are compared by code point, so a
				// token spelled with a plain 2 or 3 matches nothing here and falls through to 127.
				screen[n++] = 121;
			}
			else if (String.CompareOrdinal(st, "[x³]") == 0) {
				screen[n++] = 128;
			}
			else if (String.CompareOrdinal(st, "[^]") == 0) {
				screen[n++] = 114;
			}
			else if (String.CompareOrdinal(st, "[root]") == 0) {
				screen[n++] = 125;
screen[n++] = 122;

			}
			else if (String.CompareOrdinal(st, "[10^]") == 0) {
				screen[n++] = 129;
			}
			else if (String.CompareOrdinal(st, "[e^]") == 0) {
				screen[n++] = 51;
			}
			else if (String.CompareOrdinal(st, "[^-1]") == 0) {
				screen[n++] = 113;
			}
			else if (String.CompareOrdinal(st, "(pi)") == 0) {
				screen[n++] = 120;
			}
			else if (String.CompareOrdinal(st, "[!]") == 0) {
				screen[n++] = 111;
			}
			else if (String.CompareOrdinal(st, "[/]") == 0) {
				screen[n++] = 119;
			}
			else if (String.CompareOrdinal(st, "[Exp]") == 0) {
				screen[n++] = 109;
			}
			else if (String.CompareOrdinal(st, "[Pol(]") == 0) {
				screen[n++] = 36;
screen[n++] = 61;
screen[n++] = 58;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "[Rec(]") == 0) {
				screen[n++] = 38;
screen[n++] = 51;
screen[n++] = 49;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "(Ans)") == 0) {
				// These three codes are also appended by the VCT and MAT branches when the token's
				// fourth character is 'D'.
				screen[n++] = 21;
screen[n++] = 60;
screen[n++] = 65;

			}
			else if (String.CompareOrdinal(st, "(e)") == 0) {
				screen[n++] = 165;
			}
			else if (String.CompareOrdinal(st, "[d/dx(]") == 0) {
				screen[n++] = 50;
screen[n++] = 103;
screen[n++] = 50;
screen[n++] = 70;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "[S(]") == 0) {
				screen[n++] = 124;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "(A)") == 0) {
				// The register tokens (A) to (F) map to 21 to 26 in order. (X), (Y) and (M) use
				// 44, 45 and 33. The [STO_] branches below prefix these same codes with 130.
				screen[n++] = 21;
			}
			else if (String.CompareOrdinal(st, "(B)") == 0) {
				screen[n++] = 22;
			}
			else if (String.CompareOrdinal(st, "(C)") == 0) {
				screen[n++] = 23;
			}
			else if (String.CompareOrdinal(st, "(D)") == 0) {
				screen[n++] = 24;
			}
			else if (String.CompareOrdinal(st, "(E)") == 0) {
				screen[n++] = 25;
			}
			else if (String.CompareOrdinal(st, "(F)") == 0) {
				screen[n++] = 26;
			}
			else if (String.CompareOrdinal(st, "(X)") == 0) {
				screen[n++] = 44;
			}
			else if (String.CompareOrdinal(st, "(Y)") == 0) {
				screen[n++] = 45;
			}
			else if (String.CompareOrdinal(st, "(M)") == 0) {
				screen[n++] = 33;
			}
			else if (String.CompareOrdinal(st, "(=)") == 0) {
				screen[n++] = 110;
			}
			else if (String.CompareOrdinal(st, ",") == 0) {
				screen[n++] = 106;
			}
			else if (String.CompareOrdinal(st, "?") == 0) {
				screen[n++] = 112;
			}
			else if (String.CompareOrdinal(st, "[STO_A]") == 0) {
				// Each store token writes 130 and then the code of its matching register token.
				// For example, [STO_A] gives 130, 21, just as "(A)" gives 21.
				screen[n++] = 130;
screen[n++] = 21;

			}
			else if (String.CompareOrdinal(st, "[STO_B]") == 0) {
				screen[n++] = 130;
screen[n++] = 22;

			}
			else if (String.CompareOrdinal(st, "[STO_C]") == 0) {
				screen[n++] = 130;
screen[n++] = 23;

			}
			else if (String.CompareOrdinal(st, "[STO_D]") == 0) {
				screen[n++] = 130;
screen[n++] = 24;

			}
			else if (String.CompareOrdinal(st, "[STO_E]") == 0) {
				screen[n++] = 130;
screen[n++] = 25;

			}
			else if (String.CompareOrdinal(st, "[STO_F]") == 0) {
				screen[n++] = 130;
screen[n++] = 26;

			}
			else if (String.CompareOrdinal(st, "[STO_X]") == 0) {
				screen[n++] = 130;
screen[n++] = 44;

			}
			else if (String.CompareOrdinal(st, "[STO_Y]") == 0) {
				screen[n++] = 130;
screen[n++] = 45;

			}
			else if (String.CompareOrdinal(st, "[STO_M]") == 0) {
				screen[n++] = 130;
screen[n++] = 33;

			}
			else if (String.CompareOrdinal(st, "[M+]") == 0) {
				// [M+] and [M-] combine the "(M)" code 33 with the "[+]" and "[-]" codes 102 and
				// 126. The [%+] and [%-] branches reuse those two codes after 186 in the same way.
				screen[n++] = 33;
screen[n++] = 102;

			}
			else if (String.CompareOrdinal(st, "[M-]") == 0) {
				screen[n++] = 33;
screen[n++] = 126;

			}
			else if (String.CompareOrdinal(st, "A") == 0) {
				// Bare letters A to F map to 143 to 148, one apart. E is the exception: its code
				// depends on the screen's current click handler.
				screen[n++] = 143;
			}
			else if (String.CompareOrdinal(st, "B") == 0) {
				screen[n++] = 144;
			}
			else if (String.CompareOrdinal(st, "C") == 0) {
				screen[n++] = 145;
			}
			else if (String.CompareOrdinal(st, "D") == 0) {
				screen[n++] = 146;
			}
			else if (String.CompareOrdinal(st, "E") == 0) {
				// The test builds a new EventHandler for Base.ButtonClick on each call and
				// compares it with DisplayScreen.Screen.ClickHandler. When they are equal, E gets
				// 147, in line with A to F. Otherwise it gets 109, the same code as "[Exp]".
				if (DisplayScreen.Screen.ClickHandler == new EventHandler(MIVIREX.CoreBase.Base.ButtonClick)) {
					screen[n++] = 147;
				}
				else {
					screen[n++] = 109;
				}
			}
			else if (String.CompareOrdinal(st, "F") == 0) {
				screen[n++] = 148;
			}
			else if (String.CompareOrdinal(st, "[degree]") == 0) {
				screen[n++] = 159;
			}
			else if (String.CompareOrdinal(st, "(:)") == 0) {
				screen[n++] = 162;
			}
			else if (String.CompareOrdinal(st, "Can't solve") == 0) {
				screen[n++] = 127;
screen[n++] = 23;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 117;
screen[n++] = 66;
screen[n++] = 127;
screen[n++] = 65;
screen[n++] = 61;
screen[n++] = 58;
screen[n++] = 68;
screen[n++] = 51;

			}
			else if (String.CompareOrdinal(st, "[and]") == 0) {
				screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 50;

			}
			else if (String.CompareOrdinal(st, "[or]") == 0) {
				screen[n++] = 61;
screen[n++] = 64;

			}
			else if (String.CompareOrdinal(st, "[xnor]") == 0) {
				screen[n++] = 70;
screen[n++] = 60;
screen[n++] = 61;
screen[n++] = 64;

			}
			else if (String.CompareOrdinal(st, "[xor]") == 0) {
				screen[n++] = 70;
screen[n++] = 61;
screen[n++] = 64;

			}
			else if (String.CompareOrdinal(st, "[not]") == 0) {
				screen[n++] = 34;
screen[n++] = 61;
screen[n++] = 66;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[neg]") == 0) {
				screen[n++] = 34;
screen[n++] = 51;
screen[n++] = 53;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[dec]") == 0) {
				screen[n++] = 50;
			}
			else if (String.CompareOrdinal(st, "[hex]") == 0) {
				screen[n++] = 54;
			}
			else if (String.CompareOrdinal(st, "[bin]") == 0) {
				screen[n++] = 48;
			}
			else if (String.CompareOrdinal(st, "[oct]") == 0) {
				screen[n++] = 61;
			}
			else if (String.CompareOrdinal(st, "(i)") == 0) {
				screen[n++] = 55;
			}
			else if (String.CompareOrdinal(st, "[arg]") == 0) {
				screen[n++] = 47;
screen[n++] = 64;
screen[n++] = 53;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[abs]") == 0) {
				screen[n++] = 21;
screen[n++] = 48;
screen[n++] = 65;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[toABi]") == 0) {
				screen[n++] = 164;
screen[n++] = 47;
screen[n++] = 102;
screen[n++] = 48;
screen[n++] = 55;

			}
			else if (String.CompareOrdinal(st, "[toRDelta]") == 0) {
				// [toABi] and [toRDelta] both lead with 164. [toRDelta] also contains 160, the
				// code written alone for "[/_]".
				screen[n++] = 164;
screen[n++] = 64;
screen[n++] = 160;
screen[n++] = 163;

			}
			else if (String.CompareOrdinal(st, "[/_]") == 0) {
				screen[n++] = 160;
			}
			else if (String.CompareOrdinal(st, "<T>") == 0) {
				// The prefix tokens <T>, <G>, <M>, <k>, <m>, <micro>, <n>, <p> and <f> take codes
				// 174 down to 166, one apart in that order. The branches list <micro> before <m>
				// and <f> before <p>, but since each test is an exact match, the listing order has
				// no effect.
				screen[n++] = 174;
			}
			else if (String.CompareOrdinal(st, "<G>") == 0) {
				screen[n++] = 173;
			}
			else if (String.CompareOrdinal(st, "<M>") == 0) {
				screen[n++] = 172;
			}
			else if (String.CompareOrdinal(st, "<k>") == 0) {
				screen[n++] = 171;
			}
			else if (String.CompareOrdinal(st, "<micro>") == 0) {
				screen[n++] = 169;
			}
			else if (String.CompareOrdinal(st, "<m>") == 0) {
				screen[n++] = 170;
			}
			else if (String.CompareOrdinal(st, "<n>") == 0) {
				screen[n++] = 168;
			}
			else if (String.CompareOrdinal(st, "<f>") == 0) {
				screen[n++] = 166;
			}
			else if (String.CompareOrdinal(st, "<p>") == 0) {
				screen[n++] = 167;
			}
			else if (String.CompareOrdinal(st, ";") == 0) {
				screen[n++] = 177;
			}
			else if (String.CompareOrdinal(st, "[dot]") == 0) {
				screen[n++] = 176;
			}
			else if (String.CompareOrdinal(st, "[det]") == 0) {
				screen[n++] = 24;
screen[n++] = 51;
screen[n++] = 66;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[trn]") == 0) {
				screen[n++] = 40;
screen[n++] = 64;
screen[n++] = 60;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "(n)") == 0) {
				screen[n++] = 60;
			}
			else if (String.CompareOrdinal(st, "(SumSquare)") == 0 || String.CompareOrdinal(st, "(SumSquareX)") == 0) {
				// Summation tokens start with 178, then 70 where the name contains X and 71 where
				// it contains Y, then an optional power code: 121 as for "[x²]", 128 as for
				// "[x³]", or 80. (SumSquareXY) places the power code between the two, giving 178,
				// 70, 121, 71. A name without the X suffix shares its branch with the X form.
				screen[n++] = 178;
screen[n++] = 70;
screen[n++] = 121;

			}
			else if (String.CompareOrdinal(st, "(SumCubeX)") == 0) {
				screen[n++] = 178;
screen[n++] = 70;
screen[n++] = 128;

			}
			else if (String.CompareOrdinal(st, "(SumXMu4)") == 0) {
				screen[n++] = 178;
screen[n++] = 70;
screen[n++] = 80;

			}
			else if (String.CompareOrdinal(st, "(SumSquareXY)") == 0) {
				screen[n++] = 178;
screen[n++] = 70;
screen[n++] = 121;
screen[n++] = 71;

			}
			else if (String.CompareOrdinal(st, "(SumSquareY)") == 0) {
				screen[n++] = 178;
screen[n++] = 71;
screen[n++] = 121;

			}
			else if (String.CompareOrdinal(st, "(Sum)") == 0 || String.CompareOrdinal(st, "(SumX)") == 0) {
				screen[n++] = 178;
screen[n++] = 70;
			}
			else if (String.CompareOrdinal(st, "(SumY)") == 0) {
				screen[n++] = 178;
screen[n++] = 71;

			}
			else if (String.CompareOrdinal(st, "(SumXY)") == 0) {
				screen[n++] = 178;
screen[n++] = 70;
screen[n++] = 71;

			}
			else if (String.CompareOrdinal(st, "(Mean)") == 0 || String.CompareOrdinal(st, "(MeanX)") == 0) {
				// (Mean) and (MeanX) share 180, and (MeanY) gets the next code, 181.
				screen[n++] = 180;
			}
			else if (String.CompareOrdinal(st, "(MeanY)") == 0) {
				screen[n++] = 181;
			}
			else if (String.CompareOrdinal(st, "(SD2)") == 0 || String.CompareOrdinal(st, "(REG2X)") == 0) {
				// This pair writes three codes. The matching 3-suffixed tokens add 179 after the
				// same three, and the Y forms swap the leading 70 for 71.
				screen[n++] = 70;
screen[n++] = 84;
screen[n++] = 60;

			}
			else if (String.CompareOrdinal(st, "(REG2Y)") == 0) {
				screen[n++] = 71;
screen[n++] = 84;
screen[n++] = 60;

			}
			else if (String.CompareOrdinal(st, "(SD3)") == 0 || String.CompareOrdinal(st, "(REG3X)") == 0) {
				screen[n++] = 70;
screen[n++] = 84;
screen[n++] = 60;
screen[n++] = 179;

			}
			else if (String.CompareOrdinal(st, "(REG3Y)") == 0) {
				screen[n++] = 71;
screen[n++] = 84;
screen[n++] = 60;
screen[n++] = 179;

			}
			else if (String.CompareOrdinal(st, "(CoffiA)") == 0) {
				screen[n++] = 75;
			}
			else if (String.CompareOrdinal(st, "(CoffiB)") == 0) {
				screen[n++] = 76;
			}
			else if (String.CompareOrdinal(st, "(CoffiC)") == 0) {
				screen[n++] = 77;
			}
			else if (String.CompareOrdinal(st, "(CoffiR)") == 0) {
				screen[n++] = 64;
			}
			else if (String.CompareOrdinal(st, "[xMu]") == 0) {
				screen[n++] = 78;
			}
			else if (String.CompareOrdinal(st, "[xMu1]") == 0) {
				// [xMu1] and [xMu2] append 99 or 100 to 78, the code written alone for "[xMu]".
				screen[n++] = 78;
screen[n++] = 99;

			}
			else if (String.CompareOrdinal(st, "[xMu2]") == 0) {
				screen[n++] = 78;
screen[n++] = 100;

			}
			else if (String.CompareOrdinal(st, "[yMu]") == 0) {
				screen[n++] = 79;
			}
			else if (String.CompareOrdinal(st, "[DISTR1]") == 0) {
				// [DISTR1] to [DISTR3] write 36, 37 or 38 followed by 118, the code for "(".
				// [DISTR4] instead writes 130, 66.
				screen[n++] = 36;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "[DISTR2]") == 0) {
				screen[n++] = 37;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "[DISTR3]") == 0) {
				screen[n++] = 38;
screen[n++] = 118;

			}
			else if (String.CompareOrdinal(st, "[DISTR4]") == 0) {
				screen[n++] = 130;
screen[n++] = 66;

			}
			else if (String.CompareOrdinal(st, "[%]") == 0) {
				screen[n++] = 186;
			}
			else if (String.CompareOrdinal(st, "[%+]") == 0) {
				screen[n++] = 186;
screen[n++] = 102;

			}
			else if (String.CompareOrdinal(st, "[%-]") == 0) {
				screen[n++] = 186;
screen[n++] = 126;

			}
			else if (st.StartsWith("VCT", StringComparison.Ordinal)) {
				// This is a prefix test: any token starting with "VCT" lands here, and it always
				// gets 42, 49, 66 first. The switch then reads st[3], so a token of exactly "VCT"
				// throws IndexOutOfRangeException. A fourth character other than A to D adds
				// nothing and leaves n = 3. Characters after the fourth are ignored, so "VCTAxy"
				// gives 42, 49, 66, 21 with n = 4.
				screen[n++] = 42;
screen[n++] = 49;
screen[n++] = 66;
				switch (st[3]) {
				  case 'A':
				    screen[n++] = 21;
				    break;
				  case 'B':
				    screen[n++] = 22;
				    break;
				  case 'C':
				    screen[n++] = 23;
				    break;
				  case 'D':
						// 'D' appends the three "(Ans)" codes 21, 60, 65 instead of a single
						// register code, so the result is 42, 49, 66, 21, 60, 65 with n = 6.
						screen[n++] = 21;
						screen[n++] = 60;
						screen[n++] = 65;
				    break;
				}

			}
			else if (st.StartsWith("MAT", StringComparison.Ordinal)) {
				// Follows the same scheme as the VCT branch, with leading codes 33, 47, 66 and the
				// same st[3] rules. "MATB" gives 33, 47, 66, 22 with n = 4.
				screen[n++] = 33;
screen[n++] = 47;
screen[n++] = 66;
				switch (st[3]) {
				  case 'A':
				    screen[n++] = 21;
				    break;
				  case 'B':
				    screen[n++] = 22;
				    break;
				  case 'C':
				    screen[n++] = 23;
				    break;
				  case 'D':
						screen[n++] = 21;
						screen[n++] = 60;
						screen[n++] = 65;
				    break;
				}

			}
			else if (String.CompareOrdinal(st, "[conjg]") == 0) {
				screen[n++] = 23;
screen[n++] = 61;
screen[n++] = 60;
screen[n++] = 56;
screen[n++] = 53;
screen[n++] = 127;

			}
			else if (String.CompareOrdinal(st, "[fDeg]") == 0) {
				// [fDeg] shares 159 with "[degree]", while [fRad] and [fGra] take 187 and 188.
				screen[n++] = 159;
			}
			else if (String.CompareOrdinal(st, "[fRad]") == 0) {
				screen[n++] = 187;
			}
			else if (String.CompareOrdinal(st, "[fGra]") == 0) {
				screen[n++] = 188;
			}
			else if (String.CompareOrdinal(st, "(Rand)") == 0) {
				screen[n++] = 38;
screen[n++] = 47;
screen[n++] = 60;
screen[n++] = 190;

			}
			else if (String.CompareOrdinal(st, "[MCL]") == 0) {
				// [MCL] and [Mode] end with the same six codes, 127, 49, 58, 51, 47, 64, and
				// differ only in what comes before them. That makes [Mode], at ten codes, the
				// second-longest branch here.
				screen[n++] = 33;
screen[n++] = 51;
screen[n++] = 59;
screen[n++] = 127;
screen[n++] = 49;
screen[n++] = 58;
screen[n++] = 51;
screen[n++] = 47;
screen[n++] = 64;

			}
			else if (String.CompareOrdinal(st, "[Mode]") == 0) {
				screen[n++] = 33;
screen[n++] = 61;
screen[n++] = 50;
screen[n++] = 51;
screen[n++] = 127;
screen[n++] = 49;
screen[n++] = 58;
screen[n++] = 51;
screen[n++] = 47;
screen[n++] = 64;

			}
			else if (String.CompareOrdinal(st, "[All]") == 0) {
				screen[n++] = 38;
screen[n++] = 51;
screen[n++] = 65;
screen[n++] = 51;
screen[n++] = 66;
screen[n++] = 127;
screen[n++] = 21;
screen[n++] = 58;
screen[n++] = 58;

			}
			else if (st.StartsWith("[CONST", StringComparison.Ordinal)) {
				// These two prefix tests come after every exact match, so any exact token listed
				// above is handled there first. The prefixes differ at their fifth character, S
				// against V, so a token can reach at most one of the two helpers. An unknown
				// "[CONSTnn]" or "[CONVnn]" returns with n = 0 instead of the single 127 below.
				convertCONST(st, ref screen, ref n);
			}
			else if (st.StartsWith("[CONV", StringComparison.Ordinal)) {
				// For [CONV35] and [CONV36], convertCONV allocates a new 11-element array. Because
				// screen is passed by ref, that array reaches this method's caller in place of the
				// one it passed in.
				convertCONV(st, ref screen, ref n);
			}
			else {
				// Any other non-null token writes the single code 127 and returns with n = 1.
				screen[n++] = 127;
			}
		}
	}
}
