/*
 * Holds app-wide statics: the shared GPS simulator, the app's storage folder, and raw converters
 * between strings and bytes. GetBytes copies each UTF-16 code unit as two bytes, so "AB" becomes 4
 * bytes. GetString does the reverse and drops a trailing odd byte.
 */
using System;
using System.IO;
using Android.Content;
using Android.Content.Res;
using Teldanor.Mobile.Simulation;


namespace Teldanor.Mobile.MobileNav
{
      public static class Global
      {
          public static GPSSim GpsSimulator;

          public static byte[] GetBytes(string str)
          {
              byte[] bytes = new byte[str.Length * sizeof(char)];
              System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
              return bytes;
          }

          public static string GetString(byte[] bytes)
          {
              char[] chars = new char[bytes.Length / sizeof(char)];
              System.Buffer.BlockCopy(bytes, 0, chars, 0, chars.Length * sizeof(char));
              return new string(chars);
          }

        public static Java.IO.File TeldanorFolder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DataDirectory.AbsolutePath + 
            "/.com.teldanor.mobilenav/");
      }
}
