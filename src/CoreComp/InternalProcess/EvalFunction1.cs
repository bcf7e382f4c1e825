/*
 * Evaluates the Pol( and Rec( tokens of an expression in place. Eval scans the token array from
 * right to left. Each handler collects the argument tokens with CopyPol and splits them at the
 * first comma with CopyPolPara. It then evaluates both halves with Eval.EvalSimpleString and swaps
 * the whole call for one "&"-prefixed result token. Both handlers also store two results in
 * memories E and F through StaMemoryComp.
 */
using MIVIREX.CoreSD;
using MIVIREX.Exceptions;
using System.Windows.Forms;

namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalFunction1
    {
        /// <summary>
        /// Copies the tokens after the function token at start into output, up to but not including
        /// the first ")" it meets. end receives the index just past that ")", or nInput when none
        /// is found. For Pol( 3 , 4 ) at index 0, output is 3 , 4 and end is 5.
        /// </summary>
        static void CopyPol(string[] input, int nInput,int start,ref int end, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int j = start + 1;
            while (j < nInput && input[j] != ")")
            {
                output[nOutput++] = input[j];
                j++;
            }
            if (j < nInput) end = j + 1;
            else end = j;
        }
        /// <summary>
        /// Splits the argument tokens at the first comma: everything before it goes to outputA and
        /// everything after it to outputB. With no comma, or nothing after it, outputB stays empty
        /// and a SyntaxError is thrown.
        /// </summary>
        static void CopyPolPara(string[] input, int nInput, ref string[] outputA, ref int nOutputA, ref string[] outputB, ref int nOutputB)
        {
            nOutputA = 0;
            int j = 0;
            while (j < nInput && input[j] != ",")
            {
                outputA[nOutputA++] = input[j];
                j++;
            }
            nOutputB = 0;
            // Steps over the comma itself. When no comma was found, j passes nInput and the second
            // loop copies nothing.
            j++;
            while (j < nInput)
            {
                outputB[nOutputB++] = input[j];
                j++;
            }
            if (nOutputB <= 0)
                throw new SyntaxError();
        }
        /// <summary>
        /// Pol(x,y) is replaced by r = sqrt(x²+y²). r is stored in memory E and the angle in F, in
        /// -180° < θ <= 180°: when x is 0 it is ±90° by the sign of y, and a half turn is added to
        /// atan(y/x) when x is negative.
        /// </summary>
        static void EvalPol(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            string[] tokenX = new string[79];
            int nTokenX = 0;
            string[] tokenY = new string[79];
            int nTokenY = 0;
            CopyPolPara(token1, nToken1, ref tokenX, ref nTokenX, ref tokenY, ref nTokenY);
            bool status = false;
            Fraction x = CoreComp.InternalProcess.Eval.EvalSimpleString(tokenX, nTokenX, ref status);
            Fraction y = CoreComp.InternalProcess.Eval.EvalSimpleString(tokenY, nTokenY, ref status);
            // A coordinate of magnitude 1e50 or more raises MathError before any squaring is done.
            if (MathFraction.Abs(x) >= 1e50) throw new MathError();
            if (MathFraction.Abs(y) >= 1e50) throw new MathError();
            Fraction r = x * x + y * y;
            // The squared radius is checked on its own: a sum of 1e100 or more raises MathError,
            // so r stays below 1e50.
            if (r >= 1.0E100) throw new MathError();
            r = MathFraction.Sqrt(r);
            // The value handed back to the token array is the radius, prefixed with "&".
            string ansR = "&" + r.ToString();
            StaMemoryComp.memorySTO(r, STOStyle.E);
            if (x == (Fraction)0)
            {
                // x = 0 is handled apart because y / x would divide by zero. The origin, Pol(0,0),
                // takes the 90° branch since y is not negative.
                StaMemoryComp.memorySTO(MathFraction.FromDegree(y < (Fraction)0 ? -90.0 : 90.0), STOStyle.F);
            }
            else
            {
                // Worked in degrees: Pol(-1,1) gives atan(-1) = -45°, and 180° is added for 135°.
                // Pol(-1,-1) gives 45° - 180° = -135°.
                Fraction o = MathFraction.Atan(y / x);
                if (x < (Fraction)0) o += MathFraction.FromDegree(y < (Fraction)0 ? -180.0 : 180.0);
                StaMemoryComp.memorySTO(o, STOStyle.F);
            }
            // The span from the Pol( token at pBase to j, just past its ")", goes to
            // Tokens.RemoveAndReplace together with the result token.
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// Evaluates its two arguments the same way as EvalPol. It stores x·sin y in F and x·cos y
        /// in E, and puts x·cos y back into the token array. For example, Rec(2,0) stores 0 in F
        /// and 2 in E and yields 2.
        /// </summary>
        static void EvalRec(ref string[] token,ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            string[] tokenX = new string[79];
            int nTokenX = 0;
            string[] tokenY = new string[79];
            int nTokenY = 0;
            CopyPolPara(token1, nToken1, ref tokenX, ref nTokenX, ref tokenY, ref nTokenY);
            bool status = false;
            Fraction x = CoreComp.InternalProcess.Eval.EvalSimpleString(tokenX, nTokenX, ref status);
            Fraction y = CoreComp.InternalProcess.Eval.EvalSimpleString(tokenY, nTokenY, ref status);
            // Only the first argument is range-checked here, against 1e100 in magnitude; the angle
            // goes straight to Sin and Cos.
            if (MathFraction.Abs(x) > 1.0E100) throw new MathError();
            Fraction z = x * MathFraction.Sin(y);
            StaMemoryComp.memorySTO(z, STOStyle.F);
            Fraction o = x * MathFraction.Cos(y);
            string ansO = "&" + o.ToString();
            StaMemoryComp.memorySTO(o, STOStyle.E);
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansO);
        }
        /// <summary>
        /// A handler leaves i where it was, and the loop re-tests token[i] after each replacement.
        /// i only moves down when the token matches neither name. Scanning from the right means a
        /// call nested inside another's arguments, which lies further right, is handled before the
        /// outer one.
        /// </summary>
        public static void Eval(ref string[] token,ref int nToken)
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
