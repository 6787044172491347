using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;

namespace Zalterix.ZalterixDeviceService
{
	/// <summary>
	/// Handles the decoding of incoming packets into the internal message format
	/// </summary>
	public class ZalterixDecoder : IDecoder
	{
		#region public methods
		/// <summary>
		/// Constructor that allows to influence the locale, in particular the character set used
		/// </summary>
		/// <param name="locale">Culture name, or INSTALLED to use the installed UI culture</param>
		public ZalterixDecoder(string locale)
		{
			// An empty name leaves the thread culture as it is.
			if(locale != "")
			{
				// An unknown name throws CultureNotFoundException, which is an ArgumentException,
				// so it is swallowed and the culture stays unchanged.
				try 
				{
					if (locale.ToUpperInvariant() == "INSTALLED")
					{
						Thread.CurrentThread.CurrentCulture 
							= new CultureInfo(CultureInfo.InstalledUICulture.LCID);
						Thread.CurrentThread.CurrentUICulture 
							= new CultureInfo(CultureInfo.InstalledUICulture.LCID);
					}
					else
					{
						Thread.CurrentThread.CurrentCulture  = new CultureInfo(locale);
						Thread.CurrentThread.CurrentUICulture = new CultureInfo(locale);
					}
				}
				catch (System.ArgumentException)
				{
				}
			}	
		}

		/// <summary>
		/// Reads the stream and decodes it into a message object
		/// </summary>
		/// <param name="source">Incoming stream</param>
		/// <returns>Message object, or null if the packet is incomplete</returns>
		public object decode(System.IO.Stream source)
		{
			// put all chars into a byte array
			byte [] packet = new byte[source.Length];
			source.Read(packet, 0, (int)source.Length);

			return decode(packet);
		}

		public object decode(byte [] packet) {
			// code the packet into a string
			string pkt = Encoding.UTF8.GetString(packet);

			// regular expressions for the different blocks that we are looking for
			Regex reType = new Regex("TYPE: .*");
			// Without Singleline, the dot stops before a newline, so only the rest of that line is
			// taken.
			Regex reMsgName = new Regex("NAME: .*");
			// Singleline lets the data span several lines, and the lazy .*? stops at the first
			// END_DATA, so any later block is ignored.
			Regex reBlockData = new Regex("BEGIN_DATA.*?END_DATA", RegexOptions.Singleline);

			Match type = reType.Match(pkt);
			Match msgName = reMsgName.Match(pkt);
			Match data = reBlockData.Match(pkt);

			if(type.Success && msgName.Success && data.Success) {
				Message msg = new Message();
				// For example, "TYPE: LOG\r" becomes "LOG".
				msg.MessageType = type.Value.Replace("TYPE:", "").Trim();
				msg.MessageName = msgName.Value.Replace("NAME:", "").Trim();
				msg.Data = data.Value.Replace("BEGIN_DATA", "").Replace("END_DATA", "").Trim();

				return msg;
			}

			return null;
		}
		#endregion // public methods
		
	} //class

} //ns
