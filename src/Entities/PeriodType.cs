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

namespace ASLClient.Entities
{
    /// <summary>
    /// Values rise with the length of the period, so comparing two members numerically orders them
    /// by duration. Second is 0 and therefore also the default.
    /// </summary>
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
