namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// The kinds of service client whose connections Security.AllowTsl sets up.
    /// </summary>
    public enum TlsClients
    {
        OEEWCF,
        OTWCF,
        RSWCF
    }
}
