/*
 * Turns NMEA text from a TCIPComm connection into AIS target data and events. Each sentence
 * arrives in TCIP_NmeaReceived on the thread that called StartReading. VDO sentences (own ship)
 * update the single Vdo record. VDM sentences (other ships) are range-checked against Vdo's
 * position and then merged into AisDataItems or the AisDb, depending on StoreInDB. Connect or
 * ReConnect must succeed before StartReading, which blocks until reading ends. TCIPComm errors and
 * status changes are passed on as NmeaReceivedError and NmeaReceivedStatus.
 */
using System;
using System.Collections.Generic;
using Teldanor;
using Teldanor.Tools.NMEA;

namespace Teldanor.Mobile.AIS
{
	public delegate void NmeaReceivedHandler(object sender, NmeaReceivedEventArgs args);
	public delegate void NmeaVDOReceivedHandler(object sender, NmeaMessIdReceivedEventArgs args);
	public delegate void NmeaVDMReceivedHandler(object sender, NmeaMessIdReceivedEventArgs args);
	public delegate void NmeaReceivedErrorhandler(object sender, NmeaReceivedErrorEventArgs args);
	public delegate void NmeaReceivedStatusHandler(object sender, NmeaReceivedStatusEventArgs args);
	public class NmeaReceivedEventArgs : EventArgs
	{
		public String NmeaSentence;
	}
	public class NmeaMessIdReceivedEventArgs : EventArgs
	{
		public String MessageId;
	}
	public class NmeaReceivedErrorEventArgs : EventArgs
	{
		public String Message;
	}
	public class NmeaReceivedStatusEventArgs : EventArgs
	{
		public TCIPCommStatus Status;
	}

	public class NMEAReceiver
	{
		/// <summary>
		/// Only read or written when FStoreInDB is true; it must then be set before VDM sentences
		/// arrive.
		/// </summary>
		private AisDB FDb;
		public TCIPComm TCIPConnection;
		private bool FStoreInDB;
		private bool FAllowVDO;
		private bool FAllowVDM;
		/// <summary>
		/// Radius in kilometres used by CheckRange; left at 0, only position reports at exactly
		/// Vdo's position pass.
		/// </summary>
		private int FRange;
		private AISParser Parser;
		/// <summary>
		/// Own-ship state; the constructor seeds a starting position so CheckRange has a reference
		/// point before the first VDO position report.
		/// </summary>
		public AIS_NMEA Vdo;
		/// <summary>
		/// Cap on AisDataItems; inserting the 501st target drops the last one.
		/// </summary>
		private const int MAX_ITEMS = 500;
		/// <summary>
		/// Ordered most recently updated first, because updates and inserts both go to index 0.
		/// </summary>
		public List<AIS_NMEA> AisDataItems = new List<AIS_NMEA>();
		PositionHandler posHandler = new PositionHandler();

		public AisDB Db
		{
			get { return FDb; }
			set { FDb = value; }
		}

		public int Range
		{
			get { return FRange; }
			set { FRange = value; }
		}

		public bool StoreInDB
		{
			get { return FStoreInDB; }
			set { FStoreInDB = value; }
		}

		public bool AllowVDO
		{
			get { return FAllowVDO; }
			set { FAllowVDO = value; }
		}

		public bool AllowVDM
		{
			get { return FAllowVDM; }
			set { FAllowVDM = value; }
		}
		
		public event NmeaVDOReceivedHandler NmeaVDOReceived;
		public event NmeaVDMReceivedHandler NmeaVDMReceived;
		public event NmeaReceivedErrorhandler NmeaReceivedError;
		public event NmeaReceivedStatusHandler NmeaReceivedStatus;

        public NMEAReceiver()
		{
			TCIPConnection = new TCIPComm();
			Parser = new AISParser();
			Vdo = new AIS_NMEA();
			Vdo.Latitude = 52;
			Vdo.Longitude = 4;
		}

		/// <summary>
		/// Handlers are attached only when the connection succeeds. Disconnect detaches one copy of
		/// each, so pair every successful Connect or ReConnect with a Disconnect, or each sentence
		/// is handled once per extra subscription.
		/// </summary>
		public Boolean Connect(string ip, int port)
		{
			Boolean Status;
			TCIPConnection.Port = port;
			TCIPConnection.Host = ip;
			Status = TCIPConnection.Connect();
			if(Status)
			{
				TCIPConnection.NmeaReceived += new NmeaReceivedHandler(TCIP_NmeaReceived);
				TCIPConnection.TCIPCommError += new TCIPCommErrorHandler(TCIPCommError);
				TCIPConnection.TCIPStatusChanged += new TCIPCommStatusHandler(TCIPStatusChanged);
			}
			return Status;
		}

