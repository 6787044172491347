using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ZenbeTro.Tests
{
    public class MonitorTests
    {
        public MonitorTests()
        {
            // Mono keeps the event log in this folder; it must be set before the first EventLog use.
            string folder = Path.Combine(Path.GetTempPath(), "zenbetro-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
        }

        [Fact]
        public void WindowOpensWithAnEmptyList()
        {
            using (frmLogMonitor form = new frmLogMonitor())
            {
                form.Show();
                Application.DoEvents();

                Assert.True(form.Visible);
                Assert.Empty(((ListView)form.Controls["m_lvLog"]).Items);
            }
        }
    }
}
