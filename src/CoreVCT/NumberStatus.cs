using System.Windows.Forms;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Number display format used by the vector mode code.
    /// </summary>
    public enum NumberStatus
    {
        ThapPhan,
        ABC,
        DC,
        Degree
    };
}
