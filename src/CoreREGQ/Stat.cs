#region

using System.Collections;

#endregion

namespace MIVIREX.CoreREGQ
{
    // Stat
    public class Stat
    {
        /// <summary>
        /// valueX, valueY and freqXY are parallel lists. Entry i of each describes one data row, so
        /// every save must append to all three.
        /// </summary>
        public ArrayList valueX;
        public ArrayList valueY;
        public ArrayList freqXY;
        /// <summary>
        /// n is the sum of the frequencies, not the number of rows. Example: rows with frequencies
        /// 2 and 3 give n = 5.
        /// </summary>
        public Fraction Count
        {
            get
            {
                int Size = freqXY.Count;
                var res = Fraction.num0;
                for (int i = 0; i < Size; i++)
                {
                    res += (Fraction) freqXY[i];
                }
                return res;
            }
        }
        public Fraction SumX
        {
            get
            {
                int Size = valueX.Count;
                var res = Fraction.num0;
                Fraction bufX, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufX = (Fraction) valueX[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufX*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumY
        {
            get
            {
                int Size = valueY.Count;
                var res = Fraction.num0;
                Fraction bufY, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufY = (Fraction) valueY[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufY*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumSquareX
        {
            get
            {
                int Size = valueX.Count;
                var res = Fraction.num0;
                Fraction bufX, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufX = (Fraction) valueX[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufX*bufX*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumCubeX
        {
            get
            {
                int Size = valueX.Count;
                var res = Fraction.num0;
                Fraction bufX, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufX = (Fraction) valueX[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufX*bufX*bufX*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumXMu4
        {
            get
            {
                int Size = valueX.Count;
                var res = Fraction.num0;
                Fraction bufX, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufX = (Fraction) valueX[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufX*bufX*bufX*bufX*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumSquareY
        {
            get
            {
                int Size = valueY.Count;
                var res = Fraction.num0;
                Fraction bufY, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    bufY = (Fraction) valueY[i];
                    bufFreq = (Fraction) freqXY[i];
                    res += bufY*bufY*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumXY
        {
            get
            {
                int Size = valueY.Count;
                var res = Fraction.num0;
                Fraction buf, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    buf = ((Fraction) valueY[i])*((Fraction) valueX[i]);
                    bufFreq = (Fraction) freqXY[i];
                    res += buf*bufFreq;
                }
                return res;
            }
        }
        public Fraction SumSquareXY
        {
            get
            {
                int Size = valueY.Count;
                var res = Fraction.num0;
                Fraction buf, bufFreq;
                for (int i = 0; i < Size; i++)
                {
                    buf = ((Fraction) valueY[i])
                          *((Fraction) valueX[i])*((Fraction) valueX[i]);
                    bufFreq = (Fraction) freqXY[i];
                    res += buf*bufFreq;
                }
                return res;
            }
        }
        public Fraction MeanX
        {
            get
            {
                Fraction s = SumX;
                Fraction n = Count;
                return s/n;
            }
        }
        public Fraction MeanY
        {
            get
            {
                Fraction s = SumY;
                Fraction n = Count;
                return s/n;
            }
        }
        /// <summary>
        /// Population standard deviation, sqrt(n*Σx² − (Σx)²)/n. Example: x = 1 and 3, each with
        /// frequency 1, gives n = 2, Σx² = 10, Σx = 4. That is sqrt(20 − 16)/2 = 1.
        /// </summary>
        public Fraction REG2X
        {
            get
            {
                Fraction n = Count;
                Fraction t1 = SumSquareX;
                Fraction t2 = SumX;
                Fraction res = (n*t1) - (t2*t2);
                res = MathFraction.Sqrt(res);
                res /= n;
                return res;
            }
        }
        public Fraction REG2Y
        {
            get
            {
                Fraction n = Count;
                Fraction t1 = SumSquareY;
                Fraction t2 = SumY;
                Fraction res = (n*t1) - (t2*t2);
                res = MathFraction.Sqrt(res);
                res /= n;
                return res;
            }
        }
        /// <summary>
        /// Sample standard deviation, sqrt((n*Σx² − (Σx)²)/(n(n−1))). The same data give
        /// sqrt(4/2/1) ≈ 1.414. With n = 1 this divides by zero.
        /// </summary>
        public Fraction REG3X
        {
            get
            {
                Fraction n = Count;
                Fraction t1 = SumSquareX;
                Fraction t2 = SumX;
                Fraction res = (n*t1) - (t2*t2);
                res /= n;
                res /= (n - 1);
                res = MathFraction.Sqrt(res);
                return res;
            }
        }
        public Fraction REG3Y
        {
            get
            {
                Fraction n = Count;
                Fraction t1 = SumSquareY;
                Fraction t2 = SumY;
                Fraction res = (n*t1) - (t2*t2);
                res /= n;
                res /= (n - 1);
                res = MathFraction.Sqrt(res);
                return res;
            }
        }
        public Stat()
        {
            valueX = new ArrayList();
            valueY = new ArrayList();
            freqXY = new ArrayList();
        }
        public virtual void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            valueX.Add(_valueX);
            valueY.Add(_valueY);
            freqXY.Add(_freq);
        }
        public virtual Fraction popValueX(int i)
        {
            return (Fraction) (valueX[i]);
        }
        public virtual Fraction popValueY(int i)
        {
            return (Fraction) (valueY[i]);
        }
        public virtual Fraction popFreq(int i)
        {
            return (Fraction) (freqXY[i]);
        }
        /// <summary>
        /// Each coefficient getter re-solves the whole system, so reading A, B and C costs three
        /// solves.
        /// </summary>
        public virtual Fraction CoffiB
        {
            get
            {
                findCoffi();
                return mCoffiB;
            }
        }

        public virtual Fraction CoffiA
        {
            get
            {
                findCoffi();
                return mCoffiA;
            }
        }

        public virtual Fraction CoffiC
        {
            get
            {
                findCoffi();
                return mCoffiC;
            }
        }
        public Fraction mCoffiA, mCoffiB, mCoffiC;
        /// <summary>
        /// Solves C*x² + B*x + (A − y) = 0 for x, taking the root with +sqrt. ToX2 takes −sqrt. A
        /// negative discriminant or C = 0 leaves no real root.
        /// </summary>
        public virtual Fraction ToX1(Fraction y)
        {
            findCoffi();

            Fraction delta = mCoffiB*mCoffiB - 4*mCoffiC*(mCoffiA - y);
            Fraction res = (-1*mCoffiB + MathFraction.Sqrt(delta))/(2*mCoffiC);
            return res;
        }
        public virtual Fraction ToX2(Fraction y)
        {
            findCoffi();
            Fraction delta = mCoffiB*mCoffiB - 4*mCoffiC*(mCoffiA - y);
            Fraction res = (-1*mCoffiB - MathFraction.Sqrt(delta))/(2*mCoffiC);
            return res;
        }
        /// <summary>
        /// Each of the three getters calls findCoffi again.
        /// </summary>
        public virtual Fraction ToY(Fraction x)
        {
            return CoffiA + CoffiB*x + CoffiC*x*x;
        }
        /// <summary>
        /// Least-squares fit of y = A + Bx + Cx². The three normal equations are solved for the
        /// unknowns in the order C, B, A, matching the matrix columns.
        /// </summary>
        public void findCoffi()
        {
            var s = new Unknown3Status();
            Fraction[,] memoryMatrix = new[,]
                {
                    {SumXMu4, SumCubeX, SumSquareX, SumSquareXY},
                    {SumCubeX, SumSquareX, SumX, SumXY},
                    {SumSquareX, SumX, Count, SumY}
                };
            s.memoryMatrix = memoryMatrix;
            s.solve();
            mCoffiC = s.x;
            mCoffiB = s.y;
            mCoffiA = s.z;
        }
    }
}
