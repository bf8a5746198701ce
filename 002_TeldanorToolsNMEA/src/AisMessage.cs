/*
 * Holds the header common to every decoded message (id, repeat indicator and user id) and turns a
 * six-bit-per-element payload into the matching subtype. Parse reads the header once, dispatches
 * on the id to that subtype's own static Parse, and then writes the header onto the result.
 * Because of this, subtype parsers only need to decode the bits after position 37. Identify reads
 * only the header and returns a base instance without dispatching.
 */
using System;

namespace Teldanor.Tools.NMEA
{
    public class AisMessage
    {
        public Byte MessageId { get; set; }
        public Byte RepeatIndicator { get; set; }
        public UInt32 UserId { get; set; }

        public AisMessage()
        {
            this.MessageId = 0;
            this.RepeatIndicator = 0;
            this.UserId = 0;
        }

        /// <summary>
        /// Chained from the derived copy constructors, so a copy carries the header as well as the
        /// subclass fields.
        /// </summary>
        public AisMessage(AisMessage source)
        {
            this.MessageId = source.MessageId;
            this.RepeatIndicator = source.RepeatIndicator;
            this.UserId = source.UserId;
        }

        /// <summary>
        /// Decodes bits 0–5 as the id, 6–7 as the repeat indicator and 8–37 as the user id, for
        /// callers that need only the header.
        /// </summary>
        public static AisMessage Identify(byte[] msgBytes)
        {
            // Six bytes hold 36 bits, too few to reach the user id that ends at bit 37; such
            // input is rejected before any field is read.
            if (msgBytes.Length < 7) throw new AisParserException("to little data to parse VDM");

            AisMessage message = new AisMessage();

            message.MessageId = StringHelper.GetByte(msgBytes, 0, 5);
            message.RepeatIndicator = StringHelper.GetByte(msgBytes, 6, 7);
            message.UserId = StringHelper.GetUInt(msgBytes, 8, 37);

            return message;
        }

        /// <summary>
        /// Assumes zero fill bits, which only matters for the ids whose parsers take fillBits.
        /// </summary>
        static public AisMessage Parse(byte[] msgBytes)
        {
            return Parse(msgBytes, 0);
        }

        /// <summary>
        /// Throws AisParserException before anything is read if the array has fewer than seven
        /// elements. fillBits is forwarded only for ids 12, 14 and 21; every other parser gets the
        /// array alone.
        /// </summary>
        static public AisMessage Parse(byte[] msgBytes, int fillBits)
        {
            if (msgBytes.Length < 7) throw new AisParserException("to little data to parse VDM");

            byte messageId = StringHelper.GetByte(msgBytes, 0, 5);
            byte repeatIndicator = StringHelper.GetByte(msgBytes, 6, 7);
            uint sourceMmsi = StringHelper.GetUInt(msgBytes, 8, 37);
            AisMessage message = null;
            
            // Ids 1–3 share one parser, as do ids 4 and 11 and ids 7 and 13. Any other six-bit id,
            // including 0 and 27–63, falls to the default branch.
            switch (messageId)
            {
                case 1:
                case 2:
                case 3:
                    message = AisMessage_1_2_3.Parse(msgBytes);
                    break;
                case 4:
                    message = AisMessage_4_11.Parse(msgBytes);
                    break;
                case 5:
                    message = AisMessage_5.Parse(msgBytes);
                    break;
                case 6:
                    message = AisMessage_6.Parse(msgBytes);
                    break;
                case 7:
                    message = AisMessage_7_13.Parse(msgBytes);
                    break;
                case 8:
                    message = AisMessage_8.Parse(msgBytes);
                    break;
                case 9:
                    message = AisMessage_9.Parse(msgBytes);
                    break;
                case 10:
                    message = AisMessage_10.Parse(msgBytes);
                    break;
                case 11:
                    message = AisMessage_4_11.Parse(msgBytes);
                    break;
                case 12:
                    message = AisMessage_12.Parse(msgBytes, fillBits);
                    break;
                case 13:
                    message = AisMessage_7_13.Parse(msgBytes);
                    break;
                case 14:
                    message = AisMessage_14.Parse(msgBytes, fillBits);
                    break;
                case 15:
                    message = AisMessage_15.Parse(msgBytes);
                    break;
                case 16:
                    message = AisMessage_16.Parse(msgBytes);
                    break;
                case 17:
                    message = AisMessage_17.Parse(msgBytes);
                    break;
                case 18:
                    message = AisMessage_18.Parse(msgBytes);
                    break;
                case 19:
                    message = AisMessage_19.Parse(msgBytes);
                    break;
                case 20:
                    message = AisMessage_20.Parse(msgBytes);
                    break;
                case 21:
                    message = AisMessage_21.Parse(msgBytes, fillBits);
                    break;
                case 22:
                    message = AisMessage_22.Parse(msgBytes);
                    break;
                case 23:
                    message = AisMessage_23.Parse(msgBytes);
                    break;
                case 24:
                    message = AisMessage_24.Parse(msgBytes);
                    break;
                case 25:
                    message = AisMessage_25.Parse(msgBytes);
                    break;
                case 26:
                    message = AisMessage_26.Parse(msgBytes);
                    break;
                default:
                    // An unknown id is only written to the debug output and produces a bare
                    // AisMessage carrying just the header, so it raises no exception.
                    System.Diagnostics.Debug.WriteLine("userid:" + sourceMmsi + ":" + messageId);
                    message = new AisMessage();
                    break;
            }

            // The header is written last and overrides anything the subtype set, because the
            // subtype parsers here start reading at bit 38 or later.
            if (message != null)
            {
                message.MessageId = messageId;
                message.RepeatIndicator = repeatIndicator;
                message.UserId = sourceMmsi;
            }
            return message;
        }

    }
}
