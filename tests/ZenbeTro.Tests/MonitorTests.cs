/*
 * Drives frmLogMonitor against a Mono local event log kept in a new temporary folder for each test
 * instance. Entries are written under the same source and log name that DeviceService uses, as a
 * direction line, a CLIENT line and the encoder's block. The tests then check what the form's
 * list, detail boxes, clipboard copy, save output and F5 refresh show. Private form members are
 * reached by reflection, and the event-reader types come from the assembly referenced under the
 * monitor alias.
 */
extern alias monitor;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using EventLogReader = monitor::System.Diagnostics.Eventing.Reader.EventLogReader;
using EventRecord = monitor::System.Diagnostics.Eventing.Reader.EventRecord;
using PathType = monitor::System.Diagnostics.Eventing.Reader.PathType;

namespace ZenbeTro.Tests
{
    // One class, so the tests that share MONO_EVENTLOG_TYPE run one after another.
    public class MonitorTests
    {
        /// <summary>
        /// The source and log name match DeviceService, so entries written here are the ones the
        /// form lists.
        /// </summary>
        const string Source = "ZALTERIX Device Service";
        const string LogName = "TDServiceLog";
        static readonly string NL = Environment.NewLine;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and starts
        /// with an empty log.
        /// </summary>
        string m_folder;

        public MonitorTests()
        {
            // Mono keeps the event log in this folder; it must be set before the first EventLog use.
            m_folder = Path.Combine(Path.GetTempPath(), "zenbetro-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + m_folder);
        }

        static string Entry(string direction, string client, string type, string name, string data)
        {
            // Entries have the same layout DeviceService writes: direction, CLIENT line, then the
            // encoded block.
            return direction + NL + "CLIENT: " + client + NL
                + Encoding.UTF8.GetString(new Zalterix.ZalterixDeviceService.ZalterixEncoder().encode(new Zalterix.ZalterixDeviceService.Message(type, name, data)));
        }

        static void Write(string message)
        {
            // The source is registered only once per log folder, because CreateEventSource throws
            // for a source that already exists.
            if (!EventLog.SourceExists(Source))
                EventLog.CreateEventSource(Source, LogName);
            EventLog.WriteEntry(Source, message);
        }

        static frmLogMonitor Open()
        {
            frmLogMonitor form = new frmLogMonitor();
            form.Show();
            // Processes pending window messages so that work queued while the form is shown runs
            // before the caller inspects it.
            Application.DoEvents();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Finds only a direct child of the form by its Name. A missing or nested control gives
            // null.
            return (T)form.Controls[name];
        }

        static ListView List(Form form)
        {
            return Find<ListView>(form, "m_lvLog");
        }

        static string[] Row(ListViewItem item)
        {
            // Sub-item 0 is the time column and is skipped because its value depends on when the
            // entry was written, so cells[0] is the direction.
            string[] cells = new string[item.SubItems.Count - 1];
            for (int i = 1; i < item.SubItems.Count; i++)
                cells[i - 1] = item.SubItems[i].Text;
            return cells;
        }

        static object CallPrivate(object target, string name, Type[] types, params object[] args)
        {
            // Binds by exact parameter types to pick one overload. If the member is renamed or its
            // signature changes, GetMethod gives null and the Invoke below throws.
            MethodInfo method = target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
            return method.Invoke(target, args);
        }

        [Fact]
        public void WindowOpensWithAnEmptyList()
        {
            using (frmLogMonitor form = Open())
            {
                Assert.True(form.Visible);
                Assert.Empty(List(form).Items);
            }

            // A file where the log folder should be: the error box is shown (and closed here),
            // then the window opens empty.
            string file = Path.Combine(m_folder, "not-a-folder");
            File.WriteAllText(file, "");
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + file);
            // The error box blocks Open on this thread until it is closed. Every 200 ms the timer
            // closes each open form other than the monitor, walking from the end of the
            // collection.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    if (!(Application.OpenForms[i] is frmLogMonitor))
                        Application.OpenForms[i].Close();
            };
            timer.Start();
            using (frmLogMonitor form = Open())
            {
                timer.Stop();
                Assert.True(form.Visible);
                Assert.Empty(List(form).Items);
            }
        }

