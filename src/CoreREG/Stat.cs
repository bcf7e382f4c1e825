using System.Collections;

namespace MIVIREX.CoreREG
{
    // stat data linear
    public class Stat
    {
        // Contain The Clean Value
        public ArrayList valueXMain;
        /// <summary>
        /// Main lists hold the values the statistics use; for StatPow these are logarithms, while
        /// valueX and valueY keep the entered data.
        /// </summary>
        public ArrayList valueYMain;

        // Contain Original Value
        public ArrayList valueX;
        public ArrayList valueY;
        /// <summary>
        /// freqXY is indexed in parallel with the value lists; save keeps all of them the same
        /// length.
        /// </summary>
        public ArrayList freqXY;


        /// <summary>
        /// Count is the sum of frequencies, not the number of rows, e.g. two rows with frequencies
        /// 2 and 3 give 5.
        /// </summary>
        public Fraction Count
        {
            get
            {
                int n = this.freqXY.Count;
                Fraction count = Fraction.num0;
                for (int i = 0; i < n; i++)
                {
                    count += (Fraction)freqXY[i];
                }
                return count;
            }
        }

        public Fraction SumX
        {
            get
            {
                int n = this.valueXMain.Count;
                Fraction sum = Fraction.num0;
                Fraction x, freq;
                for (int i = 0; i < n; i++)
                {
                    x = (Fraction)this.valueXMain[i];
                    freq = (Fraction)this.freqXY[i];
                    sum += x * freq;
                }
                return sum;
            }
        }

        public Fraction SumY
        {
            get
            {
                int n = this.valueYMain.Count;
                Fraction sum = Fraction.num0;
                Fraction y, freq;
                for (int i = 0; i < n; i++)
                {
                    y = (Fraction)this.valueYMain[i];
                    freq = (Fraction)this.freqXY[i];
                    sum += y * freq;
                }
                return sum;
            }
        }

        public Fraction SumSquareX
        {
            get
            {
                int n = this.valueXMain.Count;
                Fraction sum = Fraction.num0;
                Fraction x, freq;
                for (int i = 0; i < n; i++)
                {
                    x = (Fraction)this.valueXMain[i];
                    freq = (Fraction)this.freqXY[i];
                    sum += x * x * freq;
                }
                return sum;
            }
        }

        public Fraction SumSquareY
        {
            get
            {
                int n = this.valueYMain.Count;
                Fraction sum = Fraction.num0;
                Fraction y, freq;
                for (int i = 0; i < n; i++)
                {
                    y = (Fraction)this.valueYMain[i];
                    freq = (Fraction)this.freqXY[i];
                    sum += y * y * freq;
                }
                return sum;

            }
        }

        public Fraction SumXY
        {
            get
            {
                int n = this.valueYMain.Count;
                Fraction sum = Fraction.num0;
                Fraction xy, freq;
                for (int i = 0; i < n; i++)
                {
                    xy = (Fraction)this.valueYMain[i] * (Fraction)this.valueXMain[i];
                    freq = (Fraction)this.freqXY[i];
                    sum += xy * freq;
                }
                return sum;

            }
        }

        public Fraction MeanX
        {
            get
            {
                Fraction fSumX = this.SumX;
                Fraction fCount = this.Count;
                return fSumX / fCount;
            }
        }

        public Fraction MeanY
        {
            get
            {
                Fraction fSumY = this.SumY;
                Fraction fCount = this.Count;
                return fSumY / fCount;
            }
        }

        /// <summary>
        /// Population standard deviation sqrt(n*Σx²-(Σx)²)/n; e.g. x=1,3 with frequencies 1 give
        /// sqrt(2*10-16)/2 = 1.
        /// </summary>
        public Fraction REG2X
        {
            get
            {
                Fraction n = this.Count;
                Fraction sumSquareX = this.SumSquareX;
                Fraction sumX = this.SumX;
                Fraction result = n * sumSquareX - sumX * sumX;
                result = MathFraction.Sqrt(result);
                result /= n;
                return result;
            }

        }

        public Fraction REG2Y
        {
            get
            {
                Fraction n = this.Count;
                Fraction sumSquareY = this.SumSquareY;
                Fraction sumY = this.SumY;
                Fraction result = n * sumSquareY - sumY * sumY;
                result = MathFraction.Sqrt(result);
                result /= n;
                return result;
            }
        }

