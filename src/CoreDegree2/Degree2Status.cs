/*
 * Holds the state of a quadratic equation screen: the coefficients a, b and c being entered, the
 * roots found by solve, and which item is shown. moveDown walks through the coefficients, solves
 * and switches to the roots after c, and returns to entry after the last root, raising
 * changeStatus on each switch. The Lightly moves only step within the current list. popPosition,
 * popValue, padUp and padDown report the shown item and whether others lie above or below it.
 */
using System;

namespace MIVIREX.CoreDegree2
{
    class Degree2Status
    {
        /// <summary>
        /// Coefficients a, b and c at indices 0, 1 and 2; they start at zero and only store changes
        /// them.
        /// </summary>
        private CmplxNumber[] heso;
        private int iHeso;
        private CmplxNumber[] tapNghiem;
        private int iNghiem;
        /// <summary>
        /// 1 or 2 once solve has run, 0 before.
        /// </summary>
        private int soNghiem;

        public bool isShowResult;

        public event EventHandler changeStatus;

        public Degree2Status()
        {
            this.heso = new CmplxNumber[3];
            for (int i = 0; i < 3; i++)
                this.heso[i] = CmplxNumber.num0;
            this.iHeso = 0;

            this.tapNghiem = new CmplxNumber[2];
            this.iNghiem = 0;
        }

        /// <summary>
        /// Resets the indices and root count and returns to coefficient entry, but keeps the
        /// coefficient values.
        /// </summary>
        public void restart()
        {
            this.isShowResult = false;
            this.iHeso = 0;
            this.iNghiem = 0;
            this.soNghiem = 0;
        }

        /// <summary>
        /// Roots are (-b ± sqrt(delta)) / 2a with delta = b² - 4ac. For a=1, b=-3, c=2, delta is 1
        /// and the roots are 2 and 1. A zero delta counts as one root, and a zero a throws
        /// MathError.
        /// </summary>
        public void solve()
        {
            if (this.heso[0] == CmplxNumber.num0)
                throw new MIVIREX.Exceptions.MathError();

            CmplxNumber a = this.heso[0];
            CmplxNumber b = this.heso[1];
            CmplxNumber c = this.heso[2];

            CmplxNumber delta = b * b - 4 * a * c;
            this.tapNghiem[0] = (CmplxNumber.num0 - b + MathCmplx.Sqrt(delta)) / (2 * a);
            this.tapNghiem[1] = (CmplxNumber.num0 - b - MathCmplx.Sqrt(delta)) / (2 * a);
            this.tapNghiem[0].inDaiSo = -1;
            this.tapNghiem[1].inDaiSo = -1;

            if (delta == CmplxNumber.num0)
                this.soNghiem = 1;
            else
                this.soNghiem = 2;
        }

        public Degree2Position popPosition
        {
            get
            {
                // With one root the single x position is reported; with two, the position is 3 +
                // iNghiem, and during entry it is the coefficient index.
                if (this.isShowResult)
                {
                    if (this.soNghiem == 1)
                        return Degree2Position.x;
                    else
                        return (Degree2Position)(3 + this.iNghiem);
                }
                else
                {
                    return (Degree2Position)this.iHeso;
                }
            }
        }

        public CmplxNumber popValue
        {
            get
            {
                if (this.isShowResult)
                    return this.tapNghiem[this.iNghiem];
                else
                    return this.heso[this.iHeso];
            }
        }

        /// <summary>
        /// True when an item lies above the shown one, which never happens for a single root.
        /// </summary>
        public bool padUp
        {
            get
            {
                if (this.isShowResult)
                {
                    if (this.soNghiem == 1)
                        return false;
                    else
                        return (iNghiem != 0);
                }
                else
                    return (iHeso != 0);
            }
        }

        public bool padDown
        {
            get
            {
                if(this.isShowResult)
                {
                    if (this.soNghiem == 1)
                        return false;
                    else
                        return (iNghiem != this.soNghiem - 1);
                }
                else
                {
                    return (this.iHeso != 2);
                }
            }
        }

        /// <summary>
        /// Wraps instead of stopping, so repeated calls cycle between entry and results.
        /// </summary>
        public void moveDown()
        {
            if (!this.isShowResult)
            {
                this.iHeso++;
                if (this.iHeso >= 3)
                {
                    this.iHeso = 0;
                    this.iNghiem = 0;
                    this.isShowResult = true;

                    this.solve();

                    //Sự kiện thay đổi khi có phương trình
                    if (this.changeStatus != null)
                    {
                        EventArgs e = new EventArgs();
                        changeStatus(this, e);
                    }
                }
            }
            else
            {
                this.iNghiem++;

                if (this.iNghiem >= soNghiem)
                {
                    this.iHeso = 0;
                    this.iNghiem = 0;
                    this.isShowResult = false;

                    //Sự kiện thay đổi khi có phương trình
                    if (this.changeStatus != null)
                    {
                        EventArgs e = new EventArgs();
                        changeStatus(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Steps down but stops at the last item, without solving or switching mode.
        /// </summary>
        public void moveDownLightly()
        {
            if (!this.isShowResult)
            {
                this.iHeso++;
                if (this.iHeso >= 3)
                {
                    this.iHeso--;
                }
            }
            else
            {
                this.iNghiem++;
                if (this.iNghiem >= soNghiem)
                {
                    this.iNghiem--;
                }
            }
        }

        /// <summary>
        /// Steps up, stopping at the first item.
        /// </summary>
        public void moveUpLightly()
        {
            if (!this.isShowResult)
            {
                this.iHeso--;
                if (this.iHeso < 0)
                    this.iHeso++;
            }
            else
            {
                this.iNghiem--;
                if (this.iNghiem < 0)
                    this.iNghiem++;
            }
        }

        /// <summary>
        /// Ignored while roots are shown. The value's inDegree is kept and inDaiSo is set to 1,
        /// while solve marks roots with -1.
        /// </summary>
        public void store(Fraction x)
        {
            if (this.isShowResult)
                return;

            this.heso[iHeso] = (CmplxNumber)(x);
            this.heso[iHeso].inDegree = x.inDegree;
            this.heso[iHeso].inDaiSo = 1;
        }

        /// <summary>
        /// True only while roots are shown and the first root has a nonzero imaginary part.
        /// </summary>
        public bool isNghiemAo
        {
            get
            {
                if (!this.isShowResult)
                    return false;
                if (this.tapNghiem[0].Image == Fraction.num0)
                    return false;
                return true;
            }
        }
    }
}
