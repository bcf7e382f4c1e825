using System;
using System.Collections;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreSD
{
    public class Stat
    {
        /// <summary>
        /// valueX and freqX are parallel lists; entry i of each belongs to the same data point, so
        /// they must always be added together.
        /// </summary>
        public ArrayList valueX;
        public ArrayList freqX;

        /// <summary>
        /// Total frequency, not the number of entries; an empty list gives zero.
        /// </summary>
        public Fraction Count
        {
            get
            {
                int n = freqX.Count;
                Fraction count = Fraction.num0;

                for (int i = 0; i < n; i++)
                {
                    count += (Fraction)freqX[i];
                }

                return count;
            }
        }

        public Fraction Sum
        {
            get
            {
                int n = valueX.Count;
                Fraction sum = Fraction.num0;

                Fraction value;
                Fraction freq;

                for (int i = 0; i < n; i++)
                {
                    value = (Fraction)valueX[i];
                    freq = (Fraction)freqX[i];

                    sum += value * freq;
                }

                return sum;
            }
        }

        public Fraction SumSquare
        {
            get
            {
                int n = valueX.Count;
                Fraction sum = Fraction.num0;

                Fraction value;
                Fraction freq;

                for (int i = 0; i < n; i++)
                {
                    value = (Fraction)valueX[i];
                    freq = (Fraction)freqX[i];

                    sum += value * value * freq;
                }

                return sum;

            }
        }

        /// <summary>
        /// With no data Count is zero, so this divides by zero.
        /// </summary>
        public Fraction Mean
        {
            get
            {
                Fraction sum = Sum;
                Fraction count = Count;

                return (sum / (Fraction)count);
            }
        }

        /// <summary>
        /// Square root of (n*Σx² − (Σx)²) divided by n, which is the population deviation. Example:
        /// values 1 and 3 give n=2, Σx=4, Σx²=10, so sqrt(4)/2 = 1.
        /// </summary>
        public Fraction SD2
        {
            get
            {
                Fraction n = Count;

                Fraction sumSquare = SumSquare;

                Fraction sum = Sum;

                Fraction v = n * sumSquare - sum * sum;
                v = MathFraction.Sqrt(v);
                v = v / n;

                return v;
            }

        }

        /// <summary>
        /// Sample deviation, sqrt((n*Σx² − (Σx)²) / (n(n−1))). For the same 1 and 3 this is
        /// sqrt(4/2) ≈ 1.414; n = 1 divides by zero.
        /// </summary>
        public Fraction SD3
        {
            get
            {
                Fraction n = Count;

                Fraction sumSquare = SumSquare;

                Fraction sum = Sum;

                Fraction v = n * sumSquare - sum * sum;
                v = v / n;
                v = v / (n - (Fraction)1);
                v = MathFraction.Sqrt(v);

                return v;
            }

        }

        public Stat()
        {
            valueX = new ArrayList();
            freqX = new ArrayList();
        }

        public void save(Fraction value, Fraction freq)
        {
            // Values beyond 1e50 in magnitude are refused so the squared sums stay finite.
            if (Math.Abs(value.Value) > 1e50) throw new MathError();
            valueX.Add(value);
            freqX.Add(freq);
        }

        public Fraction popValue(int i)
        {
            return (Fraction)valueX[i];
        }

        public Fraction popFreq(int i)
        {
            return (Fraction)freqX[i];
        }
    }
}
