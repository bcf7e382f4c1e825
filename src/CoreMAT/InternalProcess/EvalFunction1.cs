using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT.InternalProcess
{
    internal class EvalFunction1
    {
        //Copy ( -> )
        private static void CopyPol(string[] input, int nInput, int start, ref int end, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            while (i < nInput && input[i] != ")")
            {
                output[nOutput++] = input[i];
                i++;
            }
            if (i < nInput) end = i + 1;
            else end = i;
        }

        /// <summary>
        /// Splits the arguments at the first ",". An empty second argument throws SyntaxError, and
        /// that includes the case where there is no comma at all.
        /// </summary>
        private static void CopyPolPara(string[] input, int nInput, ref string[] outputA, ref int nOutputA, ref string[] outputB, ref int nOutputB)
        {
            nOutputA = 0;
            int i = 0;
            while (i < nInput && input[i] != ",")
            {
                outputA[nOutputA++] = input[i];
                i++;
            }
            nOutputB = 0;
            i++;
            while (i < nInput)
            {
                outputB[nOutputB++] = input[i];
                i++;
            }
            if (nOutputB <= 0) throw new SyntaxError();
        }



        /// <summary>
        /// Pol(x,y) is replaced by r = sqrt(x²+y²), and the angle is stored in F. The origin gives
        /// 90 degrees and a point on the negative x axis gives 180 degrees; otherwise the angle is
        /// 2·atan(y/(r+x)). For example, Pol(3,4) gives r = 5 and F = atan(4/3).
        /// </summary>
        private static void EvalPol(ref string[] token, ref int nToken, ref int i)
        {
            string[] temp = new string[79];
            int ntemp = 0;
            int end = 0;
            int start = i;

            CopyPol(token, nToken, start, ref end, ref temp, ref ntemp);
            string[] tempA = new string[79], tempB = new string[79];
            int ntempA = 0, ntempB = 0;
            CopyPolPara(temp, ntemp, ref tempA, ref ntempA, ref tempB, ref ntempB);
            Matrix x = InternalProcess.Eval.EvalSimpleString(tempA, ntempA);
            Matrix y = InternalProcess.Eval.EvalSimpleString(tempB, ntempB);
            Matrix r = MathMatrix.Sqrt(x * x + y * y);


            string continued = "&" + r.ToString();
            if (x == Matrix.num0 && y == Matrix.num0)
            {
                StaMemoryMat.memorySTO(MathMatrix.FromDegree((Matrix)90.0), STOStyle.F);
            }
            else if (r + x == Matrix.num0)
            {
                StaMemoryMat.memorySTO(MathMatrix.FromDegree((Matrix)180.0), STOStyle.F);
            }
            else
            {
                Matrix half = MathMatrix.Atan(y / (r + x));
                Matrix angle = half + half;
                StaMemoryMat.memorySTO(angle, STOStyle.F);
            }

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, continued);


        }

        /// <summary>
        /// Rec(r,θ) is replaced by x = r·cosθ, and y = r·sinθ is stored in F.
        /// </summary>
        private static void EvalRec(ref string[] token, ref int nToken, ref int i)
        {
            string[] temp = new string[79];
            int ntemp = 0;
            int end = 0;
            int start = i;

            CopyPol(token, nToken, start, ref end, ref temp, ref ntemp);
            string[] tempA = new string[79], tempB = new string[79];
            int ntempA = 0, ntempB = 0;
            CopyPolPara(temp, ntemp, ref tempA, ref ntempA, ref tempB, ref ntempB);
            Matrix r = InternalProcess.Eval.EvalSimpleString(tempA, ntempA);
            Matrix angle = InternalProcess.Eval.EvalSimpleString(tempB, ntempB);

            Matrix y = r * MathMatrix.Sin(angle);
            StaMemoryMat.memorySTO(y, STOStyle.F);

            Matrix x = r * MathMatrix.Cos(angle);
            string continued = "&" + x.ToString();

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, continued);

        }

        public static void Eval(ref string[] token, ref int nToken)
        {

            // The scan runs from right to left, so an inner Pol or Rec is reduced before any outer
            // one that contains it.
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
