/*
 * Copies the subject id and name, type and value of each ASL SettingDTO into a Setting entity. A
 * null DTO maps to null, and the list overload maps each element through the single one.
 */
using System;
using System.Collections.Generic;
using ASL.Services.Services.Settings;
using ASLClient.Entities;

namespace ASLClient.Mapper
{
    public static class SettingMapper
    {
        public static Setting Map(SettingDTO asl)
        {
            if(asl != null)
            {
                return new Setting
                {
                    SubjectId = asl.SubjectId,
                    SubjectName = asl.SubjectName,
                    Type = asl.Type,
                    Value = asl.Value
                };
            }
            return null;
        }

        public static List<Setting> Map(this IEnumerable<SettingDTO> list)
        {
            return list.MapList(Map);
        }
    }
}
