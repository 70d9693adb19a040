using System;
using System.Net;
using System.Net.Sockets;
using Amazon.SyviTix.RDS;
using Amazon.SyviTix.Stubs;
using Amazon.SyviTix.Util;
using Xunit;

namespace Amazon.SyviTix.Tests
{
    public class LaunchOptionsTests
    {
        [Fact]
        public void EachEngineFamilyHasItsFlagsPortAndRange()
        {
            DBEngineMeta mySql = RDSServiceMeta.Instance.MetaForEngine("mysql");
            Assert.True(mySql.IsMySql);
            Assert.False(mySql.IsOracle);
            Assert.Equal(3306, mySql.DefaultPort);

            DBEngineMeta oracle = RDSServiceMeta.Instance.MetaForEngine("oracle-se1");
            Assert.True(oracle.IsOracle);
            Assert.False(oracle.IsMySql);
            Assert.Equal(1521, oracle.DefaultPort);

            DBEngineMeta sqlServer = RDSServiceMeta.Instance.MetaForEngine("sqlserver-ex");
            // SQL Server engines set neither flag. AddEngines gives every engine the same 1150 to
            // 65535 port range.
            Assert.False(sqlServer.IsMySql || sqlServer.IsOracle);
            Assert.Equal(1433, sqlServer.DefaultPort);
            Assert.Equal(1150, sqlServer.MinPort);
            Assert.Equal(65535, sqlServer.MaxPort);
        }

        [Fact]
        public void OutsideAddressComesFromTheServiceOrIsNull()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener service = ExternalIPService.Start(url);
            try
            {
                Environment.SetEnvironmentVariable("SYVITIX_EXTERNAL_IP_URL", url);
                Assert.Equal("127.0.0.1", IPAddressUtil.DetermineIPFromExternalSource());
            }
            finally
            {
                // Stopping in finally releases the port even when the assertion fails, and it ends
                // the serving thread's wait in GetContext.
                service.Stop();
            }

            Environment.SetEnvironmentVariable("SYVITIX_EXTERNAL_IP_URL", "http://127.0.0.1:" + FreePort() + "/");
            Assert.Null(IPAddressUtil.DetermineIPFromExternalSource());
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free port. The listener is stopped at once, so the
            // port is free again when the caller uses it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
