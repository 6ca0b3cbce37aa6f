// Stand-in for the ASL service SDK: the base of clients that run a stored procedure through the
// service and read its rows as a DataSet.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ASL.Abstract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ASL.Client.Attributes
{
    public abstract class ProcClient<T> : ASLClientBase<T>
    {
        private readonly string procedure;
        private readonly SqlParameter[] parameters;

        protected ProcClient(string baseUrl, string procedure, SqlParameter[] parameters) : base(baseUrl)
        {
            this.procedure = procedure;
            this.parameters = parameters ?? new SqlParameter[0];
        }

        protected override string UriTemplate => "/Proc";

        /// <summary>Turns the procedure's result set into the client's data.</summary>
        protected abstract T Parse(DataSet set);

        /// <summary>A procedure call always posts its name and parameters.</summary>
        public override ServiceResponse<T> Get(string cultureName) => Request("POST", cultureName, JsonConvert.SerializeObject(Body()));

        protected override object Body()
        {
            var values = new Dictionary<string, object>();
            foreach (var parameter in parameters)
                values[parameter.ParameterName.TrimStart('@')] = parameter.Value == DBNull.Value ? null : parameter.Value;
            return new { Procedure = procedure, Parameters = values };
        }

        /// <summary>The rows become one table; its columns are the first row's fields.</summary>
        protected override T ReadData(JToken data)
        {
            var rows = (data as JArray ?? new JArray()).OfType<JObject>().ToList();
            var table = new DataTable(procedure);
            if (rows.Count > 0)
            {
                foreach (var field in rows[0].Properties())
                {
                    var sample = rows.Select(r => r[field.Name] as JValue).FirstOrDefault(v => v != null && v.Value != null);
                    table.Columns.Add(field.Name, ColumnType(sample));
                }
            }
            foreach (var row in rows)
            {
                var values = table.Columns.Cast<DataColumn>()
                    .Select(c => (row[c.ColumnName] as JValue)?.Value == null ? DBNull.Value : row[c.ColumnName].ToObject(c.DataType))
                    .ToArray();
                table.Rows.Add(values);
            }
            var set = new DataSet();
            set.Tables.Add(table);
            return Parse(set);
        }

        private static Type ColumnType(JValue sample)
        {
            switch (sample?.Type)
            {
                case JTokenType.Integer: return sample.Value<long>() >= int.MinValue && sample.Value<long>() <= int.MaxValue ? typeof(int) : typeof(long);
                case JTokenType.Float: return typeof(double);
                case JTokenType.Boolean: return typeof(bool);
                case JTokenType.Date: return typeof(DateTime);
                default: return typeof(string);
            }
        }
    }
}
