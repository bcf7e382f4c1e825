using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// Input and output slots of the cubic solver: coefficients a to d, then the three roots.
    /// </summary>
    enum Degree3Position
    {
        a,
        b,
        c,
        d,

        x1,
        x2,
        x3
    }
    /// <summary>
    /// Number display format used by this mode's solver screens.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree };
}
