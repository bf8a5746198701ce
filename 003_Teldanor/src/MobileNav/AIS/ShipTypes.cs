/*
 * Plain data classes for AIS lookups and voyage data. ShipTypeEri and ShipTypeImo pair a numeric
 * code with a description. Loaded, NavigationalStatus, ReportingRate, HazardousCargo and
 * Transponder are sqlite-net row types whose id the database assigns on insert, through the
 * PrimaryKey and AutoIncrement attributes. AisVoyage gathers one vessel's voyage and static data,
 * using enum types from Teldanor.AIS.Types.
 */
using System;
using Android.Content;
using Java.IO;
using System.ComponentModel;
using SQLite;
using Android.Content.Res;
using Android.Database;
using SQLitePCL;
using Teldanor.AIS.Types;
using Teldanor.Mobile.AIS;

namespace Teldanor.MobileNav.AIS
{
    #region ShipTypeEri

    /// <summary>
    /// Pairs an ERI ship type code with its description; unlike the row types below, it carries no
    /// key attributes.
    /// </summary>
    public class ShipTypeEri
    {
        public int id { get; set; }
        public string Description { get; set; }
    }
    #endregion

    #region ShipTypeImo

    public class ShipTypeImo
    {
        public int id { get; set; }
        public string Description { get; set; }
    }

    #endregion Ship_Type_Imo

    #region Loaded

    public class Loaded
    {
        /// <summary>
        /// The database fills id on insert, so a new row's id can be left at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Name { get; set; }
    }

    #endregion Loaded

    #region NavigationalStatus

    public class NavigationalStatus
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Name { get; set; }
    }
    #endregion NavigationalStatus

    #region ReportingRate 

    public class ReportingRate
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Name { get; set; }
    }

    #endregion ReportingRate

    #region HazardousCargo

    public class HazardousCargo
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string Name { get; set; }
        public string Enum { get; set; }
    }

    #endregion

    #region Transponder

    public class Transponder
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public string FullName { get; set; }
        public string ShortName { get; set; }
    }

    #endregion

    /// <summary>
    /// Vessel voyage record. NavStat and HazardousCargo use full namespaces because classes with
    /// the same names are declared in this namespace, and the bare names would bind to those row
    /// classes instead of the enums.
    /// </summary>
    public class AisVoyage
    {
        public int MMSI { get; set; }
        public string ENI { get; set; }
        public string CallSign { get; set; }
        public string ShipName { get; set; }
        public string Transponder { get; set; }
        public string ReportingRate { get; set; }
        public Double Draught { get; set; }
        public Double AirDraught { get; set; }
        public Teldanor.AIS.Types.NavigationalStatus NavStat { get; set; }
        public int AssistingTugs { get; set; }
        public BlueSign StatusBlueSign { get; set; }
        public int ShipTypeImo { get; set; }
        public int ShipTypeEri { get; set; }
        public Teldanor.AIS.Types.HazardousCargo HazardousCargo { get; set; }
        public LoadStatus Loaded { get; set; }
        public int Crew { get; set;}
        public int SupportingPersonnel { get; set; }
        public int Passengers { get; set;}
        public int PersonsOnBoard { get; set; }
        public string  Destination { get; set; }
        public ETA ETA { get; set; }
        public Double Length { get; set; }
        public Double Beam { get; set; }

        /// <summary>
        /// The parameterless constructor leaves every property at its default for callers that set
        /// properties one by one; the other constructor assigns each argument to the property of
        /// the same name.
        /// </summary>
        public AisVoyage() { }
        public AisVoyage(int MMSI, string ENI, string CallSign, string ShipName, string Transponder, string ReportingRate, Double Draught, Double AirDraught, Teldanor.AIS.Types.NavigationalStatus NavStat, int AssistingTugs, BlueSign StatusBlueSign, int ShipTypeImo, int ShipTypeEri, Teldanor.AIS.Types.HazardousCargo HazardousCargo, LoadStatus Loaded, int Crew, int SupportingPersonnel, int Passengers, int PersonsOnBoard, string Destination, ETA ETA, Double Length, Double Beam)
        {
            this.MMSI = MMSI;
            this.ENI = ENI;
            this.CallSign = CallSign;
            this.ShipName = ShipName;
            this.Transponder = Transponder;
            this.ReportingRate = ReportingRate;
            this.Draught = Draught;
            this.AirDraught = AirDraught;
            this.NavStat = NavStat;
            this.AssistingTugs = AssistingTugs;
            this.StatusBlueSign = StatusBlueSign;
            this.ShipTypeImo = ShipTypeImo;
            this.ShipTypeEri = ShipTypeEri;
            this.HazardousCargo = HazardousCargo;
            this.Loaded = Loaded;
            this.Crew = Crew;
            this.SupportingPersonnel = SupportingPersonnel;
            this.Passengers = Passengers;
            this.PersonsOnBoard = PersonsOnBoard;
            this.Destination = Destination;
            this.ETA = ETA;
            this.Length = Length;
            this.Beam = Beam;
        }
    }
}
