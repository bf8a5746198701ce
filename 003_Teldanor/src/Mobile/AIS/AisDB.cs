/*
 * Keeps AIS_NMEA records in the file ais.db inside Folder, which must be set before
 * OpenConnection. OpenConnection opens a read-write connection and a second, read-only one to the
 * same file. CreateTables, AddTarget, UpdateTarget and FindTarget all use the read-write
 * connection, so OpenConnection must run first. DropTable deletes the whole file, so it belongs
 * before OpenConnection, as AisService calls it.
 */
using System;
using System.Linq;
using System.IO;
using SQLite;



namespace Teldanor.Mobile.AIS
{
    public class AisDB
    {
      public SQLiteConnection SqlConn;

      public SQLiteConnection ReadSqlConn;

      private string folder;

      public string Folder
      {
          get { return folder; }
          set { folder = value; }
      }

      public AisDB(string dbFolder)
      {
          folder = dbFolder;         
      }

      public AisDB()
      {
      }

      public void OpenConnection()
      {
          SqlConn = new SQLiteConnection(System.IO.Path.Combine(folder, "ais.db"), true);
          ReadSqlConn = new SQLiteConnection(System.IO.Path.Combine(folder, "ais.db"), SQLiteOpenFlags.ReadOnly, true);
      }

      public void CloseConnection()
      {
          SqlConn.Close();
          ReadSqlConn.Close();
      }

      public void CreateTables()
      {
          SqlConn.CreateTable<AIS_NMEA>(CreateFlags.None);
      }

      public void DropTable()
      {
          if (File.Exists(System.IO.Path.Combine(folder, "ais.db")))
          {
              File.Delete(System.IO.Path.Combine(folder, "ais.db"));
          }
      }

      public int AddTarget(AIS_NMEA aisObject)
      {
          // Inserts and updates lock on the connection object, so callers on different threads
          // take turns writing.
          lock (SqlConn)
          {
              return SqlConn.Insert(aisObject);
          }
      }

      public int UpdateTarget(AIS_NMEA aisObject)
      {
          lock (SqlConn)
          {
              return SqlConn.Update(aisObject);
          }
      }

      internal AIS_NMEA FindTarget(uint userId)
      {

          // The id is matched by its decimal text, so 244123456 is compared as "244123456";
          // FirstOrDefault yields null when no row matches.
          string userIdStr = userId.ToString();
          return SqlConn.Table<AIS_NMEA>().Where
              (v => v.UserId.Equals(userIdStr)).FirstOrDefault();
      }

    }
}
