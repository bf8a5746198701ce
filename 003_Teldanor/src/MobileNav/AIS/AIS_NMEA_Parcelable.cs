/*
 * A snapshot of one AIS vessel record that can travel through an Android Parcel, for example
 * inside an Intent or Bundle. WriteToParcel writes every property in a fixed order, and the
 * private Parcel constructor reads them back in exactly that order. The static CREATOR, exported
 * to Java, wraps that constructor so Android can rebuild instances. Adding, removing or reordering
 * a property means changing both methods the same way, or every later field is read from the wrong
 * position. The public constructors build instances directly from values.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Teldanor.MobileNav.AIS {
    public sealed class AIS_NMEA_Parcelable : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// ExportField makes this method's result appear to Java as the static CREATOR field, which
        /// Android looks up by that exact name when unparcelling.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<AIS_NMEA_Parcelable> GetCreator()
        {
            return _creator;
        }

        /// <summary>
        /// One creator is shared by all instances; its function calls the private Parcel
        /// constructor.
        /// </summary>
        private static readonly GenericParcelableCreator<AIS_NMEA_Parcelable> _creator
            = new GenericParcelableCreator<AIS_NMEA_Parcelable>((parcel) => new AIS_NMEA_Parcelable(parcel));

        public int         Id                     { get; set; }
        public DateTime    LastSeen               { get; set; }
        public string      UserId                 { get; set; }
        public double      Latitude               { get; set; }
        public double      Longitude              { get; set; }
        public double      Cog                    { get; set; }
        public double      Sog                    { get; set; }
        public string      CallSign               { get; set; }
        public string      Destination            { get; set; }
        public string      Name                   { get; set; }
        public int         TypeOfShipInland       { get; set; }
        public int         TypeOfShipImo          { get; set; }
        public string      IMO                    { get; set; }
        public byte        NavigationalStatus     { get; set; } 
        public byte        BlueSign               { get; set; }   
        public double      Rot                    { get; set; }
        public byte        TimeStamp              { get; set; }
        public ushort      TrueHeading            { get; set; }
        public int         Width                  { get; set; }
        /// <summary>
        /// The property is spelled Lenght; the constructor's Length parameter fills it.
        /// </summary>
        public int         Lenght                 { get; set; }
        public int         PosrefA                { get; set; }
        public int         PosrefB                { get; set; }
        public int         PosrefC                { get; set; }
        public int         PosrefD                { get; set; }
        public double      Depth                  { get; set; }
        public int         Height                 { get; set; }
        public string      Eta                    { get; set; }
        public int         Persons                { get; set; }
        public byte        DangerousCargo         { get; set; }
        public byte        Loaded                 { get; set; }
        public string      Update                 { get; set; }
   

        /// <summary>
        /// Needed because GenericParcelableCreator constrains its type argument to have a
        /// parameterless constructor.
        /// </summary>
        public AIS_NMEA_Parcelable () {}

        /// <summary>
        /// Arguments are positional in the same order as the properties; TypeOfShipInLand differs
        /// from the property only in case.
        /// </summary>
        public AIS_NMEA_Parcelable (int Id, DateTime LastSeen, string UserId, double Latitude, double Longitude, double Cog, double Sog, string CallSign, string Destination, string Name, 
                                    int TypeOfShipInLand, int TypeOfShipImo, string IMO, byte NavigationalStatus, byte BlueSign, double Rot, byte TimeStamp, ushort TrueHeading, int Width, int Length,
                                    int PosrefA, int PosrefB, int PosrefC, int PosrefD, double Depth, int Height, string Eta, int
            Persons, byte DangerousCargo, byte Loaded, string Update)
        {
        this.Id = Id;
        this.LastSeen = LastSeen;
        this.UserId = UserId;
        this.Latitude = Latitude;
        this.Longitude = Longitude;
        this.Cog = Cog;
        this.Sog = Sog;
        this.CallSign = CallSign;
        this.Destination = Destination;
        this.Name = Name;
            TypeOfShipInland = TypeOfShipInLand;
        this.TypeOfShipImo = TypeOfShipImo;
        this.IMO = IMO;
        this.NavigationalStatus = NavigationalStatus;
        this.BlueSign = BlueSign;
        this.Rot = Rot;
        this.TimeStamp = TimeStamp;
        this.TrueHeading = TrueHeading;
        this.Width = Width;
            this.Lenght = Length;
        this.PosrefA = PosrefA;
        this.PosrefB = PosrefB;
        this.PosrefC = PosrefC;
        this.PosrefD = PosrefD;
        this.Depth = Depth;
        this.Height = Height;
        this.Eta = Eta;
        this.Persons = Persons;
        this.DangerousCargo = DangerousCargo;
        this.Loaded = Loaded;
        this.Update = Update;
    }

    /// <summary>
    /// Reads each value in the order WriteToParcel wrote it; any mismatch shifts all later fields.
    /// </summary>
    private AIS_NMEA_Parcelable(Parcel inp)
    {
        this.Id = inp.ReadInt();
        // LastSeen travels as text: ToString on write and Convert.ToDateTime on read, both in the
        // current culture. The default format has no fractional seconds, so 12:00:00.750 comes
        // back as 12:00:00.
        this.LastSeen = Convert.ToDateTime(inp.ReadString());
        this.UserId = inp.ReadString();
        this.Latitude = inp.ReadDouble();
        this.Longitude = inp.ReadDouble();
        this.Cog = inp.ReadDouble();
        this.Sog = inp.ReadDouble();
        this.CallSign = inp.ReadString();
        this.Destination = inp.ReadString();
        this.Name = inp.ReadString();
        TypeOfShipInland = inp.ReadInt();
        this.TypeOfShipImo = inp.ReadInt();
        this.IMO = inp.ReadString();
        // Parcel bytes are signed, and Convert.ToByte throws OverflowException for a negative
        // value. The write side already limits these fields to 0 to 127.
        this.NavigationalStatus = Convert.ToByte(inp.ReadByte());
        this.BlueSign = Convert.ToByte(inp.ReadByte());
        this.Rot = inp.ReadDouble();
        this.TimeStamp = Convert.ToByte(inp.ReadByte());
        // The heading was written as an int, and Convert.ToUInt16 brings it back to ushort; any
        // value written from a ushort fits.
        this.TrueHeading = Convert.ToUInt16(inp.ReadInt());
        this.Width = inp.ReadInt();
        this.Lenght = inp.ReadInt();
        this.PosrefA = inp.ReadInt();
        this.PosrefB = inp.ReadInt();
        this.PosrefC = inp.ReadInt();
        this.PosrefD = inp.ReadInt();
        this.Depth = inp.ReadDouble();
        this.Height = inp.ReadInt();
        this.Eta = inp.ReadString();
        this.Persons = inp.ReadInt();
        this.DangerousCargo = Convert.ToByte(inp.ReadByte());
        this.Loaded = Convert.ToByte(inp.ReadByte());
        this.Update = inp.ReadString();

	}

       public int DescribeContents()
        {
            // Returning 0 states that the parcel holds no file descriptors.
            return 0;
        }

        /// <summary>
        /// Writes every property in the order the Parcel constructor reads them.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteInt(this.Id);
            dest.WriteString(this.LastSeen.ToString());
            dest.WriteString(this.UserId);
            dest.WriteDouble(this.Latitude);
            dest.WriteDouble(this.Longitude);
            dest.WriteDouble(this.Cog);
            dest.WriteDouble(this.Sog);
            dest.WriteString(this.CallSign);
            dest.WriteString(this.Destination);
            dest.WriteString(this.Name);
            dest.WriteInt(TypeOfShipInland);
            dest.WriteInt(this.TypeOfShipImo);
            dest.WriteString(this.IMO);
            // Convert.ToSByte throws OverflowException for values above 127, so each byte property
            // must stay within 0 to 127 to be written. For example, 15 round-trips, while 200
            // throws here.
            dest.WriteByte(Convert.ToSByte(this.NavigationalStatus));
            dest.WriteByte(Convert.ToSByte(this.BlueSign));
            dest.WriteDouble(this.Rot);
            dest.WriteByte(Convert.ToSByte(this.TimeStamp));
            // The ushort widens to int without loss, giving the int that the reader narrows back.
            dest.WriteInt(this.TrueHeading);
            dest.WriteInt(this.Width);
            dest.WriteInt(this.Lenght);
            dest.WriteInt(this.PosrefA);
            dest.WriteInt(this.PosrefB);
            dest.WriteInt(this.PosrefC);
            dest.WriteInt(this.PosrefD);
            dest.WriteDouble(this.Depth);
            dest.WriteInt(this.Height);
            dest.WriteString(this.Eta);
            dest.WriteInt(this.Persons);
            dest.WriteByte(Convert.ToSByte(this.DangerousCargo));
            dest.WriteByte(Convert.ToSByte(this.Loaded));
            dest.WriteString(this.Update);




        }
    }
}
