using System;
using System.Text;

namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixEncoder : IEncoder
    {
        #region IEncoder Member

        /// <summary>
        /// Writes a Message as a BEGIN_MESSAGE...END_MESSAGE block with one field per line, the
        /// shape ZalterixFramer cuts out. Any other object gives null.
        /// </summary>
        public byte[] encode(object o)
        {
            if (o is Message)
            {
                Message tm = o as Message;
                string message = "BEGIN_MESSAGE" + Environment.NewLine;

                if (tm.Internal)
                    message += "INTERNAL: TRUE" + Environment.NewLine;

                message += "TYPE: " + tm.MessageType + Environment.NewLine;
                message += "NAME: " + tm.MessageName + Environment.NewLine;
                message += "BEGIN_DATA" + Environment.NewLine;
                // Null or empty data writes no line, so END_DATA follows BEGIN_DATA directly.
                // Other data is trimmed.
                if (!string.IsNullOrEmpty(tm.Data))
                    message += tm.Data.Trim() + Environment.NewLine;
                message += "END_DATA" + Environment.NewLine;
                message += "END_MESSAGE" + Environment.NewLine;

                return Encoding.UTF8.GetBytes(message);
            }
            else
                return null;
        }

        #endregion
    }
}
