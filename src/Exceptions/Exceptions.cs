using System;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;


namespace MIVIREX.Exceptions
{
    /// <summary>
    /// Marker exception types with no message; the catch site tells them apart by type.
    /// </summary>
    class SolveError : System.Exception
    {
        public SolveError()
            : base()
        {
        }
    }


    public class MathError : System.Exception
    {
        public MathError()
            : base()
        {
        }
    }
}
