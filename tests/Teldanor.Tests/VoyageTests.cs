/*
 * Tests the AIS voyage settings dialog against a local transponder Feed. Filling the three tabs
 * and saving sends four checksummed sentences, and the saved values load back into the dialog. An
 * empty field blocks saving and shows the earliest tab with a gap. A reload queries the
 * transponder and fills the fields from its reply. OpenVoyage points the transponder preferences
 * at the feed's port and deletes the saved voyage preferences first, so each test starts from
 * blank fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using AndroidHost;
using Xunit;
using static Teldanor.Tests.AppFixture;

namespace Teldanor.Tests
{
    [Collection("app")]
    public class VoyageTests
    {
        /// <summary>The voyage dialog from the main menu, with no voyage saved before.</summary>
        private static void OpenVoyage(Feed transponder)
        {
            OpenMain();
            Device.Prefs("TransponderSettings", "host", "127.0.0.1");
            Device.Prefs("TransponderSettings", "port", transponder.Port.ToString());
            File.Delete(Path.Combine(Device.Folder, "prefs", "AisVoyageSettings.xml"));
            Menu("aisVoyageSettingsItem");
        }

        /// <summary>
        /// Fields can only be found while their tab is shown, so the tab clicks must stay between
        /// the groups of fields.
        /// </summary>
        private static void Fill()
        {
            Device.Type("txtMMSI", "244670316");
            Device.Type("txtENI", "02324567");
            Device.Type("txtCallSign", "PD1234");
            Device.Type("txtShipName", "RIJNSTROOM");
            Device.Click("btnVoyageTab");
            Device.Type("txtDraught", "2.5");
            Device.Select("spHazardousCargo", 2);
            Device.Type("txtCrew", "3");
            Device.Type("txtSupportingPersonnel", "1");
            Device.Type("txtPassengers", "12");
            Device.Type("txtDestination", "BASEL");
            Device.Click("txtEta");
            Device.Type("dtpDate", "2026-12-24");
            Device.Type("tmpTime", "14:30");
            Device.Click("btnDateTimePickerOk");
            Device.Click("btnShipSettingsTab");
            Device.Select("spShipTypeEri", 1);
            Device.Type("txtLength", "110.5");
            Device.Type("txtBeam", "11.4");
        }

        /// <summary>
        /// ReadToEnd blocks until the app closes the connection; the text is then split into
        /// CRLF-terminated sentences.
        /// </summary>
        private static string[] ReadAll(TcpClient client) =>
            new StreamReader(client.GetStream(), Encoding.ASCII).ReadToEnd().Split("\r\n", StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// The checksum is the XOR of every character between the leading $ and the *, written as
        /// two upper-case hex digits; it must equal the text after the *.
        /// </summary>
        private static bool ChecksumRight(string sentence)
        {
            int star = sentence.IndexOf('*');
            return sentence.Substring(1, star - 1).Aggregate(0, (x, c) => x ^ c).ToString("X2") == sentence.Substring(star + 1);
        }

        [Fact]
        public void ASavedVoyageIsPushedToTheTransponderAndComesBack()
        {
            using var transponder = new Feed();
            OpenVoyage(transponder);
            Fill();
            Device.Click("btnVoyageTab");
            // Persons on board is crew 3 plus supporting 1 plus passengers 12, which gives 16.
            Assert.Equal("16", Text("txtPersonsOnBoard"));
            Device.Click("btnOkAisVoyageSettings");
            using TcpClient client = transponder.Accept();
            string[] sentences = ReadAll(client);
            Assert.All(sentences, s => Assert.True(ChecksumRight(s), s));
            // The ETA typed as 24 December 14:30 is sent as 143000.00, day 24, month 12. $ECVSD
            // carries draught 2.5, 16 persons and BASEL. $ECSSD carries the call sign and name,
            // and $PIWWSSD carries the ENI, a ship type code, and the length and beam.
            Assert.Equal(new[]
            {
                "$ECVSD,20,2.5,16,BASEL,143000.00,24,12,0,0",
                "$ECSSD,PD1234,RIJNSTROOM,,,,,0,EC",
                "$PIWWSSD,02324567,8010,110.5,11.4",
                "$PIWWIVD,0,0,2,0,2.50,0.00,0,3,12,1",
            }, sentences.Select(s => s.Substring(0, s.IndexOf('*'))));

            // On a device whose numbers have a decimal comma the fields still show what saving reads.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The clone is a writable culture with a decimal comma. It is set through Device.Run
            // and restored in the finally block, so later tests keep the original culture.
            var comma = (CultureInfo)culture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            Device.Run(() => CultureInfo.CurrentCulture = comma);
            try
            {
                Menu("aisVoyageSettingsItem");
            }
            finally
            {
                Device.Run(() => CultureInfo.CurrentCulture = culture);
            }
            Assert.Equal(("244670316", "RIJNSTROOM"), (Text("txtMMSI"), Text("txtShipName")));
            Device.Click("btnVoyageTab");
            // The expected date uses the current year, not the typed 2026.
            Assert.Equal(new DateTime(DateTime.Today.Year, 12, 24, 14, 30, 0).ToString(), Text("txtEta"));
            Assert.Equal(("BASEL", "2.5"), (Text("txtDestination"), Text("txtDraught")));
            Device.Click("btnShipSettingsTab");
            // The second ship type entry, index 1, reads back as "Motor freighter".
            Assert.Equal("Motor freighter", ((Android.Widget.Spinner)Device.Find("spShipTypeEri")).SelectedItem.ToString());
        }

        [Fact]
        public void OnAFreshShipTypeDatabaseTheDialogOpens()
        {
            // Moving aisTypes.db aside makes the dialog start without that database. The finally
            // block moves it back and overwrites any new copy.
            string types = Path.Combine(AppFolder, "db", "aisTypes.db");
            File.Move(types, types + ".kept");
            try
            {
                using var transponder = new Feed();
                OpenVoyage(transponder);
                Assert.NotNull(Device.Find("spTransponder"));
                Device.Back();
            }
            finally
            {
                File.Move(types + ".kept", types, true);
            }
        }

        [Fact]
        public void AnEmptyFieldIsMarkedOnItsTabAndTheEarliestTabWins()
        {
            using var transponder = new Feed();
            OpenVoyage(transponder);
            Fill();
            Device.Click("btnVoyageTab");
            // Gaps are made on two tabs: destination on the voyage tab and beam on the ship tab.
            Device.Type("txtDestination", "");
            Device.Click("btnShipSettingsTab");
            Device.Type("txtBeam", "");
            Device.Click("btnOkAisVoyageSettings");
            // Saving shows the voyage tab, the earlier of the two with a gap, and sets an error on
            // the field. txtBeam, on the later tab, cannot be found at that point.
            Assert.Equal("Veld mag niet leeg zijn!", ((Android.Widget.EditText)Device.Find("txtDestination")).Error);
            Assert.NotNull(Device.Find("aisVoyageSettingsEmptyFields1"));
            Assert.Throws<ArgumentException>(() => Device.Find("txtBeam"));

            // A gap on the general tab then wins over the voyage tab, and the dialog stays open.
            Device.Click("btnGeneralTab");
            Device.Type("txtShipName", "");
            Device.Click("btnShipSettingsTab");
            Device.Click("btnOkAisVoyageSettings");
            Assert.NotNull(Device.Find("txtShipName"));
            Assert.Contains("CustomAisVoyageSettingsDialog", Device.Screen());
        }

        [Fact]
        public void AReloadFillsTheDialogFromTheTransponder()
        {
            using var transponder = new Feed();
            OpenVoyage(transponder);
            Fill();
            Device.Click("btnVoyageTab");
            Device.Type("txtDraught", "");
            Device.Click("btnGeneralTab");
            Device.Click("imgReload");
            using TcpClient client = transponder.Accept();
            var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            // A reload first sends a query for the VSD sentence.
            Assert.Equal("$ECAIQ,VSD*32", reader.ReadLine());
            // The reply uses the same four sentence kinds with new values. The fields fill after
            // the reply is read, so the test polls for the new ship name.
            Feed.Send(client, new[]
            {
                "$AIVSD,79,3.2,5,DUISBURG,163000.00,28,12,5,0*5E",
                "$AISSD,PD5678,MAASSTROOM,,,,,0,AI*6A",
                "$PIWWSSD,02345678,8020,86.0,9.5*6C",
                "$PIWWIVD,0,1,2,1,3.20,6.10,1,4,7,2*46",
            });
            WaitFor(() => Text("txtShipName") == "MAASSTROOM");
            Assert.Equal(("PD5678", "02345678"), (Text("txtCallSign"), Text("txtENI")));
            Device.Click("btnVoyageTab");
            // Persons on board is recomputed from the reply: crew 4, passengers 7 and supporting 2
            // make 13. Air draught 6.10 is shown as 6.1.
            Assert.Equal(("DUISBURG", "3.2", "6.1", "4", "7", "13"), (Text("txtDestination"), Text("txtDraught"), Text("txtAirdraught"), Text("txtCrew"), Text("txtPassengers"), Text("txtPersonsOnBoard")));
            Assert.Equal(5, ((Android.Widget.Spinner)Device.Find("spNavStat")).SelectedItemPosition);
            Device.Click("btnShipSettingsTab");
            Assert.Equal("Motor tanker", ((Android.Widget.Spinner)Device.Find("spShipTypeEri")).SelectedItem.ToString());
        }
    }
}
