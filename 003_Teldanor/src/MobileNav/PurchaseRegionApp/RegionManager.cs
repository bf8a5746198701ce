/*
 * Keeps track of chart regions on the device through a Region table in Navigation.db, which
 * records each region's product id, dates, download state and unpacked directories. The
 * constructor creates the folders, opens the database into the static DB field shared by all
 * instances and wires the WebClient events, so it must run before any other member touches DB.
 * DownloadRegion fetches a region into zips/<ProductId>.zip, and progress and completion are
 * passed on through the manager's events. Unzip then expands the archive into charts/, records the
 * result in the region's row and deletes the zip. Other members add, update, query and compare
 * region rows and prune empty chart folders.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Java.IO;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Threading.Tasks;
using SQLite;
using Android.Content.Res;
using System.Linq;
using Android.Database;
using SQLitePCL;
using Teldanor.Mobile.MobileNav;

namespace Teldanor.MobileNav.PurchaseRegionApp
{
	/*
	 * Region class that is to used for the Region table on the Navigation.db
	 */

	[Table("Region")]
	public class Region
	{
		/// <summary>
		/// Assigned by the database; Update and Delete find the row by this key.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }
		/// <summary>
		/// Unique, so inserting a second row with an existing ProductId fails; AddRegion checks for
		/// a match first.
		/// </summary>
		[Unique]
		public String ProductId { get; set; }
		public String title { get; set; }
		public String description { get; set; }
		public String type { get; set; }
		public String price { get; set; }
		public Boolean downloaded { get; set; }
		public String dateAdded { get; set; }
		/// <summary>
		/// Dates are kept as strings; CheckExpirationDates parses this one with Convert.ToDateTime,
		/// so it must be in a format the current culture accepts.
		/// </summary>
		public String experationDate { get; set; }
		public String lastUpdated { get; set; }
		public String lastAvailableUpdate { get; set; }
		/// <summary>
		/// Directory names from the unpacked archive, joined with ':' by Unzip.
		/// </summary>
		public String headRegionsDirectories { get; set; }
		public double centerLat { get; set; }
		public double centerLon { get; set; }
	}

	class RegionManager
    {

		private String serverUrl = "https://navigation-server.example/api/navigation/";
		private WebClient client;
		private Java.IO.File dir;
		private Java.IO.File dirZips;
        private Java.IO.File dirSymbols;
        private Java.IO.File dirNames;
		private Java.IO.File dirDB;
		/// <summary>
		/// Static, so every RegionManager shares one connection; each new instance opens a fresh
		/// connection and replaces the previous one.
		/// </summary>
		static internal SQLiteConnection DB = null;

		public event OnDownloadCompleted DownloadCompletedEventHandler;
		public event OnDownloadProgressChanged DownloadProgressChangedEventHandler;
		public event OnRemoveRegionCompleted OnRemoveRegionCompletedEventHandler;
		public event OnRemoveRegionFailed OnRemoveRegionFailedEventHandler;

		public RegionManager()
		{
			// The navigation server's address is a setting, with the address above as its default.
			serverUrl = Android.App.Application.Context.GetSharedPreferences("ServerSettings", FileCreationMode.Private).GetString("serverUrl", serverUrl);

			//making accessible the charts folder in the tablet
			dir = Global.TeldanorFolder; //z.B.: /storage/emulated/0/Android/data/Teldanor/files/

			//making accessible the zips folder in the tablet
			dirZips = new Java.IO.File(dir.ToString() + "/zips");

			//making accessible the db folder in the tablet
			dirDB = new Java.IO.File(dir.ToString() + "/db");

			//create folders if not exist
			dir.Mkdirs();
			dirZips.Mkdirs();
            dirDB.Mkdirs();
			// Opens or creates Navigation.db in the db folder; CreateTable then creates the Region
			// table when it is absent.
			DB = new SQLiteConnection(System.IO.Path.Combine(dirDB.ToString() + "/", "Navigation.db"));
			DB.CreateTable<Region>();
            client = new WebClient();
			//create a webclient

			client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
        }
		//REF: FAN-074
		public void DownloadRegion(Region reg)
		{
            // Starts an asynchronous download and returns at once. For ProductId R1 it fetches
            // serverUrl + DownloadRegion/R1 into zips/R1.zip, the path Unzip later reads.
            client.DownloadFileAsync(new Uri(serverUrl + "DownloadRegion/" + reg.ProductId), dirZips.ToString() + "/" + reg.ProductId + ".zip");
		}

		//REF: FAN-026
		public int CountRegions()
		{
			// Loads every row and counts them in memory.
			int regCount = DB.Query<Region>("SELECT * FROM Region").Count();
			return regCount;
		}

		public Boolean AddRegion(Region reg)
		{
			//combined update and add in updateRegion() changed return value to true bc this function is used by Update PurchaseActivity and OnDowlandProgressChanged in PurchaseActivity
			Boolean regionExists = false;
			Region updReg = new Region();
			// Scans all rows for a matching ProductId; the Unique constraint means at most one can
			// match.
			foreach(Region r in GetAllRegions())
			{
				if(r.ProductId == reg.ProductId)
				{
					updReg = r;
					regionExists = true;
				}
			}
			if (!regionExists)
			{
				DB.Insert(reg);
			}
			else
			{
                // Copies every field except ID and ProductId onto the stored row, so Update finds
                // it by its existing ID.
                updReg.dateAdded = reg.dateAdded;
                updReg.description = reg.description;
                updReg.downloaded = reg.downloaded;
                updReg.experationDate = reg.experationDate;
                updReg.headRegionsDirectories = reg.headRegionsDirectories;
                updReg.lastAvailableUpdate = reg.lastAvailableUpdate;
                updReg.lastUpdated = reg.lastUpdated;
                updReg.price = reg.price;
                updReg.title = reg.title;
                updReg.type = reg.type;
                updReg.centerLat = reg.centerLat;
                updReg.centerLon = reg.centerLon;

                DB.Update(updReg);
                return true;
			}
			return true;
		}

		public Boolean UpdateRegion(Region reg)
		{
			DB.Update(reg);
			return true;
		}

		public Boolean DeleteRegion(Region reg)
		{
			DB.Delete(reg);
			return true;
		}

		public void RemoveRegion(Region reg)
		{
		}

		private void CleanDirectoriesFromMiniRegions(List<string> miniRegions)
		{
			//Foreach Mini_Region(from head region string) clean the mini_region if possible
			foreach (string reg in miniRegions)
			{
				// Each name is resolved to charts/<name>/ under the app folder.
				RemoveEmptyDirectories(dir.ToString() + "/charts/" + reg + "/");
			}
		}

		/// <summary>
		/// Deletes empty directories bottom-up: subfolders are pruned first, then the folder itself
		/// is deleted if that left it empty, and any file keeps its folder and all parents.
		/// Example: with R1/a empty and R1/b holding x.dat, a is deleted while b and R1 stay. A
		/// path that is not a directory is left alone.
		/// </summary>
		private void RemoveEmptyDirectories(string path)
		{
			Java.IO.File checkFile = new Java.IO.File(path);
			if (checkFile.IsDirectory)
			{
				Java.IO.File[] filesInDir = checkFile.ListFiles();

				//Check for no node content
				if (filesInDir.Length == 0)
				{
					checkFile.Delete();
					return;
				}

                foreach (Java.IO.File listedFile in filesInDir)
				{
					if (listedFile.IsDirectory)
					{
						RemoveEmptyDirectories(listedFile.Path);
					}
				}

				//Check again for no node content(if folder only had subfolders)
				if (checkFile.ListFiles().Length == 0)
				{
					checkFile.Delete();
				}
			}

		}
		//REF: FAN-075
		public Boolean RemoveRegions(List<Region> regs)
		{
			foreach (var reg in regs)
			{
				RemoveRegion(reg);
			}
			return true;
		}
		//REF: FAN-040
		//checks expiration date, if it is already expired begin removal
		public List<Region> CheckExpirationDates()
		{
            List<Region> expRegions = new List<Region>();
			foreach (Region reg in GetAllRegions())
			{
                //Converting to dateTime obj to be comparable
                DateTime regDate = Convert.ToDateTime(reg.experationDate);
				// Strictly before today, so a region expiring today is not listed.
				if (regDate < System.DateTime.Today)
				{
					expRegions.Add(reg);
				};
			}
            return expRegions;
		}

		public List<Region> GetAllRegions()
		{
			var PRegs = DB.Query<Region>("SELECT * FROM Region");

			return PRegs;
		}

        /// <summary>
        /// Returns the ids from the first list that appear nowhere in the second, in their original
        /// order and keeping duplicates; for [A, B, C] and [B] the result is [A, C].
        /// </summary>
        public List<String> CheckRegionsBought(List<String> region_product_ids,List<String> purchased_regions_product_ids)
		{
            //List of product ids to be returned
            List<String> regionsToBuy = new List<String>();
            //First go to each region id
            foreach (var region in region_product_ids)
            {
                bool isBought = false;
                //Check if purchased + purchase_history contains that id
                foreach (var purRegion in purchased_regions_product_ids)
                {
                    if (region == purRegion)
                    {
                        isBought = true;
                    }
                }
                if (!isBought)
                {
                    regionsToBuy.Add(region);
                }
            }
            return regionsToBuy;
		}

		/// <summary>
		/// Depth-first delete: children go first, and the first child that cannot be deleted stops
		/// the walk with false, leaving the rest in place. A plain file is simply deleted, which is
		/// how Unzip removes the zip.
		/// </summary>
		public Boolean deleteDir(Java.IO.File dir)
		{
			if (dir.IsDirectory)
			{
				string[] children = dir.List();
				for (int i = 0; i < children.Length; i++)
				{
					if (!deleteDir(new Java.IO.File(dir, children[i])))
						return false;
				}
			}
			return dir.Delete();
		}

		void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// Passes the WebClient percentage on to subscribers.
			var progress = e.ProgressPercentage;
			OnDownloadProgressChanged(progress);
		}

		void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Raises DownloadCompletedEventHandler, then disposes the WebClient created in the
			// constructor.
			DownloadCompleted();
			client.Dispose();
		}

		public async Task<Boolean> Unzip(Region reg)
		{
			String zipFile = reg.ProductId + ".zip";

			// Reads zips/<ProductId>.zip, the file DownloadRegion writes, and unpacks it into
			// charts/.
			Decompress unzipper = new Decompress(dirZips.ToString() + "/" + zipFile, dir.ToString() + "/charts/");
			//REF: FAN-021
			//unzip file and also hand the chartDir to the headregion check method after it has been unzipped
			Teldanor.MobileNav.Purchases.UnzipDirResult unzipResult = await unzipper.unzip();
			// On success the row records the unpacked directories joined by ':', downloaded as
			// true and today's short date string, then the zip is deleted. DB.Update matches by
			// reg.ID, so reg should be a row read from the table. On failure the zip and row stay
			// as they were and false is returned.
			if (unzipResult.success)
			{
				reg.headRegionsDirectories = string.Join(":", unzipResult.directories);

				reg.downloaded = true;
				reg.lastUpdated = System.DateTime.Today.ToShortDateString();
				DB.Update(reg);

				//Clean intermediate files 
				Java.IO.File file = new Java.IO.File(dirZips.ToString() + "/" + zipFile);
				deleteDir(file);
				return true;
			}
			return false;

		}

		private void DownloadCompleted()
		{
			// Events are raised only when a handler is attached.
			if (DownloadCompletedEventHandler != null)
			{
				DownloadCompletedEventHandler();
			}
		}

		private void OnDownloadProgressChanged(int per)
		{
			if (DownloadProgressChangedEventHandler != null)
			{
				DownloadProgressChangedEventHandler(per);
			}
		}

		internal bool CheckIfDownloaded(Region _thisselectedProduct)
		{
			List<Region> PRegs = new List<Region>();

			// True when any row has this ProductId, whatever its downloaded flag.
			PRegs = DB.Query<Region>("SELECT * FROM Region WHERE ProductId = ?", _thisselectedProduct.ProductId);
			if(PRegs.Count>0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Copies lastAvailableUpdate from each server entry onto the local row with the same
		/// ProductId and writes each match back; server entries without a local row are ignored.
		/// </summary>
		public void fillInUpdateDates(List<Region> regionUpdateDates)
		{
			IList<Region> LocalRegions = new List<Region>();
			LocalRegions = DB.Query<Region>("SELECT * FROM Region");

			foreach (Region serverRegion in regionUpdateDates)
			{
				foreach (Region localRegion in LocalRegions)
				{
					if(serverRegion.ProductId == localRegion.ProductId)
					{
						localRegion.lastAvailableUpdate = serverRegion.lastAvailableUpdate;
						DB.Update(localRegion);
					}
				}
			}

		}
		//REF: FAN-049
		internal async Task<Region> GetRegionByProductId(string productId)
		{
			// Contains no await, so it completes synchronously; returns the row for the id, or
			// null when none exists.
			IList<Region> Regions = new List<Region>();
			Regions = DB.Query<Region>("SELECT * FROM Region WHERE ProductId = ?", productId);
			if (Regions.Count>0)
			{
				return Regions[0];
			}
			return null;
		}


		public async Task<bool> ReadSymbols()
		{
			return true;
		}

		private async Task<bool> ReadXMLNames(StreamReader data)
		{

			return true;

		}

		public async Task<bool> ReadXMLBuoys(StreamReader data)
		{

			return true;

		}
	}
}
