/*
 * Holds one alarm row as settable properties with no logic. DurationMin is a float stored apart
 * from the plain DateTime Start and Stop values, and the class never computes one from the others.
 */
using System;

namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// One row of the alarm report of a production place.
    /// </summary>
    public class Alarm
    {
        public int ProdPlaceId { get; set; }
        public string ProdPlaceName { get; set; }
        public string Type { get; set; }
        public string Note { get; set; }
        public string Improvement { get; set; }
        public string CodedAs { get; set; }
        public string Object { get; set; }
        public string Comment { get; set; }
        public string Severity { get; set; }
        public string Geolocation { get; set; }
        public float DurationMin { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
    }
}
