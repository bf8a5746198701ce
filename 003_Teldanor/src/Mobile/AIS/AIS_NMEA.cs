/*
 * Holds one AIS target as a SQLite row, keyed by an auto-incremented Id, with an indexed UserId
 * that the in-memory list also matches on as a string. NMEAReceiver fills it from decoded messages
 * 1-3, 5 and 8.
 */
using System;

using Teldanor;
using SQLite;

namespace Teldanor.Mobile.AIS
{

	public class AIS_NMEA {

		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public DateTime LastSeen { get; set; }
		[Indexed]
		public string UserId { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Cog { get; set; }
		/// <summary>
		/// For rows built by NMEAReceiver.SetAisNMEAList this is km/h (knots × 1.852); the own-ship
		/// Vdo record gets the decoded value unconverted.
		/// </summary>
		public double Sog { get; set; }
		public string CallSign { get; set; }
		public string Destination { get; set; }
		public string Name { get; set; }
		public int TypeOfShipInland { get; set; }
		public int TypeOfShipImo { get; set; }
		public string IMO { get; set; }
		public byte NavigationalStatus { get; set; }
		public byte BlueSign { get; set; }
		public double Rot { get; set; }
		public byte TimeStamp { get; set; }
		public ushort TrueHeading { get; set; } 
		public int Width { get; set; }
		public int Lenght { get; set; }
		public int PosrefA { get; set; }
		public int PosrefB { get; set; }
		public int PosrefC { get; set; }
		public int PosrefD { get; set; }
		/// <summary>
		/// Decoded draught divided by 100, so 250 becomes 2.5.
		/// </summary>
		public double Depth { get; set; }
		public int Height { get; set; }
		public string Eta { get; set; }
		public int Persons { get; set; }
		public int CrewMembersOnBoard { get; set; }
		public int PassengersOnBoard { get; set; }
		public int ShipBoardPersonnelOnBoard { get; set; }
		public byte DangerousCargo { get; set; }
		public byte Loaded { get; set; }
		/// <summary>
		/// "+" when the target was first added and "*" when an existing target was updated.
		/// </summary>
		public string Update { get; set; }
		
	}

}
