namespace MIVIREX.CoreSD.InternalProcess
{
    using CoreSD;
    /// <summary>
    /// Rewrites tokens that name statistics, memories or constants into value tokens.
    /// </summary>
    internal class EvalOperand
    {

        /// <summary>
        /// A match is replaced by "&amp;" followed by the value's text, and st changes only on a
        /// match. The "&amp;" prefix marks the token as a literal value for later stages.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            if (st == "(Sum)")
            {
                st = "&" + Sd.stat.Sum;
                return true;
            }
            else
                if (st == "(SumSquare)")
                {
                    st = "&" + Sd.stat.SumSquare;
                    return true;
                }
                else
                    if (st == "(n)")
                    {
                        st = "&" + Sd.stat.Count;
                        return true;
                    }
                    else
                        if (st == "(Mean)")
                        {
                            st = "&" + Sd.stat.Mean;
                            return true;
                        }
                        else
                            if (st == "(SD2)")
                            {

                                Fraction n = Sd.stat.SD2;

                                st = "&" + n;
                                return true;
                            }
                            else
                                if (st == "(SD3)")
                                {
                                    Fraction n = Sd.stat.SD3;

                                    st = "&" + n;
                                    return true;
                                }

                                else if (st == "(Ans)")
                                {

                                    Fraction n = StaMemorySd.Ans;

                                    st = "&" + n;
                                    return true;
                                }
                                else
                            if (st == "(pi)")
                            {

                                Fraction n = (Fraction)System.Math.PI;

                                st = "&" + n;
                                return true;
                            }
                            else
                                if (st == "(e)")
                                {

                                    Fraction n = (Fraction)System.Math.E;

                                    st = "&" + n;
                                    return true;
                                }
                                else
                                    if (st == "(A)")
                                    {
                                        Fraction n = StaMemorySd.A;
                                        st = "&" + n;
                                        return true;
                                    }
                                    else
                                        if (st == "(B)")
                                        {
                                            Fraction n = StaMemorySd.B;
                                            st = "&" + n;
                                            return true;
                                        }
                                        else
                                            if (st == "(C)")
                                            {


                                                Fraction n = StaMemorySd.C;

                                                st = "&" + n;
                                                return true;
                                            }
                                            else
                                                if (st == "(D)")
                                                {
                                                    Fraction n = StaMemorySd.D;

                                                    st = "&" + n;
                                                    return true;
                                                }
                                                else
                                                    if (st == "(E)")
                                                    {
                                                        Fraction n = StaMemorySd.E;
                                                        st = "&" + n;
                                                        return true;
                                                    }
                                                    else
                                                        if (st == "(F)")
                                                        {
                                                            Fraction n = StaMemorySd.F;
                                                            st = "&" + n;
                                                            return true;
                                                        }
                                                        else
                                                            if (st == "(X)")
                                                            {
                                                                Fraction n = StaMemorySd.X;

                                                                st = "&" + n;
                                                                return true;
                                                            }
                                                            else
                                                                if (st == "(Y)")
                                                                {
                                                                    Fraction n = StaMemorySd.Y;

                                                                    st = "&" + n;
                                                                    return true;
                                                                }
                                                                else
                                                                    if (st == "(M)")
                                                                    {

                                                                        Fraction n = StaMemorySd.M;

                                                                        st = "&" + n;
                                                                        return true;
                                                                    }

            return false;
        }

        private static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // output must hold at least nInput elements.
            for (int i = 0; i < nInput; i++)
            {
                output[i] = input[i];
            }

            nOutput = nInput;
            for (int i = 0; i < nOutput; i++)
            {
                // Unmatched tokens are left as they are; the return value is not needed.
                CheckIsMemory(ref output[i]);
            }
        }

        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // The token buffer holds 79 entries, so longer inputs would overflow it.
            string[] token = new string[79];
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref token, ref nToken);
            EvalMemory(token, nToken, ref output, ref nOutput);
        }

    }
}
