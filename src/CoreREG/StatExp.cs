using MIVIREX;

namespace MIVIREX.CoreREG
{
    public class StatExp:Stat
    {
        public StatExp()
            : base()
        {
            valueXMain = new System.Collections.ArrayList();
            valueYMain = new System.Collections.ArrayList();
            valueX = new System.Collections.ArrayList();
            valueY = new System.Collections.ArrayList();
            freqXY = new System.Collections.ArrayList();
        }
        public override Fraction CoffiA
        {
            get
            {
                // The regression is fitted on ln y, so the base intercept is exponentiated back,
                // giving y = A*e^(Bx).
                return MathFraction.EPowX(base.CoffiA);
            }
        }
        public override  Fraction ToX(Fraction y)
        {
            Fraction result =(MathFraction.Ln(y) - MathFraction.Ln(this.CoffiA)) /this.CoffiB;
            return result;
        }
        public override Fraction ToY(Fraction x)
        {
            return this.CoffiA *MathFraction.EPowX(this.CoffiB*x);
        }
        public override void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            this.valueXMain.Add(_valueX);
            this.valueX.Add(_valueX);
            // The fit uses ln y while valueY keeps the raw y; a value of y that is zero or less
            // breaks the logarithm.
            this.valueYMain.Add(MathFraction.Ln(_valueY));
            this.valueY.Add(_valueY);
            this.freqXY.Add(_freq);
        }
    }
}
