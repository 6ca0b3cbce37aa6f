// Stand-in for the ASL service SDK: live figures of production places (amounts, changeover,
// order end times, pace, productivity, speed, team, time overhead).
using System.Collections.Generic;
using ASL.Client;
using ASL.Services.Services.Amount;
using ASL.Services.Services.ChangeOver;
using ASL.Services.Services.OrderEndTime;
using ASL.Services.Services.Pace;
using ASL.Services.Services.Productivity;
using ASL.Services.Services.Speed;
using ASL.Services.Services.TeamInfo;
using ASL.Services.Services.TimeOverhead;

namespace ASL.Abstract
{
    public class AmountClient : ASLClientBase<List<AmountDTO>>
    {
        public AmountClient(string baseUrl, string prodPlaceIds, string period, int maxAge, bool withTitle = false) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
            Arg("WithTitle", withTitle);
        }
    }

    public class ChangeOverTimeClient : ASLClientBase<List<ChangeOverTimeDTO>>
    {
        public ChangeOverTimeClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }

    public class OrderEndTimeEstimatedAtStartClient : ASLClientBase<List<OrderEndTimeDTO>>
    {
        public OrderEndTimeEstimatedAtStartClient(string baseUrl, string prodPlaceIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class OrderEndTimeEstimatedNowClient : ASLClientBase<List<OrderEndTimeEstimatedNow>>
    {
        public OrderEndTimeEstimatedNowClient(string baseUrl, string prodPlaceIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class PaceWithGoalClient : ASLClientBase<List<PaceWithGoalDTO>>
    {
        public PaceWithGoalClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }

    public class ProductivityClient : ASLClientBase<List<ProductivityDTO>>
    {
        public ProductivityClient(string baseUrl, string prodPlaceIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class SpeedClient : ASLClientBase<List<SpeedDTO>>
    {
        public SpeedClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }

    public class TeamInfoClient : ASLClientBase<List<TeamInfoDTO>>
    {
        public TeamInfoClient(string baseUrl, string prodPlaceIds, int maxAge = 0) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
        }
    }

    public class TimeOverheadClient : ASLClientBase<List<TimeOverheadDTO>>
    {
        public TimeOverheadClient(string baseUrl, string prodPlaceIds, string period, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("ProdPlace_Id", prodPlaceIds);
            Arg("Period", period);
        }
    }
}
