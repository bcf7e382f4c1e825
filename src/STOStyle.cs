namespace MIVIREX
{
    /// <summary>
    /// Target of a store or recall: None = 0, the registers A..F = 1..6, X = 7, Y = 8 (the modes cast
    /// register letters to these numbers), then the independent memory M and its M+ / M- forms.
    /// </summary>
    public enum STOStyle
    {
        None = 0, A = 1, B = 2, C = 3, D = 4, E = 5, F = 6, X = 7, Y = 8, M, MAdd, MSub
    }
}
