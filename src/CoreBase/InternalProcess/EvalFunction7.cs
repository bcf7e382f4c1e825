using System;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction7
    {
        /// <summary>
        /// Only the first character is read, so an empty token throws.
        /// </summary>
        static bool isAbbreviated2(string token)
        {
            if (token[0] == '#') return true;
            else return false;
        }

        /// <summary>
        /// Tokens starting with $, &amp; or # count as operands; anything else is treated as an
        /// operator.
        /// </summary>
        static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;
            else return true;
        }


        /// <summary>
        /// Folds a #-prefixed token into the operand before it by multiplication, leaving one $
        /// token in place of the pair.
        /// </summary>
        static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {

            // With no left operand the token is left as is and the scan moves on.
            if (i - 1 < 0)
            {
                i++;
                return;
            }

            if (isOperator(token[i - 1]))
            {
                i++;
                return;
            }

            // The backtick marks degree notation; it is stripped before parsing and put back only
            // if the product can still be drawn in degrees.
            bool hasDegree = false;
            if (token[i - 1].Contains("`"))
            {
                hasDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            BaseNumber a = new BaseNumber(token[i - 1]);

            string st = "$";
            BaseNumber b = new BaseNumber(token[i]);

            a *= b;
            st += a.ToString();

            if (hasDegree)
                if (a.CanDrawDegree)
                    st += "`";


            // Replaces the range from i - 1 up to i + 1; i is not advanced, so the next pass reads
            // what now sits at i.
            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
