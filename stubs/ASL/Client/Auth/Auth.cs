// Stand-in for the ASL service SDK: sign-in against the identity server (client credentials).
using System.Net;
using System.Text;
using Asl.Client.Auth;
using Newtonsoft.Json.Linq;

namespace ASL.Client
{
    /// <summary>Where a client keeps the token it was issued.</summary>
    public interface ITokenStorage
    {
        string AccessToken { get; set; }
    }
}

namespace ASL.Client.Auth
{
    public interface IIdentityServerConfig
    {
        string IdentityServerUrl { get; }
        string GrantType { get; }
        string ClientId { get; }
        string ClientSecret { get; }
        string Scope { get; }
    }

    public class IdentityServerConfig : IIdentityServerConfig
    {
        public IdentityServerConfig(string identityServerUrl, string grantType, string clientId, string clientSecret, string scope)
        {
            IdentityServerUrl = identityServerUrl;
            GrantType = grantType;
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
        }

        public string IdentityServerUrl { get; }
        public string GrantType { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Scope { get; }
    }

    /// <summary>Gets a token from the identity server with client credentials and keeps it in its storage.</summary>
    public class AslClientAuth
    {
        private readonly AslClientCredentials credentials;
        private readonly ITokenStorage storage;

        public AslClientAuth(string identityServer, AslClientCredentials credentials, ITokenStorage storage)
        {
            IdentityServer = identityServer;
            this.credentials = credentials;
            this.storage = storage;
        }

        public string IdentityServer { get; }

        /// <summary>The kept token, else a new one from the identity server; null when it refuses.</summary>
        public string GetToken()
        {
            if (!string.IsNullOrEmpty(storage.AccessToken)) return storage.AccessToken;
            using (var web = new WebClient())
            {
                var form = new System.Collections.Specialized.NameValueCollection
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", credentials.ClientId },
                    { "client_secret", credentials.ClientSecret },
                    { "scope", credentials.Scope },
                };
                try
                {
                    var answer = JObject.Parse(Encoding.UTF8.GetString(web.UploadValues(IdentityServer.TrimEnd('/') + "/connect/token", form)));
                    storage.AccessToken = (string)answer["access_token"];
                }
                catch (WebException)
                {
                    storage.AccessToken = null;
                }
            }
            return storage.AccessToken;
        }
    }
}

namespace Asl.Client.Auth
{
    public class AslClientCredentials
    {
        public AslClientCredentials(string clientId, string clientSecret, string scope)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
        }

        public string ClientId { get; }
        public string ClientSecret { get; }
        public string Scope { get; }
    }
}
