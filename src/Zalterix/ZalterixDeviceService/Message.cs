/*
 * Holds one message's type, name and data text plus an Internal flag as plain settable properties,
 * with no checks on any value. Each constructor fills only the fields it is given, and the rest
 * stay null, with Internal false.
 */
namespace Zalterix.ZalterixDeviceService
{
    /// <summary>
    /// Plain holder for one message's type, name and data text. Internal makes ZalterixEncoder add
    /// an "INTERNAL: TRUE" line.
    /// </summary>
    public class Message
    {
        private string m_messageType;
        private string m_messageName;
        private string m_data;

        public Message()
        {
        }

        /// <summary>
        /// Leaves Data null, which ZalterixEncoder writes as BEGIN_DATA followed directly by
        /// END_DATA.
        /// </summary>
        public Message(string type, string name)
        {
            m_messageType = type;
            m_messageName = name;
        }

        public Message(string type, string name, string data)
        {
            m_messageType = type;
            m_messageName = name;
            m_data = data;
        }

        public string MessageType
        {
            get { return m_messageType; }
            set { m_messageType = value; }
        }

        public string MessageName
        {
            get { return m_messageName; }
            set { m_messageName = value; }
        }

        public string Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public bool Internal { get; set; }
    }
}
