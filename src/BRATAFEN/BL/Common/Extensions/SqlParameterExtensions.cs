using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BRATAFEN.BL.Common.Extensions
{
    /// <summary>
    /// Builds stored-procedure parameters from (name, value) tuples, e.g.
    /// (("id", 5).As&lt;int&gt;(), ("from", from).As&lt;DateTime?&gt;()).Pass().
    /// </summary>
    public static class SqlParameterExtensions
    {
        private static readonly Dictionary<Type, DbType> DbTypes = new Dictionary<Type, DbType>
        {
            { typeof(string), DbType.String },
            { typeof(int), DbType.Int32 },
            { typeof(long), DbType.Int64 },
            { typeof(bool), DbType.Boolean },
            { typeof(double), DbType.Double },
            { typeof(decimal), DbType.Decimal },
            { typeof(DateTime), DbType.DateTime }
        };

        /// <summary>A parameter of the name and value, typed after T; a null value is sent as DBNull.</summary>
        public static SqlParameter As<T>(this (string Name, T Value) parameter)
        {
            var sqlParameter = new SqlParameter(parameter.Name, (object)parameter.Value ?? DBNull.Value);
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (DbTypes.TryGetValue(type, out var dbType))
                sqlParameter.DbType = dbType;
            sqlParameter.IsNullable = !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null;
            return sqlParameter;
        }

        /// <summary>The parameters in tuple order.</summary>
        public static IEnumerable<SqlParameter> Pass(this (SqlParameter, SqlParameter, SqlParameter, SqlParameter) parameters)
        {
            yield return parameters.Item1;
            yield return parameters.Item2;
            yield return parameters.Item3;
            yield return parameters.Item4;
        }
    }
}
