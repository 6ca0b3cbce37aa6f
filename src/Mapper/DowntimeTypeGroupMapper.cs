/*
 * Builds DowntimeTypeGroup objects either from raw fields or from a DTO. The DTO overload
 * delegates to the field overload and passes the DTO's LossType as lossTypeId.
 */
using ASL.Services.Services.DowntimeTypeGroup;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient.Mapper
{
    public class DowntimeTypeGroupMapper
    {
        /// <summary>
        /// Id -1 marks the uncoded group: both names become "c_Uncoded", the loss type is forced to
        /// 2 with "c_AvailabilityLoss", and only Color is taken from the arguments. For any other
        /// id every argument is copied unchanged.
        /// </summary>
        public static DowntimeTypeGroup Map(int id, string name, string localized, string color, int lossTypeId, string lossTypeLocalized)
        {
            return new DowntimeTypeGroup
            {
                DTTypeGroup_Id = id,
                DTTypeGroupName = (id == -1) ? "c_Uncoded": name,
                DTTypeGroupNameLocalized = (id == -1) ? "c_Uncoded": localized,
                Color = color,
                LossType_Id = (id == -1) ? 2 : lossTypeId,
                LossTypeLocalized = (id == -1) ? "c_AvailabilityLoss" : lossTypeLocalized
            };
        }

        /// <summary>
        /// A null DTO gives null instead of a group.
        /// </summary>
        public static DowntimeTypeGroup Map(DowntimeTypeGroupDTO aslDTTypeGroup)
        {
            if (aslDTTypeGroup != null)
            {
                return Map(
                    aslDTTypeGroup.DTTypeGroup_Id,
                    aslDTTypeGroup.DTTypeGroupName,
                    aslDTTypeGroup.DTTypeGroupNameLocalized,
                    aslDTTypeGroup.Color,
                    aslDTTypeGroup.LossType,
                    aslDTTypeGroup.LossTypeLocalized);
            }
            return null;
        }
    }
}
