using System.Windows.Forms;
using MIVIREX.IO;
using MIVIREX.Menu;
using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Number display format used by this mode's calculation code.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree};
}
