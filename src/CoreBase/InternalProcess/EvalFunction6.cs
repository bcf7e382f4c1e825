using System;

using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess {
    /// <summary>
    /// class EvalFunction6; it's a part of bracket analize; this class is used
    /// to deal with type B functions; exmples' not, neg(for negitive number)
    /// </summary>
    internal class EvalFunction6 {
        /// <summary>
        /// A name that is not a type B function gives 0.
        /// </summary>
        private static BaseNumber functionTypeB(string name, BaseNumber x) {
            if (name == "[not]") return ~x;
            else if (name == "[neg]") return -x;
            return BaseNumber.num0;
        }

        private static bool isFunctionTypeB(string name) {
            if (name == "[not]") return true;
            else if (name == "[neg]") return true;
            return false;
        }

        /// <summary>
        /// Requires an operand right after the function token; a trailing "[not]" or "[neg]" is a
        /// syntax error.
        /// </summary>
        private static void EvalTypeB(ref string[] token, ref int nToken, ref int i) {

            if (!(i + 1 < nToken)) throw new SyntaxError();

            bool hasDot = false;
            // A backquote marks a degree value and is removed before parsing.
            if (token[i + 1].Contains("`")) {
                hasDot = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }

            BaseNumber num = new BaseNumber(token[i + 1]);

            // evaluate function result
            string st = "#";
            BaseNumber result = functionTypeB(token[i], num);
            // The "#" prefix marks the token as a computed result rather than a "$" number.
            st += result.ToString();

            // new feature; with degree calculation
            if (hasDot && token[i] == "[neg]") {
                // Only negation keeps the degree mark, and only if the result can be drawn in
                // degrees.
                if (result.CanDrawDegree) st += "`";
            }

            // Replaces the function token and its operand with a single result token.
            int start = i;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
            // set i for next search
            i--;
            return;

        }

        /// <summary>
        /// Scanning right to left makes nested prefixes such as "[not][neg]5" apply the inner
        /// function first.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken) {
            // Evaluate from the last token
            int i = nToken - 1;
            while (i >= 0) {
                if (isFunctionTypeB(token[i])) {
                    EvalTypeB(ref token, ref nToken, ref i);
                } else i--;
            }
        }
    }
}
