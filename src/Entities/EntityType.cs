/*
 * Numbers entity kinds from 1 to 12 with no zero member, so default(EntityType) is 0 and matches
 * no name.
 */
namespace ASLClient.Entities
{
    public enum EntityType
    {
        Prodplace = 1,

        /// <summary>
        /// Operator Station
        /// </summary>
        OperatorStation = 2,

        Department = 3,

        Order = 4,

        Article = 5,

        Team = 6,

        DowntimeType = 7,

        DowntimeTypeGroup = 8,

        LossType = 9,

        Task = 10,

        TaskEntity = 11, 

        Site = 12,
    }
}
