/*
 * Declares an internal AsyncService enum, a usage contract with settable Response, ResponseInfo
 * and Exception properties, and the PeriodAsl choices; none has explicit values, so members number
 * from zero in declaration order.
 */
using System;
using ASL.Abstract;
using ASL.Client;
using ASL.Services;
using ASLClient.Entities;
using BRATAFEN.Data.Entities;
using BRATAFEN.BL.Common.Extensions;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;

namespace ASLClient
{
	enum AsyncService
	{
		amountOrder,
		amountToday,
		orderEndTimeEstimatedAtStart,
		orderEndTimeEstimatedNow,
		speed,
		pace,
		oee,
		oeeWeek,
		oeeShift,
		timeOverhead,
		productivity,
		changeOver,
		Scada,
		Measurement,
	}

	public interface IAslClientUsage
    {
        Response Info { get; set; }

        ResponseInfo ResponseInfo { get; set; }

        Exception Exception { get; set; }
    }

    public enum PeriodAsl
    {
	    last1H,

	    today,
	    currentWeek,
	    currentOrder,
	    currentShift
    }
}
