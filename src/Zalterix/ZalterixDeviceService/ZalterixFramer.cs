/*
 * Cuts the first text block running from BEGIN_MESSAGE to the nearest END_MESSAGE after it out of
 * UTF-8 input, the same shape ZalterixEncoder writes. The stream form returns the block's bytes
 * and moves the stream just past it, or returns null. The string form wraps the string in a
 * MemoryStream, returns the block as text or an empty string, and replaces the string with the
 * trimmed remainder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Zalterix.ZalterixDeviceService
{
    public class ZalterixFramer : IFramer
    {
        #region IFramer Member

        public byte[] nextToken(System.IO.Stream input)
        {
            return nextTokenDelimiter(input);
        }

        // STRING
        public string nextToken(ref string input)
        {
            // The string is put into a MemoryStream at position 0, so the byte offsets the static
            // method works with are offsets into blbInput.
            byte[] blbInput = System.Text.Encoding.UTF8.GetBytes(input);
            MemoryStream memstream = new MemoryStream(blbInput);
            byte[] token = ZalterixFramer.nextTokenDelimiter(memstream);

            // Store rest
            int restStart = Convert.ToInt32(memstream.Position);
            // After a match the position sits just past END_MESSAGE, so input keeps only the
            // trimmed text after the block, and "xBEGIN_MESSAGE..END_MESSAGE y" leaves "y".
            // Without a match the position is 0, so input becomes the whole string, trimmed.
            input = System.Text.Encoding.UTF8.GetString(blbInput, restStart, blbInput.Length - restStart).Trim();

            if (token == null)
                return "";
            else
                return System.Text.Encoding.UTF8.GetString(token);
        }
        #endregion

        public static byte[] nextTokenDelimiter(System.IO.Stream input)
        {
            // Determine FrameBuilder Syntax
            string expressionSyntax = "BEGIN_MESSAGE.*?END_MESSAGE";

            // An empty stream gives null without reading and without moving the position.
            if (input.Length == 0)
                return null;

            // Singleline lets the dot cross line breaks, and the lazy .*? stops at the first
            // END_MESSAGE, so blocks placed back to back come out one per call.
            Regex r = new Regex(expressionSyntax, RegexOptions.Singleline);
            long readStart = input.Position;
            byte[] blbInput = new byte[input.Length];
            input.Read(blbInput, 0, Convert.ToInt32(input.Length));
            string strInput = System.Text.Encoding.UTF8.GetString(blbInput);

            Match m = r.Match(strInput);

            if (m.Success)
            {
                // The match counts chars; the byte array and the stream count UTF-8 bytes.
                int iMessageStart = System.Text.Encoding.UTF8.GetByteCount(strInput.Substring(0, m.Index));
                // Example: a single two-byte character before the block gives m.Index 1 but
                // iMessageStart 2.
                int iMessageLength = System.Text.Encoding.UTF8.GetByteCount(m.Value);
                byte[] result = new byte[iMessageLength];
                Array.Copy(blbInput, iMessageStart, result, 0, iMessageLength);

                // Offsets count from readStart, where the read began, so the stream ends up just
                // past the block.
                input.Position = readStart + iMessageStart + iMessageLength;

                return result;
            }
            else
            {
                // Bugfix:
                // Set postion of stream to initial value, else stream don't get processed correctly 
                input.Position = 0;
                return null;
            }
        }
    }
}
