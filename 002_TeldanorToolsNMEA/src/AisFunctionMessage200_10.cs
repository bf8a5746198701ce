using System;
using System.Text;

namespace Teldanor.Tools.NMEA
{
    /// <summary>
    /// Shipdatareport
    /// </summary>
    public class AisFunctionMessage200_10 : AisFunctionMessage
    {
        //Universal Vessel Identification Number consists of IMO 
        //Ship Identification Number and 
        //Maritime Mobile Service Identity, (IMO-SIN-MMSI)
        public string UEVIN { get; set; }

        // overall vessel/combination length (in decimetres)
        public ushort ShipsLength { get; set; }  //1-100 1-2000 dm [3 300 m] [metric]

        //overall vessel/combinationbeam (in decimetres)
        public ushort ShipsWidth { get; set; }//0-40 1-1000 dm [0 102,2 m] [metric] 

        //       Ship/Combination Type
        //       Blank = No ship type available

        //00 - 19 Reserved for future use
        //20-29 WIG*
        //30    Fishing
        //31    Towing
        //32    Towing: length exceeds 200 m or breadth exceeds 25 m
        //33    Engaged in dredging or underwater operations
        //34    Engaged in diving operations
        //35    Engaged in military operations
        //36    Sailing
        //37    Pleasure Craft
        //38-39 Reserved for future use
        //40-49 High speed craft**
        //50    Pilot vessel
        //51    Search and Rescue vessel
        //52    Tug
        //53    Port Tender
        //54    Anti-pollution equipment
        //55    Law Enforcement
        //56-57 Spare - Local Vessel
        //58    Medical Transport
        //59    Noncombatant ship according to RR Resolution No. 18
        //60-69 Passenger ***
        //70-79 Cargo ***
        //80-89 Tanker ***
        //90-99 Other Type ***
        public ushort ShipOrCombinationType { get; set; }//0-99, 102, NA 

        //Hazardous category 
        //Blank = No information available
        /*
        -UNDEFINED (default) 
        -DG 1 Undefined 
        -DG 2 Undefined 
        -DG 3 Undefined 
        -IG No additional information 
        -IG 1 Undefined 
        -IG 2 Undefined 
        -IG 3 Undefined 
        -IG 4 Undefined 
        -IG 5 Undefined 
        -IG 6 Undefined 
        -IG 7 Undefined 
        -IG Z Undefined 
        -IG N Undefined 
        -IG Y Undefined 
        -IMO hazard or pollutant category A 
        -IMO hazard or pollutant category B 
        -IMO hazard or pollutant category C 
        -IMO hazard or pollutant category D 
        -No additional information 
        -Reserved 
        -1 Undefined 
        -2 Undefined 
        -X IMO standard code 
        -Y IMO recommended code 
        -Z Undefined 
        */
        public AisHazardousCargo HazardousCargo { get; set; } //0-7
       
        //Maximum present static draught 
        //1-100 1 - 2000 dm [0,1 m] [metric]
        public ushort Draught { get; set; } //1- 2000 dm 0,1 - 200m


        // Loaded/partially loaded / unloaded status
        public AisLoadStatus LoadedStatus { get; set; } // 0-3

        //Quality of speed information
        //If set (=1) the attached speed is accurate to within 0,25 kt 
        //of ground speed. If not set, accuracy is unknown
        public AisQualityInformation QualityOfSpeedInformation { get; set; } // 0 / 1
        
        //Quality of course information
        //If set (=1) the attached course is accurate to within 0,25 kt 
        //of ground speed. If not set, accuracy is unknown
        public AisQualityInformation QualityOfCourseInformation { get; set; } // 0 / 1

        //Quality of heading information
        //If set (=1) the attached heading is accurate to within ±10 deg. Or better.
        public AisQualityInformation QualityOfHeadingInformation { get; set; } // 0 / 1





        /// <summary>
        /// Field bit ranges are inclusive and relative to the offset of the application data, right
        /// after the 16-bit DAC/FI header.
        /// </summary>
        public new static AisFunctionMessage200_10 Parse(byte[] msgBytes, int offset)
        {
            AisFunctionMessage200_10 message = new AisFunctionMessage200_10();
            // Bits 16 to 63 are 48 bits, which is eight 6-bit characters.
            message.UEVIN = StringHelper.GetString(msgBytes, offset + 16, offset + 63);
            // Length is 13 bits and is kept in decimetres. For example, 1105 means 110.5 m.
            message.ShipsLength = (ushort)StringHelper.GetUInt(msgBytes, offset + 64, offset + 76);
            // Width is 10 bits, in decimetres.
            message.ShipsWidth = (ushort)StringHelper.GetUInt(msgBytes, offset + 77, offset + 86);
            // This is a 14-bit code field that is kept as a raw number and not mapped to an enum.
            message.ShipOrCombinationType = (ushort)StringHelper.GetUInt(msgBytes, offset + 87, offset + 100);
            // The hazardous cargo code is 3 bits, 0 to 7, and is cast straight to the enum with no
            // range check.
            message.HazardousCargo = (AisHazardousCargo)StringHelper.GetByte(msgBytes, offset + 101, offset + 103);
            // Draught is 11 bits, in decimetres. For example, 25 means 2.5 m.
            message.Draught = (ushort)StringHelper.GetUInt(msgBytes, offset + 104, offset + 114);
            // Load status is 2 bits, 0 to 3.
            message.LoadedStatus = (AisLoadStatus)StringHelper.GetByte(msgBytes, offset + 115, offset + 116);
            // Each quality flag below is a single bit, so the start and end index are the same.
            message.QualityOfSpeedInformation = (AisQualityInformation)StringHelper.GetByte(msgBytes, offset + 117, offset + 117);
            message.QualityOfCourseInformation = (AisQualityInformation)StringHelper.GetByte(msgBytes, offset + 118, offset + 118);
            message.QualityOfHeadingInformation = (AisQualityInformation)StringHelper.GetByte(msgBytes, offset + 119, offset + 119);
            return message;

        }
    }
}
