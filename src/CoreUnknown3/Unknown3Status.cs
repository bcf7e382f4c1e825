using System;
using MIVIREX.Exceptions;

#pragma warning disable 0219

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Holds the twelve coefficients of a 3x3 linear system (row-major, four per equation: three
    /// unknown coefficients then the constant) and the three solutions, plus a cursor over
    /// whichever list is being shown.
    /// </summary>
    class Unknown3Status
    {
        Fraction[] heso;
        int iHeso;
        Fraction[] tapNghiem;
        int iNghiem;
        int soNghiem;
        public bool isShowResult;

        public event EventHandler changeStatus;

        public Unknown3Status()
        {
            heso = new Fraction[12];
            for (int i = 0; i < 12; ++i)
                heso[i] = Fraction.num0;
            iHeso = 0;

            tapNghiem = new Fraction[3];
            iNghiem = 0;

            isShowResult = false;
        }

        public void restart()
        {
            iHeso = 0;
            iNghiem = 0;

            isShowResult = false;
        }

        /// <summary>
        /// Copies the 3x4 input into a 3x3 matrix, skipping column cot. With cot 3 this is the
        /// coefficient matrix; with cot 0, 1 or 2 the constant column takes the skipped slot's
        /// neighbour order, which is why the y minor needs its sign flipped below.
        /// </summary>
        void initMatrix(ref Fraction[,] matrix, Fraction[,] input, int cot)
        {
            int y = 0;
            for (int hang = 0; hang < 3; ++hang)
            {
                y = 0;
                for (int i = 0; i < 3; ++i)
                {
                    if (y == cot)
                        ++y;
                    matrix[hang, i] = input[hang, y++];
                }
            }
        }

        /// <summary>
        /// Rule of Sarrus: three forward diagonal products minus three backward ones. Example:
        /// identity matrix gives 1.
        /// </summary>
        Fraction detMatrix(Fraction[,] matrix)
        {
            Fraction result = Fraction.num0;

            result += matrix[0, 0] * matrix[1, 1] * matrix[2, 2];
            result += matrix[1, 0] * matrix[2, 1] * matrix[0, 2];
            result += matrix[2, 0] * matrix[0, 1] * matrix[1, 2];
            result -= matrix[2, 0] * matrix[1, 1] * matrix[0, 2];
            result -= matrix[1, 0] * matrix[0, 1] * matrix[2, 2];
            result -= matrix[0, 0] * matrix[2, 1] * matrix[1, 2];

            return result;
        }

        /// <summary>
        /// Cramer's rule on the stored coefficients. For x+y+z=6, y+z=5, z=3: det 1, so x=1, y=2,
        /// z=3.
        /// </summary>
        public void solve()
        {
            Fraction[,] atom = new Fraction[3, 4];

            for (int i = 0; i < 12; ++i)
                atom[i / 4, i % 4] = heso[i];

            Fraction[,] _matrix = new Fraction[3, 3];
            initMatrix(ref _matrix, atom, 3);
            Fraction det = detMatrix(_matrix);
            initMatrix(ref _matrix, atom, 0);
            Fraction detx = detMatrix(_matrix);
            initMatrix(ref _matrix, atom, 1);
            // Removing column 1 leaves the constants in column 0 and the z column in column 1, one
            // swap away from Cramer's order, so the determinant changes sign.
            Fraction dety = -detMatrix(_matrix);
            initMatrix(ref _matrix, atom, 2);
            Fraction detz = detMatrix(_matrix);

            // A singular system has no unique solution; the check runs after all four determinants
            // so it costs nothing extra, and the solutions keep their old values when it throws.
            if (det == Fraction.num0)
                throw new MathError();

            soNghiem = 3;
            tapNghiem[0] = detx / det;
            tapNghiem[1] = dety / det;
            tapNghiem[2] = detz / det;
        }

        /// <summary>
        /// Past the twelfth coefficient this solves and switches to showing results; past the last
        /// result it returns to coefficient entry. Subscribers are told only on those two switches.
        /// </summary>
        public void moveDown()
        {
            EventArgs e;
            if (!isShowResult)
            {
                ++iHeso;
                if (iHeso >= 12)
                {
                    iHeso = 0;
                    iNghiem = 0;
                    isShowResult = true;

                    // solve runs after isShowResult is set, so if it throws the object is left in
                    // result mode with possibly stale solutions.
                    solve();

                    if (changeStatus != null)
                    {
                        e = new EventArgs();
                        changeStatus(this, e);
                    }
                }
            }
            else
            {
                ++iNghiem;
                if (iNghiem >= soNghiem)
                {
                    iHeso = 0;
                    iNghiem = 0;
                    isShowResult = false;

                    if (changeStatus != null)
                    {
                        e = new EventArgs();
                        changeStatus(this, e);
                    }
                }
            }
        }
        /// <summary>
        /// Like moveDown but clamps at the ends instead of wrapping or solving.
        /// </summary>
        public void moveDownLightly()
        {
            if (!isShowResult)
            {
                ++iHeso;
                if (iHeso >= 12)
                    --iHeso;
            }
            else
            {
                ++iNghiem;
                if (iNghiem >= soNghiem)
                    --iNghiem;
            }
        }
        public void moveUpLightly()
        {
            if (!isShowResult)
            {
                --iHeso;
                if (iHeso < 0)
                    ++iHeso;
            }
            else
            {
                --iNghiem;
                if (iNghiem < 0)
                    ++iNghiem;
            }
        }

        public Fraction popValue
        {
            get 
            {
                if (isShowResult)
                    return tapNghiem[iNghiem];
                else
                    return heso[iHeso];
            }
        }

        public Unknown3Position popPosition
        {
            get
            {
                if (isShowResult)
                { 
                    if (soNghiem == 1)
                        return Unknown3Position.x1;
                    else
                        return (Unknown3Position)(12 + iNghiem);
                }
                else
                {
                    return (Unknown3Position)iHeso;
                }
            }
        }

        public bool padUp
        {
            get
            {
                if (isShowResult)
                {
                    if (soNghiem == 1)
                        return false;
                    else
                        return iNghiem != 0;
                }
                else
                    return iHeso != 0;
            }
        }

        public bool padDown
        {
            get
            {
                if (isShowResult)
                {
                    if (soNghiem == 1)
                        return false;
                    else
                        return iNghiem != soNghiem - 1;
                }
                else
                    return iHeso != 12 - 1;
            }
        }

        /// <summary>
        /// Input is ignored while results are shown, so solutions can never be overwritten by
        /// entry.
        /// </summary>
        public void store(Fraction x)
        {
            if (isShowResult)
                return;
            heso[iHeso] = x;
            heso[iHeso].inDegree = x.inDegree;
        }
    }
    /// <summary>
    /// Slots for three equations in three unknowns: a1, b1, c1, d1 ... d3 are the coefficients
    /// (0-11, row i / 4, column i % 4), then the solutions x1, x2, x3 (12-14).
    /// </summary>
    enum Unknown3Position
    {
        a1, b1, c1, d1,
        a2, b2, c2, d2,
        a3, b3, c3, d3,
        x1, x2, x3
    }
}
