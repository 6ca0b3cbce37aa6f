using System;
using ASL.Abstract;
using ASL.Abstract.Resolution;
using ASL.Client;
using ASL.Production;
using ASL.Production.Utilities;
using ASL.Services;
using ASL.Services.Services.Article;
using ASL.Services.Services.Invitation;
using ASL.Services.Services.Order;
using ASL.Services.Services.Scraps;
using ASL.Services.Services.Teams;
using ASLClient.Api;
using ASLClient.Entities;
using BRATAFEN.Data.Entities;
using ASLClient.EntityDataEventArgs;
using IdentityService.Abstract;
using BRATAFEN.BL.Common.Extensions;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;
using ArticleDto = ASLClient.Entities.ArticleDto;

namespace ASLClient
{
	/// <summary>
	/// The enum name and several member names are also used in ASLClient.DtoMachineInfo. Which enum
	/// a short reference reaches depends on the namespace and usings of the calling file.
	/// </summary>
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
	}

	/// <summary>
	/// All three members are settable, so any of them may be unset when an instance is read.
	/// </summary>
	public interface IAslClientUsage
    {
        Response Info { get; set; }

        ResponseInfo ResponseInfo { get; set; }

        Exception Exception { get; set; }
    }

    /// <summary>
    /// There are no explicit values, so last1H is 0 and the default. Inserting a member shifts
    /// every later value.
    /// </summary>
    public enum PeriodAsl
    {
	    last1H,

	    today,
	    currentWeek,
	    currentOrder,
	    currentShift
    }
}
