/*
 * Reads NMEA text from a TCP socket and splits it into single sentences. Connect opens the socket.
 * ReceiveData then polls it on the caller's thread, raising NmeaReceived for each complete
 * sentence, TCIPCommError for exceptions and TCIPStatusChanged when it stops for lack of data.
 * bEndRead is the shared stop flag that Quit, DisConnect and the loop itself set.
 */
using System;
using System.Text;
using System.Net.Sockets;
using Android.OS;
using Android.Util;


namespace Teldanor.Mobile.AIS
{
	public delegate void TCIPCommErrorHandler(object sender, TCIPCommErrorEventArgs args);
	public enum TCIPCommStatus
	{
		cmOK,
		cmError,
		cmNoConnection,
		cmReadFailure,
		cmNoDataAvailable,
	}
	public class TCIPCommErrorEventArgs : EventArgs
	{
		public String Message;
	}
	public class TCIPCommStatusEventArgs : EventArgs
	{
		public TCIPCommStatus Status;
	}
	public class TCIPComm
	{
		TcpClient client;
		NetworkStream stream;
		/// <summary>
		/// Used only for its length, which sets the 1024-byte read size.
		/// </summary>
		byte[] datalength = new byte[1024];
		Boolean bEndRead;
		int noDataAvailable;
		public event NmeaReceivedHandler NmeaReceived;
		public event TCIPCommErrorHandler TCIPCommError;
		public event TCIPCommStatusHandler TCIPStatusChanged;

		public int Port { get; set; }
		public string Host { get; set; }
		public TCIPCommStatus Status { get; set; }

		/// <summary>
		/// Returns false when Connect has never created a client, because the exception from the
		/// null reference is caught.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				try
				{

					return client.Connected;
				}
				catch (Exception ex)
				{
					return false;
				}
			}
		}

		public Boolean Connect()
		{
			Boolean Status;

			try
			{
				// This constructor connects synchronously. A DNS or connect failure lands in the
				// catch, which sets cmError, raises TCIPCommError and returns false.
				client = new TcpClient(Host, Port);
				if (client.Connected)
				{
					bEndRead = false;
					Status = true;
				}
				else
				{
					bEndRead = true;
					Status = false;
				}
			}
			catch (Exception ex)
			{
				Status = false;
				this.Status = TCIPCommStatus.cmError;
				if (TCIPCommError != null)
				{
					TCIPCommError(this, new TCIPCommErrorEventArgs { Message = ex.Message });
				}
			}
			return Status;

		}

		public void DisConnect()
		{
			bEndRead = true;
			if(stream!=null)
			{
				stream.Flush();
				stream.Close();
			}
			if(client!=null)
			{
				client.Close();
			}
		}

		public void Quit()
		{
			bEndRead = true;
		}

		/// <summary>
		/// Requires a successful Connect, since it reads from client's stream. pData lives across
		/// reads, so a sentence split over two reads is joined before it is raised.
		/// </summary>
		public void ReceiveData()
		{
			Status = TCIPCommStatus.cmOK;
			String pData="";
			noDataAvailable = 0;
			bEndRead=false;
			stream = client.GetStream();

			while (!bEndRead)
			{
				if (stream.CanRead)
				{
					try
					{
						if (stream.DataAvailable)
						{
							var response = new byte[datalength.Length];

							int bytesRead = stream.Read(response, 0, datalength.Length);
							noDataAvailable = 0;

							var responseData = Encoding.ASCII.GetString(response, 0, bytesRead);

							for (int ind = 0; ind < responseData.Length; ind++)
							{
								// A start character begins a new sentence and discards any
								// unfinished one.
								if (responseData[ind] == '!' || responseData[ind] == '$')
								{
									pData = responseData[ind].ToString();
								}
								else if (responseData[ind] == '\r')
								{
								}
								else if (responseData[ind] == '\n')
								{
									// The emitted sentence keeps its trailing "\n" but not the
									// "\r", so "!AIVDM,...\r\n" is raised as "!AIVDM,...\n".
									pData += responseData[ind].ToString();
									if (NmeaReceived != null)
									{
										NmeaReceived(this, new NmeaReceivedEventArgs { NmeaSentence = pData });
									}
									pData = "";
								}
								else
								{
									pData += responseData[ind].ToString();
								}
							}
							
						}
						else
						{
							SystemClock.Sleep(100);
							noDataAvailable++;
							// 100 ms per empty poll, so 101 polls in a row (about 10 s) with no
							// data stop the loop.
							if (noDataAvailable > 100)
							{
								bEndRead = true;
								Status = TCIPCommStatus.cmNoDataAvailable;
								if (TCIPStatusChanged != null)
								{
									TCIPStatusChanged(this, new TCIPCommStatusEventArgs { Status = TCIPCommStatus.cmNoDataAvailable });
								}
								noDataAvailable = 0;
							}
						}
					}
					catch (Exception ex)
					{
						Status = TCIPCommStatus.cmError;
						if (TCIPCommError != null)
						{
							pData = "";
							TCIPCommError(this, new TCIPCommErrorEventArgs { Message = ex.Message });
						}
						// After an exception the loop keeps polling while the socket still reports
						// connected.
						if (!client.Connected)
						{
							bEndRead = true;
						}
					}
					
				}
				else
				{
					bEndRead = true;
				}

			}
		}

		internal void Close()
		{
		}

		internal void Send(string line)
		{
			NetworkStream ns = client.GetStream();
			var response = Encoding.ASCII.GetBytes(line);
			// ASCII encodes one byte per character, so line.Length equals the byte count.
			ns.Write(response, 0, line.Length);
			ns.Flush();
		}

	}

}
