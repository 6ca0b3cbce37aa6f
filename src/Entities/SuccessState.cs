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
    /// Numbering starts at 1, so a default 0 is not a valid state. Every failure kind is greater
    /// than Success, which is 1.
    /// </summary>
    public enum SuccessState
    {
        Success = 1,
        Fail = 2,
        NetworkFail = 3,
        DbFail = 4,
        WrongInput = 5
    }
}
