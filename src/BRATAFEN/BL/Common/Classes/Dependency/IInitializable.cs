namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// A class that needs Initialize called once after it is constructed, before it is used.
    /// </summary>
    public interface IInitializable
    {
        void Initialize();
    }
}
