/*
 * Runs MozChecker's batch request against an in-process MozApiServer on a free loopback port, with
 * Settings.Default pointed at it and holding the credentials the server expects. xUnit builds a
 * new instance for each test, so the constructor gives every test fresh settings, a fresh server
 * and a cleared LastConnectionTime, and Dispose closes that server after it. The tests cover
 * answer order with rounding, a wrong secret key, and cancellation while waiting out mozPause.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Bulk_Moz_DA_Checker;
using Bulk_Moz_DA_Checker.Properties;
using MozApi;
using Xunit;

namespace Bulk_Moz_DA_Checker.Tests
{
    /// <summary>
    /// MozChecker against the Moz API stand-in on 127.0.0.1, with the settings MozSettings saves.
    /// </summary>
    public class MozCheckerTests : IDisposable
    {
        private readonly MozApiServer server;

        public MozCheckerTests()
        {
            // Port 0 makes the system pick a free port; the finder is stopped so the HttpListener
            // can take that port.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();

            Settings.Default.MozAPIUrl = "http://127.0.0.1:" + port + "/linkscape/url-metrics/";
            Settings.Default.MozAccessID = "member-0123456789";
            Settings.Default.MozSecretKey = "secret-0123456789abcdef";
            Settings.Default.mozPause = 0;
            // Clearing the last connection time lets the first request go at once, whatever an
            // earlier test sent.
            MozConnectionManager.LastConnectionTime = default(DateTime);

            // The id and key match the settings above, so signed queries pass unless a test
            // changes them; example.net is left out of the table.
            server = new MozApiServer(Settings.Default.MozAPIUrl, "member-0123456789", "secret-0123456789abcdef", new Dictionary<string, UrlMetrics>
            {
                { "example.com", new UrlMetrics { pda = 45.6789, upa = 30.12345, ueid = 7, umrp = 5.5 } },
                { "example.org", new UrlMetrics { pda = 12.3456, upa = 67.891 } },
            });
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void BatchComesBackInRequestOrderWithDAAndPARounded()
        {
            MozStatsObjectBulk response = new MozChecker().GetStatsForUrlsBatchRequest(new List<string> { "example.com", "example.net", "example.org" }, CancellationToken.None);

            Assert.False(response.error);
            Assert.Equal(new[] { "example.com", "example.net", "example.org" }, response.MozStatList.ConvertAll(s => s.URL));
            // Values come back rounded to two places, e.g. 45.6789 gives 45.68 and 12.3456 gives
            // 12.35, while example.net, missing from the table, gets zero.
            Assert.Equal(new[] { 45.68, 0, 12.35 }, response.MozStatList.ConvertAll(s => s.DA));
            Assert.Equal(new[] { 30.12, 0, 67.89 }, response.MozStatList.ConvertAll(s => s.PA));
            Assert.Equal(7, response.MozStatList[0].ueid);
        }

        [Fact]
        public void SecretKeyTheAPIDoesNotHoldGivesAnError()
        {
            // The checker now signs with a key the server does not hold, so the signatures differ
            // and the server answers 401.
            Settings.Default.MozSecretKey = "another-secret-key";

            MozStatsObjectBulk response = new MozChecker().GetStatsForUrlsBatchRequest(new List<string> { "example.com" }, CancellationToken.None);

            Assert.True(response.error);
            Assert.Empty(response.MozStatList);
        }

        [Fact]
        public void CancelledWhileWaitingForMozPauseGivesCanceled()
        {
            // An 11-second pause from a connection made just now means the request has to wait,
            // and the token is already cancelled when the call starts.
            Settings.Default.mozPause = 11;
            MozConnectionManager.LastConnectionTime = DateTime.UtcNow;

            MozStatsObjectBulk response = new MozChecker().GetStatsForUrlsBatchRequest(new List<string> { "example.com" }, new CancellationToken(true));

            Assert.True(response.canceled);
        }
    }
}
