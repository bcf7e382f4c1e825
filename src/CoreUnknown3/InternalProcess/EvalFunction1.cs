using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    class EvalFunction1
    {
        /// <summary>
        /// Copies the tokens after the opening token up to the first ")" and sets end one past it;
        /// with no ")" end is nInput. Nesting is not tracked here.
        /// </summary>
        private static void CopyPol(string[] input, int nInput, int start, ref int end, ref string[] output,
            ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            while ((i < nInput) && (input[i] != ")"))
            {
                output[nOutput++] = input[i];
                i++;
            }
            if (i < nInput) end = i + 1; else end = i;
        }

        /// <summary>
        /// Splits at the first ",": tokens before it go to outputA, the rest to outputB. An empty
        /// second argument, including a missing comma, is a syntax error.
        /// </summary>
        private static void CopyPolPara(string[] input, int nInput, ref string[] outputA, ref int nOutputA, ref string[] outputB, ref int nOutputB)
        {
            nOutputA = 0; int i = 0;
            while ((i < nInput) && (input[i] != ","))
            {
                outputA[nOutputA++] = input[i]; i++;
            }
            nOutputB = 0; i++;
            while (i < nInput)
            {
                outputB[nOutputB++] = input[i]; i++;
            }
            if (nOutputB <= 0) throw new SyntaxError();
        }

        /// <summary>
        /// Replaces "Pol(x,y)" with r = sqrt(x² + y²), e.g. Pol(3,4) gives 5, as an '&amp;' token.
        /// </summary>
        private static void EvalPol(ref string[] token, ref int nToken, ref int i)
        {
            string[] h1 = new string[79]; int h2 = 0;
            int end = 0;
            int start = i;
            CopyPol(token, nToken, start, ref end, ref h1, ref h2);

            string[] h3 = new string[79]; int h4 = 0;
            string[] h5 = new string[79]; int h6 = 0;
            CopyPolPara(h1, h2, ref h3, ref h4, ref h5, ref h6);

            bool getDegree = false;
            Fraction _x = CoreUnknown3.InternalProcess.Eval.EvalSimpleString(h3, h4, ref getDegree);
            Fraction _y = CoreUnknown3.InternalProcess.Eval.EvalSimpleString(h5, h6, ref getDegree);

            Fraction rs = MathFraction.Sqrt(_x * _x + _y * _y);
            string valueR = "&" + rs.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, valueR);
        }

        /// <summary>
        /// Replaces "Rec(r,θ)" with x = r·cos θ as an '&amp;' token.
        /// </summary>
        private static void EvalRec(ref string[] token, ref int nToken, ref int i)
        {
            string[] h1 = new string[79]; int h2 = 0;
            int end = 0;
            int start = i;
            CopyPol(token, nToken, start, ref end, ref h1, ref h2);

            string[] h3 = new string[79]; int h4 = 0;
            string[] h5 = new string[79]; int h6 = 0;
            CopyPolPara(h1, h2, ref h3, ref h4, ref h5, ref h6);

            bool getDegree = false;
            Fraction _r = CoreUnknown3.InternalProcess.Eval.EvalSimpleString(h3, h4, ref getDegree);
            Fraction _theta = CoreUnknown3.InternalProcess.Eval.EvalSimpleString(h5, h6, ref getDegree);

            Fraction x = _r * MathFraction.Cos(_theta);
            string valueX = "&" + x.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, valueX);
        }

        /// <summary>
        /// Scans right to left so an inner Pol( or Rec( is reduced before an outer one copies its
        /// arguments.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "[Pol(]")
                {
                    EvalPol(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[Rec(]")
                {
                    EvalRec(ref token, ref nToken, ref i);
                }
                else i--;
            }
        }
    }
}
