/*
 * Builds the machine info page for a production place from the results of several services. One
 * AsyncServicesResults is kept per production place id for as long as the client lives.
 * GetDataForPP first makes sure that entry exists. It then works out which services the user's
 * configured fields need by reading the MapAttribute marks on the AsyncService members, and asks
 * the entry to request those. Finally it reads every service's data from the entry and passes it
 * to the page mapper. The id list and the dictionary are shared between calls and guarded by one
 * lock taken on the Type of a private nested class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using ASL.Client;
using openASL = ASL.Services.Services;
using ASLClient.Mapper;
using ASL.Services.Services.ChangeOver;
using ASL.Services.Services.ProdPlaceStatus;
using BRATAFEN.BL.Common.Classes;
using ASL.Services.Services.OEE;
using ASLClient.Entities;
using BRATAFEN.Data.Entities;
using Polly;
using BRATAFEN.Data;
using TranslationGlobalization = Translation.GlobalizationInfo;
using BRATAFEN.BL.Common.Extensions;
using ASL.Services.Articles;
using openASLClient = ASL.Client;
using ASLMachineInfo = ASLClient.DtoMachineInfo;
using Translation;
using NodaTime;
using ASL.Services.Services.Amount;
using ASL.Services.Services.Pace;
using openASLService = ASL.Services.Services;
using System;
using Asl.Client.Auth;
using ASLClient.CustomClients;
using Asl.Client;
using BRATAFEN.BL.Common;

namespace ASLClient.DtoMachineInfo
{
    public class Client : BaseClient
    {
        /// <summary>
        /// Taken from the globalization at construction and given to each new per-place results
        /// object.
        /// </summary>
        private readonly string locale;

        /// <summary>
        /// One results object per production place id. Each is created on the first request for
        /// that id and never removed, so later calls for the same id reuse it.
        /// </summary>
        private readonly Dictionary<int, AsyncServicesResults> asyncServicesData = new Dictionary<int, AsyncServicesResults>(); 
        /// <summary>
        /// Holds the same ids as the dictionary keys; the existence check is made against this
        /// list.
        /// </summary>
        private readonly List<int> pp_Ids = new List<int>();

        public Client(AslUrl aslUrl, TranslationGlobalization globalization) 
            : base(aslUrl)
        {
            this.locale = globalization.Language;
        }

        /// <summary>
        /// The check and the add run under one lock, so no thread reads the list or the dictionary
        /// while another adds to them, and two threads that both miss cannot add the same id, which
        /// would make Dictionary.Add throw.
        /// </summary>
        private void CreateNewPPEntryIfNecessary(int pp_Id)
        {
            // The lock target is a Type object, which is the same for every Client instance. All
            // instances in the process therefore wait on each other here and in GetDataForPP.
            lock (typeof(LockClass))
            {
                if (this.pp_Ids.Contains(pp_Id))
                    return;

                this.pp_Ids.Add(pp_Id);
                // The locale and URL are fixed for this id when its entry is first created.
                this.asyncServicesData.Add(pp_Id, new AsyncServicesResults(pp_Id, this.locale, this.aslUrl));
            }
        }

        /// <summary>
        /// Does a request for every ASL-Service where the configured fieldset is used and caches it for the specified pp asynchronously
        /// </summary>
        /// <param name="configuration">The configured fields which where recived from user-configuration</param>
        /// <param name="refreshInterval">refresh interval set by user configuration</param>
        /// <param name="daysToLookHistoryDeep">days to look history deep (settings dialog)</param>
        public DtoPageMachineInfo GetDataForPP(int pp_Id, IEnumerable<MachineInfoConfigFields> configuration, int refreshInterval, int daysToLookHistoryDeep)
        {
            // Must run before the lookup below, which would otherwise throw KeyNotFoundException
            // for an id not seen before.
            this.CreateNewPPEntryIfNecessary(pp_Id);
            AsyncServicesResults results;
            // The read is locked as well, because another thread may be adding to the dictionary
            // at the same moment.
            lock (typeof(LockClass))
                results = this.asyncServicesData[pp_Id];

            // The returned query is deferred and is evaluated again each time it is enumerated.
            var services = this.GetNecessaryServicesForConfig(configuration);

            // Called outside the lock, so the lock in this class does not hold up other production
            // places during this call.
            results.RequestAsyncData(services, refreshInterval, daysToLookHistoryDeep);

            // Reads what the entry holds at this point for every service, not only for the ones
            // just requested.
            return this.FillResultFromAsyncData(results);
        }

        /// <summary>
        /// this method returns the async services whose mapped fields are used by the configuration
        /// </summary>
        private IEnumerable<AsyncService> GetNecessaryServicesForConfig(IEnumerable<MachineInfoConfigFields> configuration)
        {
            // AsyncService is used as an enum here: its public fields are its members, and each
            // member's name parses back to its value. Fields without a MapAttribute contribute
            // nothing to the SelectMany.
            var machineInfoType = typeof(AsyncService);

            return machineInfoType.GetFields()
                .SelectMany(field => field.GetCustomAttributes(typeof(MapAttribute), false).Cast<MapAttribute>().Select(attr =>
                {
                    AsyncService asyncService;

                    // A field whose name is not a member name yields null, which the first Where
                    // then drops.
                    if (!Enum.TryParse<AsyncService>(field.Name, out asyncService))
                    {
                        return null;
                    }

                    // Example: a member marked [Map(X, Y)] is selected when the configuration
                    // contains Y. If the configuration contains neither X nor Y, or is empty, the
                    // member is left out.
                    return Tuple.Create(asyncService, attr.ConfigFields);
                })).Where(a => a != null).Where(tuple => tuple.Item2.Intersect(configuration).Any()).Select(tuple => tuple.Item1);
        }

        /// <summary>
        /// this method consolisates all the data into a machineinfo dto
        /// </summary>
        private DtoPageMachineInfo FillResultFromAsyncData(AsyncServicesResults asyncRes)
        {
            /* get result for every new service call we implemented even if we use all of it */
            var prodPlaceStatus = asyncRes.GetData<ProdPlaceStatusDTO>(AsyncService.ppStatus).FirstOrDefault();
            // Single-valued services take their first item, or the default when there is none.
            // Orders, active order amounts, detailed orders, end times and productivity keep all
            // their items as lists.
            var orders = asyncRes.GetData<openASLService.OrderInfo.OrderInfoDetailedDTO>(AsyncService.orderInfo).ToList();
            var team = asyncRes.GetData<openASLService.TeamInfo.TeamInfoDTO>(AsyncService.teamInfo).FirstOrDefault();
            var amountOrder = asyncRes.GetData<openASLService.Amount.AmountDTO>(AsyncService.amountOrder).FirstOrDefault();

            var amountActiveOrders = asyncRes.GetData<openASLService.Amount.AmountDTO>(AsyncService.amountActiveOrders).ToList();

            var todayMachineAmount = asyncRes.GetData<openASLService.Amount.AmountDTO>(AsyncService.todayMachineOrder).FirstOrDefault();

            var todayMachineDetailedOrders = asyncRes.GetData<openASLService.OverallStatistics.OrderStatistics>(AsyncService.todayMachineDetailedOrders).ToList();

            var paceLastHour = asyncRes.GetData<PaceWithGoalDTO>(AsyncService.paceLastHour).FirstOrDefault();
            var paceLast5Min = asyncRes.GetData<PaceWithGoalDTO>(AsyncService.paceLast5Min).FirstOrDefault();

            var oeeOrder = asyncRes.GetData<openASLService.OEE.OEEDTO>(AsyncService.oeeOrder).FirstOrDefault();
            var oeeWeek = asyncRes.GetData<openASLService.OEE.OEEDTO>(AsyncService.oeeWeek).FirstOrDefault();
            var oeeShift = asyncRes.GetData<openASLService.OEE.OEEDTO>(AsyncService.oeeShift).FirstOrDefault();

            var cycleTimeCurrentOrder = asyncRes.GetData<openASLService.Speed.SpeedWithGoalDTO>(AsyncService.cycleTimeCurrentOrder).FirstOrDefault();
            var cycleTimeLastHour = asyncRes.GetData<openASLService.Speed.SpeedWithGoalDTO>(AsyncService.cycleTimeLastHour).FirstOrDefault();
            var cycleTimeCurrentShift = asyncRes.GetData<openASLService.Speed.SpeedWithGoalDTO>(AsyncService.cycleTimeCurrentShift).FirstOrDefault();
            var cycleTimeToday = asyncRes.GetData<openASLService.Speed.SpeedWithGoalDTO>(AsyncService.cycleTimeToday).FirstOrDefault();
            var cycleTimeMachine = asyncRes.GetData<openASLService.Speed.SpeedDTO>(AsyncService.cycleTimeMachine).FirstOrDefault();

            var orderHistoricalCsFields = asyncRes.GetData<openASLService.OrderCs.OrderCSHistoricalValuesDTO>(AsyncService.orderHistoricalCsFields).FirstOrDefault();

            var orderEndTimeEstimatedAtStart = asyncRes.GetData<openASLService.OrderEndTime.OrderEndTimeDTO>(AsyncService.orderEndTimeEstimatedAtStart).ToList();

            var orderEndTimeEstimatedNow = asyncRes.GetData<openASLService.OrderEndTime.OrderEndTimeEstimatedNow>(AsyncService.orderEndTimeEstimatedNow).ToList();

            var productivity = asyncRes.GetData<openASLService.Productivity.ProductivityDTO>(AsyncService.productivity).ToList();

            var changeOverTime = asyncRes.GetData<openASLService.ChangeOver.ChangeOverTimeDTO>(AsyncService.changeOver).FirstOrDefault();

            var timeOverheadTime = asyncRes.GetData<openASLService.TimeOverhead.TimeOverheadDTO>(AsyncService.timeOverhead).FirstOrDefault();

            var timeUsedWithinCurrentCycle = asyncRes.GetData<openASLService.ProductionTime.PlanProdTimeOfActiveCycle>(AsyncService.timeUsedWithinCurrentCycle).FirstOrDefault();

            // The status goes through its own mapper first. Everything else goes to the page
            // mapper unchanged, in this fixed positional order, so arguments of the same type must
            // not be swapped.
            return DtoPageMachineInfoMapper.Map(ProdPlaceStatusMapper.Map(prodPlaceStatus), orders, team, amountActiveOrders, amountOrder, todayMachineAmount, todayMachineDetailedOrders, orderEndTimeEstimatedAtStart, orderEndTimeEstimatedNow, productivity, paceLastHour, paceLast5Min, oeeOrder, oeeWeek, oeeShift, cycleTimeCurrentOrder, cycleTimeLastHour, cycleTimeCurrentShift, cycleTimeToday, cycleTimeMachine, changeOverTime, timeOverheadTime, orderHistoricalCsFields, timeUsedWithinCurrentCycle);
        }

        /// <summary>
        /// Empty. Its Type object serves only as the lock target.
        /// </summary>
        private class LockClass
        {
        }
    }
    
    /// <summary>
    /// Placed on AsyncService members to list the configuration fields that need that service. A
    /// member can carry at most one, and derived types do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class MapAttribute : Attribute
    {
        public MachineInfoConfigFields[] ConfigFields { get; private set; }

        /// <summary>
        /// With no arguments the array is empty, so a member marked this way never intersects a
        /// configuration and is never selected.
        /// </summary>
        public MapAttribute(params MachineInfoConfigFields[] configFields)
        {
            ConfigFields = configFields;
        }
    }
}