        [Fact]
        public void EntriesAreListedNewestFirstAndDecoded()
        {
            Write(Entry("RECEIVED", "localhost:4000", "REQUEST", "GetStatus", "first"));
            Write(Entry("SENT", "localhost:4000", "RESPONSE", "Status", "line one" + NL + "line two"));

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                // Row 0 holds the later write, the SENT entry, and its two-line data comes back
                // intact from the decoded block.
                Assert.Equal(2, list.Items.Count);
                Assert.Equal(new[] { "SENT", "localhost:4000", "RESPONSE", "Status", "line one" + NL + "line two" }, Row(list.Items[0]));
                Assert.Equal(new[] { "RECEIVED", "localhost:4000", "REQUEST", "GetStatus", "first" }, Row(list.Items[1]));
                Assert.NotEqual("", list.Items[0].Text);
            }
        }

        [Fact]
        public void OneLineEntryGivesDirectionOnlyAndNoBlockGivesNoMessage()
        {
            Write("Service started");
            // This entry has a direction and a client but no message block. Both are still split
            // out, and no type, name or data cells are added, so the row has two cells.
            Write("RECEIVED" + NL + "CLIENT: localhost:4000" + NL + "garbage");

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                Assert.Equal(new[] { "RECEIVED", "localhost:4000" }, Row(list.Items[0]));
                // A one-line notice fills the direction cell with its whole text and leaves the
                // client cell empty.
                Assert.Equal(new[] { "Service started", "" }, Row(list.Items[1]));
            }
        }

        [Fact]
        public void EntryWrittenWhileOpenAppearsOnTopSelected()
        {
            Write("Service started");

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                Write(Entry("SENT", "localhost:4000", "EVENT", "Alarm", "live"));

                // The form is expected to pick up the new write by itself, so the test pumps
                // messages for up to 20 seconds instead of asserting at once.
                DateTime until = DateTime.Now.AddSeconds(20);
                while (list.Items.Count < 2 && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                Assert.Equal(2, list.Items.Count);
                // SubItems[4] is the name column, after time, direction, client and type.
                Assert.Equal("Alarm", list.Items[0].SubItems[4].Text);
                Assert.True(list.Items[0].Selected);
            }
        }

        [Fact]
        public void SelectingARowFillsTheBoxesAndCopyPutsDataOnTheClipboard()
        {
            Write(Entry("RECEIVED", "localhost:4000", "REQUEST", "GetStatus", "wanted data"));
            Write("Service started");

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                // Row 1 is the older, decoded entry, because the notice written afterwards sits at
                // row 0.
                list.Items[1].Selected = true;
                Application.DoEvents();

                Assert.Equal(list.Items[1].Text, Find<TextBox>(form, "m_tbTime").Text);
                Assert.Equal("RECEIVED", Find<TextBox>(form, "m_tbDirection").Text);
                Assert.Equal("localhost:4000", Find<TextBox>(form, "m_tbClient").Text);
                Assert.Equal("REQUEST", Find<TextBox>(form, "m_tbType").Text);
                Assert.Equal("GetStatus", Find<TextBox>(form, "m_tbName").Text);
                Assert.Equal("wanted data", Find<TextBox>(form, "m_tbData").Text);

                // Clearing first proves that the text read back was put there by the copy button.
                Clipboard.Clear();
                Find<Button>(form, "m_btnCopyToClipboard").PerformClick();
                Assert.Equal("wanted data", Clipboard.GetText());
            }
        }

        [Fact]
        public void SaveWritesEveryRowNewestFirst()
        {
            Write(Entry("RECEIVED", "localhost:4000", "REQUEST", "GetStatus", ""));
            Write(Entry("SENT", "localhost:4000", "RESPONSE", "Status", "line one" + NL + "line two"));
            Write("Service started");

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                // Calls the private save routine with an in-memory writer, so no file dialog is
                // needed. The Flush is required because StreamWriter buffers before the bytes are
                // read.
                CallPrivate(form, "WriteLogEntriesToStream", new[] { typeof(StreamWriter) }, writer);
                writer.Flush();

                // Each row starts with a rule of forty equals signs. The notice stops after an
                // empty CLIENT line, two-line data follows DATA: on lines of its own, and empty
                // data is written as a tab and a dash.
                string rule = "========================================" + NL;
                Assert.Equal(
                    rule + "DATE/TIME:\t" + list.Items[0].Text + NL + "DIRECTION:\tService started" + NL + "CLIENT:\t" + NL
                    + rule + "DATE/TIME:\t" + list.Items[1].Text + NL + "DIRECTION:\tSENT" + NL + "CLIENT:\tlocalhost:4000" + NL
                    + "TYPE:\tRESPONSE" + NL + "NAME:\tStatus" + NL + "DATA:" + NL + "line one" + NL + "line two" + NL
                    + rule + "DATE/TIME:\t" + list.Items[2].Text + NL + "DIRECTION:\tRECEIVED" + NL + "CLIENT:\tlocalhost:4000" + NL
                    + "TYPE:\tREQUEST" + NL + "NAME:\tGetStatus" + NL + "DATA:\t-" + NL,
                    Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        [Fact]
        public void F5RefillsTheListFromTheLog()
        {
            Write("Service started");

            using (frmLogMonitor form = Open())
            {
                ListView list = List(form);
                // Adds a row that is not in the log, so a refresh that appended instead of
                // clearing the list would leave two items.
                list.Items.Insert(0, "stale");

                // Calls the protected OnKeyUp so the list's key handlers run without real keyboard
                // input.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new KeyEventArgs(Keys.F5) });

                Assert.Equal("Service started", ((ListViewItem)Assert.Single(list.Items)).SubItems[1].Text);
            }
        }

        [Fact]
        public void EventFileRecordsBecomeRows()
        {
            string file = Path.Combine(m_folder, "saved.xml");
            // Escaped so the entry is stored as text in the Data element and read back unchanged
            // through InnerText.
            string data = System.Security.SecurityElement.Escape(Entry("SENT", "localhost:4000", "RESPONSE", "Status", "from file"));
            // Two events in the namespace that EventLogReader searches, one second apart and in
            // file order, oldest first.
            File.WriteAllText(file, "<Events>"
                + "<Event xmlns='http://schemas.microsoft.com/win/2004/08/events/event'><System><TimeCreated SystemTime='2026-01-02T03:04:05.000000000Z'/></System>"
                + "<EventData><Data>Service started</Data></EventData></Event>"
                + "<Event xmlns='http://schemas.microsoft.com/win/2004/08/events/event'><System><TimeCreated SystemTime='2026-01-02T03:04:06.000000000Z'/></System>"
                + "<EventData><Data>" + data + "</Data></EventData></Event></Events>");

            using (frmLogMonitor form = Open())
            using (EventLogReader reader = new EventLogReader(file, PathType.FilePath))
            {
                // Feeds each record to the private AddEntryToList until ReadEvent returns null
                // after the last one.
                for (EventRecord rec = reader.ReadEvent(); rec != null; rec = reader.ReadEvent())
                    CallPrivate(form, "AddEntryToList", new[] { typeof(EventRecord) }, rec);

                ListView list = List(form);
                // TimeCreated turns the UTC SystemTime into local time, so the expected text
                // converts the same instant before formatting it.
                DateTime time = new DateTime(2026, 1, 2, 3, 4, 6, DateTimeKind.Utc).ToLocalTime();
                Assert.Equal(2, list.Items.Count);
                // The later record is on top, so AddEntryToList puts each new entry at the head of
                // the list.
                Assert.Equal(time.ToShortDateString() + " " + time.ToLongTimeString(), list.Items[0].Text);
                Assert.Equal(new[] { "SENT", "localhost:4000", "RESPONSE", "Status", "from file" }, Row(list.Items[0]));
                Assert.Equal("Service started", list.Items[1].SubItems[1].Text);
            }
        }
    }
}
