/*
 * Loads alarm log records for a set of production places and a period by running a stored
 * procedure and turning each result row into an Alarm. AlarmClient keeps the filter and the
 * reference time it was built with. Each Get builds a fresh AlarmProcClient from them, which hands
 * its base the procedure name and parameters and converts the returned DataSet through Parse and
 * ParseAlarm.
 */
using System;
using ASL.Abstract;
using ASL.Client;
using ASL.Client.Attributes;
using ASL.Client.Custom;
using System.Collections.Generic;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System.Linq;
using System.Data;

namespace ASLClient.CustomClients
{
    /// <summary>
    /// client that calls the proc
    /// </summary>
    public class AlarmClient : ASLClientBase<List<Alarm>>
    {
        protected override string UriTemplate
        {
            get
            {
                return "/Proc";
            }
        }

        /// <summary>
        /// Set once by the constructor and read on every Get, so all calls on one instance query
        /// the same production places and period.
        /// </summary>
        private DataFilter DataFilter { get; set; }

        /// <summary>
        /// Fixed at construction rather than read per call, so repeated Get calls send the same
        /// "now" parameter.
        /// </summary>
        private DateTime Now { get; set; }

        public AlarmClient(string baseUrl, DataFilter filter, DateTime now) : base(baseUrl)
        {
            DataFilter = filter;
            Now = now;
        }

        public override ServiceResponse<List<Alarm>> Get(string cultureName)
        {
            // A new procedure client is built on each call, so nothing from an earlier call is
            // reused.
            var alarmProc = new AlarmProcClient(BaseUrl, DataFilter, Now);

            return alarmProc.Get(cultureName);
        }


    }

    /// <summary>
    /// wrapper for data interchange usage
    /// </summary>
    public class AlarmProcClient : ProcClient<List<Alarm>>
    {
        public AlarmProcClient(string baseUrl, DataFilter filter, DateTime now) : 
            base(baseUrl, "dbo.spAX_Cust_SELBETIX_CreateAlarmLogReport3", GetParams(filter, now))
        {
            
        }

        protected override List<Alarm> Parse(DataSet set)
        {
            // Only the first table of the result set is read. Every row becomes one Alarm in row
            // order, and an empty table gives an empty list.
            return set.Tables[0].Rows.Cast<DataRow>().Select(ParseAlarm).ToList();
            
        }

        protected Alarm ParseAlarm(DataRow row)
        {
            
            // String columns go through ToString, so a database null becomes an empty string. A
            // null duration becomes 0; any other duration is parsed from its text with the current
            // culture's number format.
            return new Alarm
            {
                ProdPlaceId = row.CastAs<int>("prodPlaceId"),
                ProdPlaceName = row["prodPlaceName"].ToString(),
                Type = row["type"].ToString(),
                Note = row["notes"].ToString(),
                Improvement = row["improvements"].ToString(),
                CodedAs = row["codedAs"].ToString(),
                Object = row["object"].ToString(),
                Comment = row["comment"].ToString(),
                Severity = row["severity"].ToString(),
                Geolocation = row["geolocation"].ToString(),
                DurationMin = row["duration"] == DBNull.Value ? 0f : float.Parse(row["duration"].ToString()),
                Start = row.CastAs<DateTime>("beginTime"),
                Stop = row.CastAs<DateTime>("endTime")
            };
        }

        private static System.Data.SqlClient.SqlParameter[] GetParams(DataFilter filter, DateTime now)
        {
            // The period range is derived from the filter's period. Its From and To become the
            // start and end parameters.
            var period = new ASLPeriodRange(filter.Period);

            // Four parameters are built in this order: the production place ids as a string, the
            // nullable start and end of the period, and the reference time.
            return (
                ("ppIds", filter.ProdPlaceIds).As<string>(),
                ("periodStart", period.From).As<DateTime?>(),
                ("periodEnd", period.To).As<DateTime?>(),
                ("now", now).As<DateTime>()
            ).Pass().ToArray();
            

        }
    }
}
