using System.Linq;
using Xunit;

namespace ASLClient.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void A1_ConnectionAndServerInfo()
        {
            using (var service = new TestService(new { ASLVersion = new[] { new { CurrentVersion = "5.4.2", DBServerName = "db1", DBName = "asl" } } }))
            {
                var client = new BaseClient(service.Url);
                Assert.True(client.IsConnected);
                Assert.Equal("5.4.2", client.GetVersion());
                Assert.Equal("db1", client.GetDbServerName());
                Assert.Equal("asl", client.GetDbName());
            }
        }
    }
}
