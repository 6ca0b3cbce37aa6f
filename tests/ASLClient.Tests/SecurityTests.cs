/*
 * Tests the Security class in three areas: protecting credentials, getting a token from a
 * TestService, and the process-wide ServicePointManager settings applied per client kind. The two
 * helpers build every config with the same grant type and scope, so only the URL and the
 * credentials change between cases. The transport test saves the global settings it changes and
 * restores them in a finally block, because every test in the process shares them.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using ASL.Client.Auth;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Classes.Dependency;
using Xunit;

namespace ASLClient.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Grant type and scope are fixed here, and the assertions in G1 compare against these same
        /// literals.
        /// </summary>
        private static IdentityServerConfig Config(string url, string id, string secret) =>
            new IdentityServerConfig(url, "client_credentials", id, secret, "asl.api");

        /// <summary>
        /// Passes url.Value to the config as well, so the config URL always matches the URL given
        /// to Security.
        /// </summary>
        private static Security ForOt(AslUrl url, string id, string secret) =>
            Security.CreateForOt(url, Config(url.Value, id, secret));

        [Fact]
        public void G1_CredentialsRoundTrip()
        {
            // The second value has non-ASCII characters and a space, to check that text survives
            // the round trip.
            foreach (var plain in new[] { "client-a", "Sécret 2!" })
            {
                var protectedText = Security.GetEncryptedString(plain);
                // Protected text must differ from plain Base64 of the UTF-8 bytes, so the
                // protection does more than encode.
                Assert.NotEqual(Convert.ToBase64String(Encoding.UTF8.GetBytes(plain)), protectedText);
                Assert.Equal(plain, Security.GetDecryptedString(protectedText));
            }
            var url = new AslUrl("http://127.0.0.1:1");
            // The config read back from CreateForOt holds the plain id and secret exactly as they
            // were passed in.
            var config = ForOt(url, "client-a", "secret-a").GetServerConfigForOT();
            Assert.Equal(new[] { url.Value, "client_credentials", "client-a", "secret-a", "asl.api" },
                new[] { config.IdentityServerUrl, config.GrantType, config.ClientId, config.ClientSecret, config.Scope });
            // Plain Base64, not protected on this machine.
            var notProtected = Convert.ToBase64String(Encoding.UTF8.GetBytes("client-a"));
            // The constructor is given Base64 that was never protected, and reading it back must
            // fail with a CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() => new Security(url, null, Config(url.Value, notProtected, notProtected)));
        }

        [Fact]
        public void G2_TokenForConfiguredClient()
        {
            // The service holds two clients. The test signs in only as the second one, so the
            // first row shows whether a token was written to the wrong record.
            var identity = new[]
            {
                new { ClientId = "client-a", ClientSecret = "secret-a", Scope = "asl.api" },
                new { ClientId = "client-b", ClientSecret = "secret-b", Scope = "asl.api" },
            };
            using (var service = new TestService(new { Identity = identity, ProdPlace = new[] { new { ProdPlace_Id = 0 } } }))
            {
                var security = ForOt(service.Url, "client-b", "secret-b");
                security.Initialize();
                var token = security.GetJWTtoken();
                Assert.False(string.IsNullOrEmpty(token));
                // The service writes the issued token onto the matching identity row, and index 1
                // is client-b.
                Assert.Equal(token, (string)service.Records("Identity")[1]["AccessToken"]);
                Assert.Null(service.Records("Identity")[0]["AccessToken"]);
                Assert.Equal(token, security.GetJWTtoken());

                // This id belongs to client-a but the secret belongs to client-b, so the pair must
                // not match and no token is returned or stored.
                var wrong = ForOt(service.Url, "client-a", "secret-b");
                wrong.Initialize();
                Assert.Null(wrong.GetJWTtoken());
                Assert.Null(service.Records("Identity")[0]["AccessToken"]);
            }
        }

        [Fact]
        public void G3_TransportSettingsPerKind()
        {
            // Captures the global settings that AllowTsl changes, so the finally block can put
            // them back.
            var protocol = ServicePointManager.SecurityProtocol;
            var limit = ServicePointManager.DefaultConnectionLimit;
            var expect = ServicePointManager.Expect100Continue;
            var callback = ServicePointManager.ServerCertificateValidationCallback;
            try
            {
                var url = new AslUrl("http://127.0.0.1:1");
                // Each expected array is indexed by (int)kind in the order OEE, OT, RS. With no
                // value set, the defaults are 100, 10 and 10. For example, ForOEE = 50 and ForRS =
                // 3 leave OT at its default, giving {50, 10, 3}.
                var cases = new[]
                {
                    (new AslConcurrentConnectionLimit { ForOT = 7 }, new[] { 100, 7, 10 }),
                    (new AslConcurrentConnectionLimit { ForOEE = 50, ForRS = 3 }, new[] { 50, 10, 3 }),
                    (null, new[] { 100, 10, 10 }),
                };
                foreach (var (limits, expected) in cases)
                {
                    var security = Security.CreateForOt(url, Config(url.Value, "client-a", "secret-a"), limits);
                    foreach (var kind in new[] { TlsClients.OEEWCF, TlsClients.OTWCF, TlsClients.RSWCF })
                    {
                        // Resetting to Tls11 before every call means the Tls12 assertion can only
                        // pass if AllowTsl set it.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11;
                        security.AllowTsl(kind);
                        Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
                        Assert.Equal(expected[(int)kind], ServicePointManager.DefaultConnectionLimit);
                    }
                }
                Assert.True(ServicePointManager.Expect100Continue);
                var check = ServicePointManager.ServerCertificateValidationCallback;
                // The installed callback accepts a certificate only when there are no policy
                // errors.
                Assert.True(check(null, null, null, SslPolicyErrors.None));
                Assert.False(check(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
            }
            finally
            {
                ServicePointManager.SecurityProtocol = protocol;
                ServicePointManager.DefaultConnectionLimit = limit;
                ServicePointManager.Expect100Continue = expect;
                ServicePointManager.ServerCertificateValidationCallback = callback;
            }
        }
    }
}
