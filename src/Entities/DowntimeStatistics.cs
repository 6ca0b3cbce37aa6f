/*
 * A flat record of one downtime occasion, carrying its production place, station, department and
 * site ids, coded categories, order and product numbers, timing, notes and display text; it has
 * only auto-properties and no logic.
 */
using System;

namespace ASLClient.Entities
{
    public class DowntimeStatistics
    {
            /// <summary>
            /// The location ids here are plain ints, so an unset value reads as 0 rather than null,
            /// while team, order and type ids are nullable.
            /// </summary>
            public int ProdPlace_Id { get; set; }
            public string CS5 { get; set; }
            public string CS6 { get; set; }

            public long? Team_Id { get; set; }
            public string TeamName { get; set; }
            /// <summary>
            /// Manual, Flag and CodedBy are nullable ints whose meaning is not fixed by this class;
            /// Exported is a non-nullable int and defaults to 0.
            /// </summary>
            public int? Manual { get; set; }

            public int? Flag { get; set; }
            public int Exported { get; set; }
            public int? CodedBy { get; set; }
            public string CodedByName { get; set; }
            public bool PauseCease { get; set; }
            public string Color { get; set; }
            public string OrderNumber { get; set; }
            public string ProductNumber { get; set; }
            public int OperatorStation_Id { get; set; }
            public int Department_Id { get; set; }
            public int Site_Id { get; set; }

            public string CS4 { get; set; }

            public string CS3 { get; set; }

            public string CS2 { get; set; }

            public string CS1 { get; set; }

            public string ProdPlaceDes { get; set; }
            public string Description { get; set; }
            /// <summary>
            /// DTOccasion_Id is not nullable and defaults to 0, whereas the type and type group ids
            /// stay null when absent.
            /// </summary>
            public int DTOccasion_Id { get; set; }
            public int? DTType_Id { get; set; }
            public int? DTTypeGroup_Id { get; set; }
            public int? LossType { get; set; }
            /// <summary>
            /// The period figure and DowntimeTotal are separate nullable ints, and no unit is fixed
            /// by this class.
            /// </summary>
            public int? DowntimeWithinSpecifiedPeriod { get; set; }
            /// <summary>
            /// DivisionType and FactoryDivisionId are independent properties; nothing here keeps
            /// them consistent.
            /// </summary>
            public FactoryDivision DivisionType { get; set; }
            public int? DowntimeTotal { get; set; }
            /// <summary>
            /// Begin and end are nullable DateTime values with no time zone attached.
            /// </summary>
            public DateTime? BeginTime { get; set; }
            public DateTime? EndTime { get; set; }
            public string Notes { get; set; }
            public string Improvements { get; set; }
            public DateTime? Updated { get; set; }
            public string DTTypeName { get; set; }
            public string DTTypeNameLocalized { get; set; }
            public int? Order_Id { get; set; }
            public int FactoryDivisionId { get; set; }
    }
}
