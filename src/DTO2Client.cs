/*
 * Gathers, for a list of production place ids, each place's status and whether it has an open
 * manual downtime, by querying two ASL services in parallel. GetData starts one task per lookup,
 * each filling its own dictionary on a scratch result. It then waits for a bounded time and copies
 * over only the dictionaries whose task has completed, leaving the others as the
 * ProdPlaceAndMdtStatus constructor set them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ASL.Client;
using ASL.Services.Services.DowntimeOccasion;
using ASLClient.Mapper;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public class DTO2Client : BaseClient
    {
        public DTO2Client(AslUrl aslUrl) : base(aslUrl)
        {
        }

        /// <summary>
        /// Joins ids with commas, so [3, 7] gives "3,7"; an empty list gives an empty string.
        /// </summary>
        private string GetPpIdsForAsl(List<int> prodplaceIds)
            => string.Join(",", prodplaceIds);

        private void ChangeProdPlaceStatus(Dictionary<int, ProdPlaceStatus> ppStatus, List<int> prodplaceIds, string language,
            int lifetime = 5)
        {
            var prodPlaceStatus = Retry.Get(
                new ProdPlaceStatusClient(aslUrl, GetPpIdsForAsl(prodplaceIds), true,
                    lifetime),
                language);
            // On a null or unsuccessful response the dictionary is left unchanged; otherwise each
            // returned entry overwrites the entry for its id, so a repeated id keeps the last one.
            if (prodPlaceStatus == null || !prodPlaceStatus.ResponseInfo.IsSuccess)
                Log.ErrorFormat("ASL returned error for ProdPlaceStatusClient.Get() '{0}'", prodPlaceStatus?.ResponseInfo.Message ?? string.Empty);
            else
                foreach (var prodData in prodPlaceStatus.Data)
                    ppStatus[prodData.ProdPlace_Id] = ProdPlaceStatusMapper.Map(prodData);
        }

        private void ChangeLastDTOsWithCSFields(Dictionary<int, bool> hasMdt, List<int> prodplaceIds, string language,
            int lifetime = 5)
        {
            var client = new LastDTOsWithCSFieldsClient(aslUrl, GetPpIdsForAsl(prodplaceIds),
                ASLPeriodFactory.Duration(ASLPeriodTimeUnit.Day, 1), 1, lifetime);
            Log.DebugFormat("LastDTOsWithCSFieldsClient URL = {0}", client.URL);
            var dtos = Retry.Get(client, language)?.Data;
            // A null response leaves every flag as it was.
            if (dtos == null) return;
            foreach (var pp in prodplaceIds)
            {
                var dt = dtos.FirstOrDefault(d => d.ProdPlace_Id == pp);
                // True only when the first returned downtime for this place is manual and has no
                // end time; places without a returned downtime are set to false.
                hasMdt[pp] = dt != null && dt.Manual && dt.EndTime == null;
            }
        }

        public ProdPlaceAndMdtStatus GetData(List<int> prodplaceIds, string language = "", int lifetime = 5)
        {
            var prodResult = new ProdPlaceAndMdtStatus(prodplaceIds);
            var fetched = new ProdPlaceAndMdtStatus(prodplaceIds);
            
            try
            {
                // Both lookups run in parallel and write into separate dictionaries of an object
                // of their own.
                var prodPlaceStatusTask =
                    Task.Factory.StartNew(
                        () => ChangeProdPlaceStatus(fetched.ProdPlaceStatus, prodplaceIds, language, lifetime));

                var hasMdtTask =
                    Task.Factory.StartNew(() => ChangeLastDTOsWithCSFields(fetched.HasMdt, prodplaceIds, language, lifetime));

                var aslTimeout = TimeSpan.FromMilliseconds(4000);
                // The wait is 50 ms per id but never under 4000 ms: 20 ids give 1000 ms, so 4000
                // ms is used, while 100 ids give 5000 ms.
                var timeout = TimeSpan.FromMilliseconds(prodplaceIds.Count() * 50);

                // On timeout, WaitAll returns false and nothing is logged. Only the dictionaries of
                // finished lookups are handed on, so no late write reaches the returned result.
                Task.WaitAll(new[] {prodPlaceStatusTask, hasMdtTask}, timeout < aslTimeout ? aslTimeout : timeout);
                if (prodPlaceStatusTask.IsCompleted) prodResult.ProdPlaceStatus = fetched.ProdPlaceStatus;
                if (hasMdtTask.IsCompleted) prodResult.HasMdt = fetched.HasMdt;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the partly filled result is still returned.
                Log.Exception("Error fetching data from DTO2Client.", ex);
            }

            return prodResult;
        }
    }
}
