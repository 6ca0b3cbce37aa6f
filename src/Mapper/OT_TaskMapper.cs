namespace ASLClient.Mapper
{
    using System.Collections.Generic;

    using ASL.Services.Services.OperatorTask.TaskHistory;

    using BRATAFEN.BL.Common.Classes;

    /// <summary>
    /// The operator task mapper.
    /// </summary>
    public static class OT_TaskMapper
    {
        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="prodplaceName">
        /// The prodplace name.
        /// </param>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <returns>
        /// The <see cref="OT_Task"/>.
        /// </returns>
        public static OT_Task Map(string prodplaceName, TaskDto entity)
        {
            // A null task maps to null.
            if (entity != null)
            {
                // ScheduleTypeName and Status get a "c_" prefix on the raw service value, while
                // the lowercase status keeps the raw value. Both forms are kept, so renaming
                // either changes what consumers receive.
                return new OT_Task
                {
                    prodplaceId = entity.ProdPlace_Id,
                    ProdplaceName = prodplaceName,
                    TaskId = entity.Task_Id,
                    TaskHistoryId = entity.TaskHistory_Id,
                    TaskName = entity.Name,
                    ScheduleTypeName = "c_" + entity.ScheduleType,
                    status = entity.Status,
                    Status = "c_" + entity.Status,
                    EstimatedTime = entity.EstimatedEndTime,
                    EndTime = entity.EndTime,
                    OrderNo = entity.OrderNumber,
                    ProductNo = entity.ProductNumber,
                    SubTasks = OT_SubtaskMapper.Map(entity.SubTasks)
                };
            }

            // Reached only for a null entity.
            return null;
        }

        /// <summary>
        /// The map.
        /// </summary>
        /// <param name="prodplaceName">
        /// The prodplace name.
        /// </param>
        /// <param name="list">
        /// The list.
        /// </param>
        /// <returns>
        /// The <see cref="List{T}"/>.
        /// </returns>
        public static List<OT_Task> Map(string prodplaceName, IEnumerable<TaskDto> list)
        {
            // Every task in the list gets the same prodplaceName. Unlike the other list mappers,
            // there is no null check here, so a null list is passed straight to MapList.
            return list.MapList(asl => Map(prodplaceName, asl));
        }
    }
}
