using ASL.Services;
using ASL.Services.Services;
using ASL.Services.Services.Article;
using ASL.Services.Services.Department;
using ASL.Services.Services.Order;
using ASL.Services.Services.OverallStatistics;
using ASL.Services.Services.OverallStatistics.Productivity;
using BRATAFEN.Data.Entities;
using ASLClient.DtoArticle;
using ASLClient.DtoDepartment;
using ASLClient.DtoOrder;
using ASLClient.Entities;
using Translation;

namespace ASLClient.Entities
{
    /// <summary>
    /// The field type is fully qualified because this namespace declares its own
    /// OrderStatisticsField. A short name here would bind to that enum, not to the services one.
    /// </summary>
    public class X
    {
	    ASL.Services.Services.OverallStatistics.OrderStatisticsField statisticsField;
    }
}
