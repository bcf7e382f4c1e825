using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Holds the six coefficients of a 2x2 linear system (row-major, three per equation: two
    /// unknown coefficients then the constant) and the two solutions, plus a cursor over
    /// whichever list is being shown.
    /// </summary>
    class Unknown2Status
    {
        Fraction[] heso;
        int iHeso;
        Fraction[] tapNghiem;
        int iNghiem;
        int soNghiem;
        public bool isShowResult;

        public event EventHandler changeStatus;

        public Unknown2Status()
        {
            heso = new Fraction[6];
            for (int i = 0; i < 6; ++i)
                heso[i] = Fraction.num0;
            iHeso = 0;

            tapNghiem = new Fraction[2];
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
        /// Cramer's rule on the stored coefficients. For x+y=3, x-y=1: det -2, so x=2, y=1.
        /// </summary>
        public void solve()
        {
            Fraction[,] memoryMatrix = new Fraction[2, 3];

            for (int i = 0; i < 6; ++i)
                memoryMatrix[i / 3, i % 3] = heso[i];

            //Cramer
            Fraction dty, dtx, d;

            dty = memoryMatrix[0, 0] * memoryMatrix[1, 1] - memoryMatrix[0, 1] * memoryMatrix[1, 0];
            dtx = memoryMatrix[0, 2] * memoryMatrix[1, 1] - memoryMatrix[0, 1] * memoryMatrix[1, 2];
            d = memoryMatrix[0, 0] * memoryMatrix[1, 2] - memoryMatrix[0, 2] * memoryMatrix[1, 0];

            // A singular system has no unique solution; the solutions keep their old values.
            if (dty == Fraction.num0)
                throw new MathError();

            soNghiem = 2;
            tapNghiem[0] = dtx / dty;
            tapNghiem[1] = d / dty;
        }

        /// <summary>
        /// Past the sixth coefficient this solves and switches to showing results; past the last
        /// result it returns to coefficient entry. Subscribers are told only on those two switches.
        /// </summary>
        public void moveDown()
        {
            EventArgs e;
            if (!isShowResult)
            {
                ++iHeso;
                if (iHeso >= 6)
                {
                    iHeso = 0;
                    iNghiem = 0;
                    isShowResult = true;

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
                if (iHeso >= 6)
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

        public Unknown2Position popPosition
        {
            get
            {
                if (isShowResult)
                {
                    if (soNghiem == 1)
                        return Unknown2Position.x1;
                    else
                        return (Unknown2Position)(6 + iNghiem);
                }
                else
                {
                    return (Unknown2Position)iHeso;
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
                    return iHeso != 6 - 1;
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
}
