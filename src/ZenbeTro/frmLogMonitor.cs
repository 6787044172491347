/*
 * Shows entries of the TDServiceLog event log, or of a chosen evtx file, as rows in a list view,
 * each new row inserted at the top. Live entries arrive through EntryWritten, and stored ones are
 * replayed at load and on F5. Both go through AddEntryToList, which moves to the UI thread and
 * hands the entry to UpdateList through m_eventLogEntry, while file records are passed to
 * UpdateList directly. UpdateList splits off a direction line and a client line and decodes the
 * first framed message into type, name and data columns. Selecting a row fills the detail boxes,
 * and the whole list can be saved as text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalterix.ZalterixDeviceService;

namespace ZenbeTro
{
    public class frmLogMonitor : Form
    {
        // *********************
        // PRIVATE MEMBERS
        // *********************

        System.Diagnostics.EventLog m_eventLog = null;
        List<string[]> m_eventEntries = new List<string[]>();
        /// <summary>
        /// This is the entry UpdateList formats when it gets no EventRecord. AddEntryToList writes
        /// it on the UI thread just before that call.
        /// </summary>
        System.Diagnostics.EventLogEntry m_eventLogEntry = null;

        // flag when old entries are loaded
        bool m_oldEntriesLoading = false;

        // *********************
        // METHODS
        // *********************

        public frmLogMonitor()
        {
            InitializeComponent();

            try
            {
                // If opening or subscribing throws, m_eventLog stays null. LoadOldEntries then
                // does nothing, while loading an evtx file still works.
                m_eventLog = new System.Diagnostics.EventLog("TDServiceLog");

                m_eventLog.EntryWritten += new System.Diagnostics.EntryWrittenEventHandler(m_eventLog_EntryWritten);
                // Without this, EntryWritten is never raised.
                m_eventLog.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                m_eventLog = null;
                MessageBox.Show("Can't read TDServiceLog. Probably TDServiceLog is empty!" + Environment.NewLine +
                    "Please start application again, after ZALTERIX Device Service startet for the first time!" + Environment.NewLine +
                    "Message: " + ex.Message + Environment.NewLine + "Source: " + ex.Source +
                    Environment.NewLine + "StackTrace: " + ex.StackTrace);
            }

        }

        // load all saved log events
        private void LoadOldEntries()
        {
            // There is nothing to replay when the constructor could not open the log.
            if (m_eventLog == null)
                return;

            // This stays set for the whole replay, so m_eventLog_EntryWritten drops any live
            // events that arrive meanwhile.
            m_oldEntriesLoading = true;


            // Each stored entry is wrapped in EntryWrittenEventArgs so it takes the same path as a
            // live one. Because UpdateList inserts at index 0, the last entry enumerated ends up
            // at the top.
            foreach (System.Diagnostics.EventLogEntry oldEntry in m_eventLog.Entries)
            {
                AddEntryToList(this, new System.Diagnostics.EntryWrittenEventArgs(oldEntry));
            }

            m_oldEntriesLoading = false;
        }


        private void AddEntryToList(object sender, System.Diagnostics.EntryWrittenEventArgs e)
        {
            // EntryWritten can be raised off the UI thread, and the ListView may be touched only
            // on its own thread. So the same call is run again there through a synchronous Invoke.
            if (m_lvLog.InvokeRequired)
            {
                m_lvLog.Invoke(new MethodInvoker(delegate
                {
                    AddEntryToList(sender, e);
                }));
            }
            else
            {
                // UpdateList reads the entry from this field; it is set only on the UI thread, so
                // a replay there can't overwrite it in between.
                m_eventLogEntry = e.Entry;
                UpdateList();
            }
        }

        /// <summary>
        /// This overload handles records read from an evtx file. The record goes to UpdateList as
        /// an argument instead of through m_eventLogEntry.
        /// </summary>
        private void AddEntryToList(System.Diagnostics.Eventing.Reader.EventRecord rec)
        {
            if (m_lvLog.InvokeRequired)
            {
                m_lvLog.Invoke(new MethodInvoker(delegate
                {
                    AddEntryToList(rec);
                }));
            }
            else
            {
                UpdateList(rec);
            }
        }

        // new entry written to the event log
        private void m_eventLog_EntryWritten(object sender, System.Diagnostics.EntryWrittenEventArgs e)
        {
            // Live entries that arrive during a replay are dropped, not queued.
            if (m_oldEntriesLoading)
                return;

            AddEntryToList(sender, e);
        }


        /// <summary>
        /// rec picks the source: non-null for file records, or null for the live log, in which case
        /// m_eventLogEntry must already be set. It must run on the UI thread because it changes
        /// m_lvLog.
        /// </summary>
        private void UpdateList(System.Diagnostics.Eventing.Reader.EventRecord rec = null)
        {
            if (m_eventEntries == null)
                return;

            string message = (rec != null) ? rec.FormatDescription() : m_eventLogEntry.Message;

            // Empty lines are removed, so blank lines don't shift which lines land at lines[0] and
            // lines[1].
            string[] lines = message.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string direction = message;
            string client = "";

            // A one-line message becomes the direction itself and leaves client empty. If the
            // second line is "CLIENT: abc", client becomes "abc", because Substring(8) skips the
            // seven characters of the prefix and one more.
            if (lines.Length > 1)
            {
                direction = lines[0];
                if (lines[1].StartsWith("CLIENT:"))
                    client = lines[1].Substring(8);
            }

            ZalterixFramer framer = new ZalterixFramer();
            // Only the first BEGIN_MESSAGE...END_MESSAGE block in the whole message text is
            // decoded; if there is none, token is an empty string.
            string token = framer.nextToken(ref message);
            ZalterixDecoder decoder = new ZalterixDecoder("");
            Zalterix.ZalterixDeviceService.Message msg = (Zalterix.ZalterixDeviceService.Message)decoder.decode(System.Text.Encoding.UTF8.GetBytes(token));

            // Live entries use TimeGenerated, and file records use TimeCreated.
            DateTime entryTime = (rec != null) ? rec.TimeCreated.Value : m_eventLogEntry.TimeGenerated;

            // The item text is the culture-formatted short date followed by the long time. The
            // save routine writes this string out unchanged.
            System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem(entryTime.ToShortDateString() + " " + entryTime.ToLongTimeString());
            lvItem.SubItems.Add(direction);
            lvItem.SubItems.Add(client);

            // Without a decoded message the row has three cells. That is why the detail and save
            // code check SubItems.Count before reading indexes 3 to 5.
            if (msg != null)
            {
                if (msg.MessageName.StartsWith("Die"))
                    System.Diagnostics.Debug.WriteLine("Error reading log!");

                lvItem.SubItems.Add(msg.MessageType);
                lvItem.SubItems.Add(msg.MessageName);
                lvItem.SubItems.Add(msg.Data);
            }

            // The new row goes on top and is selected. With MultiSelect off this moves the
            // selection, and SelectedIndexChanged shows the new row in the detail boxes.
            m_lvLog.Items.Insert(0, lvItem);
            m_lvLog.Items[0].Selected = true;
        }


        private void frmLogMonitor_Load(object sender, EventArgs e)
        {
            LoadOldEntries();
        }

        private void m_lvLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SubItems[0] is the item text (the time), so index k exists only when Count is
            // greater than k. Rows without a decoded message stop at a Count of 3.
            if (m_lvLog.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem selItem = m_lvLog.SelectedItems[0];

                // Set tool
                m_tbTime.Text = "";
                m_tbDirection.Text = "";
                m_tbClient.Text = "";
                m_tbType.Text = "";
                m_tbName.Text = "";
                m_tbData.Text = "";

                m_tbTime.Text = selItem.Text;
                if (selItem.SubItems.Count > 1)
                    m_tbDirection.Text = selItem.SubItems[1].Text;
                if (selItem.SubItems.Count > 2)
                    m_tbClient.Text = selItem.SubItems[2].Text;
                if (selItem.SubItems.Count > 3)
                    m_tbType.Text = selItem.SubItems[3].Text;
                if (selItem.SubItems.Count > 4)
                    m_tbName.Text = selItem.SubItems[4].Text;
                if (selItem.SubItems.Count > 5)
                    m_tbData.Text = selItem.SubItems[5].Text;
            }
            else
            {
                m_tbTime.Text = "";
                m_tbDirection.Text = "";
                m_tbClient.Text = "";
                m_tbType.Text = "";
                m_tbName.Text = "";
                m_tbData.Text = "";
            }
        }

        private void m_btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            // This copies the current text of the detail box, not the list cell, so anything typed
            // into the box is copied too.
            Clipboard.SetText(m_tbData.Text, TextDataFormat.Text);
        }

        private void m_btnSaveLogToFile_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            string filename = saveFileDialog1.FileName;

            // The dialog's OverwritePrompt is off, so the question about an existing file is asked
            // here. Answering No leaves the file untouched.
            if (System.IO.File.Exists(filename))
            {
                if (MessageBox.Show("The file '" + filename + "' already exists. Do you want to overwrite the file?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            System.IO.StreamWriter fileWriter = null;
            try
            {
                // The false argument truncates an existing file, and the text is written as UTF-8.
                fileWriter = new System.IO.StreamWriter(filename, false, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error opening file '" + filename + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                WriteLogEntriesToStream(fileWriter);
            }
            finally
            {
                // Close can still fail while it flushes, so the cursor is reset first.
                this.Cursor = Cursors.Default;
                fileWriter.Close();
            }
        }

        private void WriteLogEntriesToStream(System.IO.StreamWriter swriter)
        {
            // Rows are written in list order, top row first.
            for (int i = 0; i < m_lvLog.Items.Count; i++)
            {
                System.Windows.Forms.ListViewItem logEntry = m_lvLog.Items[i];

                // Each row starts with a separator line, followed by one tab-separated line for
                // each cell that exists.
                swriter.WriteLine("========================================");
                swriter.WriteLine("DATE/TIME:\t" + logEntry.Text);
                if (logEntry.SubItems.Count > 1)
                    swriter.WriteLine("DIRECTION:\t" + logEntry.SubItems[1].Text);
                if (logEntry.SubItems.Count > 2)
                    swriter.WriteLine("CLIENT:\t" + logEntry.SubItems[2].Text);
                if (logEntry.SubItems.Count > 3)
                    swriter.WriteLine("TYPE:\t" + logEntry.SubItems[3].Text);
                if (logEntry.SubItems.Count > 4)
                    swriter.WriteLine("NAME:\t" + logEntry.SubItems[4].Text);
                if (logEntry.SubItems.Count > 5)
                {
                    // Data that is blank after trimming is written as "-". Data with line breaks
                    // goes untrimmed onto its own lines after a bare "DATA:". Single-line data
                    // follows a tab, so "a" gives "DATA:", a tab, and "a".
                    if (logEntry.SubItems[5].Text.Trim().Length == 0)
                     swriter.WriteLine("DATA:\t-");
                    else if (logEntry.SubItems[5].Text.Trim().Contains(Environment.NewLine))
                    {
                        swriter.WriteLine("DATA:");
                        swriter.WriteLine(logEntry.SubItems[5].Text);
                    }
                    else
                        swriter.WriteLine("DATA:\t" + logEntry.SubItems[5].Text);
                }
            }
        }

        private void m_lvLog_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 rebuilds the list from the live log, even after an evtx file was shown. If no log
            // was opened, the list stays empty.
            if (e.KeyCode == Keys.F5)
            {
                m_lvLog.Items.Clear();
                LoadOldEntries();
            }
        }

        private void m_btnLoadFromFile_Click(object sender, EventArgs e)
        {
            if (m_openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            // The list is cleared before reading, but entries the live log writes later are still
            // inserted on top.
            m_lvLog.Items.Clear();

            // PathType.FilePath makes the reader open the chosen file instead of a log by name.
            using (System.Diagnostics.Eventing.Reader.EventLogReader logReader = new System.Diagnostics.Eventing.Reader.EventLogReader(m_openFileDialog.FileName,
            System.Diagnostics.Eventing.Reader.PathType.FilePath))
            {
                // ReadEvent returns null once the file is exhausted, which ends the loop.
                for (System.Diagnostics.Eventing.Reader.EventRecord eventInstance = logReader.ReadEvent();
                null != eventInstance; eventInstance = logReader.ReadEvent())
                {
                    // This handler runs on the UI thread, so AddEntryToList calls UpdateList
                    // directly. The record is disposed only after its text and time are in the
                    // row.
                    using (eventInstance)
                    {
                        AddEntryToList(eventInstance);
                    }
                }
            }

        }

        // *********************
        // DISPOSE
        // *********************

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        // *********************
        // PRIVATE
        // *********************

        private System.Windows.Forms.ListView m_lvLog;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;


        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox m_tbTime;
        private System.Windows.Forms.TextBox m_tbDirection;
        private System.Windows.Forms.TextBox m_tbClient;
        private System.Windows.Forms.TextBox m_tbType;
        private System.Windows.Forms.TextBox m_tbName;
        private System.Windows.Forms.TextBox m_tbData;
        private System.Windows.Forms.Button m_btnCopyToClipboard;
        private System.Windows.Forms.Button m_btnSaveLogToFile;
        /// <summary>
        /// This is the Direction column. AddRange places it second, after columnHeader1, so the
        /// columns match the cell order Time, Direction, Client, Type, Name, Data.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader6;
        /// <summary>
        /// OverwritePrompt is turned off in InitializeComponent, so m_btnSaveLogToFile_Click asks
        /// about existing files itself.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button m_btnLoadFromFile;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_lvLog = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();

            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();

            m_tbTime = new System.Windows.Forms.TextBox();
            m_tbDirection = new System.Windows.Forms.TextBox();
            m_tbClient = new System.Windows.Forms.TextBox();
            m_tbType = new System.Windows.Forms.TextBox();
            m_tbName = new System.Windows.Forms.TextBox();
            m_tbData = new System.Windows.Forms.TextBox();

            m_btnCopyToClipboard = new System.Windows.Forms.Button();
            m_btnSaveLogToFile = new System.Windows.Forms.Button();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            m_btnLoadFromFile = new System.Windows.Forms.Button();
            m_openFileDialog = new System.Windows.Forms.OpenFileDialog();

            this.SuspendLayout();

            // m_lvLog
            this.m_lvLog.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            this.m_lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader1,
                        this.columnHeader6,
                        this.columnHeader2,
                        this.columnHeader3,
                        this.columnHeader4,
                        this.columnHeader5});
            this.m_lvLog.FullRowSelect = true;
            this.m_lvLog.HideSelection = false;
            m_lvLog.Name = "m_lvLog";
            m_lvLog.Location = new System.Drawing.Point(0, 0);
            m_lvLog.TabIndex = 0;
            m_lvLog.UseCompatibleStateImageBehavior = false;
            m_lvLog.View = View.Details;
            this.m_lvLog.MultiSelect = false;
            this.m_lvLog.Size = new System.Drawing.Size(867, 336);
            this.m_lvLog.SelectedIndexChanged += new System.EventHandler(m_lvLog_SelectedIndexChanged);
            this.m_lvLog.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_lvLog_KeyUp);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Time";
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "Direction";
            columnHeader6.Width = 100;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "Client";
            columnHeader2.Width = 255;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "Type";
            columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Name";
            columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Data";
            columnHeader5.Width = 274;




            // LABELS
            label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(16, 352);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(33, 13);
            label1.TabIndex = 1;
            label1.Text = "Time:";

            label2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(16, 384);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(52, 13);
            label2.TabIndex = 2;
            label2.Text = "Direction:";

            label3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(16, 416);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(36, 13);
            label3.TabIndex = 3;
            label3.Text = "Client:";

            label4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(16, 448);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(34, 13);
            label4.TabIndex = 4;
            label4.Text = "Type:";

            label5.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(16, 480);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(38, 13);
            label5.TabIndex = 5;
            label5.Text = "Name:";

            label6.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(288, 352);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(33, 13);
            label6.TabIndex = 6;
            label6.Text = "Data:";

            // TEXTBOXES

            m_tbTime.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            m_tbTime.Name = "m_tbTime";
            m_tbTime.Location = new System.Drawing.Point(88, 352);
            m_tbTime.Size = new System.Drawing.Size(100, 20);
            m_tbTime.TabIndex = 7;

            m_tbDirection.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            m_tbDirection.Name = "m_tbDirection";
            m_tbDirection.Location = new System.Drawing.Point(88, 384);
            m_tbDirection.Size = new System.Drawing.Size(176, 20);
            m_tbDirection.TabIndex = 8;

            m_tbClient.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            m_tbClient.Name = "m_tbClient";
            m_tbClient.Location = new System.Drawing.Point(88, 416);
            m_tbClient.Size = new System.Drawing.Size(176, 20);
            m_tbClient.TabIndex = 9;

            m_tbType.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            m_tbType.Name = "m_tbType";
            m_tbType.Location = new System.Drawing.Point(88, 448);
            m_tbType.Size = new System.Drawing.Size(176, 20);
            m_tbType.TabIndex = 10;

            m_tbName.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            m_tbName.Name = "m_tbName";
            m_tbName.Location = new System.Drawing.Point(88, 480);
            m_tbName.Size = new System.Drawing.Size(176, 20);
            m_tbName.TabIndex = 11;

            m_tbData.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_tbData.Name = "m_tbData";
            m_tbData.Location = new System.Drawing.Point(288, 384);
            m_tbData.Multiline = true;
            m_tbData.Size = new System.Drawing.Size(560, 115);
            m_tbData.ScrollBars = ScrollBars.Both;
            m_tbData.TabIndex = 12;

            // BUTTON

            m_btnCopyToClipboard.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            m_btnCopyToClipboard.Text = "&Copy Data to Clipboard";
            m_btnCopyToClipboard.Location = new System.Drawing.Point(548, 350);
            m_btnCopyToClipboard.Name = "m_btnCopyToClipboard";
            m_btnCopyToClipboard.Size = new System.Drawing.Size(144, 23);
            m_btnCopyToClipboard.TabIndex = 13;
            m_btnCopyToClipboard.UseVisualStyleBackColor = true;
            m_btnCopyToClipboard.Click += new System.EventHandler(this.m_btnCopyToClipboard_Click);

            m_btnSaveLogToFile.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            m_btnSaveLogToFile.Text = "Save Log to File";
            m_btnSaveLogToFile.Location = new System.Drawing.Point(698, 350);
            m_btnSaveLogToFile.Name = "m_btnSaveLogToFile";
            m_btnSaveLogToFile.Size = new System.Drawing.Size(150, 23);
            m_btnSaveLogToFile.TabIndex = 14;
            m_btnSaveLogToFile.UseVisualStyleBackColor = true;
            m_btnSaveLogToFile.Click += new System.EventHandler(this.m_btnSaveLogToFile_Click);

            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.FileName = "Logfile.txt";
            saveFileDialog1.Filter = "Text file (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.OverwritePrompt = false;

            // BUTTON

            m_btnLoadFromFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            m_btnLoadFromFile.Text = "Load evtx file";
            m_btnLoadFromFile.Location = new System.Drawing.Point(408, 350);
            m_btnLoadFromFile.Name = "m_btnLoadFromFile";
            m_btnLoadFromFile.Size = new System.Drawing.Size(134, 23);
            m_btnLoadFromFile.TabIndex = 15;
            m_btnLoadFromFile.UseVisualStyleBackColor = true;
            m_btnLoadFromFile.Click += new System.EventHandler(this.m_btnLoadFromFile_Click);

            // OPENFILEDIALOG

            m_openFileDialog.Filter = "Event File (*.evtx)|*.evtx|All files (*.*)|*.*";
            m_openFileDialog.Title = "Open Event File";


            // 
            // frmLogMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(867, 513);
            this.Controls.Add(m_btnLoadFromFile);
            this.Controls.Add(m_btnSaveLogToFile);
            this.Controls.Add(m_btnCopyToClipboard);
            this.Controls.Add(m_tbData);
            this.Controls.Add(m_tbName);
            this.Controls.Add(m_tbType);
            this.Controls.Add(m_tbClient);
            this.Controls.Add(m_tbDirection);
            this.Controls.Add(m_tbTime);
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(m_lvLog);
            this.MinimumSize = new System.Drawing.Size(875, 547);
            this.Name = "frmLogMonitor";
            this.Text = "ZenbeTro";
            this.Load += new System.EventHandler(this.frmLogMonitor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
