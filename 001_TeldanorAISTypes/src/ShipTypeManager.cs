/*
 * Builds two lookup tables of type entries: one keyed by an ERI code, one keyed by an IMO code.
 * Every display text comes from the OnGetLanguage event, called with an integer text key. Init
 * creates both lists, fills the ERI table with code pairs and texts, then fills the IMO table with
 * a type text and a category text per code. Last, it copies onto each ERI entry the IMO texts of
 * the IMO entry with the same IMOCode, so the IMO fill must finish before that copy runs.
 * UpdateLanguage repeats the three steps on the same lists, and FindIMOTypeByCode is the linear
 * lookup the copy step uses, open to callers too.
 */
using System.Collections.Generic;

namespace Teldanor.AIS.Types
{
    public class ShipTypeManager
    {
        /// <summary>
        /// Every description comes from this event: each fill step calls it at once with an integer
        /// key and stores or concatenates the value it returns. It is called without a null check,
        /// so a handler must be subscribed before Init or UpdateLanguage, or the first call throws
        /// NullReferenceException. With several handlers subscribed, the call yields only the last
        /// handler's return value.
        /// </summary>
        public event OnGetLanguage OnGetLanguage;

        /// <summary>
        /// After Init this holds 67 entries in insertion order: 8000 to 8510 first, then 1500 to
        /// 1910, so it is not sorted by code. Each entry carries its ERICode, the IMOCode it maps
        /// to, its ERIText, and the two IMO texts copied in afterwards. Several ERI codes share one
        /// IMOCode; for example 8010, 8030 and 8050 all map to 79.
        /// </summary>
        public List<ShipType> ERITypes { get; set; }
        /// <summary>
        /// After Init this holds 48 entries, one per IMOCode, with no code repeated, so a lookup by
        /// code has at most one match. These entries set only IMOCode, IMOTextType and
        /// IMOTextCategory, and leave the ERI properties unset.
        /// </summary>
        public List<ShipType> IMOTypes { get; set; }

        /// <summary>
        /// Leaves both lists null and calls no handler, so a subscriber can be attached to
        /// OnGetLanguage between construction and Init. Until Init runs, UpdateLanguage and
        /// FindIMOTypeByCode have no list to work on and throw NullReferenceException.
        /// </summary>
        public ShipTypeManager()
        {
            
        }

        /// <summary>
        /// Creates fresh lists and fills them. Calling it again replaces the list instances, so
        /// code holding the old lists keeps the old entries; UpdateLanguage differs here, because
        /// it refills the same instances.
        /// </summary>
        public void Init()
        {
            // The lists must exist before the fill methods run, because those methods append
            // through the properties and then index the new element with Count - 1.
            ERITypes = new List<ShipType>();
            IMOTypes = new List<ShipType>();

            FillWithERITypes(ERITypes);
            FillWithIMOTypes(IMOTypes);
            // Runs last because it looks up each ERI entry's IMOCode in IMOTypes. Run before the
            // IMO fill, it would find an empty table and leave every ERI entry without IMO texts.
            FillERIWithIMODescriptions();
        }

