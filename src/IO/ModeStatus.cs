using MIVIREX.ResMan;
using MIVIREX.DisplayScreen;


namespace MIVIREX.IO
{
    /// <summary>
    /// Calculator modes; order gives each member its implicit integer value.
    /// </summary>
    enum ModeStatus
    {
        Comp,
        Cmplx,
        Sd,
        Reg,
        Base,
        Degree2,
        Degree3,
        Unknown2,
        Unknown3,
        Mat,
        Vct
    }
}
