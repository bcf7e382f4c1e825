using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Number display format used by the matrix mode code.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree};
}
