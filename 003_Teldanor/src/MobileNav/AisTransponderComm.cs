using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Teldanor.AIS.Types;
using Teldanor.Mobile.AIS;
using Teldanor.MobileNav.AIS;

namespace Teldanor.MobileNav
{
	/// <summary>
	/// Writes the voyage data to the transponder and reads it back, over TCP. The data goes as
	/// the IEC 61162-1 sentences VSD (voyage) and SSD (ship) and the inland sentences PIWWSSD
	/// (ENI, ERI ship type, length, beam) and PIWWIVD (reporting rate, blue sign, cargo, loaded,
	/// draughts, tugs, crew, passengers, personnel); a poll asks for each with $ECAIQ.
	/// </summary>
	public class AisTransponderComm
	{
		private static readonly string[] Formatters = { "VSD", "SSD", "PIWWSSD", "PIWWIVD" };
		private readonly AisVoyage voyage;

		public string Host { get; set; }
		public int Port { get; set; }

		public AisTransponderComm(AisVoyage voyage)
		{
			this.voyage = voyage;
		}

		private static string Format(FormattableString text)
		{
			return text.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The sentence with its checksum: the exclusive or of every character between $ and *.
		/// </summary>
		private static string Sentence(string body)
		{
			int checksum = body.Aggregate(0, (sum, c) => sum ^ c);
			return "$" + body + "*" + checksum.ToString("X2") + "\r\n";
		}

		private TransponderData ToData()
		{
			return new TransponderData
			{
				ERI = voyage.ENI,
				CallSign = voyage.CallSign,
				ShipName = voyage.ShipName,
				Draught = voyage.Draught,
				AirDraught = voyage.AirDraught,
				NavigationStatus = voyage.NavStat,
				AssistingTugs = (short)voyage.AssistingTugs,
				BlueSign = voyage.StatusBlueSign,
				ShipType = voyage.ShipTypeImo,
				ShipTypeInland = voyage.ShipTypeEri,
				HazardousCargo = voyage.HazardousCargo,
				Loaded = voyage.Loaded,
				PersonsOnBoard = new PersonsOnBoard(voyage.Crew, voyage.SupportingPersonnel, voyage.Passengers),
				Destination = voyage.Destination,
				ETA = voyage.ETA ?? new ETA(),
				ShipLength = voyage.Length,
				ShipBeam = voyage.Beam
			};
		}

		private IEnumerable<string> Sentences()
		{
			TransponderData d = ToData();
			yield return Sentence(Format($"ECVSD,{d.ShipType},{d.Draught:0.0},{d.PersonsOnBoard.Total},{d.Destination},{d.ETA.Hour:00}{d.ETA.Minutes:00}00.00,{d.ETA.Day:00},{d.ETA.Month:00},{(int)d.NavigationStatus},0"));
			yield return Sentence(Format($"ECSSD,{d.CallSign},{d.ShipName},,,,,{(d.ExternalGPS ? 1 : 0)},EC"));
			yield return Sentence(Format($"PIWWSSD,{d.ERI},{d.ShipTypeInland},{d.ShipLength:0.0},{d.ShipBeam:0.0}"));
			yield return Sentence(Format($"PIWWIVD,{(int)d.ReportingRate},{(int)d.BlueSign},{(int)d.HazardousCargo},{(int)d.Loaded},{d.Draught:0.00},{d.AirDraught:0.00},{d.AssistingTugs},{d.PersonsOnBoard.Crew},{d.PersonsOnBoard.Passengers},{d.PersonsOnBoard.Staff}"));
		}

		private TCIPComm Connect()
		{
			TCIPComm comm = new TCIPComm { Host = Host, Port = Port };
			comm.TCIPCommError += (sender, args) => Android.Util.Log.Error("AisTransponderComm", args.Message);
			return comm.Connect() ? comm : null;
		}

		public void PushData()
		{
			TCIPComm comm = Connect();
			if (comm != null)
			{
				foreach (string sentence in Sentences())
				{
					comm.Send(sentence);
				}
				comm.DisConnect();
			}
		}

		/// <summary>
		/// Asks for the four sentences and reads the replies into the voyage; it waits until all
		/// four are in or the transponder falls silent.
		/// </summary>
		public void PollForData()
		{
			TCIPComm comm = Connect();
			if (comm == null)
			{
				return;
			}
			var answered = new HashSet<string>();
			comm.NmeaReceived += (sender, args) =>
			{
				string formatter = Read(args.NmeaSentence.Trim());
				if (formatter != null)
				{
					answered.Add(formatter);
				}
				if (answered.Count == Formatters.Length)
				{
					comm.Quit();
				}
			};
			foreach (string formatter in Formatters)
			{
				comm.Send(Sentence("ECAIQ," + formatter));
			}
			comm.ReceiveData();
			comm.DisConnect();
		}

		/// <summary>
		/// Takes one reply with a right checksum into the voyage; gives its formatter, or null.
		/// </summary>
		private string Read(string sentence)
		{
			int star = sentence.IndexOf('*');
			if (!sentence.StartsWith("$") || star < 0 || Sentence(sentence.Substring(1, star - 1)).Trim() != sentence)
			{
				return null;
			}
			string[] f = sentence.Substring(1, star - 1).Split(',');
			string formatter = f[0].StartsWith("P") ? f[0] : f[0].Substring(2);
			switch (formatter)
			{
				case "VSD":
					voyage.ShipTypeImo = Int(f[1]);
					voyage.Draught = Number(f[2]);
					voyage.PersonsOnBoard = Int(f[3]);
					voyage.Destination = f[4];
					voyage.ETA = new ETA((short)Int(f[7]), (short)Int(f[6]), (short)Int(f[5].Substring(0, 2)), (short)Int(f[5].Substring(2, 2)));
					voyage.NavStat = (Teldanor.AIS.Types.NavigationalStatus)Int(f[8]);
					return formatter;
				case "SSD":
					voyage.CallSign = f[1];
					voyage.ShipName = f[2];
					return formatter;
				case "PIWWSSD":
					voyage.ENI = f[1];
					voyage.ShipTypeEri = Int(f[2]);
					voyage.Length = Number(f[3]);
					voyage.Beam = Number(f[4]);
					return formatter;
				case "PIWWIVD":
					voyage.StatusBlueSign = (BlueSign)Int(f[2]);
					voyage.HazardousCargo = (Teldanor.AIS.Types.HazardousCargo)Int(f[3]);
					voyage.Loaded = (LoadStatus)Int(f[4]);
					voyage.Draught = Number(f[5]);
					voyage.AirDraught = Number(f[6]);
					voyage.AssistingTugs = Int(f[7]);
					voyage.Crew = Int(f[8]);
					voyage.Passengers = Int(f[9]);
					voyage.SupportingPersonnel = Int(f[10]);
					return formatter;
			}
			return null;
		}

		private static int Int(string text)
		{
			return int.Parse(text, CultureInfo.InvariantCulture);
		}

		private static double Number(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
