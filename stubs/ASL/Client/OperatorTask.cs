// Stand-in for the ASL service SDK: the client of operator task history.
using System.Collections.Generic;
using ASL.Services.Services.OperatorTask.TaskHistory;

namespace ASL.Client.OperatorTask
{
    public class TaskHistoryClient : ASLClientBase<List<TaskDto>>
    {
        public TaskHistoryClient(string baseUrl, DataFilter filter, int maxAge) : base(baseUrl, maxAge)
        {
            Arg(filter);
        }
    }
}
