/*
 * Feeds each input line to one AISParser and prints the message type, the MMSI and a few fields
 * chosen by the decoded message's class. The parser is kept for the whole run, so the fragments of
 * a multi-sentence message, read on separate lines, join up.
 */
using System;
using Teldanor.Tools.NMEA;

// Decodes the !AIVDM / !AIVDO sentences read from standard input, one a line.
class Program
{
    static void Main()
    {
        AISParser parser = new AISParser();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Null for a bad line and for every fragment except the one that completes a message.
            AisVDMMessage vdm = parser.ParseVDM(line);
            if (vdm == null)
            {
                continue;
            }
            AisMessage m = vdm.DecodedMessage;
            // The first matching arm wins, so a message 8 whose Data is not
            // AisFunctionMessage200_10, or a message 24 of neither part, falls through to the
            // class name.
            string fields = m switch
            {
                AisMessage_1_2_3 p => $"lat {p.Latitude:F5} lon {p.Longitude:F5} sog {p.Sog} kn cog {p.Cog} rot {p.Rot:F1} status {p.NavigationalStatus}",
                AisMessage_5 s => $"name {s.Name} call sign {s.CallSign} IMO {s.ImoNumber} type {s.TypeOfShip} destination {s.Destination} ETA {s.EtaDay}/{s.EtaMonth} {s.EtaHour}:{s.EtaMinute:00}",
                AisMessage_8 { Data: AisFunctionMessage200_10 i } => $"ENI {i.UEVIN} length {i.ShipsLength / 10.0} m beam {i.ShipsWidth / 10.0} m type {i.ShipOrCombinationType} draught {i.Draught / 100.0} m {i.LoadedStatus}",
                AisMessage_24 { PartData: AisMessage_24_PartA a } => $"name {a.Name}",
                AisMessage_24 { PartData: AisMessage_24_PartB b } => $"call sign {b.CallSign} type {b.TypeOfShip} vendor {b.VendorId}",
                _ => m.GetType().Name
            };
            Console.WriteLine($"type {m.MessageId} MMSI {m.UserId}: {fields}");
        }
    }
}
