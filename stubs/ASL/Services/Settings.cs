// Stand-in for the ASL service SDK: system settings by subject and their client.
using System.Collections.Generic;
using ASL.Services.Services.Settings;

namespace ASL.Services.Services.Settings
{
    /// <summary>One setting; Value is text, Type names what it holds.</summary>
    public class SettingDTO
    {
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}

namespace ASL.Client
{
    public class SettingsClient : ASLClientBase<List<SettingDTO>>
    {
        public SettingsClient(string baseUrl, List<int> subjectIds, int maxAge) : base(baseUrl, maxAge)
        {
            Arg("SubjectId", subjectIds);
        }
    }
}
