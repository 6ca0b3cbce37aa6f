/*
 * Looks up the name of the team currently working at a production place, logging a separate error
 * for each way the team info request can fail.
 */
using System.Linq;
using ASL.Abstract;
using ASL.Client;
using ASL.Services.Services.TeamInfo;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    public class TeamClient : BaseClient
    {
        private readonly AxLog log;

        public TeamClient(AslUrl aslUrl, AxLog log) : base(aslUrl)
        {
            this.log = log;
        }

        public string GetCurrentTeamName(int prodplaceId)
        {
            // Shared prefix for all failure messages; for prodplaceId 12 they start with
            // "TeamInfoClient(ppId=12) ".
            var errPrefix = $"TeamInfoClient(ppId={prodplaceId}) ";
            var teamInfos = new TeamInfoClient(aslUrl, prodplaceId.ToString())
                .As<TeamInfoDTO>()
                .OnRequestFailed(_ => log.Error($"{errPrefix}can't request '{aslUrl}'"))
                .OnGetResponseFailed(_ => Log.Error($"{errPrefix}can't get response"))
                .OnNullData(_ => Log.Error($"{errPrefix}no data returned at all"))
                .OnDataEmptyList(() => Log.Error($"{errPrefix}returned empty list of data"))
                .GetData();

            // Gives null when GetData yields null or an empty list; otherwise gives the first
            // entry's team name.
            return teamInfos?.FirstOrDefault()?.TeamName;
        }
    }
}
