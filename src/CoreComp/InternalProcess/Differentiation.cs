using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreComp.InternalProcess
{
    class Differentiation
    {
        public static Fraction Solve(string[] btArray, int nBtArray,
            string[] xArray, int nXArray)
        {
            Fraction result;
            Fraction x = Eval.EvalString(xArray, nXArray);

            //Create an 2x dump since D(a/2)+D(a/2)=D(a) where D is dump
            // then /2D (give us 2 specific decimal number)
            Fraction dump = (Fraction)0.001;
            dump /= (Fraction)2.00;

            // The points sit half a step either side of x and the difference is divided by twice
            // the half step, i.e. by 0.001.
            StaMemoryComp.memorySTO(x + dump, STOStyle.X);
            result = Eval.EvalString(btArray, nBtArray);
            StaMemoryComp.memorySTO(x - dump, STOStyle.X);
            result -= Eval.EvalString(btArray, nBtArray);
            result /= (Fraction)2.00 * dump;
            return result;
        }

        public static Fraction Solve(string[] btArray, int nBtArray,
            string[] xArray, int nXArray,
            string[] esilonArray, int nEsilonArray)
        {
            Fraction result;
            Fraction x = Eval.EvalString(xArray, nXArray);
            // The caller's epsilon is the full width between the two sample points.
            Fraction dump = Eval.EvalString(esilonArray, nEsilonArray);


            //Create an 2x dump since D(a/2)+D(a/2)=D(a) where D is dump
            // then /2D (give us 2 specific decimal number)
            dump /= (Fraction)2.00;

            StaMemoryComp.memorySTO(x + dump, STOStyle.X);
            result = Eval.EvalString(btArray, nBtArray);
            StaMemoryComp.memorySTO(x - dump, STOStyle.X);
            result -= Eval.EvalString(btArray, nBtArray);
            result /= (Fraction)2.00 * dump;
            return result;

        }
        public static Fraction Solve(string[] btArray, int nBtArray,
            Fraction x)
        {
            Fraction result;

            Fraction dump = (Fraction)0.001;
            dump /= (Fraction)2.00;

            StaMemoryComp.memorySTO(x + dump, STOStyle.X);
            result = Eval.EvalString(btArray, nBtArray);
            StaMemoryComp.memorySTO(x - dump, STOStyle.X);
            result -= Eval.EvalString(btArray, nBtArray);
            result /= (Fraction)2.00 * dump;
            return result;

        }

        public static Fraction Solve(string[] btArray, int nBtArray,
            Fraction x, STOStyle stoStyle)
        {
            Fraction result;

            //Create an 2x dump since D(a/2)+D(a/2)=D(a) where D is dump
            // then /2D (give us 2 specific decimal number)
            Fraction dump = (Fraction)0.001;
            dump /= (Fraction)2.00;

            // The same central difference, but the point is stored into the chosen variable
            // instead of X.
            StaMemoryComp.memorySTO(x + dump, stoStyle);
            result = Eval.EvalString(btArray, nBtArray);
            StaMemoryComp.memorySTO(x - dump, stoStyle);
            result -= Eval.EvalString(btArray, nBtArray);
            result /= (Fraction)2.00 * dump;
            return result;

        }

        public static Fraction DifferentiateNorm(string[] input, int nInput,
            Fraction x,
            Fraction delta)
        {
            Fraction dump;

            //y(x - delta)
            dump = delta / (Fraction)2.00;
            // Both evaluations read the stored X variable, so its value is left at x + delta/2
            // afterwards rather than restored.
            StaMemoryComp.memorySTO(x - dump, STOStyle.X);
            Fraction y1 = Eval.EvalString(input, nInput);

            //y(x + delta)
            StaMemoryComp.memorySTO(x + dump, STOStyle.X);
            Fraction y2 = Eval.EvalString(input, nInput);

            Fraction result = y2 - y1;

            // Dividing by the full delta gives the central difference, for example delta 0.001
            // uses x ± 0.0005.
            result /= delta;
            return result;
        }
        public static Fraction Differentiate(string[] input, int nInput,
            Fraction x,
            Fraction delta)
        {

            bool isFound;
            // Shrinks delta tenfold until the function evaluates at x - delta/2; the error is
            // rethrown once the step no longer moves the point away from x.
            do
            {
                isFound = false;

                Fraction dump = delta / (Fraction)2.00;
                StaMemoryComp.memorySTO(x - dump, STOStyle.X);

                try
                {
                    Fraction y1 = Eval.EvalString(input, nInput);
                }
                catch (MathError)
                {//occur when delta is too lag
                    if ((x - dump).Value == x.Value) throw;
                    isFound = true;
                    delta /= (Fraction)10.00;
                }

            } while (isFound);

            // Only the lower point is probed, so a failure at x + delta/2 still surfaces from
            // here.
            Fraction result = DifferentiateNorm(input, nInput, x, delta);
            return result;
        }
        public static Fraction Differentiate(string[] input, int nInput,
           Fraction x)
        {
            double dex = x.Value;
            string bex = dex.ToString("E10");

            string[] _x = bex.Split('E');

            // The step is three decades below the magnitude of x, for example x = 250 gives
            // exponent 2 and delta 0.1.
            int intpow = Convert.ToInt32(_x[1]) - 3;
            double dblpow = Math.Pow(10, intpow);
            Fraction delta = (Fraction)dblpow;

            //delta need to be decreased in order to
            //get the right dY/dX
            bool isFound;
            do
            {
                isFound = false;

                Fraction dump = delta / (Fraction)2.00;
                StaMemoryComp.memorySTO(x - dump, STOStyle.X);

                try
                {
                    Fraction y1 = Eval.EvalString(input, nInput);
                }
                catch (MathError)
                {//adjust delta if too lag
                    if ((x - dump).Value == x.Value) throw;
                    isFound = true;
                    delta /= (Fraction)10.00;
                }

            } while (isFound);


            Fraction result = DifferentiateNorm(input, nInput, x, delta);
            return result;
        }
    }
}
