/*
 * Checks the AIS value types without the app. It covers the change events and derived values of
 * TransponderData, and which fields each section comparison looks at. It also covers how
 * ShipTypeManager fills ERI entries from IMO types and language texts, and the edges of AisConst's
 * range checks.
 */
using System.Collections.Generic;
using Teldanor.AIS.Types;
using Teldanor.Ecdis.Primitives;
using Xunit;

namespace Teldanor.Tests
{
    public class AisTypesTests
    {
        [Fact]
        public void TransponderDataRaisesAChangeForEachSetter()
        {
            var data = new TransponderData();
            int changes = 0;
            data.ChangedAisData += () => changes++;
            data.Draught = 2.5;
            data.AssistingTugs = 2;
            // Each setter raises one change event, so Draught and AssistingTugs give 2.
            Assert.Equal(2, changes);
            data.ShipLength = 100;
            data.InternalAntennaFromBack = 30;
            // The bow distance is the length minus the back distance: 100 − 30 = 70.
            Assert.Equal(70, data.InternalAntennaFromBow);
            data.ETA = new ETA(3, 7, 9, 5);
            data.PersonsOnBoard = new PersonsOnBoard(2, 1, 4);
            Assert.Equal("03-07 09:05", data.ETA.toString());
            // 2 + 1 + 4 = 7.
            Assert.Equal(7, data.PersonsOnBoard.Total);
        }

        [Fact]
        public void SectionComparisonsSeeOnlyTheirOwnFields()
        {
            var data = new TransponderData { Destination = "BASEL", ShipName = "ALPHA" };
            var copy = new TransponderData();
            copy.FromOther(data);
            Assert.True(copy.CompareVSD(data) && copy.CompareSSD(data) && copy.CompareIWWVSD(data) && copy.CompareIWWSSD(data));
            copy.ETA.Day = 12;
            // FromOther gives the copy its own ETA, so the original's day stays 0.
            Assert.Equal(0, data.ETA.Day);
            Assert.False(copy.CompareVSD(data));
            Assert.True(copy.CompareIWWVSD(data));
            copy.FromOther(data);
            // Air draught counts only in the inland voyage section, and beam only in the inland
            // static section.
            copy.AirDraught = 4.2;
            Assert.True(copy.CompareVSD(data));
            Assert.False(copy.CompareIWWVSD(data));
            copy.FromOther(data);
            copy.ShipBeam = 11.4;
            Assert.True(copy.CompareSSD(data));
            Assert.False(copy.CompareIWWSSD(data));
        }

        [Fact]
        public void EriEntriesTakeTheirImoTexts()
        {
            var texts = new Dictionary<int, string> { { 2113, "Motor freighter" } };
            var manager = new ShipTypeManager();
            // A text id with no entry comes back as '#' followed by the id.
            manager.OnGetLanguage += id => texts.TryGetValue(id, out string text) ? text : "#" + id;
            manager.Init();
            ShipType imo = manager.FindIMOTypeByCode(99);
            ShipType eri = manager.ERITypes.Find(t => t.ERICode == 8000);
            // ERI 8000 takes its own text from language id 2113, and its type and category texts
            // from IMO code 99.
            Assert.Equal(("Motor freighter", imo.IMOTextType, imo.IMOTextCategory), (eri.ERIText, eri.IMOTextType, eri.IMOTextCategory));
            Assert.Null(manager.FindIMOTypeByCode(1));
            texts[2113] = "Motorgüterschiff";
            // UpdateLanguage reads the texts again.
            manager.UpdateLanguage();
            Assert.Equal("Motorgüterschiff", manager.ERITypes.Find(t => t.ERICode == 8000).ERIText);
        }

        [Fact]
        public void AisConstChecksKeepTheirEdges()
        {
            // Latitude allows ±90, longitude excludes ±180, heading and COG exclude 360, and ROT
            // accepts −708 but not 709.
            Assert.True(AisConst.ValidLat(90) && AisConst.ValidLat(-90));
            Assert.False(AisConst.ValidLat(90.1));
            Assert.False(AisConst.ValidLon(180) || AisConst.ValidLon(-180));
            Assert.True(AisConst.ValidLon(179.99));
            Assert.False(AisConst.ValidHeading(360) || AisConst.ValidCOG(360));
            Assert.True(AisConst.ValidCOG(359.9) && AisConst.ValidHeading(0));
            Assert.False(AisConst.ValidSOG(AisConst.SOGNotDefined));
            Assert.True(AisConst.ValidROT(-708) && !AisConst.ValidROT(709));
            Assert.True(AisConst.ValidAISText("PD1234 @") && AisConst.ValidAISTextOrEmpty(""));
            Assert.False(AisConst.ValidAISText("pd{1}"));
        }
    }
}
