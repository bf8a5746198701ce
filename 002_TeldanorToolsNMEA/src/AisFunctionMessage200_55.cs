using System;

namespace Teldanor.Tools.NMEA
{
    public class AisFunctionMessage200_55 : AisFunctionMessage
    {
        /// <summary>
        /// Gets the number of crew members on board
        /// <para>The number of crew members on board the ship. Value 255 indicates that the number of persons on board is not available.</para>
        /// </summary>
        public UInt16 CrewMembersOnBoard { get; set; }

        /// <summary>
        /// Gets the Passengers On Board
        /// <para>Total number of passengers on board (0–8190 persons).</para>
        /// </summary>
        public UInt16 PassengersOnBoard { get; set; }

        /// <summary>
        /// Gets the Ship Board Personnel On Board
        /// <para>Total number of personnel on board for fire-fighting, medical care ect (0–254 persons)</para>
        /// </summary>
        public UInt16 ShipBoardPersonnelOnBoard { get; set; }

        /// <summary>
        /// The fields are read at offset-relative bit positions; passengers take 13 bits, allowing
        /// 0 to 8191.
        /// </summary>
        public static new AisFunctionMessage200_55 Parse(Byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_55 message = new AisFunctionMessage200_55();
            message.CrewMembersOnBoard = (UInt16)StringHelper.GetUInt(msgBytes, offset + 16, offset + 23);
            message.PassengersOnBoard = (UInt16)StringHelper.GetUInt(msgBytes, offset + 24, offset + 36);
            message.ShipBoardPersonnelOnBoard = (UInt16)StringHelper.GetUInt(msgBytes, offset + 37, offset + 44);
            return message;
        }
    }
}
