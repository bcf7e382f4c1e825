using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreUnknown2
{   public enum NumberStatus { ThapPhan, ABC, DC, Degree};
    /// <summary>
    /// Slots for two equations in two unknowns: coefficients of each row, then the solutions.
    /// </summary>
    enum Unknown2Position
    {
        a1,
        b1,
        c1,
        a2,
        b2,
        c2,

        x1,
        x2
    }
   
}
