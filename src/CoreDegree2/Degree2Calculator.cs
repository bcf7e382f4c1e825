using System.Windows.Forms;
using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreDegree2
{
    /// <summary>
    /// Input and output slots of the quadratic solver: coefficients a to c, then roots.
    /// </summary>
    enum Degree2Position
    {
        a,
        b,
        c,

        x1,
        x2,
        x
    }
    /// <summary>
    /// Number display format used by this mode's solver screens.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree};
}
