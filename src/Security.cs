/*
 * Sets up ASL client authentication and process-wide HTTPS settings. Client id and secret travel
 * as Base64 DPAPI blobs with LocalMachine scope: CreateForOt protects plain values, and the
 * constructor unprotects them to build credentials and an AslClientAuth that share one token
 * storage. Initialize must run before GetJWTtoken, because it authenticates and creates the
 * production place client that GetJWTtoken queries. AllowTsl changes global ServicePointManager
 * state for every connection in the process.
 */
using System;
using System.Collections.Generic;
using System.Net;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Dependency;
using ASL.Client;
using ASL.Client.Auth;
using ASL.Services.Services.ProductionPlace;
using System.Net.Security;
using Asl.Client.Auth;
using ProdPlace = ASL.Services.Services.ProductionPlace.ProdPlace;

namespace ASLClient
{
    public class Security : ISingletonDependency, IInitializable
    {
        private readonly AslUrl aslUrl;
        private readonly IdentityServerConfig identityConfigForOt;
        private readonly AslClientCredentials aslClientCredentials;
        private readonly ITokenStorage tokenStorage;
        private readonly AslClientAuth aslAuth;
        private ProdPlaceClient simpleClient;
        /// <summary>
        /// Static, so each new Security instance replaces the limits that AllowTsl reads for all
        /// instances.
        /// </summary>
        private static AslConcurrentConnectionLimit _concurrentConnectionLimit;

        public Security(AslUrl aslUrl, AslConcurrentConnectionLimit concurrentConnectionLimit, IIdentityServerConfig identityConfig)
        {
            this.aslUrl = aslUrl;
            // The incoming ClientId and ClientSecret must be Base64 DPAPI blobs made on this
            // machine. Plain text makes FromBase64String or Unprotect throw out of the
            // constructor.
            identityConfigForOt = new IdentityServerConfig(identityConfig.IdentityServerUrl, identityConfig.GrantType, GetDecryptedString(identityConfig.ClientId), GetDecryptedString(identityConfig.ClientSecret), identityConfig.Scope);
            aslClientCredentials = new AslClientCredentials(identityConfigForOt.ClientId, identityConfigForOt.ClientSecret, identityConfig.Scope);
            // A null limit falls back to a newly constructed default instance.
            _concurrentConnectionLimit = concurrentConnectionLimit ?? new AslConcurrentConnectionLimit();
            tokenStorage = new AslClientTokenStorage();
            aslAuth = new AslClientAuth(identityConfig.IdentityServerUrl, aslClientCredentials, tokenStorage);
        }

        public void Initialize()
        {
            ASLClientBase<List<ProdPlace>>.Authenticate(aslAuth.IdentityServer, aslClientCredentials);
            simpleClient = new ProdPlaceClient(aslUrl.Value, "0", auth: aslAuth);
        }

        public void AllowTsl(TlsClients client)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Each client kind gets its own connection cap, which defaults to 100 for OEEWCF and
            // 10 for the others when the configured value is unset. Any other enum value leaves
            // the current limit unchanged.
            switch (client)
            {
                case TlsClients.OEEWCF:
                    ServicePointManager.DefaultConnectionLimit = _concurrentConnectionLimit.ForOEE.GetValueOrDefault(100);
                    break;
                case TlsClients.OTWCF:
                    ServicePointManager.DefaultConnectionLimit = _concurrentConnectionLimit.ForOT.GetValueOrDefault(10);
                    break;
                case TlsClients.RSWCF:
                    ServicePointManager.DefaultConnectionLimit = _concurrentConnectionLimit.ForRS.GetValueOrDefault(10);
                    break;
            }
            System.Net.ServicePointManager.Expect100Continue = true;
            // The handler is added with +=, so every call appends another one. It accepts a
            // certificate only when no SSL policy errors were reported.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
        }

        public IIdentityServerConfig GetServerConfigForOT()
        {
            return identityConfigForOt;
        }

        public static Security CreateForOt(AslUrl aslUrl, IIdentityServerConfig identityConfigForOt, AslConcurrentConnectionLimit concurrentConnectionLimit = null)
        {
            // Protects the plain id and secret so that the constructor's unprotect step gets them
            // back unchanged. URL, grant type and scope pass through as given.
            var identityServerConfig = new IdentityServerConfig(identityConfigForOt.IdentityServerUrl, identityConfigForOt.GrantType, GetEncryptedString(identityConfigForOt.ClientId), GetEncryptedString(identityConfigForOt.ClientSecret), identityConfigForOt.Scope);
            return new Security(aslUrl, concurrentConnectionLimit, identityServerConfig);
        }

        public string GetJWTtoken()
        {
            // The response is discarded; the request is made through aslAuth so that tokenStorage
            // holds an access token afterwards. simpleClient is null until Initialize runs.
            simpleClient.Get();
            return tokenStorage.AccessToken;
        }

        public static string GetEncryptedString(string dataToProtect)
        {
            // UTF-8 bytes are protected with no extra entropy and LocalMachine scope, so the
            // result can be unprotected only on the same machine.
            return Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(dataToProtect), null, System.Security.Cryptography.DataProtectionScope.LocalMachine));
        }

        public static string GetDecryptedString(string dataToDecrypt)
        {
            return System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(dataToDecrypt), null, System.Security.Cryptography.DataProtectionScope.LocalMachine));
        }
    }
}
