using System.Windows.Forms;

using MIVIREX.IO;
using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Explicit values start at 1, so zero is not a valid message type.
    /// </summary>
    public enum MsgType { MathError = 1, SyntaxError = 2, SolveError = 3, DimError = 4, ArgError = 5};
}
