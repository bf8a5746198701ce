/*
 * Wraps a sqlite-net connection to the ecdisobjects.db file that holds EcdisObjects rows. The
 * query methods lock on the connection and build their result lists before the lock is released.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SQLite;

namespace Teldanor.MobileNav
{
	public class DbObjects
	{
		public SQLiteConnection Db;

		public DbObjects(string path)
		{
			// Creating the table on open makes both a new and an existing file usable at once.
			Db = new SQLiteConnection(Path.Combine(path, "ecdisobjects.db"));
			Db.CreateTable<EcdisObjects>();
		}

		public void DropTable()
		{
			Db.DropTable<EcdisObjects>();
			Db.CreateTable<EcdisObjects>(CreateFlags.AutoIncPK);
		}

		public EcdisObjects GetObject(int id)
		{
			lock (Db)
			{
				return Db.Table<EcdisObjects>().FirstOrDefault(x => x.Id == id);
			}
		}

		public int SaveObject(EcdisObjects item)
		{
			lock (Db)
			{
				// An Id of 0 marks a row not yet stored; on insert the method returns Insert's
				// count of rows added, not the new key.
				if (item.Id != 0)
				{
					Db.Update(item);
					return item.Id;
				}
				else
				{
					return Db.Insert(item);
				}
			}
		}

		public int DeleteObject(EcdisObjects item)
		{
			lock (Db)
			{
				return Db.Delete<EcdisObjects>(item.Id);
			}
		}

		internal IEnumerable<EcdisObjects> GetPlaces()
		{
			lock (Db)
			{
				return Db.Table<EcdisObjects>().Where(s => s.Object == "TEXTS" && s.Type == 1).OrderBy(s => s.ObjectName).ToList();
			}
		}

		internal IEnumerable<EcdisObjects> GetFilteredPlaces(string filter)
		{
			lock (Db)
			{
				// The query runs inside the lock. A null filter throws.
				return Db.Table<EcdisObjects>().Where(s => s.Object == "TEXTS" && s.Type == 1 && s.ObjectName.ToUpper().Contains(filter.ToUpper())).OrderBy(s => s.ObjectName).ToList();
			}
			
		}

		internal EcdisObjects GetPlace(string name)
		{
			lock (Db)
			{
				// Matches on name alone, whatever the object kind, and returns null when nothing
				// matches.
				return Db.Table<EcdisObjects>().FirstOrDefault(x => x.ObjectName == name);
			}
		}

	}

}
