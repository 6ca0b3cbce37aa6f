namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// What a production place is doing now.
    /// </summary>
    public enum ProdplaceState
    {
        Stopped,
        Running,
        Downtime
    }
}
