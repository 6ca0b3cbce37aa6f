/*
 * Holds a setting's value as a string beside its subject id, subject name and type name.
 */
namespace ASLClient.Entities
{
    public class Setting
    {
        public int SubjectId { get; set; }
        public string SubjectName { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }
}
