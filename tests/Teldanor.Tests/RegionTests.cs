/*
 * Tests RegionManager's chart regions against the shared app folder. It covers downloading a
 * region zip from a local HTTP listener, unpacking it into the charts folder, refusing an entry
 * that escapes that folder, and keeping region rows keyed by product id. Zip builds archives in
 * memory, and Serve answers one request on a free loopback port. WithRegion stores one region
 * before the test and deletes every stored region afterwards, so later tests find none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AndroidHost;
using Teldanor.MobileNav.PurchaseRegionApp;
using Xunit;
using static Teldanor.Tests.AppFixture;

namespace Teldanor.Tests
{
    [Collection("app")]
    public class RegionTests
    {
        /// <summary>
        /// Entries ending in "/" become directory entries with no content. Every other entry holds
        /// "chart cell " plus its own path, so a test can tell which entry landed where. leaveOpen
        /// keeps the MemoryStream usable after the archive is disposed, and the archive writes its
        /// central directory at that point.
        /// </summary>
        private static byte[] Zip(params string[] entries)
        {
            var data = new MemoryStream();
            using (var zip = new ZipArchive(data, ZipArchiveMode.Create, true))
            {
                foreach (string entry in entries)
                {
                    // Each writer is disposed before the next CreateEntry, because a ZipArchive in
                    // Create mode allows only one open entry at a time.
                    using var writer = new StreamWriter(zip.CreateEntry(entry).Open());
                    if (!entry.EndsWith("/"))
                    {
                        writer.Write("chart cell " + entry);
                    }
                }
            }
            return data.ToArray();
        }

        /// <summary>Serves one zip at /DownloadRegion/ID on this machine; gives the server's address.</summary>
        private static string Serve(HttpListener server, string productId, byte[] zip)
        {
            // Port 0 lets the operating system pick a free port; the probe is closed so the
            // listener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = $"http://127.0.0.1:{port}/api/";
            server.Prefixes.Add(address);
            server.Start();
            // A background thread serves one request and then ends. The expected download path
            // gets 200 and any other path gets 404, and the zip is written as the body in both
            // cases.
            new Thread(() =>
            {
                HttpListenerContext context = server.GetContext();
                context.Response.StatusCode = context.Request.Url.AbsolutePath == "/api/DownloadRegion/" + productId ? 200 : 404;
                context.Response.OutputStream.Write(zip);
                context.Response.Close();
            }) { IsBackground = true }.Start();
            return address;
        }

        private static void WithRegion(Region region, Action<RegionManager> test)
        {
            StartGranted();
            var manager = new RegionManager();
            manager.AddRegion(region);
            try
            {
                test(manager);
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so no region row is left for the next
                // test.
                foreach (Region r in manager.GetAllRegions())
                {
                    manager.DeleteRegion(r);
                }
            }
        }

        [Fact]
        public void ARegionDownloadsFromTheServerAndUnzipsIntoCharts()
        {
            using var server = new HttpListener();
            // The archive holds two top-level folders, one nested folder and a loose readme at the
            // root.
            string address = Serve(server, "region_maas", Zip("5101_0601/", "5101_0601/cell1.000", "5101_0601/sub/", "5101_0601/sub/cell2.000", "5102_0602/", "5102_0602/cell3.000", "readme.txt"));
            // The app's server preference is pointed at the local listener before the manager
            // downloads.
            Device.Prefs("ServerSettings", "serverUrl", address);
            WithRegion(new Region { ProductId = "region_maas", title = "Maas (NL)", experationDate = "12/31/2099" }, manager =>
            {
                Region region = manager.GetAllRegions().Single();
                var done = new ManualResetEventSlim();
                var progress = new List<int>();
                manager.DownloadProgressChangedEventHandler += p => progress.Add(p);
                manager.DownloadCompletedEventHandler += () => done.Set();
                manager.DownloadRegion(region);
                // Waits at most ten seconds for the completion event before failing.
                Assert.True(done.Wait(10000));
                Assert.Contains(100, progress);
                Assert.True(File.Exists(AppFolder + "/zips/region_maas.zip"));

                // Result blocks until the unzip task finishes.
                Assert.True(manager.Unzip(region).Result);
                Assert.Equal("chart cell 5101_0601/sub/cell2.000", File.ReadAllText(AppFolder + "/charts/5101_0601/sub/cell2.000"));
                Assert.True(File.Exists(AppFolder + "/charts/readme.txt"));
                // A successful unzip removes the zip. The stored row lists only the top-level
                // folders, joined by colons, and leaves out loose files such as readme.txt.
                Assert.False(File.Exists(AppFolder + "/zips/region_maas.zip"));
                // A second manager reads the row afresh, so these values come from storage and not
                // from the region object in memory.
                Region stored = new RegionManager().GetAllRegions().Single();
                Assert.Equal(("5101_0601:5102_0602", true, DateTime.Today.ToShortDateString()), (stored.headRegionsDirectories, stored.downloaded, stored.lastUpdated));
            });
        }

        [Fact]
        public void AZipEntryLeadingOutOfTheChartsFolderFailsTheUnzip()
        {
            WithRegion(new Region { ProductId = "region_evil", title = "Evil (X)" }, manager =>
            {
                Directory.CreateDirectory(AppFolder + "/zips");
                // "../evil.txt" would resolve one level above charts. Unzip must return false,
                // write nothing there, keep the zip and leave downloaded false.
                File.WriteAllBytes(AppFolder + "/zips/region_evil.zip", Zip("../evil.txt"));
                Assert.False(manager.Unzip(manager.GetAllRegions().Single()).Result);
                Assert.False(File.Exists(AppFolder + "/evil.txt"));
                Assert.True(File.Exists(AppFolder + "/zips/region_evil.zip"));
                Assert.False(manager.GetAllRegions().Single().downloaded);
            });
        }

        [Fact]
        public void RegionRowsFollowTheirProductIds()
        {
            string yesterday = DateTime.Today.AddDays(-1).ToShortDateString();
            WithRegion(new Region { ProductId = "a", title = "A (NL)", experationDate = yesterday, lastAvailableUpdate = "old" }, manager =>
            {
                // Adding a region with a ProductId that is already stored replaces that row's
                // title and dates rather than adding a second row.
                manager.AddRegion(new Region { ProductId = "a", title = "A new (NL)", experationDate = DateTime.Today.ToShortDateString() });
                manager.AddRegion(new Region { ProductId = "b", title = "B (BE)", experationDate = yesterday });
                Assert.Equal(new[] { ("a", "A new (NL)"), ("b", "B (BE)") }, manager.GetAllRegions().Select(r => (r.ProductId, r.title)));
                Assert.Equal(2, manager.CountRegions());

                // Only b is returned: a's replacement expires today, which does not count as
                // expired, while b expired yesterday.
                Assert.Equal(new[] { "b" }, manager.CheckExpirationDates().Select(r => r.ProductId));
                // Returns the ids of the first list that are missing from the second, in their
                // order and with duplicates kept.
                Assert.Equal(new[] { "c", "c" }, manager.CheckRegionsBought(new List<string> { "a", "c", "b", "c" }, new List<string> { "b", "a" }));

                // Update dates are copied only to stored regions. b gets its date and z is ignored
                // without adding a row. a reads null because its replacement carried no
                // lastAvailableUpdate.
                manager.fillInUpdateDates(new List<Region> { new Region { ProductId = "b", lastAvailableUpdate = "2027-01-01" }, new Region { ProductId = "z", lastAvailableUpdate = "2027-02-02" } });
                Assert.Equal(new[] { null, "2027-01-01" }, manager.GetAllRegions().Select(r => r.lastAvailableUpdate));
                Assert.Equal(2, manager.CountRegions());
            });
        }
    }
}
