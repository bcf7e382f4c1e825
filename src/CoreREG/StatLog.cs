/*
 * Logarithmic model y = A + B·ln x on top of Stat. ToY evaluates the curve and ToX inverts it as x
 * = e^((y − A)/B). save stores ln x in valueXMain and the raw x in valueX. With A = 1 and B = 2,
 * ToY(e) = 3 and ToX(3) = e.
 */
using MIVIREX.CoreSD;

namespace MIVIREX.CoreREG
{
    public class StatLog : Stat
    {
        public StatLog()
            : base()
        {
            valueXMain = new System.Collections.ArrayList();
            valueYMain = new System.Collections.ArrayList();
            valueX = new System.Collections.ArrayList();
            valueY = new System.Collections.ArrayList();
            freqXY = new System.Collections.ArrayList();
        }
        public override Fraction ToX(Fraction y)
        {
            Fraction x;
            x = (y - CoffiA) / CoffiB;
            x = MathFraction.EPowX(x);
            return x;
        }
        public override Fraction ToY(Fraction x)
        {
            Fraction y;
            y = CoffiA + CoffiB * MathFraction.Ln(x);
            return y;
        }
        public override void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            // Ln raises MathError for x ≤ 0 before anything is added, so a rejected point leaves
            // all five lists unchanged.
            valueXMain.Add(MathFraction.Ln(_valueX));
            valueX.Add(_valueX);
            valueYMain.Add(_valueY);
            valueY.Add(_valueY);
            freqXY.Add(_freq);
        }
    }
}
