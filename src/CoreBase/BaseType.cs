using System.Windows.Forms;
using MIVIREX.ResMan;
using MIVIREX.IO;
using MIVIREX.DisplayScreen;
using MIVIREX.Menu;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Values equal the radix, so a member can be used directly as the number base.
    /// </summary>
    public enum BaseType
    {
        Dec = 10,
        Hex = 16,
        Bin = 2,
        Oct = 8
    }
}
