/*
 * Drives the app's AIS client against a loopback TCP listener that the tests own. Feed exposes its
 * port, waits for the app to connect, and writes NMEA sentences to it; these are either fixed ones
 * or type 1 position reports that Feed encodes itself. WithAis writes the feed's address into the
 * AisSettings preferences, switches AIS on from the main menu and hands the accepted connection to
 * the test. In a finally block it switches AIS off and checks that the service is gone. The tests
 * then poll the running AisService or its SQLite file for the decoded targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AndroidHost;
using SQLite;
using Teldanor.Mobile.AIS;
using Xunit;
using static Teldanor.Tests.AppFixture;

namespace Teldanor.Tests
{
    /// <summary>The AIS feed: a TCP peer of the test's own on this machine.</summary>
    public sealed class Feed : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free loopback port, and Port reads the chosen port back
        /// after Start has bound the listener.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Feed()
        {
            listener.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public TcpClient Accept(int ms = 10000)
        {
            var client = listener.AcceptTcpClientAsync();
            // A timeout fails through Assert.True, so a caller that expects no connection catches
            // Xunit's TrueException, as the first AIS test does.
            Assert.True(client.Wait(ms), "no connection");
            return client.Result;
        }

        /// <summary>
        /// Each sentence gets a CR LF ending, and all of them go out in a single ASCII write.
        /// </summary>
        public static void Send(TcpClient client, IEnumerable<string> sentences) =>
            client.GetStream().Write(Encoding.ASCII.GetBytes(string.Concat(sentences.Select(s => s + "\r\n"))));

        /// <summary>A position report (type 1) at a place, as a transponder sends it.</summary>
        public static string Position(uint mmsi, double lat, double lon)
        {
            // Type 1 fields in order give 6+2+30+4+8+10+1+28+27+12+9+6 bits plus 25 zero bits, 168
            // in all. Positions are in ten-thousandths of a minute, so latitude 52.5 becomes
            // 31,500,000 and longitude 4.9 becomes 2,940,000.
            string bits = Bits(1, 6) + Bits(0, 2) + Bits(mmsi, 30) + Bits(0, 4) + Bits(0, 8) + Bits(50, 10) + "1"
                + Bits((long)Math.Round(lon * 600000), 28) + Bits((long)Math.Round(lat * 600000), 27) + Bits(900, 12) + Bits(90, 9) + Bits(30, 6) + new string('0', 25);
            var payload = new StringBuilder();
            // 168 bits split into exactly 28 six-bit groups, which is why the body ends with a
            // fill-bit count of 0.
            for (int i = 0; i < bits.Length; i += 6)
            {
                int v = Convert.ToInt32(bits.Substring(i, 6), 2);
                // Values 0 to 39 map to characters from '0' up to 'W'. Values 40 to 63 skip the
                // eight characters after 'W' and start at '`'.
                payload.Append((char)(v < 40 ? v + 48 : v + 56));
            }
            string body = "AIVDM,1,1,,A," + payload + ",0";
            // The checksum XORs every character between '!' and '*' and writes the result as two
            // upper-case hex digits.
            return "!" + body + "*" + body.Aggregate(0, (x, c) => x ^ c).ToString("X2");
        }

        /// <summary>
        /// A negative value becomes its two's complement by adding 2^width, so -1 in 28 bits turns
        /// into 28 ones.
        /// </summary>
        private static string Bits(long value, int width) => Convert.ToString(value < 0 ? value + (1L << width) : value, 2).PadLeft(width, '0');

        public void Dispose() => listener.Stop();
    }

    [Collection("app")]
    public class AisTests
    {
        // Own ship (VDO) near Venlo, a yacht, a target some 110 km off, and a barge with static
        // and inland data.
        private static readonly string[] Sentences =
        {
            "!AIVDO,1,1,,A,13`d`qh000PLBS0MIUp0000t0000,0*03",
            "!AIVDM,1,1,,A,139Lg0000ePLENPMJd<0f@Tt0000,0*7D",
            "!AIVDM,2,1,2,A,539Lg0000000@cOSW01<D4Pu9<D000000000000U:0N567<>N8lSm51DQ0C@,0*53",
            "!AIVDM,2,2,2,A,00000000000,2*26",
            "!AIVDM,1,1,,A,133WgNP01@PFKS0Mun<13Pnt0000,0*64",
            "!AIVDM,1,1,,A,13aEOK000vPL?DhMIC80FPBt0000,0*22",
            "!AIVDM,2,1,1,A,53aEOK0000010C7;?@18T`q=A8ttl0000000001?:0N567<>N8hPDiC00000,0*0B",
            "!AIVDM,2,2,1,A,00000000000,2*25",
            "!AIVDM,1,1,,B,83aEOK0j2d<dte=Mej:8q?aB7lp0,5*45",
        };

        /// <summary>
        /// Turns AIS on from the main menu with a feed of the test's own in the settings, runs the
        /// test on the feed's connection and turns AIS off again.
        /// </summary>
        private static void WithAis(Action<Feed, TcpClient> test, bool storeInDb = false)
        {
            using var feed = new Feed();
            OpenMain();
            // The app is pointed at the feed before the AIS menu item is chosen.
            Device.Prefs("AisSettings", "host", "127.0.0.1");
            Device.Prefs("AisSettings", "port", feed.Port.ToString());
            Device.Prefs("AisSettings", "storeInDb", storeInDb ? "true" : "false");
            Menu("tbtnAIS");
            try
            {
                using TcpClient client = feed.Accept();
                test(feed, client);
            }
            finally
            {
                // The same menu item toggles AIS off, even when the test failed, and afterwards
                // the service must be gone.
                Menu("tbtnAIS");
                Assert.Null(Device.Service<AisService>());
            }
        }

        /// <summary>
        /// Returns null when the running service lists no target with that MMSI.
        /// </summary>
        private static AIS_NMEA Target(string mmsi) => Device.Service<AisService>().AisDataItems().FirstOrDefault(t => t.UserId == mmsi);

        [Fact]
        public void TargetsFromTheFeedAreDecodedAndKeptWithinRange()
        {
            WithAis((feed, client) =>
            {
                Feed.Send(client, Sentences);
                // A depth above 0 shows that the barge's inland message, which comes last in the
                // feed, has been applied.
                WaitFor(() => Target("244670316")?.Depth > 0);
                AIS_NMEA barge = Target("244670316");
                Assert.Equal(("RIJNSTROOM", "BASEL", 8010, 2.5, 110), (barge.Name, barge.Destination, barge.TypeOfShipInland, barge.Depth, barge.Lenght));
                Assert.Equal(51.372, barge.Latitude, 4);
                Assert.Null(Target("205123450"));
                AIS_NMEA own = Device.Service<AisService>().AisVDOData();
                Assert.Equal(("244000999", 51.38, 6.18), (own.UserId, Math.Round(own.Latitude, 4), Math.Round(own.Longitude, 4)));

                // A later report from beyond the range drops the target.
                Feed.Send(client, new[] { Feed.Position(211234560, 52.5, 4.9) });
                // 52.5 N 4.9 E lies more than 100 km from own ship at 51.38 N 6.18 E.
                WaitFor(() => Target("211234560") == null);

                // A second start of the running service opens no second connection.
                Device.Run(() => ((Teldanor.MobileNav.MainActivity)Device.Top).AisServiceConnected(Device.Service<AisService>()));
                // With no new connection arriving, Accept times out after 1 s and its assertion
                // throws.
                Assert.Throws<Xunit.Sdk.TrueException>(() => feed.Accept(1000));
            });
        }

        [Fact]
        public void TheTargetDialogShowsTypeNamesAndSurvivesRecreation()
        {
            WithAis((feed, client) =>
            {
                Feed.Send(client, Sentences);
                WaitFor(() => Target("244670316")?.Depth > 0);
                Menu("tbtnAisInfo");
                // List row 1 must show the IMO type label and text, and row 0 the ERI ones.
                Device.Item("aisInfoMmsiList", 1);
                Assert.Equal(("Type of ship (IMO)", "Pleasure craft"), (Text("lblTypeOfShip"), Text("txtTypeOfShip")));
                Device.Item("aisInfoMmsiList", 0);
                Assert.Equal(("Type of ship (ERI)", "Motor freighter"), (Text("lblTypeOfShip"), Text("txtTypeOfShip")));
                // A longitude of about 6.169 degrees gives 0.169 × 60 = 10.140 minutes.
                Assert.Equal("006° 10.140' E", Text("txtLon"));

                string before = Device.Screen();
                Device.Rotate();
                string after = Device.Screen();
                // Only text fields, labels and list rows are compared, since other screen lines
                // may change when rotation recreates the activity.
                Func<string, IEnumerable<string>> fields = screen => screen.Split('\n').Where(l => l.StartsWith("  txt") || l.StartsWith("  lbl") || l.StartsWith("    ["));
                Assert.Equal(fields(before), fields(after));
                Assert.Contains("txtLoaded TextView \"Loaded\"", after);
            });
        }

        [Fact]
        public void StoredInTheDatabaseTheTargetsAreInAisDb()
        {
            WithAis((feed, client) =>
            {
                Feed.Send(client, Sentences);
                // The file is opened read-only; the test only reads the rows the service writes.
                using var db = new SQLiteConnection(AppFolder + "/db/ais.db", SQLiteOpenFlags.ReadOnly);
                // The barge's inland data is the feed's last sentence.
                WaitFor(() => db.Table<AIS_NMEA>().Where(t => t.UserId == "244670316" && t.Depth > 0).Count() == 1);
                Assert.Equal("RIJNSTROOM", db.Table<AIS_NMEA>().First(t => t.UserId == "244670316").Name);
                Assert.Equal(1, db.Table<AIS_NMEA>().Where(t => t.UserId == "211234560" && t.Name != null).Count());
                // With storeInDb on, the service keeps no targets in memory.
                Assert.Empty(Device.Service<AisService>().AisDataItems());
            }, storeInDb: true);
        }

        [Fact]
        public void TheTargetListKeepsTheNewest500()
        {
            WithAis((feed, client) =>
            {
                // 501 reports with MMSIs 100000000 to 100000500, each 0.0001 degrees further north
                // on longitude 4.
                Feed.Send(client, Enumerable.Range(0, 501).Select(i => Feed.Position((uint)(100000000 + i), 52 + i * 0.0001, 4)));
                WaitFor(() => Target("100000500") != null);
                // This is one more than the limit, so the oldest report, 100000000, is dropped and
                // the newest sits at index 0.
                Assert.Equal(500, Device.Service<AisService>().AisDataItems().Count);
                Assert.Null(Target("100000000"));
                Assert.Equal("100000500", Device.Service<AisService>().AisDataItems()[0].UserId);
            });
        }

        [Fact]
        public void AFeedThatFallsSilentIsConnectedAgain()
        {
            WithAis((feed, client) =>
            {
                Feed.Send(client, new[] { Feed.Position(244000001, 52.01, 4.01) });
                // No more data follows on the first connection, and the app must connect again
                // within 20 s.
                WaitFor(() => Target("244000001") != null);
                using TcpClient again = feed.Accept(20000);
                Assert.Equal(TCIPCommStatus.cmNoDataAvailable, Device.Service<AisService>().Status);
                Feed.Send(again, new[] { Feed.Position(244000002, 52.02, 4.02) });
                WaitFor(() => Target("244000002") != null);
                // Targets received before the reconnect are kept.
                Assert.NotNull(Target("244000001"));
            });
        }
    }
}
