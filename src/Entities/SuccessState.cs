/*
 * Success is 1 and the four failure kinds run from 2 to 5; no member is 0, the value
 * default(SuccessState) yields.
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
    public enum SuccessState
    {
        Success = 1,
        Fail = 2,
        NetworkFail = 3,
        DbFail = 4,
        WrongInput = 5
    }
}
