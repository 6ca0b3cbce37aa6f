using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client;
using ASL.Services.Services.DowntimeType;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public class DowntimeTypeClient : BaseClient
    {
        private readonly AxLog log;

        public DowntimeTypeClient(AslUrl aslUrl, AxLog log) : base(aslUrl)
        {
            this.log = log;
        }

        /// <summary>
        /// Fetches most frequent stoppages on provided production stages in given time period 
        /// </summary>
        /// <param name="prodPlaceIds">Production stage ids</param>
        /// <param name="userId">User id for user specific change-overs</param>
        /// <param name="timePeriodInHours">Time period from now counted in hours for which the most frequent downtimes are fetched</param>
        /// <param name="count">How many most frequent downtimes will be fetched</param>
        /// <param name="accessLevels">Dt access levels that the final result should contain</param>
        /// <param name="locale">Locale used for mapping dt type display names</param>
        /// <param name="maxAge">Cache expiration timeout</param>
        /// <param name="now">Asl sometimes does not work with current server time. The reference time is provided as a parameter. Should <see cref="DateTime.Now"/></param>
        public IEnumerable<DowntimeTypeDetailed> GetMostUsedDowntimeTypes(IEnumerable<int> prodPlaceIds, int? userId, int timePeriodInHours, int count, 
            IEnumerable<int> accessLevels, string locale, int maxAge, DateTime now)
        {
            // Production stage ids are sent as a comma-joined list, e.g. [3,7] becomes "3,7".
            // Access levels are cast directly to DtTypeAccessLevel, so the int values must match
            // that enum.
            var client = new DTTypesWithMostFrequencyFilteredClient(aslUrl, timePeriodInHours, count,
                accessLevels.Select(al => (DtTypeAccessLevel)al).ToList(), maxAge, string.Join(",", prodPlaceIds),
                userId, locale, now);
            var data = RequestAslClient(client, HttpMethod.Get);
            // Groups for stages that were not requested are dropped. prodPlaceIds is enumerated
            // once per group, so a lazy sequence would be evaluated again each time.
            var inPpIds = data.Where(g => prodPlaceIds.Contains(g.ProdPlace_Id));
            var flattenHierarchy = inPpIds.SelectMany(g => g.DowntimeTypes);
            return DowntimeTypeDetailedMapper.Map(flattenHierarchy);
        }

        public List<DowntimeType> GetChangeOverTypesData()
        {
            // This uses the retry policy while GetMostUsedDowntimeTypes does not. If every attempt
            // throws, Retry.Get returns null and the mapper gives an empty list.
            DTTypeClient client = new DTTypeClient("1", "0", aslUrl);
            log.Debug("DTTypeClient URL = " + client.URL);
            return DowntimeTypeMapper.Map(Retry.Get(client)?.Data);
        }
    }
}
