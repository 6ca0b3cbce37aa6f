namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// Marks a class whose instances live as long as the scope that created them.
    /// </summary>
    public interface IChildLifetimeInstance
    {
    }
}
