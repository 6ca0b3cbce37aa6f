/*
 * Starts at ProdPlace = 0, so OperatorStation is 1, Department 2 and Site 3, unlike EntityType's
 * 2, 3 and 12.
 */
using ASL.Abstract;
using ASL.Client;
using ASL.Services;
using ASLClient.Entities;
using BRATAFEN.Data.Entities;
using Microsoft.CSharp;
using BRATAFEN.BL.Common.Extensions;
using static BRATAFEN.BL.Common.Extensions.ExceptionUtils;

namespace ASLClient.Entities
{
    public enum FactoryDivision
    {
        ProdPlace = 0,
        OperatorStation,
        Department,
        Site
    }
}
