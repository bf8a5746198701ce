/*
 * Reads the command line as kind and value pairs and prints, for each pair, whether AisConst
 * judges the value valid. "text" goes to the text check, and every other kind is parsed as a
 * number first.
 */
using System;
using System.Globalization;
using Teldanor.Ecdis.Primitives;

// Checks the values given on the command line, e.g. "lat 90" or "text PD1234".
class Program
{
    static void Main(string[] args)
    {
        // A last argument without a value is skipped.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            bool valid = args[i] == "text" ? AisConst.ValidAISText(value) : Check(args[i], double.Parse(value, CultureInfo.InvariantCulture));
            Console.WriteLine($"{args[i]} {value}: {(valid ? "valid" : "not valid")}");
        }
    }

    static bool Check(string kind, double value)
    {
        switch (kind)
        {
            case "lat": return AisConst.ValidLat(value);
            case "lon": return AisConst.ValidLon(value);
            case "cog": return AisConst.ValidCOG(value);
            case "sog": return AisConst.ValidSOG(value);
            case "heading": return AisConst.ValidHeading(value);
            // Any kind not named above, "rot" included, is checked as a rate of turn.
            default: return AisConst.ValidROT(value);
        }
    }
}
