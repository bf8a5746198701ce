/*
 * Checks AISParser on single sentences and multi-part messages by casting DecodedMessage to each
 * message type and comparing its fields. Decode feeds every sentence to one parser in order and
 * keeps only the last result. It therefore yields null when the last sentence completes no message
 * or fails its checksum. Two tests keep their own parser so they can see the null that a first
 * fragment returns.
 */
using Teldanor.Tools.NMEA;
using Xunit;

namespace Teldanor.Tests
{
    public class DecoderTests
    {
        private static AisMessage Decode(params string[] sentences)
        {
            AISParser parser = new AISParser();
            AisVDMMessage result = null;
            foreach (string sentence in sentences)
            {
                // Each call replaces the result, and a fragment still waiting for its partner
                // returns null.
                result = parser.ParseVDM(sentence);
            }
            return result?.DecodedMessage;
        }

        [Fact]
        public void PositionReportDecodes()
        {
            var m = (AisMessage_1_2_3)Decode("!AIVDM,1,1,,A,13aEOK0uQsPDP3pMdd93Jjht0000,0*1F");
            Assert.Equal(244670316u, m.UserId);
            Assert.Equal(AisNavigationalStatus.UnderWayUsingEngine, m.NavigationalStatus);
            Assert.Equal(-10, m.AISRot);
            Assert.Equal(12.3f, m.Sog, 3);
            Assert.Equal(87.5f, m.Cog, 3);
            Assert.Equal(88, m.TrueHeading);
            Assert.Equal(4.4785, m.Longitude, 4);
            Assert.Equal(51.9015, m.Latitude, 4);
            Assert.Equal(AisPositionAccuracy.high, m.PositionAccuracy);
        }

        [Fact]
        public void SignedFieldsAreTwosComplementWhereUnsignedAreNot()
        {
            var m = (AisMessage_1_2_3)Decode("!AIVDO,1,1,,A,15M:Ih5000JuAe1dvFD>4?wp0000,0*7B");
            // Negative longitude and latitude read as two's complement.
            Assert.Equal(-70.5, m.Longitude, 4);
            Assert.Equal(-33.25, m.Latitude, 4);
            // Unsigned fields must not. A 12-bit 3600 read as signed would be 3600 − 4096 = −496,
            // and a 9-bit 511 would be −1.
            Assert.Equal(3600, m.AisCog);
            Assert.Equal(511, m.TrueHeading);
            Assert.Equal(AisNavigationalStatus.Moored, m.NavigationalStatus);
        }

        [Fact]
        public void StaticDataInTwoFragmentsDecodes()
        {
            var parser = new AISParser();
            // The first fragment is only buffered and returns null. The second one, with the same
            // sequence id 3, completes the message.
            Assert.Null(parser.ParseVDM("!AIVDM,2,1,3,A,53aEOK02;=`10C7;?@18T`q=A8ttl0000000001?:0N567<>N8lSm51DQ0C@,0*4B"));
            var m = (AisMessage_5)parser.ParseVDM("!AIVDM,2,2,3,A,00000000000,2*27").DecodedMessage;
            Assert.Equal(244670316u, m.UserId);
            Assert.Equal(9123456u, m.ImoNumber);
            Assert.Equal("PD1234", m.CallSign);
            Assert.Equal("RIJNSTROOM", m.Name);
            Assert.Equal("ROTTERDAM", m.Destination);
            Assert.Equal(79, m.TypeOfShip);
            Assert.Equal((12, 24, 14, 30), (m.EtaMonth, m.EtaDay, m.EtaHour, m.EtaMinute));
            Assert.Equal(80, m.PosrefA);
            Assert.Equal(6, m.PosrefD);
        }