        /// <summary>
        /// Sample standard deviation divides by n(n-1); with a Count of 1 this divides by zero. For
        /// x=1,3 it gives sqrt(4/2/1) ≈ 1.414.
        /// </summary>
        public Fraction REG3X
        {
            get
            {
                Fraction n = this.Count;
                Fraction sumSquareX = this.SumSquareX;
                Fraction sumX = this.SumX;
                Fraction result = n * sumSquareX - sumX * sumX;
                result /= n;
                result /= n - (Fraction)1.0;
                result = MathFraction.Sqrt(result);
                return result;
            }
        }

        public Fraction REG3Y
        {
            get
            {
                Fraction n = this.Count;
                Fraction sumSquareY = this.SumSquareY;
                Fraction sumY = this.SumY;
                Fraction result = n * sumSquareY - sumY * sumY;
                result /= n;
                result /= n - (Fraction)1.0;
                result = MathFraction.Sqrt(result);
                return result;
            }
        }

        /// <summary>
        /// Slope = Σf(x-x̄)(y-ȳ)/Σf(x-x̄)². MeanX and MeanY are recomputed on every iteration, so
        /// this is O(n²). If every x is equal, the denominator is zero.
        /// </summary>
        public virtual Fraction CoffiB
        {
            get
            {
                int n = this.valueXMain.Count;
                Fraction temp1 = Fraction.num0;
                Fraction x, freq;
                for (int i = 0; i < n; i++)
                {
                    x = (Fraction)this.valueXMain[i];
                    freq = (Fraction)this.freqXY[i];
                    temp1 += MathFraction.Square(x - this.MeanX) * freq;
                }
                Fraction result = Fraction.num0;
                for (int i = 0; i < n; i++)
                {
                    Fraction xi = (Fraction)this.valueXMain[i];
                    Fraction yi = (Fraction)this.valueYMain[i];
                    freq = (Fraction)this.freqXY[i];
                    result += (xi - this.MeanX) * (yi - this.MeanY) * freq;
                }
                return result / temp1;
            }
        }

        public virtual Fraction CoffiA
        {
            get
            {
                // Intercept a = ȳ - b·x̄, taken from the (log) main values.
                return this.MeanY - this.CoffiB * this.MeanX;
            }
        }

        public virtual Fraction CoffiR
        {
            get
            {
                Fraction result = this.Count * SumXY - this.SumX * this.SumY;
                // Pearson r from raw sums; it is undefined when all x or all y values are equal.
                result /= MathFraction.Sqrt((this.Count * SumSquareX - SumX * SumX) * (this.Count * SumSquareY - SumY * SumY));
                return result;
            }
        }
        public virtual Fraction ToX(Fraction y)
        {
            return (y - CoffiA) / CoffiB;
        }

        public virtual Fraction ToY(Fraction x)
        {
            return CoffiA + CoffiB * x;
        }

        public Stat()
        {
            valueXMain = new ArrayList();
            valueYMain = new ArrayList();
            valueX = new ArrayList();
            valueY = new ArrayList();
            freqXY = new ArrayList();
        }

        public virtual void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            valueXMain.Add(_valueX);
            valueX.Add(_valueX);
            valueYMain.Add(_valueY);
            valueY.Add(_valueY);
            freqXY.Add(_freq);
        }

        public virtual Fraction popValueX(int i)
        {
            return (Fraction)valueX[i];
        }
        public virtual Fraction popValueY(int i)
        {
            return (Fraction)valueY[i];
        }
        public virtual Fraction popFreq(int i)
        {
            return (Fraction)freqXY[i];
        }
    }

    // stat data power
    public class StatPow : Stat
    {
        public StatPow()
        {
            valueXMain = new ArrayList();
            valueYMain = new ArrayList();
            valueX = new ArrayList();
            valueY = new ArrayList();
            freqXY = new ArrayList();
        }

        public override Fraction CoffiA
        {
            get
            {
                // The base intercept is ln A, so A is recovered as e raised to it.
                return MathFraction.EPowX(base.CoffiA);
            }
        }

        public override Fraction ToX(Fraction y)
        {
            // Inverse of y = A·x^B: x is the B-th root of y/A.
            Fraction x = MathFraction.RootN(y / CoffiA, CoffiB);
            return x;
        }

        public override Fraction ToY(Fraction x)
        {
            return CoffiA * MathFraction.Pow(x, CoffiB);
        }


        public override void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            // Logarithms go into the main lists used by the statistics, while the raw values stay
            // in valueX and valueY for popValueX and popValueY.
            valueXMain.Add(MathFraction.Ln(_valueX));
            valueX.Add(_valueX);
            valueYMain.Add(MathFraction.Ln(_valueY));
            valueY.Add(_valueY);
            freqXY.Add(_freq);
        }

    }
}
