namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Angle units as stored in Configure.Mode.
    /// </summary>
    public enum ModesCalc { DEG = 1, RAD = 2, GRA = 3 };
}
