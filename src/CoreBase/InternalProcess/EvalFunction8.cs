using System;
using MIVIREX.BaseCode;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreBase.InternalProcess {
    /// <summary>
    /// Process [C], [P]
    /// </summary>
    class EvalFunction8 {
        /// <summary>
        /// The operator sits at i, with its operands at i-1 and i+1. The three tokens are replaced
        /// by one "$"-prefixed result.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i) {
            if (token[i - 1].Contains("`")) {
                // Degree marks are removed, so a degree-minute-second operand is read as a plain
                // number.
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            BaseNumber a = new BaseNumber(token[i - 1]);
            if (!(i + 1 < nToken)) {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`")) {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            BaseNumber b = new BaseNumber(token[i + 1]);
            string res = "$" + (BaseNumber)MathFunction.tohop(a.TuSo, b.TuSo);
            int from = i - 1;
            int to = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, from, to, res);
        }
        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i) {
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            BaseNumber a = new BaseNumber(token[i - 1]);
            if (!(i + 1 < nToken)) {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`")) {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            BaseNumber b = new BaseNumber(token[i + 1]);
            string res = "$" + (BaseNumber)MathFunction.chinhhop(a.TuSo, b.TuSo);
            int from = i - 1;
            int to = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, from, to, res);
        }
        public static void Eval(ref string[] token, ref int nToken) {
            int i = 0;
            // i is not advanced after an evaluation. The result token takes the operands' place,
            // so chained operators are evaluated left to right.
            while (i < nToken) {
                if (token[i] == "[C]") {
                    EvalToHop(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[P]") {
                    EvalChinhHop(ref token, ref nToken, ref i);
                }
                else i++;
            }

        }
    }
}
