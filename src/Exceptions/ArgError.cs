using System;

namespace MIVIREX.Exceptions
{
    /// <summary>
    /// Thrown with no message when a function argument is out of its range.
    /// </summary>
    public class ArgError : Exception
    {
        public ArgError() : base()
        {
        }
    }
}
