// Plain stand-in for Windows' event-file reader (System.Diagnostics.Eventing.Reader), which Mono
// does not have; ZenbeTro compiles it only off Windows. It reads the XML form of an event file,
// <Events><Event>...</Event></Events> as Windows' event viewer saves it (binary .evtx is not
// parsed), and has only the members that frmLogMonitor calls.
using System.Xml;

namespace System.Diagnostics.Eventing.Reader
{
    public enum PathType
    {
        LogName = 1,
        FilePath = 2
    }

    public class EventLogReader : IDisposable
    {
        internal const string EventNamespace = "http://schemas.microsoft.com/win/2004/08/events/event";

        private XmlNodeList m_events;
        private int m_next = 0;

        public EventLogReader(string path, PathType pathType)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            m_events = doc.GetElementsByTagName("Event", EventNamespace);
        }

        /// <summary>
        /// Returns the next event of the file, or null after the last one.
        /// </summary>
        public EventRecord ReadEvent()
        {
            if (m_next >= m_events.Count)
                return null;

            return new EventRecord((XmlElement)m_events[m_next++]);
        }

        public void Dispose()
        {
        }
    }

    public class EventRecord : IDisposable
    {
        private XmlElement m_event;

        internal EventRecord(XmlElement evt)
        {
            m_event = evt;
        }

        public DateTime? TimeCreated
        {
            get
            {
                XmlElement time = m_event["System", EventLogReader.EventNamespace]["TimeCreated", EventLogReader.EventNamespace];
                return XmlConvert.ToDateTime(time.GetAttribute("SystemTime"), XmlDateTimeSerializationMode.Local);
            }
        }

        /// <summary>
        /// The text of EventData/Data: for an entry written with EventLog.WriteEntry, its message.
        /// </summary>
        public string FormatDescription()
        {
            return m_event["EventData", EventLogReader.EventNamespace]["Data", EventLogReader.EventNamespace].InnerText;
        }

        public void Dispose()
        {
        }
    }
}
