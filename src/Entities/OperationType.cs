/*
 * Starts at 1, so Update is 2, SkippedNoChanges 3, and 0 has no name.
 */
namespace ASLClient.Entities
{
    public enum OperationType
    {
        Insert = 1,
        Update,
        SkippedNoChanges
    }
}
