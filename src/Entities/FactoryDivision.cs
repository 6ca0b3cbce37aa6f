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
using Microsoft.CSharp;
using BRATAFEN.BL.Common.Extensions;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;
using ArticleDto = ASLClient.Entities.ArticleDto;

namespace ASLClient.Entities
{
    /// <summary>
    /// This starts at 0, unlike EntityType. ProdPlace is 0 here but Prodplace is 1 there, so the
    /// two enums cannot be cast into each other by value. Implicit numbering means inserting a
    /// member shifts Site and the others after it.
    /// </summary>
    public enum FactoryDivision
    {
        ProdPlace = 0,
        OperatorStation,
        Department,
        Site
    }
}
