using System.Windows.Forms;
using MIVIREX.ResMan;
using MIVIREX.IO;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreBase;
using MIVIREX.Menu;
namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Number display format used by the base-n mode code.
    /// </summary>
    public enum NumberStatus
    {
        ThapPhan, ABC, DC, Degree
    };
}
