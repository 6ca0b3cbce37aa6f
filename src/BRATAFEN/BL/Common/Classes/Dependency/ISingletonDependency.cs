namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// Marks a class of which one instance serves the whole application.
    /// </summary>
    public interface ISingletonDependency
    {
    }
}