		/// <summary>
		/// Reuses the Host and Port left on TCIPConnection by an earlier Connect.
		/// </summary>
		public Boolean ReConnect()
		{
			Boolean Status = false;

			Status = TCIPConnection.Connect();
			if(Status)
			{
				TCIPConnection.NmeaReceived += new NmeaReceivedHandler(TCIP_NmeaReceived);
				TCIPConnection.TCIPCommError += new TCIPCommErrorHandler(TCIPCommError);
				TCIPConnection.TCIPStatusChanged += new TCIPCommStatusHandler(TCIPStatusChanged);
			}
			return Status;
		}

		public void Disconnect()
		{
			TCIPConnection.NmeaReceived -= new NmeaReceivedHandler(TCIP_NmeaReceived);
			TCIPConnection.TCIPCommError -= new TCIPCommErrorHandler(TCIPCommError);
			TCIPConnection.TCIPStatusChanged -= new TCIPCommStatusHandler(TCIPStatusChanged);
			TCIPConnection.DisConnect();
		}

		/// <summary>
		/// Blocks the calling thread inside TCIPComm.ReceiveData until Quit, Disconnect, a lost
		/// connection or about 10 s of silence ends the loop.
		/// </summary>
		public void StartReading()
		{
			TCIPConnection.ReceiveData();
		}
		
		
		private void TCIP_NmeaReceived(object sender, NmeaReceivedEventArgs args)
		{
			// Sentences shorter than 6 characters cannot hold the type field checked next, so they
			// are dropped.
			if (args.NmeaSentence == null || args.NmeaSentence.Length < 6)
			{
				return;
			}
			// Characters 3-5 are the sentence type after the start character and two-letter
			// talker, e.g. "!AIVDM,..." gives "VDM".
			if (args.NmeaSentence.Substring(3, 3) == "VDO")
			{
				if (FAllowVDO)
				{
					AisMessage mess0 = null;
					AisVDMMessage voy = null;
					try
					{
						// Any decoding or cast failure in this block is caught below and only
						// logged, and no event is raised for that sentence.
						voy = Parser.ParseVDM(args.NmeaSentence);
						if (voy != null)
						{
							mess0 = voy.DecodedMessage;
							// Only ids 1-3, 5 and 8 change Vdo and raise NmeaVDOReceived; any
							// other id is ignored.
							if (mess0.MessageId >= 1 && mess0.MessageId <= 3)
							{
								Vdo.UserId = mess0.UserId.ToString();
								AisMessage_1_2_3 mess1_2_3 = mess0 as AisMessage_1_2_3;
								Vdo.TimeStamp = mess1_2_3.TimeStamp;
								Vdo.TrueHeading = mess1_2_3.TrueHeading;
								Vdo.Rot = mess1_2_3.Rot;
								Vdo.Latitude = mess1_2_3.Latitude;
								Vdo.Longitude = mess1_2_3.Longitude;
								Vdo.Cog = mess1_2_3.Cog;
								Vdo.Sog = mess1_2_3.Sog;
								if (NmeaVDOReceived != null)
								{
									NmeaVDOReceived(this, new NmeaMessIdReceivedEventArgs { MessageId = mess0.MessageId.ToString() });
								}
								mess1_2_3 = null;
							}
							else if (mess0.MessageId == 5)
							{
								AisMessage_5 mess5 = mess0 as AisMessage_5;
								Vdo.Name = mess5.Name;
								Vdo.Destination = mess5.Destination;
								Vdo.CallSign = mess5.CallSign;
								Vdo.IMO = mess5.ImoNumber.ToString();
								Vdo.TypeOfShipImo = mess5.TypeOfShip;
								Vdo.PosrefA = mess5.PosrefA;
								Vdo.PosrefB = mess5.PosrefB;
								Vdo.PosrefC = mess5.PosrefC;
								Vdo.PosrefD = mess5.PosrefD;
								// Fields are joined without padding, so day 5, month 7, 09:03
								// becomes "5/7 9:3".
								Vdo.Eta = mess5.EtaDay.ToString() + "/" + mess5.EtaMonth.ToString() + " " +
									mess5.EtaHour.ToString() + ":" + mess5.EtaMinute.ToString();

								if (NmeaVDOReceived != null)
								{
									NmeaVDOReceived(this, new NmeaMessIdReceivedEventArgs { MessageId = mess0.MessageId.ToString() });
								}
								mess5 = null;
							}
							else if (mess0.MessageId == 8)
							{
								AisMessage_8 mess8 = mess0 as AisMessage_8;
								Vdo.UserId = mess8.UserId.ToString();
								// Function ids 10, 21 and 55 fill different fields. Any other
								// function id leaves Vdo unchanged, but NmeaVDOReceived is still
								// raised below.
								if (mess8.Data.FunctionId == 10)
								{
									AisFunctionMessage200_10 mess200_10 = mess8.Data as AisFunctionMessage200_10;
									Vdo.TypeOfShipInland = Convert.ToInt32(mess200_10.ShipOrCombinationType);
									Vdo.Depth = Convert.ToDouble(mess200_10.Draught) / 100;
									Vdo.DangerousCargo = Convert.ToByte(mess200_10.HazardousCargo);
									Vdo.Loaded = Convert.ToByte(mess200_10.LoadedStatus);
									// Integer division truncates, so a decoded 1105 is stored as
									// 110.
									Vdo.Lenght = mess200_10.ShipsLength / 10;
									Vdo.Width = mess200_10.ShipsWidth / 10;
								}
								if (mess8.Data.FunctionId == 21)
								{
									AisFunctionMessage200_21 mess200_21 = mess8.Data as AisFunctionMessage200_21;
									Vdo.Height = mess200_21.AirDraught;
									Vdo.Eta = mess200_21.EtaDay.ToString() + "/" + mess200_21.EtaMonth.ToString() + " " +
										mess200_21.EtaHour.ToString() + ":" + mess200_21.EtaMinute.ToString();
								}
								if (mess8.Data.FunctionId == 55)
								{
									AisFunctionMessage200_55 mess200_55 = mess8.Data as AisFunctionMessage200_55;
									Vdo.CrewMembersOnBoard = mess200_55.CrewMembersOnBoard;
									Vdo.PassengersOnBoard = mess200_55.PassengersOnBoard;
									Vdo.ShipBoardPersonnelOnBoard = mess200_55.ShipBoardPersonnelOnBoard;
									// Persons is the sum of the three counts, e.g. 3 crew + 12
									// passengers + 1 personnel = 16.
									Vdo.Persons = mess200_55.CrewMembersOnBoard + mess200_55.PassengersOnBoard + mess200_55.ShipBoardPersonnelOnBoard;
								}
								if (NmeaVDOReceived != null)
								{
									NmeaVDOReceived(this, new NmeaMessIdReceivedEventArgs { MessageId = mess0.MessageId.ToString() });
								}
							}
						}
					}
					catch (Exception ex)
					{
						Android.Util.Log.Error("*** Parse VDO error: ", ex.Message);
					}
					finally
					{
						mess0 = null;
						voy = null;
					}

				}
			}

			else if (args.NmeaSentence.Substring(3, 3) == "VDM")
			{
				if (FAllowVDM)
				{
					AisMessage mess0 = null;
					AisVDMMessage voy = null;

					try
					{
						voy = Parser.ParseVDM(args.NmeaSentence);
						if (voy != null)
						{
							mess0 = voy.DecodedMessage;
							if (mess0 != null)
							{
								// In range, the target is merged and NmeaVDMReceived is raised
								// only if the merge reported a change. Out of range, an in-memory
								// target is removed so the list holds only nearby ships; database
								// rows are left in place.
								if (CheckRange(mess0))
								{
									if (UpdateVDMList(mess0.UserId, mess0))
									{
										if (NmeaVDMReceived != null)
										{
											NmeaVDMReceived(this, new NmeaMessIdReceivedEventArgs { MessageId = mess0.MessageId.ToString() });
										}
									}
								}
								else
								{
									if (!FStoreInDB)
									{
										AIS_NMEA ais;
										ais = AisDataItems.Find(x => x.UserId == mess0.UserId.ToString());
										if (ais != null)
										{
											AisDataItems.Remove(ais);
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						Android.Util.Log.Error("*** Parse VDM error: ", ex.Message);
					}
					finally
					{
						mess0 = null;
						voy = null;
					}

				}
			}
			else
			{
				if(args.NmeaSentence.Length >= 8 && (args.NmeaSentence.Substring(1, 7) == "PIWWSSD" || (args.NmeaSentence.Substring(1, 7) == "PIWWVSD")
					|| (args.NmeaSentence.Substring(args.NmeaSentence.Length - 3) == "VSD")
					|| args.NmeaSentence.Substring(1, 7) == "PNAUSCA"
					|| args.NmeaSentence.Substring(1, 7) == "PNAUSCD"
					|| args.NmeaSentence.Substring(1, 7) == "PNAUTSI"
					|| args.NmeaSentence.Substring(1, 7) == "PNAUMID"
					|| args.NmeaSentence.Substring(1, 7) == "PNAUASD"
					|| (args.NmeaSentence.Substring(args.NmeaSentence.Length - 3) == "SSD")
					|| args.NmeaSentence.Substring(1, 7) == "PNAUDAC"
					|| args.NmeaSentence.Substring(1, 7) == "PIWWIVD"
					|| (args.NmeaSentence.Substring(args.NmeaSentence.Length - 4) == "PSTT")
					|| args.NmeaSentence.Substring(1, 4) == "PL3A"))
				{

				}
			}
		}
		
		/// <summary>
		/// Only messages 1-3 carry a position, so every other message passes. For example, with
		/// Range 20 a target 25 km away fails and one 15 km away passes.
		/// </summary>
		private Boolean CheckRange(AisMessage mess0)
		{
			Boolean Status = true;
			if (mess0.MessageId >= 1 && mess0.MessageId <= 3)
			{
				Position from = new Position(((AisMessage_1_2_3)mess0).Latitude, ((AisMessage_1_2_3)mess0).Longitude);
				Position to = new Position(Vdo.Latitude, Vdo.Longitude);
				if (posHandler.CalculateDistance(from, to, DistanceType.Kilometers) > FRange)
				{
					Status = false;
				}
				from = null;
				to = null;
			}
			return Status;
		}

		/// <summary>
		/// Looks the target up by UserId in the list or the database. An existing target is
		/// refreshed, marked "*" and moved to the front (or written back), and the method returns
		/// true for any message type. An unknown target is added as "+" only if SetAisNMEAList
		/// recognised the message. So a message 4 from a new UserId returns false and adds nothing.
		/// </summary>
		private bool UpdateVDMList(uint userId, AisMessage message)
		{
			Boolean Status = false;
			AIS_NMEA vdm = null;
			if (!FStoreInDB)
			{
				vdm = AisDataItems.Find(x => x.UserId == userId.ToString());
			}
			else
			{
				vdm = FDb.FindTarget(userId);
			}

			if (vdm != null)
			{
				SetAisNMEAList(vdm, message);
				vdm.Update = "*";
				if (!FStoreInDB)
				{
					AisDataItems.Remove(vdm);
					AisDataItems.Insert(0, vdm);
				}
				else
				{
					FDb.UpdateTarget(vdm);

				}

				Status = true;
			}
			else
			{
				AIS_NMEA vdmnew = new AIS_NMEA();
				if (SetAisNMEAList(vdmnew, message))
				{
					vdmnew.Update = "+";
					if (!FStoreInDB)
					{
						AisDataItems.Insert(0, vdmnew);
						// Because updates move targets to the front, the item dropped here is the
						// one least recently updated.
						if (AisDataItems.Count > MAX_ITEMS)
						{
							AisDataItems.RemoveAt(AisDataItems.Count -1);
						}

					}
					else
					{
						FDb.AddTarget(vdmnew);
					}
					Status = true;
				}
				vdmnew = null;
			}
			vdm = null;
			return Status;
		}
		
		/// <summary>
		/// Copies the message fields onto the record and returns true only for message types 1-3, 5
		/// or 8. LastSeen is set to local time before the type is checked, so it changes even when
		/// false is returned.
		/// </summary>
		private Boolean SetAisNMEAList(AIS_NMEA vdm, AisMessage message)
		{
			Boolean Status = false;
			var mess1_2_3 = message as AisMessage_1_2_3;
			AisMessage_5 mess5 = message as AisMessage_5;
			AisMessage_8 mess8 = message as AisMessage_8;


			vdm.LastSeen = DateTime.Now;
			if (mess1_2_3 != null)
			{
				vdm.UserId = mess1_2_3.UserId.ToString();
				vdm.Latitude = mess1_2_3.Latitude;
				vdm.Longitude = mess1_2_3.Longitude;
				vdm.Cog = mess1_2_3.Cog;
				// Sog is stored in km/h, e.g. 10 knots becomes 18.52.
				vdm.Sog = mess1_2_3.Sog * 1.852;
				vdm.NavigationalStatus = Convert.ToByte(mess1_2_3.NavigationalStatus);
				vdm.BlueSign = Convert.ToByte(mess1_2_3.BlueSign);
				vdm.Rot = mess1_2_3.Rot;
				Status = true;

			}
			mess1_2_3 = null;

			if (mess5 != null)
			{
				vdm.UserId = mess5.UserId.ToString();
				vdm.Name = mess5.Name;
				vdm.CallSign = mess5.CallSign;
				vdm.Destination = mess5.Destination;
				vdm.TypeOfShipImo = Convert.ToInt32(mess5.TypeOfShip);
				vdm.IMO = mess5.ImoNumber.ToString();
				vdm.PosrefA = mess5.PosrefA;
				vdm.PosrefB = mess5.PosrefB;
				vdm.PosrefC = mess5.PosrefC;
				vdm.PosrefD = mess5.PosrefD;
				vdm.Eta = mess5.EtaDay.ToString() + "/" + mess5.EtaMonth.ToString() + " " +
					mess5.EtaHour.ToString() + ":" + mess5.EtaMinute.ToString();

				Status = true;
			}

			mess5 = null;
			if (mess8 != null)
			{
				vdm.UserId = mess8.UserId.ToString();
				if (mess8.Data.FunctionId == 10)
				{
					AisFunctionMessage200_10 mess200_10 = mess8.Data as AisFunctionMessage200_10;
					vdm.TypeOfShipInland = Convert.ToInt32(mess200_10.ShipOrCombinationType);
					// Same scaling as the VDO branch: decoded draught / 100, and length and width
					// / 10 with truncation.
					vdm.Depth = Convert.ToDouble(mess200_10.Draught) / 100;
					vdm.DangerousCargo = Convert.ToByte(mess200_10.HazardousCargo);
					vdm.Loaded = Convert.ToByte(mess200_10.LoadedStatus);
					vdm.Lenght = mess200_10.ShipsLength / 10;
					vdm.Width = mess200_10.ShipsWidth / 10;
				}
				if (mess8.Data.FunctionId == 21)
				{
					AisFunctionMessage200_21 mess200_21 = mess8.Data as AisFunctionMessage200_21;
					vdm.Height = mess200_21.AirDraught;
					vdm.Eta = mess200_21.EtaDay.ToString() + "/" + mess200_21.EtaMonth.ToString() + " " +
						mess200_21.EtaHour.ToString() + ":" + mess200_21.EtaMinute.ToString();
				}
				if (mess8.Data.FunctionId == 55)
				{
					AisFunctionMessage200_55 mess200_55 = mess8.Data as AisFunctionMessage200_55;
					vdm.CrewMembersOnBoard = mess200_55.CrewMembersOnBoard;
					vdm.PassengersOnBoard = mess200_55.PassengersOnBoard;
					vdm.ShipBoardPersonnelOnBoard = mess200_55.ShipBoardPersonnelOnBoard;
					vdm.Persons = mess200_55.CrewMembersOnBoard + mess200_55.PassengersOnBoard + mess200_55.ShipBoardPersonnelOnBoard;
				}
				Status = true;
			}
			
			return Status;
		}

		/// <summary>
		/// Passes every status change on to subscribers; cmNoDataAvailable is also logged, since it
		/// means the read loop has stopped.
		/// </summary>
		void TCIPStatusChanged(object sender, TCIPCommStatusEventArgs args)
		{
			if (args.Status == TCIPCommStatus.cmNoDataAvailable)
			{
				Android.Util.Log.Error("*** Teldanor.TCÏPComm: ", "No data available");
			}
			if (NmeaReceivedStatus != null)
			{
				NmeaReceivedStatus(this, new NmeaReceivedStatusEventArgs { Status = args.Status });
			}
		}

		void TCIPCommError(object sender, TCIPCommErrorEventArgs args)
		{
			Android.Util.Log.Error("*** Teldanor.TCÏPComm", args.Message);
			if (NmeaReceivedError != null)
			{
				NmeaReceivedError(this, new NmeaReceivedErrorEventArgs { Message = args.Message });
			}
		}

		/// <summary>
		/// Only asks the read loop to stop on its next pass; the socket stays open until
		/// Disconnect.
		/// </summary>
		internal void Quit()
		{
			TCIPConnection.Quit();
		}
	}
}
