namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Inverse regression y = A + B/x, fitted as a linear fit against 1/x.
    /// </summary>
    public class StatInv : Stat
    {
        public StatInv()
        {
            valueXMain = new System.Collections.ArrayList();
            valueYMain = new System.Collections.ArrayList();
            valueX = new System.Collections.ArrayList();
            valueY = new System.Collections.ArrayList();
            freqXY = new System.Collections.ArrayList();
        }

        public override Fraction ToX(Fraction y)
        {
            // Solves y = A + B/x for x: x = B / (y - A). For A = 1, B = 2, y = 2 this gives x = 2.
            Fraction result = CoffiB / (y - CoffiA);
            return result;
        }

        public override Fraction ToY(Fraction x)
        {
            return CoffiA + CoffiB / x;
        }

        public override void save(Fraction _valueX, Fraction _valueY, Fraction _freq)
        {
            // The fitting list gets 1/x so the linear sums work on the transformed value, while
            // valueX keeps the raw x for listing. For x = 4 the stored value is 0.25.
            valueXMain.Add((Fraction)1.0 / _valueX);
            valueX.Add(_valueX);
            valueYMain.Add(_valueY);
            valueY.Add(_valueY);
            freqXY.Add(_freq);
        }
    }
}
