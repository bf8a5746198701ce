/*
 * Row type for the objects table: sqlite-net maps each public property to a column, and the
 * database assigns Id on insert.
 */
using System;

using SQLite;

namespace Teldanor.MobileNav
{
	public class EcdisObjects
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public double Lat { get; set; }

		public double Lon { get; set; }

		public string Object { get; set; }

		public string ObjectName { get; set; }

		public string Code { get; set; }

		public string Regio { get; set; }

		public int Type { get; set; }
	}
}
