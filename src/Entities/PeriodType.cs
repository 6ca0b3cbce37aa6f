/*
 * Time units run from Second = 0 to Year = 6 in order of increasing length, so comparing values
 * compares unit size.
 */
using ASL.Abstract;
using ASL.Client;
using ASL.Services;
using ASLClient.Entities;
using BRATAFEN.Data.Entities;
using BRATAFEN.BL.Common.Extensions;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;

namespace ASLClient.Entities
{
    public enum PeriodType
    {
	    Second = 0,
	    Minute = 1,
	    Hour = 2,
	    Day = 3,
	    Week = 4,
	    Month = 5,
	    Year = 6
    }
}
