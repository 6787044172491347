/*
 * Exercises the Zalterix message round trip: the encoder writes a Message as a UTF-8 text block,
 * the framer cuts one block at a time out of a string or a stream, and the decoder turns a block
 * back into a Message. The helpers build every expected block from the encoder's own output.
 * Constructing a decoder changes the thread culture, so the one test that checks this restores the
 * previous culture afterwards to keep it from reaching later tests on the same thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;
using Zalterix.ZalterixDeviceService;

namespace ZenbeTro.Tests
{
    public class LibraryTests
    {
        static string Encode(Message msg)
        {
            return Encoding.UTF8.GetString(new ZalterixEncoder().encode(msg));
        }

        static string Block(string type, string name, string data)
        {
            return Encode(new Message(type, name, data));
        }

        static Message Sample()
        {
            // The data holds an Environment.NewLine, so the block must carry two data lines.
            // Setting Internal gives the INTERNAL: TRUE line.
            Message msg = new Message("LOG", "Status", "line one" + Environment.NewLine + "line two");
            msg.Internal = true;
            return msg;
        }

        [Fact]
        public void EncodeWritesInternalFieldsAndData()
        {
            string nl = Environment.NewLine;

            Assert.Equal("BEGIN_MESSAGE" + nl + "INTERNAL: TRUE" + nl + "TYPE: LOG" + nl + "NAME: Status" + nl
                + "BEGIN_DATA" + nl + "line one" + nl + "line two" + nl + "END_DATA" + nl + "END_MESSAGE" + nl, Encode(Sample()));
        }

        [Fact]
        public void NextTokenCarvesTheBlockOutOfText()
        {
            string block = Encode(Sample());
            string input = "RECEIVED" + Environment.NewLine + block + "tail";

            // The framer skips the RECEIVED line in front of the block. It returns the block
            // without its trailing newline, hence the TrimEnd, and by ref leaves only the text
            // after the block in input.
            string token = new ZalterixFramer().nextToken(ref input);

            Assert.Equal(block.TrimEnd(), token);
            Assert.Equal("tail", input);
        }

        [Fact]
        public void DecodeGivesBackTheMessageAndSetsTheCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The constructor switches the current thread's culture to the given name, which
                // is why the finally block resets both culture properties.
                ZalterixDecoder decoder = new ZalterixDecoder("de-DE");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);

                Message msg = (Message)decoder.decode(new MemoryStream(new ZalterixEncoder().encode(Sample())));

                Assert.Equal("LOG", msg.MessageType);
                Assert.Equal("Status", msg.MessageName);
                Assert.Equal(Sample().Data, msg.Data);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void DecodeGivesNullWithoutTypeNameOrData()
        {
            // Each input below is a valid block with one required marker renamed or removed, and
            // decode must give null for each rather than a partial message.
            ZalterixDecoder decoder = new ZalterixDecoder("");
            string block = Block("LOG", "Status", "payload");

            Assert.Null(decoder.decode(Encoding.UTF8.GetBytes(block.Replace("TYPE:", "KIND:"))));
            Assert.Null(decoder.decode(Encoding.UTF8.GetBytes(block.Replace("NAME:", "CALL:"))));
            Assert.Null(decoder.decode(Encoding.UTF8.GetBytes(block.Replace("END_DATA", ""))));
        }

        [Fact]
        public void EncodeGivesNullForOtherObjectsAndNoLineForEmptyData()
        {
            Assert.Null(new ZalterixEncoder().encode("not a message"));
            Assert.Contains("BEGIN_DATA" + Environment.NewLine + "END_DATA", Block("LOG", "Status", ""));
            Assert.Contains("BEGIN_DATA" + Environment.NewLine + "END_DATA", Encode(new Message("LOG", "Status")));
        }

        [Fact]
        public void NextTokenTakesBlocksInOrderThenLeavesTheTail()
        {
            ZalterixFramer framer = new ZalterixFramer();
            string first = Block("LOG", "One", "1");
            string second = Block("LOG", "Two", "2");
            string input = first + second + "tail";

            Assert.Equal(first.TrimEnd(), framer.nextToken(ref input));
            Assert.Equal(second.TrimEnd(), framer.nextToken(ref input));
            // With no third block in the text, nextToken gives an empty string and leaves the
            // unmatched tail in input.
            Assert.Equal("", framer.nextToken(ref input));
            Assert.Equal("tail", input);
        }

        [Fact]
        public void NextTokenCutsNonAsciiTextAtTheRightBytes()
        {
            // Cyrillic letters take two bytes each in UTF-8, so the block's length in bytes
            // differs from its length in characters. The test checks that the data decodes whole
            // and that exactly REST is left.
            string block = Block("LOG", "Greeting", "Привет, дорогой мир");
            string input = block + "REST";

            Message msg = (Message)new ZalterixDecoder("").decode(Encoding.UTF8.GetBytes(new ZalterixFramer().nextToken(ref input)));

            Assert.Equal("Привет, дорогой мир", msg.Data);
            Assert.Equal("REST", input);
        }

        [Fact]
        public void NextTokenOnOneStreamGivesEachMessageInOrderThenNull()
        {
            ZalterixFramer framer = new ZalterixFramer();
            ZalterixDecoder decoder = new ZalterixDecoder("");
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(Block("LOG", "One", "1") + Block("LOG", "Two", "2") + Block("LOG", "Three", "3")));

            // Successive calls on one stream give the blocks in order. After the last block the
            // stream overload returns null, where the string overload returns an empty string.
            Assert.Equal("One", ((Message)decoder.decode(framer.nextToken(stream))).MessageName);
            Assert.Equal("Two", ((Message)decoder.decode(framer.nextToken(stream))).MessageName);
            Assert.Equal("Three", ((Message)decoder.decode(framer.nextToken(stream))).MessageName);
            Assert.Null(framer.nextToken(stream));
        }
    }
}
