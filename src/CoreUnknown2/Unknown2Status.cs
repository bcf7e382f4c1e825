namespace MIVIREX.CoreUnknown2
{
    class Unknown2Status
    {
    }
}
