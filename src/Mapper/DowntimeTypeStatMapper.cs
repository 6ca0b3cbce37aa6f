/*
 * Turns per-downtime-type statistics from three service shapes into DowntimeTypeStat objects, and
 * merges several such stats into one. The three single-item Map overloads share the same defaults:
 * a missing type or group id becomes -1, missing names become "c_Uncoded", a missing loss type
 * becomes 2 and a missing equipment flag becomes false. Each of them also turns DowntimeTime from
 * seconds into a TimeSpan. They differ in where machineId comes from and in which extra fields
 * they carry, and Aggregate then combines stats mapped this way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASL.Client.DtoType;
using ASL.Services.Services.DowntimeType;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient.Mapper
{
    public static class DowntimeTypeStatMapper
    {
        /// <summary>
        /// machineId comes from the factory division id, and Direct and the three category fields
        /// are copied directly. Null input gives null.
        /// </summary>
        public static DowntimeTypeStat Map(FactoryDivisionDowntimeType aslDTType)
        {
            if (aslDTType != null)
                return new DowntimeTypeStat
                {
                    machineId = aslDTType.FactoryDivisionId,
                    DTTypeId = aslDTType.DTTypeId ?? -1,
                    DTTypeGroupId = aslDTType.DTTypeGroupId ?? -1,
                    DtoWithinProductionTimeCount = aslDTType.DtoWithinProductionTimeCount,
                    DtoWithNonemptyDurationCount = aslDTType.DtoWithNonemptyDurationCount,
                    LossTypeLocalized = aslDTType.LossTypeLocalized,
                    DTTypeName = aslDTType.DTTypeName ?? "c_Uncoded",
                    DTTypeNameLocalized = aslDTType.DTTypeNameLocalized ?? "c_Uncoded",
                    DTTypeGroupName = aslDTType.DTTypeGroupName ?? "c_Uncoded",
                    DTTypeGroupNameLocalized = aslDTType.DTTypeGroupNameLocalized ?? "c_Uncoded",
                    DowntimeTime = TimeSpan.FromSeconds(aslDTType.DowntimeTime),
                    Color = aslDTType.Color,
                    DTOCount = aslDTType.DTOCount,
                    LossType = (LossType)(aslDTType.LossType ?? 2),
                    Direct = aslDTType.Direct,
                    IsEquipment = aslDTType.IsEquipmentType ?? false,
                    CategoryId = aslDTType.CategoryId,
                    CategoryName = aslDTType.CategoryName,
                    CategoryColor = aslDTType.CategoryColor
                };
            return null;
        }

        /// <summary>
        /// Same mapping as the FactoryDivisionDowntimeType overload, but machineId comes from the
        /// DTO's ProdPlace_Id.
        /// </summary>
        public static DowntimeTypeStat Map(DowntimeTypeDTO aslDTType)
        {
            if (aslDTType != null)
                return new DowntimeTypeStat
                {
                    machineId = aslDTType.ProdPlace_Id,
                    DTTypeId = aslDTType.DTTypeId ?? -1,
                    DTTypeGroupId = aslDTType.DTTypeGroupId ?? -1,
                    DtoWithinProductionTimeCount = aslDTType.DtoWithinProductionTimeCount,
                    DtoWithNonemptyDurationCount = aslDTType.DtoWithNonemptyDurationCount,
                    LossTypeLocalized = aslDTType.LossTypeLocalized,
                    DTTypeName = aslDTType.DTTypeName ?? "c_Uncoded" ,
                    DTTypeNameLocalized = aslDTType.DTTypeNameLocalized ?? "c_Uncoded",
                    DTTypeGroupName = aslDTType.DTTypeGroupName ?? "c_Uncoded",
                    DTTypeGroupNameLocalized = aslDTType.DTTypeGroupNameLocalized ?? "c_Uncoded",
                    DowntimeTime = TimeSpan.FromSeconds(aslDTType.DowntimeTime),
                    Color = aslDTType.Color,
                    DTOCount = aslDTType.DTOCount,
                    LossType = (LossType)(aslDTType.LossType ?? 2),
                    Direct = aslDTType.Direct,
                    IsEquipment = aslDTType.IsEquipmentType ?? false,
                    CategoryId = aslDTType.CategoryId,
                    CategoryName = aslDTType.CategoryName,
                    CategoryColor = aslDTType.CategoryColor
                };
            return null;
        }

        /// <summary>
        /// Extension overload over a sequence of DowntimeTypeDTO items. A null sequence gives null
        /// rather than an empty list.
        /// </summary>
        public static List<DowntimeTypeStat> Map (this IEnumerable<DowntimeTypeDTO> aslDTTypes)
        {
            return aslDTTypes?.MapList(Map);
        }

        /// <summary>
        /// Same as the DowntimeTypeDTO sequence overload, but for FactoryDivisionDowntimeType
        /// items.
        /// </summary>
        public static List<DowntimeTypeStat> Map(this IEnumerable<FactoryDivisionDowntimeType> list)
        {
            return list?.MapList(Map);
        }



        /// <summary>
        /// DtTypeDto carries no machine id, so the caller supplies prodplaceId. Direct is nullable
        /// here and defaults to false, and the category fields are not set, so they keep the
        /// DowntimeTypeStat defaults.
        /// </summary>
        public static DowntimeTypeStat Map(int prodplaceId, DtTypeDto aslDTType)
        {
            if (aslDTType != null)
                return new DowntimeTypeStat
                {
                    machineId = prodplaceId,
                    DTTypeId = aslDTType.DTTypeId ?? -1,
                    DTTypeGroupId = aslDTType.DTTypeGroupId ?? -1,
                    DtoWithinProductionTimeCount = aslDTType.DtoWithinProductionTimeCount,
                    DtoWithNonemptyDurationCount = aslDTType.DtoWithNonemptyDurationCount,
                    LossTypeLocalized = aslDTType.LossTypeLocalized,
                    DTTypeName = aslDTType.DTTypeName ?? "c_Uncoded",
                    DTTypeNameLocalized = aslDTType.DTTypeNameLocalized ?? "c_Uncoded",
                    DTTypeGroupName = aslDTType.DTTypeGroupName ?? "c_Uncoded",
                    DTTypeGroupNameLocalized = aslDTType.DTTypeGroupNameLocalized ?? "c_Uncoded",
                    DowntimeTime = TimeSpan.FromSeconds(aslDTType.DowntimeTime),
                    Color = aslDTType.Color,
                    DTOCount = aslDTType.DTOCount,
                    LossType = (LossType)(aslDTType.LossType ?? 2),
                    Direct = aslDTType.Direct ?? false,
                    IsEquipment = aslDTType.IsEquipmentType ?? false
                };
            return null;
        }

        /// <summary>
        /// Merges stats taken to describe one downtime type. Identity, names, colour, loss type,
        /// flags, category and DtoWithinProductionTimeCount come from the first element only.
        /// DtoWithNonemptyDurationCount, DTOCount and DowntimeTime are summed over all elements.
        /// For example, stats of 90 s with 3 occasions and 30 s with 2 occasions give 120000 ms,
        /// which is 2 minutes, and a DTOCount of 5.
        /// </summary>
        public static DowntimeTypeStat Aggregate(IEnumerable<DowntimeTypeStat> dtts)
        {
            var dttFirst = dtts?.FirstOrDefault();
            // A null sequence, an empty one, or one whose first element is null yields null.
            if (dttFirst != null)
            {
                // Names are defaulted to "c_Uncoded" again in case the first stat holds null
                // names. DowntimeTime is summed in milliseconds, so sub-second parts are kept.
                return new DowntimeTypeStat
                {
                    machineId = dttFirst.Get_Id(),
                    DTTypeId = dttFirst.DTTypeId,
                    DTTypeGroupId = dttFirst.DTTypeGroupId,
                    DtoWithinProductionTimeCount = dttFirst.DtoWithinProductionTimeCount,
                    LossTypeLocalized = dttFirst.LossTypeLocalized,
                    DTTypeName = dttFirst.DTTypeName ?? "c_Uncoded",
                    DTTypeNameLocalized = dttFirst.DTTypeNameLocalized ?? "c_Uncoded",
                    DTTypeGroupName = dttFirst.DTTypeGroupName ?? "c_Uncoded",
                    DTTypeGroupNameLocalized = dttFirst.DTTypeGroupNameLocalized ?? "c_Uncoded",
                    Color = dttFirst.Color,
                    LossType = dttFirst.LossType,
                    Direct = dttFirst.Direct,
                    IsEquipment = dttFirst.IsEquipment,
                    DtoWithNonemptyDurationCount = dtts?.Sum(dtt => dtt.DtoWithNonemptyDurationCount) ?? 0,
                    DowntimeTime = TimeSpan.FromMilliseconds(dtts?.Sum(dtt => dtt.DowntimeTime.TotalMilliseconds) ?? 0),
                    DTOCount = dtts?.Sum(dtt => dtt.DTOCount) ?? 0,
                    CategoryId = dttFirst.CategoryId,
                    CategoryName = dttFirst.CategoryName,
                    CategoryColor = dttFirst.CategoryColor
                };
            }
            return null;
        }
    }
}
