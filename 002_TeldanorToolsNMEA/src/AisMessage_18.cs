/*
 * Decodes a class B position report from a payload of 6-bit values. Speed, position, course,
 * heading and timestamp go into the inherited position properties, and the class B flags go into
 * this class. Every field sits at a fixed bit range, and values are stored raw, without scaling.
 */
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// AIS message 18 - Standard class B equipment position report
    /// </summary>
    public class AisMessage_18 : AAISShipPositionMessage
    {
        /// <summary>
        /// Parses an AIS message 18 from a byte array
        /// </summary>
        /// <param name="msgBytes">byte array containing the payload of the message</param>
        /// <returns>The corresponding AIS message</returns>
        public AisAssignedModeFlag ModeFlag { get; set; }

        public AisClassBMessage22Flag ClassBMessage22Flag { get; set; }

        public AisClassBBandFlag ClassBBandFlag { get; set; }

        public AisClassBDSCFlag ClassBDSCFlag { get; set; }

        public AisClassBDisplayFlag ClassBDisplayFlag { get; set; }
        
        public AisClassBUnitFlag ClassBUnitFlag { get; set; }

        public int CommunicationState { get; set; }

        public AisCommunicationStateSelectorFlag CommunicationStateSelectorFlag { get; set; }

        public static AisMessage_18 Parse(byte[] msgBytes)
        {
            AisMessage_18 tmpMessage = new AisMessage_18();
            tmpMessage.AisSog = (ushort)StringHelper.GetUInt(msgBytes, 46, 55);
            tmpMessage.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetByte(msgBytes, 56, 56);
            // Longitude spans 28 bits (57 to 84) and latitude the next 27 (85 to 111). Both are
            // read with GetInt into the inherited raw properties.
            tmpMessage.AisLongitude = StringHelper.GetInt(msgBytes, 57, 84);
            tmpMessage.AisLatitude = StringHelper.GetInt(msgBytes, 85, 111);
            tmpMessage.AisCog = (ushort)StringHelper.GetUInt(msgBytes, 112, 123);
            tmpMessage.TrueHeading = (ushort)StringHelper.GetUInt(msgBytes, 124, 132);
            tmpMessage.TimeStamp = StringHelper.GetByte(msgBytes, 133, 138);
            // Bits 139 and 140, between the timestamp and this flag, are skipped.
            tmpMessage.ClassBUnitFlag = (AisClassBUnitFlag)StringHelper.GetByte(msgBytes, 141, 141);
            tmpMessage.ClassBDisplayFlag = (AisClassBDisplayFlag)StringHelper.GetByte(msgBytes, 142, 142);
            tmpMessage.ClassBDSCFlag = (AisClassBDSCFlag)StringHelper.GetByte(msgBytes, 143, 143);
            tmpMessage.ClassBBandFlag = (AisClassBBandFlag)StringHelper.GetByte(msgBytes, 144, 144);
            tmpMessage.ClassBMessage22Flag = (AisClassBMessage22Flag)StringHelper.GetByte(msgBytes, 145, 145);
            // This is a one-bit field, so reading it with GetUInt instead of GetByte gives the
            // same 0 or 1.
            tmpMessage.ModeFlag = (AisAssignedModeFlag)StringHelper.GetUInt(msgBytes, 146, 146);
            tmpMessage.RaimFlag = (AisRAIMFlag)StringHelper.GetByte(msgBytes, 147, 147);
            tmpMessage.CommunicationStateSelectorFlag = (AisCommunicationStateSelectorFlag)StringHelper.GetByte(msgBytes, 148, 148);
            // The last 19 bits, 149 to 167, are kept as one raw number. Nothing here splits it
            // according to the selector flag read just before.
            tmpMessage.CommunicationState = (int)StringHelper.GetUInt(msgBytes, 149, 167);
            return tmpMessage;
        }
    }
}
