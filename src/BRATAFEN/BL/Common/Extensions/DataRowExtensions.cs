using System;
using System.Data;
using System.Globalization;

namespace BRATAFEN.BL.Common.Extensions
{
    public static class DataRowExtensions
    {
        /// <summary>
        /// The cell of the column converted to T; DBNull (or null) gives default(T), e.g. null for
        /// DateTime? and 0 for int.
        /// </summary>
        public static T CastAs<T>(this DataRow row, string column)
        {
            var value = row[column];
            if (value == null || value == DBNull.Value)
                return default(T);
            if (value is T typed)
                return typed;

            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
