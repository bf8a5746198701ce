/*
 * Opens the SQLite file AnchorPorts.db in a "db" folder under the app folder, creates the
 * AnchorPorts table, and caches the rows of its first non-empty query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Teldanor.Mobile;
using SQLite;

namespace Teldanor.MobileNav
{
    public class AnchorPortManager
    {
        Java.IO.File dir;
        Java.IO.File dirDB;
        /// <summary>
        /// Static, so the last instance created replaces the connection all instances use, and
        /// closes the one before.
        /// </summary>
        internal static SQLiteConnection DB;
        List<AnchorPorts> apList;

        public AnchorPortManager()
        {
            try
            {
                apList = new List<AnchorPorts>();

                dir = Teldanor.Mobile.MobileNav.Global.TeldanorFolder;

                dirDB = new Java.IO.File(dir + "/db");
                dirDB.Mkdirs();

                // Closes the connection an earlier instance opened before replacing it.
                DB?.Close();
                DB = new SQLiteConnection(Path.Combine(dirDB + "/", "AnchorPorts.db"));

                DB.CreateTable<AnchorPorts>();
            }
            catch (Exception e)
            {
                // Errors are only written to the console, so the constructor itself never throws.
                Console.WriteLine(e);
            }
        }

        public List<AnchorPorts> GetAllAnchorPorts()
        {
            // An empty list means no query has been made or the table was empty, so an empty table
            // is queried again on each call.
            if (apList.Count == 0)
            {
                apList = DB.Query<AnchorPorts>("SELECT * FROM AnchorPorts", new object[] { });
            }

            return apList;
        }
    }
}
