/*
 * Keeps routes in two separate SQLite files: headers in routesheader.db and detail rows in
 * routesdetail.db, linked by routeDetail.HeaderId. Every method except GetLastHeaderId locks the
 * one connection it uses, so header and detail access are serialised independently. On a new
 * folder, CreateTables must run before the other methods. Both save methods insert when Id is 0
 * and update otherwise. Deleting a header does not remove its details; DeleteDetailObjects does
 * that as a separate call.
 */
using System.Collections.Generic;
using System.Linq;
using Teldanor.Mobile;
using System.IO;
using SQLite;

namespace Teldanor.Mobile.Route
{
    public class DbRoute {

        public SQLiteConnection DbHeader;
        public SQLiteConnection DbDetail;

        public DbRoute(string path)
        {       
            // In sqlite-net, the second argument stores DateTime values as ticks.
            DbHeader = new SQLiteConnection(Path.Combine(path, "routesheader.db"), true);
            DbDetail = new SQLiteConnection(Path.Combine(path, "routesdetail.db"), true);

        }

        public void DropTable()
        { 

            DbHeader.DropTable<routeHeader>();
            DbDetail.DropTable<routeDetail>();

        }
        
        public void CreateTables()
        {
            // Create a new table
            DbHeader.CreateTable<routeHeader>(CreateFlags.AutoIncPK);

            // Create another table
            DbDetail.CreateTable<routeDetail>(CreateFlags.AutoIncPK);
        }

        /// <summary>
        /// The returned query is lazy: it runs against DbDetail when the caller enumerates it,
        /// after this method has returned.
        /// </summary>
        public IEnumerable<routeDetail> GetDetailObjects(int id) {
            lock (DbDetail)
            {
                //this query gets the RouteDetail items that match the RouteHeader items witch match the Route
                return
                    DbDetail.Table<routeDetail>().Where(s => id == s.HeaderId);
            }
        }

        public routeHeader GetHeaderObject(int id)
        {
            lock (DbHeader)
            {
                // First throws InvalidOperationException when no header has this Id.
                return DbHeader.Table<routeHeader>().First(x => x.Id == id);
            }
        }

        public routeHeader GetHeaderObject(string name)
        {
            lock (DbHeader)
            {
                // Names are not made unique here, so with duplicate names one of the matches is
                // returned; it throws when there is no match.
                return DbHeader.Table<routeHeader>().First(x => x.Name == name);
            }
        } 

        public List<routeHeader> GetHeaderObjects()
        {
    		List<routeHeader> roh = new List<routeHeader> ();
			lock (DbHeader) {
                // Returns the headers sorted by name; the empty list made above is replaced by the
                // query result.
                roh = DbHeader.Query<routeHeader>("SELECT * FROM ROUTEHEADER ORDER BY NAME").ToList<routeHeader>();
                
			}
			return roh;
		}

        public routeDetail GetDetailObject(int id)
        {
            lock (DbDetail)
            {
                // Despite its name, this returns the first detail row of the given header, and it
                // throws if the header has none.
                return DbDetail.Table<routeDetail>().First(x => x.HeaderId == id);
            }
        }

    

        public int SaveHeaderObject(routeHeader item)
        {
            lock (DbHeader)
            {

                    // An Id of 0 marks an item that has not been stored yet.
                    if (item.Id != 0)
                    {

                        // Save a particular object
                        DbHeader.Update(item);
                        return item.Id;
                    }
                    else
                    {
                        DbHeader.Insert(item);
                        // Returns the largest Id in the table as the new row's id; for example,
                        // with rows 1, 2 and 5, an auto-incremented insert gets 6, and 6 is
                        // returned.
                        return GetLastHeaderId() ;
                    }
             
            }

        }


          /// <summary>
          /// Reads all headers in descending Id order and takes the first, or returns -1 when the
          /// table is empty. It takes no lock itself; SaveHeaderObject calls it while holding
          /// DbHeader.
          /// </summary>
          public int GetLastHeaderId()
        {
            int res = -1;
            var rows = DbHeader.Query<routeHeader>("SELECT * FROM routeheader Order by id DESC");
            if (rows.Count > 0) {res = rows.FirstOrDefault().Id;}
            return res;
        }

        public int SaveDetailObject(routeDetail item)
        {
            lock (DbDetail)
            {

                if (item.Id != 0)
                {

                    // Save a particular object
                   DbDetail.Update(item);
                    return item.Id;
                }
                else
                {
                    // In sqlite-net, Insert returns the number of rows added, so a new detail
                    // yields 1 rather than an Id, unlike SaveHeaderObject.
                    return DbDetail.Insert(item);

                }

            }

        }

        public int DeleteHeaderObject(routeHeader item)
        {
            lock (DbHeader)
            {
                // Deletes by primary key and returns the number of rows removed, 0 if the Id is
                // not present.
                return DbHeader.Delete<routeHeader>(item.Id);

            }
        }

        public int DeleteDetailObject(routeDetail item)
        {
            lock (DbDetail)
            {
                return DbDetail.Delete<routeDetail>(item.Id);

            }
        }

        public void DeleteDetailObjects(int id)
        {
            lock (DbDetail)
            {
                // Removes every detail row of one header; the DELETE goes through Query, and its
                // empty result is discarded.
                DbDetail.Query<routeDetail>("DELETE FROM routedetail where HeaderId = ?", id);
            }
        }

    }

}
