using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;
using MIVIREX.Menu;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Number display format used by this mode's solver code.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree};
}