        [Fact]
        public void InterleavedFragmentsOfTwoMessagesAreKeptApart()
        {
            var parser = new AISParser();
            // Fragments are matched by their sequence id, here 1 and 2, so the two payloads stay
            // apart even when they interleave.
            Assert.Null(parser.ParseVDM("!AIVDM,2,1,1,A,53`dU0@2;=`10C7;?@04i0P4000000000000001?:0N567<>N8hPDiC00000,0*03"));
            Assert.Null(parser.ParseVDM("!AIVDM,2,1,2,A,53`dU0P2;=`10C7;?@0985Ht000000000000001?:0N567<>N8iiCU000000,0*61"));
            var first = (AisMessage_5)parser.ParseVDM("!AIVDM,2,2,1,A,00000000000,2*25").DecodedMessage;
            var second = (AisMessage_5)parser.ParseVDM("!AIVDM,2,2,2,A,00000000000,2*26").DecodedMessage;
            Assert.Equal(("ALPHA", "BASEL"), (first.Name, first.Destination));
            Assert.Equal(("BRAVO", "GENT"), (second.Name, second.Destination));
        }

        [Fact]
        public void BadChecksumGivesNull()
        {
            // The sentence quoted in AisMessage_1_2_3.cs: its payload sums to 06, not 6D.
            Assert.Null(Decode("!AIVDM,1,1,,A,16=:mh001UJsm@@kp@PWNwOwH0000,0*6D"));
            Assert.Equal(416462272u, Decode("!AIVDM,1,1,,A,16=:mh001UJsm@@kp@PWNwOwH0000,0*06").UserId);
        }

        [Fact]
        public void InlandStaticDataDac200Fi10Decodes()
        {
            // The AIS feed tests end with this same sentence, and there the target shows depth 2.5
            // for this draught of 250.
            var m = (AisMessage_8)Decode("!AIVDM,1,1,,B,83aEOK0j2d<dte=Mej:8q?aB7lp0,5*45");
            var data = (AisFunctionMessage200_10)m.Data;
            Assert.Equal((200, 10), (data.DAC, data.FunctionId));
            Assert.Equal("02324567", data.UEVIN);
            Assert.Equal(1105, data.ShipsLength);
            Assert.Equal(114, data.ShipsWidth);
            Assert.Equal(8010, data.ShipOrCombinationType);
            Assert.Equal(AisHazardousCargo.BlueConesAndLights2, data.HazardousCargo);
            Assert.Equal(250, data.Draught);
            Assert.Equal(AisLoadStatus.Loaded, data.LoadedStatus);
        }

        [Fact]
        public void InlandWaterLevelDac200Fi24KeepsThirteenBitsAndTheSign()
        {
            var data = (AisFunctionMessage200_24)((AisMessage_8)Decode("!AIVDM,1,1,,A,83`dU2@j63S02hj01`7P0tO@0R03,0*1E")).Data;
            Assert.Equal("NL", data.UNCountryCode);
            Assert.Equal((5, 400), (data.GaugeID1, data.GaugeValue1));
            Assert.Equal((6, 120), (data.GaugeID2, data.GaugeValue2));
            Assert.Equal((7, 1000), (data.GaugeID3, data.GaugeValue3));
            Assert.Equal((8, 3), (data.GaugeID4, data.GaugeValue4));
            // The same report with the first gauge's sign bit 0.
            data = (AisFunctionMessage200_24)((AisMessage_8)Decode("!AIVDM,1,1,,A,83`dU2@j63S02Pj01`7P0tO@0R03,0*26")).Data;
            // A set sign bit therefore means a positive level, and the magnitude comes from the
            // other bits alone.
            Assert.Equal(-400, data.GaugeValue1);
        }

        [Fact]
        public void ClassBStaticDataPartsADecodeAndB()
        {
            // Type 24 chooses its part class by part number. Part A carries the name; part B
            // carries the type, vendor, call sign and dimensions.
            var a = (AisMessage_24)Decode("!AIVDM,1,1,,A,H39Lg01<D4Pu9<D000000000000,2*64");
            Assert.Equal("SEAHORSE", ((AisMessage_24_PartA)a.PartData).Name);
            var b = (AisMessage_24_PartB)((AisMessage_24)Decode("!AIVDM,1,1,,A,H39Lg04U13=5i004:opqh0104210,0*43")).PartData;
            Assert.Equal((37, "ACME1", "DJ7890"), (b.TypeOfShip, b.VendorId, b.CallSign));
            Assert.Equal((8, 4, 2, 1), (b.PosrefA, b.PosrefB, b.PosrefC, b.PosrefD));
        }

