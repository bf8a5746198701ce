/*
 * Looks up ship type records by number in the read-only database aisTypes.db inside the given
 * folder. OpenConnection must be called before either Find method, because ReadSqlConn is null
 * until then, and changing Folder later does not reopen it. Both finders return null when nothing
 * matches.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using System.Linq;
using SQLite;

namespace Teldanor.MobileNav.AIS
{
	public class ShipTypeDb 
    {
        public SQLiteConnection ReadSqlConn;

        private string folder;
        
        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        public ShipTypeDb(string dbfolder)
        {
            folder = dbfolder;
        }

        public void OpenConnection()
        {
            ReadSqlConn = new SQLiteConnection((System.IO.Path.Combine(folder, "aisTypes.db")), SQLiteOpenFlags.ReadOnly, true);
        }

        internal ShipTypeEri FindShipTypeEri(int id)
        {
            var idstr = id.ToString();
            // The id column is compared as text with the decimal form of the number, so 80 is
            // looked up as "80" and would not match a stored "080".
            return ReadSqlConn.Table<ShipTypeEri>().Where(v => v.id.Equals(idstr)).FirstOrDefault();
        }

        internal ShipTypeImo FindShipTypeImo(int id)
        {
            var idstr = id.ToString();
            return ReadSqlConn.Table<ShipTypeImo>().Where(v => v.id.Equals(idstr)).FirstOrDefault();
        }

	}
}
