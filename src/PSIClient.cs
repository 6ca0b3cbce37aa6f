/*
 * Collects production figures for one production place into a single PSIData. It calls several ASL
 * service clients through Retry.Get and passes either the first record or the whole data list of
 * each response to a matching mapper. GetDataByPeriod works from a period the caller supplies.
 * GetDataByOrders works from the place's current or active orders and fetches speed over a wider
 * combined period. Both methods catch every exception, log it and return a PSIData object instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Abstract;
using ASL.Client;
using ASL.Services.Services.OEE;
using ASL.Services.Services.Amount;
using ASL.Services.Services.PeriodDates;
using ASL.Services.Services.TeamInfo;
using ASL.Services.Services.DowntimeOccasion;
using ASL.Services.Services.ProductionHistory;
using ASL.Services.Services.Speed;
using ASL.Services.Services.OrderInfo;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public class PSIClient : InfoBarPopupsClient
    {
        /// <summary>
        /// Comma-separated value list passed unchanged as the filter argument of
        /// DTOFilteredListClient in GetDataByPeriod.
        /// </summary>
        private const string cDtoLossTypeFilter = "0,1,2,3,4,5,-1";

        public PSIClient(AslUrl aslUrl, AxLog log)
            : base(aslUrl, log)
        {
        }

        public PSIData GetDataByPeriod(int pp_id, string period, int maxAge, string language)
        {
            // Created before the try so that fields already mapped survive a later failure. If the
            // team request throws, OEE, Amounts and Period stay set, while Team, DTOs,
            // AmountHistory and SpeedData keep their defaults.
            PSIData psiData = new PSIData();
            try
            {
                string ppIdStr = pp_id.ToString();

                var oeeResponse = Retry.Get<List<OEEDTO>>(new OEEClient(aslUrl, ppIdStr, period, maxAge), language);
                // The null-conditional chain hands the mapper null when the response or its data
                // is missing, and FirstOrDefault gives null for an empty list, so nothing throws
                // here on missing data.
                psiData.OEE = OeeMapper.Map(oeeResponse?.Data?.FirstOrDefault());

                var amountResponse = Retry.Get<List<AmountWithGoalDTO>>(new AmountWithGoalClient(aslUrl, ppIdStr, period, maxAge), language);
                psiData.Amounts = AmountMapper.Map(amountResponse?.Data?.FirstOrDefault(), "");

                var periodResponse = Retry.Get<List<PeriodDatesDTO>>(new PeriodDatesClient(aslUrl, ppIdStr, period, maxAge), language);
                psiData.Period = PeriodDatesMapper.Map(periodResponse?.Data?.FirstOrDefault());

                var teamResponse = Retry.Get<List<TeamCalendarEventDTO>>(new TeamCalendarClient(aslUrl, ppIdStr, period, maxAge), language);
                // Unlike the single-record fetches around it, the whole team event list goes to
                // ShiftMapper.Aggregate.
                psiData.Team = ShiftMapper.Aggregate(teamResponse?.Data);

                var dtoResponse = Retry.Get<List<DowntimeOccasionDTO>>(new DTOFilteredListClient(aslUrl, ppIdStr, period, 0, false, false, cDtoLossTypeFilter, maxAge), language);
                psiData.DTOs = DtoMapper.Map(dtoResponse?.Data);

                var amountHistory = Retry.Get<List<AmountHistoryRecordDTO>>(new AmountHistoryClient(aslUrl, ppIdStr, period, 3600, 24, maxAge), language);
                psiData.AmountHistory = AmountHistoryRecordMapper.Map(amountHistory?.Data);

                var speedResponse = Retry.Get<List<SpeedDTO>>(new SpeedClient(aslUrl, ppIdStr, period, maxAge), language);
                psiData.SpeedData = SpeedMapper.Map(speedResponse?.Data?.FirstOrDefault());
            }
            catch (Exception ex)
            {
                Log.Exception("Error fetching data from PSIClient.", ex);
            }
            return psiData;
        }

        public PSIData GetDataByOrders(int pp_id, int maxAge, bool supportMultipleOrder, int daysToLookHistoryDeep, string language)
        {
            try
            {
                string ppIdStr = pp_id.ToString();

                var orderInfoResponse = Retry.Get<List<OrderInfoDetailedDTO>>(new OrderInfoDetailedClient(aslUrl, ppIdStr, maxAge), language);
                // supportMultipleOrder chooses the order period that drives the amount and
                // period-date requests.
                ASLPeriod orderPeriod = supportMultipleOrder ? ASLPeriod.ActiveOrders : ASLPeriod.CurrentOrder;
                string durationLookFurther = ASLPeriodFactory.Duration(ASLPeriodTimeUnit.DayKp, daysToLookHistoryDeep);
                // Speed is requested over a period built from "max", a span of
                // daysToLookHistoryDeep DayKp units (7 gives a seven-unit duration) and the order
                // period, rather than the plain order period used for amounts and dates.
                string combinedPeriodToFetchSpeedInfo = ASLPeriodFactory.Combined("max", durationLookFurther, orderPeriod);

                var amountResponse = Retry.Get<List<AmountWithGoalDTO>>(new AmountWithGoalClient(aslUrl, ppIdStr, orderPeriod, maxAge), language);
                var periodResponse = Retry.Get<List<PeriodDatesDTO>>(new PeriodDatesClient(aslUrl, new DataFilter(pp_id: ppIdStr), orderPeriod, maxAge), language);
                var speedResponse = Retry.Get<List<SpeedDTO>>(new SpeedClient(aslUrl, ppIdStr, combinedPeriodToFetchSpeedInfo, maxAge), language);

                return new PSIData
                {
                    ActiveOrders = OrderDetailedMapper.Map(orderInfoResponse?.Data),
                    Amounts = AmountMapper.Map(amountResponse?.Data?.FirstOrDefault(), ""),
                    Period = PeriodDatesMapper.Map(periodResponse?.Data?.FirstOrDefault()),
                    SpeedData = SpeedMapper.Map(speedResponse?.Data?.FirstOrDefault())
                };
            }
            catch (Exception ex)
            {
                log.Exception("Error fetching data from PSIClient.", ex);
                // Unlike GetDataByPeriod, a failure here discards every response already fetched
                // and returns an empty PSIData.
                return new PSIData();
            }
        }
    }
}
