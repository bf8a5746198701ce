using System;
using System.Linq;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage_1_2_3 : AAISShipPositionMessage
    {

        public AisMessage_1_2_3()
        {
        }

        /// <summary>
        /// gets the Rate of turn  ITU-R M.1371-2
        /// </summary>
        public Int16 AISRot { get; set; }

        public AisNavigationalStatus NavigationalStatus { get; set; }

        /// <summary>
        /// Decodes the encoded rate of turn as (aisrot / 4.733)²; squaring loses the sign, so it is
        /// put back afterwards. Example: 10 gives about 4.46 °/min and -10 gives about -4.46.
        /// </summary>
        public static double AisRotToRot(Int16 aisrot)
        {
            double rawrot = Math.Pow(aisrot / 4.733d, 2.0d);

            if (aisrot < 0.0)
            {
                return rawrot * -1;
            }
            else
            {
                return rawrot;
            }
        }
        /// <summary>
        /// Inverse of AisRotToRot, rounded to a whole step: 4.46 °/min becomes round(sqrt(4.46) *
        /// 4.733) = 10.
        /// </summary>
        public static Int16 RotToAisRot(double aisrot)
        {
            Int16 rawrot = (Int16)Math.Round(Math.Sqrt(Math.Abs(aisrot)) * 4.733, 0);
            if (aisrot < 0)
            {
                return (Int16)(rawrot * -1);
            }
            else
            {
                return rawrot;
            }
        }

        /// <summary>
        /// Gets the Rate of Turn in °/min. 
        /// Negative values a turn to port
        /// </summary>
        public double Rot
        {
            get
            {
                return AisRotToRot(this.AISRot);
            }
        }
        /// <summary>
        /// Get the communication state
        /// <para>ITU-R M.1371-3</para>
        /// </summary>
        public int CommunicationState { get; set; }
        public byte Spare { get; set; }
        public AisBlueSign BlueSign { get; set; }


        /// <summary>
        /// get an intance of AisMessage_1_2_3 from a string
        /// <para>(nmea string to test: !AIVDM,1,1,,A,16=:mh001UJsm@@kp@PWNwOwH0000,0*6D)</para>
        /// </summary>
        /// <param name="msgBytes">byteArray</param>
        /// <returns>instance of AisMessage_1_2_3</returns>
        public static AisMessage_1_2_3 Parse(byte[] msgBytes)
        {
            AisMessage_1_2_3 message = new AisMessage_1_2_3();

            message.NavigationalStatus = (AisNavigationalStatus)StringHelper.GetUInt(msgBytes, 38, 41);
            //Rate of turn
            message.AISRot = (Int16)StringHelper.GetInt(msgBytes, 42, 49);

            message.AisSog = (UInt16)StringHelper.GetUInt(msgBytes, 50, 59);
            message.PositionAccuracy = (AisPositionAccuracy)StringHelper.GetUInt(msgBytes, 60, 60);

            //ITU-R M.1371-4 | 61 | 28 | Longitude in 1/10000 min (±180 °, East = positive (as per 2’s complement),
            //        West = negative (as per 2’s complement). 181= (6791AC0h) = not available = default.
            message.AisLongitude = StringHelper.GetInt(msgBytes, 61, 88);

            //ITU-R M.1371-4 | 89 | 27 | Latitude in 1/10000 min (±90 °, North = positive (as per 2’s complement), 
            //        South = negative (as per 2’s complement). 91° (3412140h) = not available = default
            message.AisLatitude = StringHelper.GetInt(msgBytes, 89, 115);

            message.AisCog = (UInt16)StringHelper.GetUInt(msgBytes, 116, 127);
            message.TrueHeading = (UInt16)StringHelper.GetUInt(msgBytes, 128, 136);
            message.TimeStamp = (byte)StringHelper.GetUInt(msgBytes, 137, 142);

            message.BlueSign = (AisBlueSign)StringHelper.GetUInt(msgBytes, 143, 144);
            message.Spare = (byte)StringHelper.GetUInt(msgBytes, 145, 147);

            message.RaimFlag = (AisRAIMFlag)StringHelper.GetUInt(msgBytes, 148, 148);
            // The range 149 to 167 is inclusive and therefore 19 bits.
            message.CommunicationState = (int)StringHelper.GetUInt(msgBytes, 149, 149 + 18);
            return message;
        }
    }
}
