using System;


namespace Teldanor.Tools.NMEA
{
    public class AisMessage_9 : ACourseSpeedMessage
    {

        public AisMessage_9()
        {
        }

        /// <summary>
        /// Gets the Communication State  ITU-R M.1371-1
        /// </summary>
        public int CommunicationState { get; set; }

        /// <summary>
        /// Gets the Communication State Selection Flag  ITU-R M.1371-1
        /// </summary>
        public AisCommunicationStateSelectorFlag CommunicationStateSelectorFlag { get; set; }
        public AisRAIMFlag RaimFlag { get; set; }
        public AisAssignedModeFlag AssignedModeFlag { get; set; }
        public AisDTEFlag Dte { get; set; }
        public AltitudeSensor AltitudeSensor { get; set; }
        public int TimeStamp { get; set; }
        public AisPositionAccuracy PositionAccuracy { get; set; }
        public UInt16 Altitude { get; set; }

        /// <summary>
        /// Same layout as the class A position report for SOG, position and COG, but bits 38-49
        /// hold altitude instead of status and rate of turn.
        /// </summary>
        public static AisMessage_9 Parse(byte[] msgBytes)
        {
            AisMessage_9 message = new AisMessage_9();
            message.Altitude = (UInt16)StringHelper.GetUInt(msgBytes, 38, 49);

            message.AisSog = (UInt16)StringHelper.GetUInt(msgBytes, 50, 59);
            message.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetUInt(msgBytes, 60, 60);

            //ITU-R M.1371-4 | 61 | 28 | Longitude in 1/10000 min (±180 °, East = positive (as per 2’s complement),
            //        West = negative (as per 2’s complement). 181= (6791AC0h) = not available = default.
            message.AisLongitude = StringHelper.GetInt(msgBytes, 61, 88);

            //ITU-R M.1371-4 | 89 | 27 | Latitude in 1/10000 min (±90 °, North = positive (as per 2’s complement), 
            //        South = negative (as per 2’s complement). 91° (3412140h) = not available = default
            message.AisLatitude = StringHelper.GetInt(msgBytes, 89, 115);

            message.AisCog = (UInt16)StringHelper.GetUInt(msgBytes, 116, 127);
            message.TimeStamp = (int)StringHelper.GetUInt(msgBytes, 128, 133);
            // Only one bit, so AltitudeSensor can take only the values 0 or 1.
            message.AltitudeSensor = (AltitudeSensor)StringHelper.GetUInt(msgBytes, 134, 134);

            // Bits 135-141 and 143-145 are not read.
            message.Dte = (AisDTEFlag)StringHelper.GetUInt(msgBytes, 142, 142);
            message.AssignedModeFlag = (AisAssignedModeFlag)StringHelper.GetUInt(msgBytes, 146, 146);

            message.RaimFlag = (AisRAIMFlag)StringHelper.GetUInt(msgBytes, 147, 147);
            message.CommunicationStateSelectorFlag = (AisCommunicationStateSelectorFlag)StringHelper.GetUInt(msgBytes, 148, 148);
            message.CommunicationState = (int)StringHelper.GetUInt(msgBytes, 149, 149 + 18);

            return message;
        }
    }
}
