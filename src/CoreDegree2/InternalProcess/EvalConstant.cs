/*
 * Replaces each constant token in an expression's token array with a literal value token, in place
 * and from left to right. Eval walks the array and, for each token starting with "[CONST", reads
 * the two-character index after that prefix and passes it to EvalConst. EvalConst looks the index
 * up in translate and overwrites the same slot with "&" plus the value's text. nToken and the
 * array length never change, so each constant keeps its position for later stages.
 */
using System;

namespace MIVIREX.CoreDegree2.InternalProcess
{
        class EvalConstant
        {
            /// <summary>
            /// Maps an index to a fixed Fraction by casting a double literal. Indexes 1 to 40 each
            /// have an entry, and any other index, including 0 or a negative one, falls to the
            /// default and gives Fraction.num0 rather than an error.
            /// </summary>
            static Fraction translate(int i)
            {
                switch (i)
                {
                    case 1:
                        return (Fraction)1.672621580000E-027;
                    case 2:
                        return (Fraction)1.674927160000E-027;
                    case 3:
                        return (Fraction)9.109381880000E-031;
                    case 4:
                        return (Fraction)1.883531090000E-028;
                    case 5:
                        return (Fraction)5.291772083000E-011;
                    case 6:
                        return (Fraction)6.626068760000E-034;
                    case 7:
                        return (Fraction)5.050783170000E-027;
                    case 8:
                        return (Fraction)9.274008990000E-024;
                    case 9:
                        return (Fraction)1.054571596000E-034;
                    case 10:
                        return (Fraction)7.297352533000E-003;
                    case 11:
                        return (Fraction)2.817940285000E-015;
                    case 12:
                        return (Fraction)2.426310215000E-012;
                    case 13:
                        return (Fraction)2.675222120000E+008;
                    case 14:
                        return (Fraction)1.321409847000E-015;
                    case 15:
                        return (Fraction)1.319590898000E-015;
                    case 16:
                        return (Fraction)1.097373156850E+007;
                    case 17:
                        return (Fraction)1.660538730000E-027;
                    case 18:
                        return (Fraction)1.410606633000E-026;
                    case 19:
                        // Indexes 19, 20 and 21 are the only negative entries. The parentheses
                        // apply the minus sign to the double before the cast.
                        return (Fraction)(-9.28476362000E-024);
                    case 20:
                        return (Fraction)(-9.662364000E-027);
                    case 21:
                        return (Fraction)(-4.49044813000E-026);
                    case 22:
                        return (Fraction)9.648534150000E+004;
                    case 23:
                        return (Fraction)1.602176462000E-019;
                    case 24:
                        return (Fraction)6.022141990000E+023;
                    case 25:
                        return (Fraction)1.380650300000E-023;
                    case 26:
                        return (Fraction)2.241399600000E-002;
                    case 27:
                        return (Fraction)8.314472000000E+000;
                    case 28:
                        return (Fraction)2.997924580000E+008;
                    case 29:
                        return (Fraction)3.741771070000E-016;
                    case 30:
                        return (Fraction)1.438775200000E-002;
                    case 31:
                        return (Fraction)5.670400000000E-008;
                    case 32:
                        return (Fraction)8.854187817000E-012;
                    case 33:
                        return (Fraction)1.256637061400E-006;
                    case 34:
                        return (Fraction)2.067833636000E-015;
                    case 35:
                        return (Fraction)9.806650000000E+000;
                    case 36:
                        return (Fraction)7.748091696000E-005;
                    case 37:
                        return (Fraction)3.767303134610E+002;
                    case 38:
                        return (Fraction)2.731500000000E+002;
                    case 39:
                        return (Fraction)6.673000000000E-011;
                    case 40:
                        return (Fraction)1.013250000000E+005;
                    default:
                        return Fraction.num0;
                }
            }

            /// <summary>
            /// Overwrites token[i] and advances i past it, so the caller's loop resumes at the next
            /// token. nToken is left untouched because one token replaces one token.
            /// </summary>
            static void EvalConst(ref string[] token, ref int nToken, ref int i, int iConst)
            {
                Fraction v = translate(iConst);
                token[i++] = "&" + v.ToString();
            }
            public static void Eval(ref string[] token, ref int nToken) {
                int i = 0;
                while (i < nToken) {
                    // The index is read from positions 6 and 7, so "[CONST07]" gives 7 and
                    // "[CONST40]" gives 40, and a one-digit index needs a leading zero. A
                    // seven-character token makes Substring throw, and non-digits make
                    // Convert.ToInt32 throw.
                    if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST") EvalConst(ref token, ref nToken, ref i,System.Convert.ToInt32(token[i].Substring(6,2)));
                    else i++;
                }
            }
        }
    }
