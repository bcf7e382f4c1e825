/*
 * Evaluates a token list that ends in a percent key. findPercent picks a mode from the last token
 * and, for [%], from the operator two places before it. Eval then hands the list to one of six
 * evaluators. Each evaluator reads b from the token just before the key, copies every token ahead
 * of the operator into a scratch array, and reduces that copy with EvalFunction10 and
 * EvalFunction11 to get a. It then overwrites the whole list with one "$" result token, and Eval
 * returns the mode code so the caller can tell what happened.
 */
using System;
using System.Linq;

namespace MIVIREX.CoreBase.InternalProcess
{
    /// <summary>
    /// Has no state: every method is static and works only on the array and count passed by
    /// reference.
    /// </summary>
    class EvalPercent
    {
        /// <summary>
        /// A plain [%] with fewer than 3 tokens cannot have "a op b %" before it, so the % token is
        /// dropped and nothing else is done.
        /// </summary>
        private static int findPercent(ref string[] input, ref int nInput)
        {
            // Only the last token is checked, so a percent key anywhere else in the list is not
            // recognized here.
            if (input[nInput - 1] == "[%]")
            {
                // With three or more tokens, an unrecognized operator before b returns 0 and
                // leaves the [%] token in the list, unlike the short case below.
                if (nInput > 2)
                {
                    // Codes 11 to 14 come from the operator two places before the %; 2 and 3 are
                    // the add-on and discount keys.
                    if (input[nInput - 3] == "[x]")
                        return 11;
                    else if (input[nInput - 3] == "[:]")
                        return 12;
                    else if (input[nInput - 3] == "[+]")
                        return 13;
                    else if (input[nInput - 3] == "[-]")
                        return 14;
                    else
                        return 0;
                }
                else
                {
                    // Lowering the count hides the [%] without clearing its slot, so "15 [%]"
                    // leaves just 15 for the caller.
                    nInput--;
                    return 0;
                }
            }
            else if (input[nInput - 1] == "[%+]")
                return 2;
            else if (input[nInput - 1] == "[%-]")
                return 3;
            else
                return 0;
        }
        /// <summary>
        /// Trace: "200 [x] 15 [%]" has nInput 4, so f1 is 15, the copy holds only "200", and the
        /// list ends as the single token for 30.
        /// </summary>
        private static void EvalPercentMulti(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();

            // The degree mark is stripped so the value is read as a plain number.
            if (input[nInput - 2].Contains("`"))
            {
                // Only b loses its degree mark; the leading tokens are copied with any marks they
                // carry.
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);

            // f1 has already been parsed when this count is checked, so a two-token list fails
            // only after b is read.
            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            // The tokens before the operator are evaluated on their own and must reduce to a
            // single value, otherwise SyntaxError is raised.
            int nTempArr = nInput - 3;
            // The scratch array has 79 slots, so more than 79 leading tokens cannot be copied.
            string[] TempArr = new string[79];
            // Only indices below nInput-3 are copied, which leaves out the operator and b. The
            // whole leading run, such as "10 [+] 190", becomes a, not just its last token.
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];

            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);

            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);

            // Multiplication: a x b % gives a*b/100; for example 200 x 15% gives 30.
            BaseNumber res = f1 * f2 / (BaseNumber)100;
            // Writing index 0 and setting the count to 1 discards every other token, so the
            // percent result replaces the entire expression.
            input[0] = "$" + res.ToString();
            nInput = 1;
        }
        /// <summary>
        /// Same layout as EvalPercentMulti, but the operands swap roles: f2, the leading value, is
        /// divided by f1, the token before the %.
        /// </summary>
        private static void EvalPercentDiv(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();

            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);

            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            int nTempArr = nInput - 3;
            string[] TempArr = new string[79];
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];

            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);

            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);

            // Division: a : b % gives a/b*100; for example 30 : 200% gives 15.
            BaseNumber res = f2 / f1 * (BaseNumber)100;
            input[0] = "$" + res.ToString();
            nInput = 1;
        }
        /// <summary>
        /// Unlike the other evaluators, f1 appears twice here, as an addend and as the divisor, so
        /// the sum is expressed relative to b.
        /// </summary>
        private static void EvalPercentAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);
            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            int nTempArr = nInput - 3;
            string[] TempArr = new string[79];
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];
            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);
            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);
            
            // Addition: a + b % gives (a+b)/b*100, with b as the base; for example 50 + 200% gives
            // 125.
            BaseNumber res = (f1+f2) / f1 * (BaseNumber)100;
            input[0] = "$" + res.ToString();
            nInput = 1;  
       }
        /// <summary>
        /// Shares its steps with EvalPercentAdd; only the combining line differs, with f2-f1 taken
        /// over the base f1.
        /// </summary>
        private static void EvalPercentMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);
            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            int nTempArr = nInput - 3;
            string[] TempArr = new string[79];
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];
            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);

            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);

            // Subtraction: a - b % gives (a-b)/b*100; for example 150 - 200% gives -25.
            BaseNumber res = (f2-f1) / f1 * (BaseNumber)100;
            input[0] = "$" + res.ToString();
            nInput = 1;  
        }
        /// <summary>
        /// Reached through code 2 when [%+] ends the list. The token at nInput-3 sits between the
        /// copy and b and is never read. Trace: "200 [x] 15 [%+]" copies "200", so f2 is 200 and f1
        /// is 15, giving 200+200*15/100 = 230.
        /// </summary>
        private static void EvalPercentAndAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);
            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            int nTempArr = nInput - 3;
            string[] TempArr = new string[79];
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];
            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);
            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);

            // The add-on key gives a + a*b/100; for example 200 and 15 give 230.
            BaseNumber res = f2+f2*f1/(BaseNumber)100;
            input[0] = "$" + res.ToString();
            nInput = 1;
        }
        /// <summary>
        /// Mirror of EvalPercentAndAdd with the share subtracted: f2 is the base and f1 the rate,
        /// so 200 and 15 give 200-30.
        /// </summary>
        private static void EvalPercentAndMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }

            BaseNumber f1 = new BaseNumber(input[nInput - 2]);
            if (nInput < 3)
                throw new MIVIREX.Exceptions.SyntaxError();
            int nTempArr = nInput - 3;
            string[] TempArr = new string[79];
            for (int temp = 0; temp < nTempArr; temp++)
                TempArr[temp] = input[temp];
            EvalFunction10.Eval(ref TempArr, ref nTempArr);
            EvalFunction11.Eval(ref TempArr, ref nTempArr);

            if (nTempArr > 1)
                throw new MIVIREX.Exceptions.SyntaxError();

            BaseNumber f2 = new BaseNumber(TempArr[0]);

            // The discount key gives a - a*b/100; for example 200 and 15 give 170.
            BaseNumber res = f2-f2*f1/(BaseNumber)100;
            input[0] = "$" + res.ToString();
            nInput = 1;
        }
        /// <summary>
        /// A return of 11 to 14, 2 or 3 means the list was collapsed to one "$" token. A return of
        /// 0 means it was left as it was, apart from a dropped short [%].
        /// </summary>
        public static int Eval(ref string[] token, ref int nToken)
        {
            int select = findPercent(ref token, ref nToken);
            if (select == 0) return select;
            // The switch has no default, but each nonzero code findPercent can return has its own
            // case.
            switch (select)
            {
                case 11://multi:x
                    EvalPercentMulti(ref token, ref nToken);
                    break;
                case 12://div:/
                    EvalPercentDiv(ref token, ref nToken);
                    break;
                case 13://add:+
                    EvalPercentAdd(ref token, ref nToken);
                    break;
                case 14://minus:-
                    EvalPercentMinus(ref token, ref nToken);
                    break;
                case 2://andAdd : + =
                    EvalPercentAndAdd(ref token, ref nToken);
                    break;
                case 3://andMinus : - =
                    EvalPercentAndMinus(ref token, ref nToken);
                    break;
            }
            return select;
        }
    }
}