        [Fact]
        public void FillBitsAreNotReadAsText()
        {
            // The 4 before the checksum counts fill bits, which must not add a character after
            // HELLO.
            var m = (AisMessage_12)Decode("!AIVDM,1,1,,A,<3`dU0@r;9@885<<?0,4*06");
            Assert.Equal(244000002u, m.DestinationId);
            Assert.Equal("HELLO", m.SafetyText);
        }

        [Fact]
        public void FieldsPastTheEndOfAShortPayloadReadAsZero()
        {
            // The payload ends before the fourth reservation, so its fields read as 0.
            var m = (AisMessage_20)Decode("!AIVDM,1,1,,A,D02Ds@@vPrfp,2*17");
            Assert.Equal((1000, 3, 5, 750), (m.OffsetNumber1, m.NumberOfSlots1, m.TimeOut1, m.Increment1));
            Assert.Equal((0, 0, 0, 0), (m.OffsetNumber4, m.NumberOfSlots4, m.TimeOut4, m.Increment4));
        }

        [Fact]
        public void MultiSlotBinaryMessageSplitsItsSlots()
        {
            // The binary data splits into slot arrays of 19 and 28 bytes, and with no third slot
            // present its array is null.
            var m = (AisMessage_26)Decode("!AIVDM,1,1,,A,J02E341J00000000000000000000000:D000000000000000000000000000000000002bbb,0*79");
            Assert.Equal(AisDestinationIndicator.BroadCast, m.DestinationIndicator);
            Assert.Equal((19, 0x5A), (m.BinaryDataSlot1.Length, m.BinaryDataSlot1[0]));
            Assert.Equal((28, 0xA5), (m.BinaryDataSlot2.Length, m.BinaryDataSlot2[0]));
            Assert.Null(m.BinaryDataSlot3);
            Assert.Equal(0x2AAAA, m.CommunicationState);
        }

        [Fact]
        public void FieldsAfterTheWidthsOfTheStandardDecode()
        {
            // Each check reads fields that lie after fields of other widths, so a wrong width
            // anywhere before them shifts the expected values.
            var eta = (AisFunctionMessage200_21)((AisMessage_8)Decode("!AIVDM,1,1,,A,83`dU0Pj5CS4U3L<<Ldm1DSLL<<==Lhrm9a0,0*7D")).Data;
            Assert.Equal((12, 24, 14, 45, 2, 1234), (eta.EtaMonth, eta.EtaDay, eta.EtaHour, eta.EtaMinute, eta.NumberOfAssistingTugboats, eta.AirDraught));
            // Message 200/22 stores its arrival time in fields named Eta.
            var rta = (AisFunctionMessage200_22)((AisMessage_8)Decode("!AIVDM,1,1,,A,83`dU0Pj5SS4U3L<<Ldm1DSLL<<==K6W90,4*19")).Data;
            Assert.Equal((11, 3, 9, 50), (rta.EtaMonth, rta.EtaDay, rta.EtaHour, rta.EtaMinute));
            var channels = (AisMessage_22)Decode("!AIVDM,1,1,,A,F02E04R2N2P85o1t>09H<<@:0000,0*4D");
            // Type 22 latitudes are signed, and the second area lies south of the equator.
            Assert.Equal((53.0, -52.0), (channels.Latitude1, channels.Latitude2));
            Assert.Equal((AisDestinationIndicator.BroadCast, 4), (channels.AddressedOrBroadcast, channels.TransitionalZoneSize));
            Assert.Equal((AisChannelBandwith.SpareBandWidth, AisChannelBandwith.DefaultBandWidth), (channels.ChannelABandwidth, channels.ChannelBBandwidth));
            var baseStation = (AisMessage_4_11)Decode("!AIVDM,1,1,,A,402E341vc7:DNPDPA0MeMG702B=5,0*19");
            Assert.Equal((AisRAIMFlag.InUse, 0x12345), (baseStation.RaimFlag, baseStation.CommunicationState));
            // This is type 5 with different dimension bits: C and D decode to 33 and 6.
            var wide = (AisMessage_5)Decode("!AIVDM,1,1,,A,53aEOK02;=`10C7;?@18T`q=A8ttl0000000001?:0NQ67<>N84Sm51DQ0C@00000000000,2*75");
            Assert.Equal((33, 6), (wide.PosrefC, wide.PosrefD));
        }
    }
}
