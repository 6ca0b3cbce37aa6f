namespace BRATAFEN.BL.Common.Extensions
{
    /// <summary>
    /// Exception helpers. The library only imports this class with "using static" and calls none
    /// of its members, so it declares none.
    /// </summary>
    public static class ExceptionUtils
    {
    }
}
