namespace MIVIREX.CoreDegree2.InternalProcess
{
    /// <summary>
    /// Evaluates postfix operators in a token list in place, replacing the operand and operator by
    /// one result token.
    /// </summary>
    class EvalFunction2
    {
        #region EvalMetric
        static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            int num;
            // Prefix exponents of ten, e.g. "2" followed by "<k>" becomes 2 * 10^3 = 2000.
            if (token[i] == "<T>") num = 12;
            else if (token[i] == "<G>") num = 9;
            else if (token[i] == "<M>") num = 6;
            else if (token[i] == "<k>") num = 3;
            else if (token[i] == "<m>") num = -3;
            else if (token[i] == "<micro>") num = -6;
            else if (token[i] == "<n>") num = -9;
            else if (token[i] == "<p>") num = -12;
            else if (token[i] == "<f>") num = -15;
            else return false;
            // A prefix with no operand before it is a syntax error; the other evaluators index
            // token[i - 1] without this check.
            if (i < 1) throw new Exceptions.SyntaxError();
            #region Degree -2
            // The "`" degree mark is removed before parsing the operand, so the Fraction parser
            // never sees it.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            #endregion
            Fraction value = new Fraction(token[i - 1]);
            string result = "";
            // The "$" or "&" type mark of the operand is carried over to the result token so later
            // steps keep its kind.
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            value *= MathFraction.Pow((Fraction)10d, (Fraction)(double)num);
            result += value.ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            // Tokens from pos1 up to but not including pos2 are replaced; i is left unchanged, so
            // the loop rechecks the same slot, which now holds the next token.
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
            return true;
        }
        #endregion

        #region EvalDegree
        /// <summary>
        /// Degree-minute-second entry: takes a, a b, or a b c forms, e.g. 1°30° gives 1.5 and
        /// 1°30°36° gives 1.51.
        /// </summary>
        static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            int pos1 = i - 1;
            int pos2 = pos1;
            string result = "";
            #region Degree -2
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            #endregion
            Fraction TU = new Fraction(token[i - 1]);
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            Fraction res;
            // A numeric token after the first mark starts the minutes part.
            if ((i + 1 < nToken) && Tokens.CheckToken(token[i + 1]) == 1)
            {
                #region Degree -2
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                #endregion
                Fraction MAU = new Fraction(token[i + 1]);
                // Minutes must themselves be followed by a degree mark, else SyntaxError.
                if ((i + 2 < nToken) && token[i + 2] == "[degree]")
                {
                    if ((i + 3 < nToken) && Tokens.CheckToken(token[i + 3]) == 1)
                    {
                        #region Degree -2
                        if (token[i + 3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }
                        #endregion
                        Fraction PHUT = new Fraction(token[i + 3]);
                        if ((i + 4 < nToken) && token[i + 4] == "[degree]")
                        {
                            res = MathFraction.Degree(TU, MAU, PHUT);
                            result += res.ToString();

                            pos2 = i + 5;
                        }
                        else throw new Exceptions.SyntaxError();
                    }
                    else
                    {
                        res = MathFraction.Degree(TU, MAU);
                        result += res.ToString();

                        pos2 = i + 3;
                    }
                }
                else throw new Exceptions.SyntaxError();
            }
            else
            {
                res = MathFraction.Degree(TU);
                result += res.ToString();

                pos2 = i + 1;
            }

            // The "`" mark is added back so later steps can still show the result in degree form.
            if (res.CanDrawDegree) result += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalSquare
        static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            #region Degree -2
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            #endregion
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.Square(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalCube
        static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            #region Degree -2
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            #endregion
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.Cube(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalNghichDao
        static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            #region Degree -2
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            #endregion
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // Reciprocal; behaviour for a zero operand depends on Fraction division.
            Fraction tgLon = (Fraction)1d / num;
            result += tgLon.ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalGiaiThua
        /// <summary>
        /// Factorial, and the three angle conversions below, do not strip the "`" mark before
        /// parsing.
        /// </summary>
        static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.GiaiThua(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion
        
        #region EvalFDeg
        static void EvalFDeg(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromDegree(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalFRad
        static void EvalFRad(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromRadian(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        #region EvalFGra
        static void EvalFGra(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromGrad(num).ToString();
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, result);
        }
        #endregion

        /// <summary>
        /// Single left-to-right pass; i only advances on tokens that are not operators, because
        /// each evaluator shrinks the list in place.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[degree]")
                {
                    EvalDegree(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[x²]")
                {
                    EvalSquare(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[x³]")
                {
                    EvalCube(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[^-1]")
                {
                    EvalNghichDao(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[!]")
                {
                    EvalGiaiThua(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[fDeg]")
                {
                    EvalFDeg(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[fRad]")
                {
                    EvalFRad(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[fGra]")
                {
                    EvalFGra(ref token, ref nToken, ref i);
                }
                else if (EvalMetric(ref token, ref nToken, ref i))
                {

                }
                else i++;
            }
        }
    }

}
