/*
 * Reads the application identifier at the head of a binary AIS payload and hands the rest to a
 * type that knows that layout. Parse takes an array of 6-bit values and the bit offset where the
 * application data starts (72 from AisMessage_6, 40 from AisMessage_8). It reads a 10-bit DAC and
 * a 6-bit function id and picks a subclass parser by that pair. Each subclass parser gets the same
 * offset and reads its own fields after those first 16 bits. Parse then writes DAC and FunctionId
 * onto whatever it got, so subclass parsers need not set them.
 */
namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// nicht dokumentiert .. er soll functions ausführen .. Laternen einstellen .. In einer Meldung können auch
    /// mehrere Verschiedene Daten vorkommen .. ein Parameter ist dann die FI
    /// </summary>
    public class AisFunctionMessage
    {
        public ushort DAC { get; set; }
        public byte FunctionId { get; set; }


        /// <summary>
        /// Returns a subclass instance for a known pair and a plain AisFunctionMessage for an
        /// unknown one. It returns null only for DAC 990 with a function id other than 22.
        /// </summary>
        public static AisFunctionMessage Parse(byte[] msgBytes,int offset)
        {
            AisFunctionMessage message = null;

           
            
            // Bits offset to offset+9 inclusive give 10 bits, so a DAC up to 1023. The function id
            // takes the next 6 bits, 0 to 63.
            ushort dac = (ushort)StringHelper.GetUInt(msgBytes, offset + 0, offset + 9);
            byte fi = StringHelper.GetByte(msgBytes, offset + 10, offset + 15);
            #region DAC 200 - AISSUITE
            if (dac == 200)
            {
                switch (fi)
                {
                    case 10: message = AisFunctionMessage200_10.Parse(msgBytes, offset); break;
                    case 21: message = AisFunctionMessage200_21.Parse(msgBytes, offset); break;
                    case 22: message = AisFunctionMessage200_22.Parse(msgBytes, offset); break;
                    case 23: message = AisFunctionMessage200_23.Parse(msgBytes, offset); break;
                    case 24: message = AisFunctionMessage200_24.Parse(msgBytes, offset); break;
                    case 40: message = AisFunctionMessage200_40.Parse(msgBytes, offset); break;
                    case 55: message = AisFunctionMessage200_55.Parse(msgBytes, offset); break;
                    default:
                        { 
                        System.Diagnostics.Debug.WriteLine("dac:" + dac + " functionid:" + fi);
                        message = new AisFunctionMessage(); 
                        break;
                        }
                }
            }
            #endregion
            #region DAC 990

            else if(dac == 990)
            {
                switch (fi)
                {
                    // Status
                    case 22: message = AisFunctionMessage990_22.Parse(msgBytes, offset); break;
                    
                    // No fallback object is made here, so message stays null and the caller
                    // receives null in Data.
                    default:
                        break;
                }
            }
            #endregion
            #region DAC 1 - IMO
            else if (dac == 1)
            {
                System.Diagnostics.Debug.WriteLine("dac:" + dac + " functionid:" + fi);
                message = new AisFunctionMessage();
            }
            #endregion
            #region Andere
            else
            {
                System.Diagnostics.Debug.WriteLine("dac:" + dac + " functionid:"+ fi);
                message = new AisFunctionMessage();
            }
            #endregion

            // Füllen der einfachen Properties
            if (message != null)
            {
                message.DAC = dac;
                message.FunctionId = fi;
            }

            return message;
        }
    }
}
