/*
 * Holds one private field whose fully qualified type is the services OrderStatisticsField, not
 * ASLClient.Entities.OrderStatisticsField.
 */
using ASL.Services;
using ASL.Services.Services;
using ASL.Services.Services.OverallStatistics;
using BRATAFEN.Data.Entities;
using ASLClient.Entities;
using Translation;

namespace ASLClient.Entities
{
    public class X
    {
	    ASL.Services.Services.OverallStatistics.OrderStatisticsField statisticsField;
    }
}
