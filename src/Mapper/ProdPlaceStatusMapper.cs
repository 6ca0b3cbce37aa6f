/*
 * Builds client-side ProdPlaceStatus objects from ASL service ProdPlaceStatusDTO records, either
 * one at a time or for a whole sequence. The sequence overload passes each element to the DTO
 * overload through MapList. The DTO overload reads every field null-safely and forwards the values
 * to the positional overload, which is the only place an object is constructed. A null DTO
 * therefore still yields an object, with zero ids and counters, false AndonStatus and null for
 * everything else.
 */
using BRATAFEN.BL.Common.Classes;
using System;
using System.Collections.Generic;
using ASL.Services.Services.ProdPlaceStatus;
using BRATAFEN.BL.Common.Extensions;
using NodaTime;

namespace ASLClient.Mapper
{
    public static class ProdPlaceStatusMapper
    {
        /// <summary>
        /// Copies each argument one-to-one into a new ProdPlaceStatus. The DTO overload passes its
        /// values by position, so adding or reordering parameters here means updating that call as
        /// well.
        /// </summary>
        public static ProdPlaceStatus Map(int prodplaceId, 
            string impMachineId,
            string maintSysExternalId,
            int status, 
            int calendarStatus, 
            int codedStatus, 
            string dTTypeName, 
            string dTTypeNameLocalized, 
            string color, 
            long duration, 
            long actualDuration, 
            int? dTOccasion_Id, 
            int? dTType_Id, 
            int? dTTypeGroup_Id, 
            ZonedDateTime? dTOBeginTime,
            int? lossType,
            int? andon_Id,
            bool andonStatus,
            string andonText,
            DateTime? andonBeginTimeUtc,
            int machineStatus,
            string zone)
        {
            return new ProdPlaceStatus
            {
                ProdPlace_Id = prodplaceId, 
                ImpMachine_Id = impMachineId,
                MaintSysExternal_Id = maintSysExternalId,
                Status = status,
                CalendarStatus = calendarStatus,
                CodedStatus = codedStatus,
                DTTypeName = dTTypeName,
                DTTypeNameLocalized = dTTypeNameLocalized, 
                Color = color, 
                Duration = duration, 
                ActualDuration = actualDuration, 
                DTOccasion_Id = dTOccasion_Id,
                DTType_Id = dTType_Id,
                DTTypeGroup_Id = dTTypeGroup_Id, 
                DTOBeginTime = dTOBeginTime,
                LossType = lossType,
                Andon_Id = andon_Id,
                AndonStatus = andonStatus,
                AndonText = andonText,
                AndonBeginTimeUtc = andonBeginTimeUtc,
                MachineStatus = machineStatus,
                Zone = zone
            };
        }

        public static List<ProdPlaceStatus> Map(IEnumerable<ProdPlaceStatusDTO> list)
        {
            // The DTO overload is passed as a method group, and the element type
            // ProdPlaceStatusDTO selects it among the Map overloads.
            return list.MapList(Map);
        }
        
        public static ProdPlaceStatus Map(ProdPlaceStatusDTO asl)
        {
            // DTOBeginTime becomes a ZonedDateTime in the zone named by the DTO's TimeZone, while
            // Zone receives TimeZoneId unchanged. When asl is null the null-conditional chain
            // short-circuits, so both end up null.
            return Map(asl?.ProdPlace_Id ?? 0,
                asl?.ImpMachine_Id,
                asl?.MaintSysExternal_Id,
                asl?.Status ?? 0,
                asl?.CalendarStatus ?? 0,
                asl?.CodedStatus ?? 0,
                asl?.DTTypeName,
                asl?.DTTypeNameLocalized,
                asl?.Color, asl?.Duration ?? 0,
                asl?.ActualDuration ?? 0,
                asl?.DTOccasion_Id,
                asl?.DTType_Id,
                asl?.DTTypeGroup_Id,
                asl?.DTOBeginTime?.GetZoned(asl?.TimeZone.GetTZ()),
                asl?.LossType,
                asl?.Andon_Id,
                asl?.AndonStatus ?? false,
                asl?.AndonText,
                asl?.AndonBeginTimeUtc,
                asl?.MachineStatus ?? 0,
                asl?.TimeZoneId
            );
        }
    }
}
