using System;

namespace MIVIREX.Exceptions
{
    /// <summary>
    /// Thrown with no message. Callers tell errors apart only by type.
    /// </summary>
    public class DimError : Exception
    {
        public DimError() : base()
        {
        }
    }
}
