/*
 * Decodes a vessel's static and voyage data: identifiers, name, type, reference distances, fix
 * device, ETA, draught and destination. Every field sits at a fixed bit position from 38 to 422
 * and is read in ascending order with no conditional layout. The draught keeps its raw tenths,
 * with a float view alongside.
 */
using System;


namespace Teldanor.Tools.NMEA
{

    public class AisMessage_5 : AisMessage
    {
        public AisMessage_5()
        {
        }

        /// <summary>
        /// Divides the raw tenths by ten, so a raw value of 52 reads as 5.2.
        /// </summary>
        public float MaximumPresentStaticDraught { get { return this.AisMaximumPresentStaticDraught / 10.0f; } }
        public UInt16 AisMaximumPresentStaticDraught { get; set; }

        public AisDTEFlag Dte { get; set; }
        public string Destination { get; set; }
        public byte EtaMinute { get; set; }
        public byte EtaHour { get; set; }
        public byte EtaDay { get; set; }
        public byte EtaMonth { get; set; }
        public byte TypeOfShip { get; set; }
        public UInt32 ImoNumber { get; set; }
        public byte AisVersionIndicator { get; set; }
        public string Name { get; set; }
        public string CallSign { get; set; }
        public AisTypeOfElectronicPositionFixingDevice PositionFixingDevice { get; set; }
        public UInt16 PosrefD { get; set; }
        public UInt16 PosrefC { get; set; }
        public UInt16 PosrefB { get; set; }
        public UInt16 PosrefA { get; set; }

        public static new AisMessage_5 Parse(byte[] msgBytes)
        {
            AisMessage_5 message = new AisMessage_5();
            message.AisVersionIndicator = StringHelper.GetByte(msgBytes, 38, 39);
            message.ImoNumber = StringHelper.GetUInt(msgBytes, 40, 69);
            // Text fields take six bits per character: 42 bits give a seven-character call sign,
            // and 120 bits give the 20-character name and destination.
            message.CallSign = StringHelper.GetString(msgBytes, 70, 111);
            message.Name = StringHelper.GetString(msgBytes, 112, 231);
            message.TypeOfShip = StringHelper.GetByte(msgBytes, 232, 239);
            // Reference distances use nine bits for A and B and six bits for C and D.
            message.PosrefA = (UInt16)StringHelper.GetUInt(msgBytes, 240, 248);
            message.PosrefB = (UInt16)StringHelper.GetUInt(msgBytes, 249, 257);
            message.PosrefC = (UInt16)StringHelper.GetUInt(msgBytes, 258, 263);
            message.PosrefD = (UInt16)StringHelper.GetUInt(msgBytes, 264, 269);
            message.PositionFixingDevice = (AisTypeOfElectronicPositionFixingDevice)StringHelper.GetByte(msgBytes, 270, 273);
            // The ETA uses four bits for the month, five for the day and hour, and six for the
            // minute.
            message.EtaMonth = StringHelper.GetByte(msgBytes, 274, 277);
            message.EtaDay = StringHelper.GetByte(msgBytes, 278, 282);
            message.EtaHour = StringHelper.GetByte(msgBytes, 283, 287);
            message.EtaMinute = StringHelper.GetByte(msgBytes, 288, 293);
            message.AisMaximumPresentStaticDraught = (UInt16)StringHelper.GetUInt(msgBytes, 294, 301);
            message.Destination = StringHelper.GetString(msgBytes, 302, 421);
            message.Dte = (AisDTEFlag)StringHelper.GetByte(msgBytes, 422, 422);
            return message;
        }
    }
}
