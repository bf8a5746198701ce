/*
 * Defines the not-defined sentinel values for AIS position and motion fields, and range checks
 * that tell whether a value is a real reading. Each sentinel lies outside its check's range, so
 * 181 fails ValidLon and 102.3 fails ValidSOG. The text checks accept only the listed character
 * set.
 */
using System;
using System.Text.RegularExpressions;

namespace Teldanor.Ecdis.Primitives
{
    public class AisConst
    {
        public const double LonNotDefined = 181;
        public const double LatNotDefined = 91;
        public const double HeadingNotDefined = 511;
        public const double ROTNotDefined = 710;
        public const double COGNotDefined = 360;
        public const double SOGNotDefined = 102.3;
        public const double MaxSOG = 102.2;

        public static bool ValidLat(double value)
        {
            return value <= 90 && value >= -90;
        }

        public static bool ValidLon(double value)
        {
            // Both bounds are strict, so 180 and -180 fail, while ValidLat accepts ±90.
            return value < 180 && value > -180;
        }

        public static bool ValidHeading(double value)
        {
            return value < COGNotDefined && value >= 0;
        }

        public static bool ValidROT(double value)
        {
            return value <= 708 && value >= -708;
        }

        public static bool ValidCOG(double value)
        {
            return value <= 359.9 && value >= 0;
        }

        public static bool ValidSOG(double value)
        {
            return value < SOGNotDefined && value >= 0;
        }

        public static string ValidAisCharacters = "0-9a-zA-Z@[\\]^_ !#$%&'()*+,-./:;<=>?";

        public static bool ValidAISText(string value)
        {
            Regex r = new Regex("[0-9a-zA-Z@\\[\\\\\\]^_ !#$%&'()*+,-./:;<=>?]+");
            Match m = r.Match(value);
            // A match can be no longer than the input, so equal length means one run of allowed
            // characters covers the whole string. An empty string also passes, because the failed
            // match has length 0.
            return m.Length == value.Length;
        }

        public static bool ValidAISTextOrEmpty(string value)
        {
            // Null is handled here because Regex.Match would throw on it.
            if (String.IsNullOrEmpty(value))
                return true;
            return ValidAISText(value);
        }
    }
}
