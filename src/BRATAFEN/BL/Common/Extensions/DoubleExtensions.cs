namespace BRATAFEN.BL.Common.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>dividend / divisor, or whenZero when the divisor is 0.</summary>
        public static double SafeDivisionWhenZero(this double dividend, double divisor, double whenZero)
        {
            return divisor == 0d ? whenZero : dividend / divisor;
        }
    }
}
