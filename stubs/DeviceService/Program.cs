// Plain stand-in for the ZALTERIX Device Service's logging, which is not part of this code: it
// writes one entry to TDServiceLog as the service does for each message it sends or receives, so
// that the monitor has something to show.
using System;
using System.Diagnostics;
using System.Text;
using Zalterix.ZalterixDeviceService;

namespace DeviceService
{
    static class Program
    {
        /// <summary>
        /// DeviceService.exe DIRECTION CLIENT TYPE NAME DATA writes one message entry; with a single
        /// argument, that text alone (a service notice such as "Service started").
        /// </summary>
        static void Main(string[] args)
        {
            const string source = "ZALTERIX Device Service";

            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, "TDServiceLog");

            string message = args[0];
            if (args.Length > 1)
            {
                byte[] block = new ZalterixEncoder().encode(new Message(args[2], args[3], args[4]));
                message = string.Join(Environment.NewLine, args[0], "CLIENT: " + args[1], Encoding.UTF8.GetString(block));
            }

            EventLog.WriteEntry(source, message);
        }
    }
}
