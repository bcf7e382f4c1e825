using System;
using System.Linq;
using MIVIREX.BaseCode;
using MIVIREX.Exceptions;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    class EvalFunction2
    {
        /// <summary>
        /// Returns the factor for conversion iConv; odd codes multiply and even codes divide,
        /// except where a case sets the direction itself. Unknown codes return zero.
        /// </summary>
        private static Fraction HeSoMetric(int iConv, ref bool isNghichDao)
        {
            isNghichDao = (iConv % 2 == 0);
            switch (iConv)
            {
                case 1:
                case 2:
                    {
                        return (Fraction)2.54;
                    }
                case 3:
                case 4:
                    {
                        return (Fraction)0.3048;
                    }
                case 5:
                case 6:
                    {
                        return (Fraction)0.9144;
                    }
                case 7:
                case 8:
                    {
                        return (Fraction)1.609344;
                    }
                case 9:
                case 10:
                    {
                        return (Fraction)1.852;
                    }
                case 11:
                case 12:
                    {
                        return (Fraction)4046.856;
                    }
                case 13:
                case 14:
                    {
                        return (Fraction)3.785412;
                    }
                case 15:
                case 16:
                    {
                        return (Fraction)4.54609;
                    }
                case 17:
                case 18:
                    {
                        return (Fraction)3.085678e13;
                    }
                // Codes 19/20, 37/38 and 39/40 set the direction explicitly, opposite to the
                // odd/even rule.
                case 19:
                    {
                        isNghichDao = true;
                        return (Fraction)3.6;
                    }
                case 20:
                    {
                        isNghichDao = false;
                        return (Fraction)3.6;
                    }
                case 21:
                case 22:
                    {
                        return (Fraction)28.34952;
                    }
                case 23:
                case 24:
                    {
                        return (Fraction)0.4535924;
                    }
                case 25:
                case 26:
                    {
                        return (Fraction)101325d;
                    }
                case 27:
                case 28:
                    {
                        return (Fraction)133.3224;
                    }
                case 29:
                case 30:
                    {
                        return (Fraction)0.7457;
                    }
                case 31:
                case 32:
                    {
                        return (Fraction)98066.5;
                    }
                case 33:
                case 34:
                    {
                        return (Fraction)9.80665;
                    }
                case 35:
                case 36:
                    {
                        return (Fraction)6.894757;
                    }
                case 37:
                    {
                        isNghichDao = true;
                        return (Fraction)33.8;
                    }
                case 38:
                    {
                        isNghichDao = false;
                        return (Fraction)33.8;
                    }
                case 39:
                    {
                        isNghichDao = true;
                        return (Fraction)4.1858;
                    }
                case 40:
                    {
                        isNghichDao = false;
                        return (Fraction)4.1858;
                    }
                default:
                    {
                        return Fraction.num0;
                    }
            }
        }

        /// <summary>
        /// Handles tokens "[CONVnn]", where the two characters after "[CONV" give the conversion
        /// code, applied to the value just before it.
        /// </summary>
        private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            if ((token[i].Length > 5)&&(token[i].Substring(0, 5) == "[CONV"))
            {
                int iConv = Convert.ToInt32(token[i].Substring(5, 2));
                bool isNghichDao = false;
                Fraction f = HeSoMetric(iConv, ref isNghichDao);
                // The conversion needs a preceding value; at the first position it is a syntax
                // error.
                if (i < 1) throw new SyntaxError();
                if (token[i - 1].Contains("`"))
                {
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction v = new Fraction(token[i - 1]);
                string value = "";
                // Keeps the '$' or '&' kind of the operand on the result; any other kind gets no
                // prefix.
                if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
                // E.g. code 1 with 10 gives 25.4; code 2 with 25.4 gives 10.
                if (isNghichDao) v /= f; else v *= f;
                value += v.ToString();
                int ran_start = i - 1;
                int ran_end = i + 1;
                Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Engineering prefix: multiplies the preceding value by 10 to the given power, e.g. 5
        /// &lt;k&gt; gives 5000. Returns false for any other token.
        /// </summary>
        private static bool EvalEngeer(ref string[] token, ref int nToken, ref int i)
        {
            int iConv;
            if (token[i] == "<T>") iConv = 12;
            else if (token[i] == "<G>") iConv = 9;
            else if (token[i] == "<M>") iConv = 6;
            else if (token[i] == "<k>") iConv = 3;
            else if (token[i] == "<m>") iConv = -3;
            else if (token[i] == "<micro>") iConv = -6;
            else if (token[i] == "<n>") iConv = -9;
            else if (token[i] == "<p>") iConv = -12;
            else if (token[i] == "<f>") iConv = -15;
            else return false;

            if (i < 1) throw new SyntaxError();
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction v = new Fraction(token[i - 1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            v *= MathFraction.Pow((Fraction)10d, (Fraction)(double)iConv);
            value += v.ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
            return true;
        }

        /// <summary>
        /// Folds d°, d°m° or d°m°s° into one degree value. The second [degree] is required once a
        /// minutes value follows; a seconds value needs its own closing [degree] as well.
        /// </summary>
        private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            // ran_end is the exclusive end of the replaced range and is set by every branch below.
            int ran_start = i - 1;
            int ran_end = ran_start;
            string value = "";

            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i-1].Replace("`", "");
            }

            Fraction degree;
            Fraction _degree = new Fraction(token[i - 1]);
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";

            if (i + 1 < nToken)
            {
                if (Tokens.CheckToken(token[i + 1]) == 1)
                {
                    if (token[i + 1].Contains("`"))
                    {
                        token[i + 1] = token[i + 1].Replace("`", "");
                    }
                    Fraction _minutes = new Fraction(token[i + 1]);
                    if ((i + 2 < nToken) && (token[i + 2] == "[degree]"))
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) == 1)
                        {
                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }
                            Fraction _secondes = new Fraction(token[i + 3]);
                            if (i + 4 < nToken && token[i + 4] == "[degree]")
                            {
                                degree = MathFraction.Degree(_degree, _minutes, _secondes);
                                value += degree.ToString();
                                ran_end = i + 5;
                            }
                            else throw new SyntaxError();
                        }
                        else
                        {
                            degree = MathFraction.Degree(_degree, _minutes);
                            value += degree.ToString();
                            ran_end = i + 3;
                        }
                    }
                    else throw new SyntaxError();
                }
                else
                {
                    // A single [degree] not followed by a '$' value converts just the degree part.
                    degree = MathFraction.Degree(_degree);
                    value += degree.ToString();
                    ran_end = i + 1;
                }
            }
            else
            {
                degree = MathFraction.Degree(_degree);
                value += degree.ToString();
                ran_end = i + 1;
            }
            // The degree mark is appended so later steps can still show the value in degrees.
            if (degree.CanDrawDegree) value += "`";
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        /// <summary>
        /// [x²], [x³], [^-1] and the angle conversions apply to the value right before them; a
        /// postfix token at the first position has no operand.
        /// </summary>
        private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction power2 = new Fraction(token[i - 1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.Square(power2).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }
        
        private static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction power3 = new Fraction(token[i - 1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.Cube(power3).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i - 1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            // Zero as input gives 1/0, whose outcome depends on Fraction division.
            Fraction val = (Fraction)1d / x;
            value += val.ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        /// <summary>
        /// Factorial and the From-angle conversions below do not strip the degree mark before
        /// parsing.
        /// </summary>
        private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Fraction x = new Fraction(token[i-1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.GiaiThua(x).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value); 
        }

        private static void EvalFDeg(ref string[] token, ref int nToken, ref int i)
        {
            Fraction x = new Fraction(token[i-1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.FromDegree(x).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        private static void EvalFRad(ref string[] token, ref int nToken, ref int i)
        {
            Fraction x = new Fraction(token[i-1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.FromRadian(x).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        private static void EvalFGra(ref string[] token, ref int nToken, ref int i)
        {
            Fraction x = new Fraction(token[i-1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) value += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) value += "&";
            value += MathFraction.FromGrad(x).ToString();
            int ran_start = i - 1;
            int ran_end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        /// <summary>
        /// One left-to-right pass so postfix operators apply in entry order, e.g. 2 [x²] [x²] gives
        /// 16.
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
                else
                {
                    // After a replacement i is not advanced, so the merged value can take the next
                    // postfix token.
                    if (EvalEngeer(ref token, ref nToken, ref i)) continue;
                    if (EvalMetric(ref token, ref nToken, ref i)) continue;
                    i++;
                }
            }
        }
    }

    public class Eval
    {
        public static int iPercent;

        /// <summary>
        /// [MCL], [Mode] and [All] must stand alone; anything after them is a syntax error.
        /// </summary>
        public static bool findCLR(string[] input, int nInput)
        {
            if (input[0] == "[MCL]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            if (input[0] == "[Mode]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            if (input[0] == "[All]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the input at "(:)" into statements; a single statement is evaluated now and
        /// returns false, several are handed back in ring.
        /// </summary>
        public static bool EvalColon(string[] input, int nInput, ref Ring ring)
        {
            // A leading separator would give an empty first statement.
            if (input[0] == "(:)") throw new SyntaxError();
            Ring r = new Ring();
            int i = 0;
            string[] strs = new string[79];
            int n = 0;
            while (i < nInput)
            {
                strs[n++] = input[i++];
                if (i < nInput && input[i] == "(:)")
                {
                    i++; r.Add(strs, n); n = 0;
                }
            }
            r.Add(strs, n);

            if (r.isOnlyOne) 
            {
                EvalEqual(input, nInput);
                return false;
            }
            else
            {
                ring = r;
                return true;
            }
        }

        /// <summary>
        /// "X (=) expr" stores the value of expr into X; the result always becomes Ans.
        /// </summary>
        public static void EvalEqual(string[] input, int nInput)
        {
            Fraction R;
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle st = StaMemoryUnknown3.checkEqual(input[0]);
                if (st != STOStyle.None)
                {
                    string[] strNew = new string[79];
                    int n = nInput - 2;
                    for (int i = 0; i < n; i++)
                    {
                        strNew[i] = input[i + 2];
                    }
                    R = EvalSTO(strNew, n);
                    StaMemoryUnknown3.memorySTO(R, st);
                }
                else throw new SyntaxError();
            }
            else
                R = EvalSTO(input, nInput);
            StaMemoryUnknown3.Ans = R;
        }

        /// <summary>
        /// A final store token is removed from the expression and the value stored in its target.
        /// </summary>
        public static Fraction EvalSTO(string[] input, int nInput)
        {
            Fraction R;
            STOStyle st = StaMemoryUnknown3.checkSTO(input[nInput - 1]);
            if (st != STOStyle.None)
            {
                R = EvalString(input, nInput - 1);
                StaMemoryUnknown3.memorySTO(R, st);
            }
            else R = EvalString(input, nInput);
            return R;
        }

        /// <summary>
        /// Operands and constants are resolved first, then brackets, so each bracket holds plain
        /// values when reduced.
        /// </summary>
        public static Fraction EvalString(string[] input, int nInput)
        {
            bool getDegree = false;

            string[] outputStep1 = new string[79];
            int nOutputStep1 = nInput;
            for (int i = 0; i < nInput; i++) outputStep1[i] = input[i];
            string[] outputStep2 = new string[79];
            int nOutputStep2 = nOutputStep1;
            for (int i = 0; i < nOutputStep1; i++) outputStep2[i] = outputStep1[i];
            EvalOperand.Eval(outputStep1, nOutputStep1, ref outputStep2, ref nOutputStep2);
            EvalConstant.Eval(ref outputStep2, ref nOutputStep2);
            EvalOpenBrace.Eval(ref outputStep2, ref nOutputStep2);
            getDegree = false;
            Fraction result = Eval.EvalSimpleString(outputStep2, nOutputStep2, ref getDegree);
            result.inDegree = Convert.ToInt32(getDegree);
            return result;
        }

        /// <summary>
        /// Runs the function passes in a fixed order, binding tighter forms first; the whole input
        /// must end as one token, else a syntax error.
        /// </summary>
        public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            string[] output = new string[79];
            int nOutput = nInput;
            for (int i = 0; i < nInput; i++) output[i] = input[i];

            InternalProcess.EvalFunction1.Eval(ref output, ref nOutput);  //[Pol(]
            InternalProcess.EvalFunction2.Eval(ref output, ref nOutput);
            CoreUnknown2.InternalProcess.EvalFunction3.Eval(ref output, ref nOutput);
            InternalProcess.EvalFunction4.Eval(ref output, ref nOutput);
            InternalProcess.EvalFunction5.Eval(ref output, ref nOutput);
            EvalFunction6.Eval(ref output, ref nOutput);
            EvalFunction7.Eval(ref output, ref nOutput); //abbreviated
            EvalFunction8.Eval(ref output, ref nOutput);
            iPercent = EvalPercent.Eval(ref output, ref nOutput); //%

            // A percent expression skips the last two passes.
            if (iPercent == 0)
            {
                EvalFunction10.Eval(ref output, ref nOutput);
                EvalFunction11.Eval(ref output, ref nOutput);
            }

            if (nOutput > 1) throw new SyntaxError();
            checkDegree = false;
            // The degree mark is removed before parsing and reported through checkDegree.
            if (output[0].Contains("`"))
            {
                checkDegree = true;
                output[0] = output[0].Replace("`", "");
            }
            Fraction Result = new Fraction(output[0]);
            return Result;
        }
    }

    /// <summary>
    /// Decides whether a closing bracket must be added after input ending in one of these function
    /// tokens.
    /// </summary>
    public class AddAfter
    {
        private static bool ListMustAdd(string token)
        {
            if (token == "[sqrt]") return true;
            if (token == "[cuberoot]") return true;
            if (token == "[lg]") return true;
            if (token == "[10^]") return true;
            if (token == "[e^]") return true;
            if (token == "[ln]") return true;
            if (token == "[sin]") return true;
            if (token == "[cos]") return true;
            if (token == "[tan]") return true;
            if (token == "[arcsin]") return true;
            if (token == "[arccos]") return true;
            if (token == "[arctan]") return true;
            return false;
        }

        public static bool Check(string[] input, int nInput)
        {
            // Input with statement separators never gets the bracket added.
            for (int i = 0; i < nInput; i++) if (input[i] == "(:)") return false;
            return ListMustAdd(input[nInput - 1]);
        }
    }
}
