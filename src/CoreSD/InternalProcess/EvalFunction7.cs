using System;
using System.Linq;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    class EvalFunction7
    {
        /// <summary>
        /// A '#'-prefixed token is an implicit-multiplication operand, for example a value written
        /// directly after another.
        /// </summary>
        private static bool isAbbreviated2(string token)
        {
            if (token[0] == '#') return true;
            else return false;
        }
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;
            return true;
        }
        private static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {
            // With nothing or only an operator before it, the token is left as is to be treated as
            // unary.
            if (i - 1 < 0) // 단항 연산자를 피하기 위해 시작전에는 계산 x
            {
                i = i + 1;
                return;
            }
            // 앞에 모두 연산자일 경우 단항용으로 봄
            if (isOperator(token[i - 1]))
            {
                i = i + 1;
                return;
            }

            // 앞에 "`"가 있으면 계산아 끝나고 붙여줌.
            bool dunno = false;
            // A degree mark on exactly one of the two values is kept, and re-added afterwards only
            // if the product can still show one.
            if (token[i - 1].Contains("`"))
            {
                dunno = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // 앞뒤값을 저장!
            Fraction num1 = new Fraction(token[i - 1]);

            string result = "$";
            if (token[i].Contains("`"))
            {
                dunno = !dunno;
                token[i] = token[i].Replace("`", "");
            }
            Fraction num2 = new Fraction(token[i]);

            // 곱연산.
            num1 *= num2;
            result += num1.ToString();

            // "`"가 있었으면 붙여줌
            if (dunno) if (num1.CanDrawDegree) result += "`";

            // 토큰 지운 횟수만큼
            int x1 = i - 1;
            // Only two tokens are replaced, the left value and the '#' token, because the '#'
            // token carries its own value.
            int x2 = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, x1, x2, result);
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
                else
                    i++;
            }
        }
    }
}