        /// <summary>
        /// Appends the fixed ERI table in blocks of four statements: add a new ShipType, then set
        /// ERICode, IMOCode and ERIText on the element just added, found at index Count - 1. The
        /// argument is only tested against null, and the entries go to the ERITypes property, which
        /// Init and UpdateLanguage pass in as that argument. Nothing clears the list here, so a
        /// second call without clearing appends a second copy of every code.
        /// </summary>
        private void FillWithERITypes(List<ShipType> list)
        {
            // A null argument skips the whole table and leaves ERITypes as it was.
            if (list != null)
            {
                // The Count - 1 index relies on nothing else adding to the list between the Add
                // and the three assignments that follow it.
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8000;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                // Single-key texts store the handler's result for that key directly; codes 8000 to
                // 8180 each use their own key, running from 2113 to 2137 in order.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2113);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8010;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2114);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8020;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2115);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8021;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2116);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8022;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2117);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8023;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2118);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8030;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2119);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8040;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2120);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8050;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2121);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8060;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2122);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8070;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2123);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8080;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2124);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8090;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2125);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8100;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2126);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8110;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2127);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8120;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2128);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8130;
                // 8130 and 8140 map to IMOCode 31, as do 8410 and 8420 further down; code 31 lies
                // in the 30 to 37 range of the IMO table, whose entries share category key 540.
                ERITypes[ERITypes.Count - 1].IMOCode = 31;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2129);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8140;
                ERITypes[ERITypes.Count - 1].IMOCode = 31;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2130);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8150;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2131);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8160;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2132);
                ERITypes.Add(new ShipType());
                // 8161 and 8162 map to IMOCode 90, while 8160 and 8163 map to 99, so neighbouring
                // ERI codes do not imply the same IMO code.
                ERITypes[ERITypes.Count - 1].ERICode = 8161;
                ERITypes[ERITypes.Count - 1].IMOCode = 90;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2133);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8162;
                ERITypes[ERITypes.Count - 1].IMOCode = 90;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2134);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8163;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2135);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8170;
                ERITypes[ERITypes.Count - 1].IMOCode = 89;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2136);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8180;
                ERITypes[ERITypes.Count - 1].IMOCode = 90;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2137);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8210;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                // From 8210 to 8290 the text joins key 2138, a literal count and a second key.
                // 8210 uses key 2139 with ", 1 ", and 8220 to 8290 use key 2140 with counts 2 up
                // to "9+". For 8220 the result is the text for 2138, then ", 2 ", then the text
                // for 2140.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 1 " + OnGetLanguage(2139);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8220;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 2 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8230;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 3 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8240;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 4 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8250;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 5 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8260;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 6 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8270;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 7 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8280;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 8 " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8290;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2138) + ", 9+ " + OnGetLanguage(2140);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8310;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                // The 83xx block starts each text with key 2143 and a count, and all of it maps to
                // IMOCode 80. 8310 then appends keys 2142 and 2144 with a space between them. 8320
                // to 8390 instead insert key 1522, a literal "1", and key 2142.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 1 " + OnGetLanguage(2142) + " " + OnGetLanguage(2144);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8320;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 2 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8330;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 3 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8340;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 4 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8350;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 5 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8360;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 6 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8370;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ", 7 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8380;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + ",8 " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8390;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2143) + " ,9+ " + OnGetLanguage(1522) + "1" + OnGetLanguage(2142);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8400;
                ERITypes[ERITypes.Count - 1].IMOCode = 52;
                // 8400 to 8420 start with key 2145 and 8430 with key 2149, each joined by ", " to
                // a second key. 2145 is also the type key of IMO entry 52, which 8400 maps to, so
                // part of its ERIText matches its copied IMOTextType.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2145) + ", " + OnGetLanguage(2146);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8410;
                ERITypes[ERITypes.Count - 1].IMOCode = 31;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2145) + ", " + OnGetLanguage(2147);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8420;
                ERITypes[ERITypes.Count - 1].IMOCode = 31;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2145) + ", " + OnGetLanguage(2148);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8430;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2149) + ", " + OnGetLanguage(2146);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8440;
                ERITypes[ERITypes.Count - 1].IMOCode = 69;
                // 8440 joins four keys with ", ". Its sub-codes 8441, 8442 and 8443 each reuse one
                // of those keys alone, and 8442 is the only one mapped to IMOCode 58 rather than
                // 69.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2150) + ", " + OnGetLanguage(2151) + ", " + OnGetLanguage(2152) + ", " + OnGetLanguage(2153);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8441;
                ERITypes[ERITypes.Count - 1].IMOCode = 69;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2151);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8442;
                ERITypes[ERITypes.Count - 1].IMOCode = 58;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2153);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8443;
                ERITypes[ERITypes.Count - 1].IMOCode = 69;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2152);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8444;
                ERITypes[ERITypes.Count - 1].IMOCode = 69;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2150) + ", " + OnGetLanguage(2154);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8450;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(588) + "," + OnGetLanguage(2155) + "," + OnGetLanguage(2156);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8460;
                ERITypes[ERITypes.Count - 1].IMOCode = 33;
                // 8460 is the only ERI code mapped to IMOCode 33.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2157);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8470;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2158);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8480;
                ERITypes[ERITypes.Count - 1].IMOCode = 30;
                // 8480 is the only ERI code mapped to IMOCode 30, and it uses key 2159, the same
                // key IMO entry 30 uses for its type. Its ERIText and its copied IMOTextType
                // therefore come from the same handler call result.
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2159);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8490;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2160);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8500;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2144) + "," + OnGetLanguage(2161) + "," + OnGetLanguage(2162);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 8510;
                ERITypes[ERITypes.Count - 1].IMOCode = 99;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2163);
                ERITypes.Add(new ShipType());
                // After 8510 the table continues with four-digit codes from 1500 upward, so list
                // order is not numeric. Code that needs entries sorted by ERICode has to sort them
                // itself.
                ERITypes[ERITypes.Count - 1].ERICode = 1500;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2164);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1510;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2165);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1520;
                ERITypes[ERITypes.Count - 1].IMOCode = 79;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2166);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1530;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2167);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1540;
                ERITypes[ERITypes.Count - 1].IMOCode = 80;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2168);
                ERITypes.Add(new ShipType());
                // 1850 maps to IMOCode 37, and 1900 and 1910 map to 49. All three codes exist in
                // IMOTypes, so these entries also receive IMO texts.
                ERITypes[ERITypes.Count - 1].ERICode = 1850;
                ERITypes[ERITypes.Count - 1].IMOCode = 37;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2169);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1900;
                ERITypes[ERITypes.Count - 1].IMOCode = 49;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2170);
                ERITypes.Add(new ShipType());
                ERITypes[ERITypes.Count - 1].ERICode = 1910;
                ERITypes[ERITypes.Count - 1].IMOCode = 49;
                ERITypes[ERITypes.Count - 1].ERIText = OnGetLanguage(2171);
            }
        }
        /// <summary>
        /// Appends one entry per IMO code with the same add-then-index-Count - 1 pattern, setting
        /// IMOCode, a type text and a category text from the handler. As in the ERI fill, the
        /// argument is only null-checked, the entries go to the IMOTypes property, and the list is
        /// not cleared first. Codes are added in ascending order from 20 to 99, but with gaps: 25
        /// to 28 are absent, for example.
        /// </summary>
        private void FillWithIMOTypes(List<ShipType> list)
        {
            if (list != null)
            {
                // In the 20, 40, 60, 70 and 80 groups, the codes ending in 1 to 4 take type keys
                // 2193 to 2196 and the code ending in 9 takes 2359. The same type text therefore
                // repeats across groups, and the category key is what tells the groups apart;
                // codes 20 to 29 share category key 2360.
                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 20;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(1024);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 21;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2193);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 22;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2194);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 23;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2195);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 24;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2196);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 29;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2359);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2360);

                IMOTypes.Add(new ShipType());
                // Codes 30 to 37 and 50 to 59 each have their own type key but share category key
                // 540, so the category text alone does not separate these two ranges.
                IMOTypes[IMOTypes.Count - 1].IMOCode = 30;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2159);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 31;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2175);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 32;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2176);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 33;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2178);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 34;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2179);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 35;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2180);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 36;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2181);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 37;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2182);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                // In the 40, 60, 70 and 80 groups the code ending in 0 uses type key 2358, whereas
                // code 20 uses 1024. Each of those groups has its own category key: 2183, 2191,
                // 2192 and 2161 in turn.
                IMOTypes[IMOTypes.Count - 1].IMOCode = 40;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2358);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 41;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2193);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 42;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2194);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 43;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2195);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 44;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2196);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 49;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2359);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2183);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 50;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2184);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 51;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2185);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 52;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2145);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 53;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2186);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 54;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2187);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 55;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2188);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 58;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2189);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 59;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2190);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(540);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 60;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2358);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 61;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2193);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 62;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2194);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 63;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2195);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 64;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2196);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 69;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2359);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2191);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 70;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2358);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 71;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2193);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 72;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2194);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 73;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2195);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 74;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2196);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 79;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2359);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2192);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 80;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2358);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 81;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2193);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 82;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2194);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 83;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2195);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 84;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2196);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 89;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2359);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                // 90 and 99 both use type key 2355 and share category key 2161 with the 80 group,
                // so their texts are identical and only IMOCode tells them apart.
                IMOTypes[IMOTypes.Count - 1].IMOCode = 90;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2355);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);

                IMOTypes.Add(new ShipType());
                IMOTypes[IMOTypes.Count - 1].IMOCode = 99;
                IMOTypes[IMOTypes.Count - 1].IMOTextType = OnGetLanguage(2355);
                IMOTypes[IMOTypes.Count - 1].IMOTextCategory = OnGetLanguage(2161);
            }
        }
        /// <summary>
        /// Copies IMO texts onto each ERI entry by looking up that entry's IMOCode in IMOTypes.
        /// Only the two IMO text properties are overwritten; ERICode, IMOCode and ERIText stay as
        /// the ERI fill set them. With the tables above, every ERI IMOCode has an IMO entry, so
        /// every ERI entry gets both texts. For example, 8021 has IMOCode 80, finds the entry with
        /// type key 2358 and category key 2161, and receives those two resolved texts.
        /// </summary>
        private void FillERIWithIMODescriptions()
        {
            // Reassigned at the start of every pass before its null check, so a match from an
            // earlier ERI entry is never carried forward.
            ShipType imo;
            // The loop changes only the entries' properties, not the list itself; adding to or
            // removing from ERITypes inside this foreach would throw InvalidOperationException.
            foreach (ShipType shipType in ERITypes)
            {
                // One linear search per ERI entry, so a full pass makes at most 67 times 48 code
                // comparisons with these tables.
                imo = FindIMOTypeByCode(shipType.IMOCode);
                // An ERI entry whose IMOCode has no IMO entry is left unchanged instead of having
                // its IMO texts cleared.
                if (imo != null)
                {
                    // Only the string references are copied. Assigning a new value later to either
                    // object's property does not change the other, because strings are immutable.
                    shipType.IMOTextCategory = imo.IMOTextCategory;
                    shipType.IMOTextType = imo.IMOTextType;
                }
            }
        }
        /// <summary>
        /// Scans IMOTypes in list order and returns the first entry whose IMOCode equals code, or
        /// null when none matches. For 37 it returns the entry with type key 2182; for 25, which
        /// the table skips, it returns null. The result is the table's own instance, so setting its
        /// properties changes the IMO table, and the next UpdateLanguage replaces it rather than
        /// updating it.
        /// </summary>
        public ShipType FindIMOTypeByCode(int code)
        {
            ShipType result = null;
            // Needs Init to have run first; while IMOTypes is still null, the foreach throws
            // NullReferenceException.
            foreach (ShipType type in IMOTypes)
            {
                if (type.IMOCode == code)
                {
                    result = type;
                    // Stops at the first hit. Because IMO codes are unique in the table, no later
                    // entry could match anyway.
                    break;
                }
            }
            // A missing code gives null rather than an exception, which is why the copy step
            // checks the result before using it.
            return result;
        }

        /// <summary>
        /// Rebuilds both tables with fresh handler calls, so every text reflects whatever the
        /// handler now returns for each key. It clears and refills the existing list instances
        /// instead of creating new ones. Code holding ERITypes or IMOTypes therefore sees the new
        /// entries, but entry objects obtained earlier are no longer in the lists and keep their
        /// old texts.
        /// </summary>
        public void UpdateLanguage()
        {
            // Clearing first stops the append-only fill methods from doubling the tables. This
            // needs Init to have created the lists, or Clear throws on null.
            ERITypes.Clear();
            IMOTypes.Clear();
            FillWithERITypes(ERITypes);
            FillWithIMOTypes(IMOTypes);
            // Same order as Init: the copy must follow both fills, so that it reads the newly
            // fetched IMO texts rather than an empty table.
            FillERIWithIMODescriptions();
        }
    }
}
