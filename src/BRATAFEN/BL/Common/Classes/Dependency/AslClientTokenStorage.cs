using ASL.Client;

namespace BRATAFEN.BL.Common.Classes.Dependency
{
    /// <summary>
    /// Keeps the access token the identity server issued to this library's clients.
    /// </summary>
    public class AslClientTokenStorage : ITokenStorage
    {
        public string AccessToken { get; set; }
    }
}
