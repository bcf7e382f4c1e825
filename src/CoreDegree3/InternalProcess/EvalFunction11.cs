using System;
using MIVIREX.Exceptions;



namespace MIVIREX.CoreDegree3.InternalProcess
{
    /// <summary>
    /// Evaluates fraction [+] and [-] left to right. 5 [-] 2 [+] 1 reduces to 3, then 4.
    /// </summary>
    internal class EvalFunction11
    {
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            //i expects [+, -]
            bool Fmode = false;
            // An operator with no left operand throws SyntaxError.
            if ( i < 1) throw new SyntaxError();
            // The backtick marks degree display. It is removed before the Fraction is parsed.
            if (token[i - 1].Contains("`"))
            {
                Fmode = true;
                token[i - 1] = token[i - 1].Replace("`", "") ;

            }
          
            Fraction oper1 = new Fraction(token[i - 1]);

            if (!(i + 1  < nToken))
            {
                throw new SyntaxError();
            }

            bool Fmode2 = false;
            if (token[i + 1].Contains("`"))
            {
                Fmode2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");

            }

            Fraction oper2 = new Fraction(token[i + 1]);
          
            Fraction result;
            

            if (token[i] == "[+]") 
                result = oper1 + oper2;
            else if (token[i] == "[-]") 
                result = oper1 - oper2;
            else result = Fraction.num0;
            string resultString = "$" + result.ToString();
            // Degree form is kept only when both operands had it and the result can be drawn in
            // it.
            if ((Fmode == true) && (Fmode2==true)) if (result.CanDrawDegree) resultString += "`";
            // Collapses tokens i-1..i+1. end is exclusive.
            int start = i - 1, end = i + 2;
           
            Tokens.RemoveAndReplace(ref token, ref nToken, start , end , resultString);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
           int i =  0;
            // i stays put after a reduction, since the following token has moved down to i.
            while (i < nToken)
            {
                if (token[i] == "[+]"|| token[i] == "[-]" )
                {
                    EvalF11(ref token, ref nToken, ref i);
                    
                }
                else i++;
            }
        }
    }
}
