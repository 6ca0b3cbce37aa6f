// Stand-in for the translation library: the user's language settings.
namespace Translation
{
    public class GlobalizationInfo
    {
        /// <summary>Culture name of the user's language, e.g. "de-DE".</summary>
        public string Language { get; set; }
    }
}
