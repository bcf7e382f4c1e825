namespace MIVIREX.DisplayScreen
{
    /// <summary>
    /// The generic input line of Screen: the same line editor as COMP's InputScreenComp.
    /// </summary>
    internal class InputScreen : CoreComp.InputScreenComp
    {
    }
}
