/*
 * Tests the help menu's update download and the program's setting defaults, and holds helpers the
 * other test classes share. setSetting changes the program's Settings singleton through
 * reflection, and closeMessageBoxes closes message boxes on a timer while keeping their text. The
 * download test starts a local HTTP server script and lets the main window download and install
 * through the update dialog. It drains posted work through CLoopContext until the install log is
 * written.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMDS20;
using Xunit;
using Xunit.Abstractions;

// The download leaves Mono's Windows Forms unfit for later windows in the same test host, so the
// test classes run in name order and this one, last.
[assembly: TestCollectionOrderer("BMDS20.Tests.ByNameOrderer", "BMDS20.Tests")]

namespace BMDS20.Tests
{
    public class ByNameOrderer : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Collections are sorted by display name, which by default carries each class's full
            // name, so UpdateTests runs after the other classes here.
            return testCollections.OrderBy(c => c.DisplayName);
        }
    }

    public class UpdateTests
    {
        /// <summary>
        /// Five directories above the test assembly's base directory; the update server script and
        /// its files are found under stubs/update there.
        /// </summary>
        private static string msRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../"));

        public static void setSetting(string sName, object oValue)
        {
            // Settings is found by name in the program's assembly and the value goes to its shared
            // Default instance. The change therefore lasts for the rest of the test host, and the
            // value's type must match the property's.
            Type tSettings = typeof(mainForm).Assembly.GetType("BMDS20.Properties.Settings");
            tSettings.GetProperty(sName).SetValue(tSettings.GetProperty("Default").GetValue(null), oValue);
        }

        /// <summary>
        /// Keeps the download's reports for the test's own loop: Mono marshals them through one
        /// control, owned by whichever test thread made the first window.
        /// </summary>
        private class CLoopContext : SynchronizationContext
        {
            /// <summary>
            /// Filled from any thread, drained by the test's own loop.
            /// </summary>
            public ConcurrentQueue<Action> qWork = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                qWork.Enqueue(() => d(state));
            }
        }

        /// <summary>
        /// Closes each message box as it opens and keeps its text.
        /// </summary>
        public static System.Windows.Forms.Timer closeMessageBoxes(List<string> lTexts)
        {
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer();
            // Ticks every 100 ms while a message loop runs, including the loop a message box runs
            // while it is shown.
            oTimer.Interval = 100;
            oTimer.Tick += delegate
            {
                // Message boxes are picked out by the type name MessageBoxForm, and the list is
                // copied because closing a box changes OpenForms.
                foreach (Form oBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The text is read from the box's private msgbox_text field.
                    lTexts.Add((string)oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oBox));
                    oBox.Close();
                }
            };
            oTimer.Start();
            // Returned already running; the caller disposes it to stop the checks.
            return oTimer;
        }

        [Fact]
        public void CheckForUpdatesDownloadsAndInstalls()
        {
            // GetTempFileName creates the file empty, so the wait below ends once anything writes
            // to it.
            string sLog = Path.GetTempFileName();
            string sFile = CMiscellaneous.getBMDS_HOME() + "Temp\\Update9999.msi";
            // Removes a download left by an earlier run, so the size check sees this run's file.
            File.Delete(sFile);
            setSetting("sUpdateURL", "http://127.0.0.1:8765/version.txt");
            // PATH is searched in order, so programs in stubs/update are found first, and ':' is
            // the Unix separator. MSIEXEC_LOG names the file from which the final assertion reads
            // the install command.
            Environment.SetEnvironmentVariable("PATH", msRoot + "stubs/update:" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("MSIEXEC_LOG", sLog);
            CLoopContext oLoop = new CLoopContext();
            SynchronizationContext oldContext = SynchronizationContext.Current;
            // With AutoInstall off, creating the main window does not replace oLoop with a
            // WindowsFormsSynchronizationContext, so the download's reports are posted to oLoop.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(oLoop);
            Process oServer = Process.Start(msRoot + "stubs/update/serve.sh");
            try
            {
                // Tries up to 50 times, 100 ms apart, until the server script answers, before the
                // main window uses it.
                for (int i = 0; i < 50; i++)
                {
                    try { new WebClient().DownloadString("http://127.0.0.1:8765/version.txt"); break; }
                    catch (WebException) { Thread.Sleep(100); }
                }
                using (mainForm oMain = new mainForm())
                {
                    // The first item of the fifth top-level menu starts the update check, which
                    // opens NotifyUpdate.
                    ToolStripMenuItem oHelp = (ToolStripMenuItem)oMain.MainMenuStrip.Items[4];
                    oHelp.DropDownItems[0].PerformClick();
                    NotifyUpdate oNotify = Application.OpenForms.OfType<NotifyUpdate>().Single();
                    ((RadioButton)oNotify.Controls.Find("installNowBtn", true)[0]).Checked = true;
                    ((Button)oNotify.Controls.Find("okBtn", true)[0]).PerformClick();
                    // Up to 200 rounds of 50 ms, about 10 seconds, until the install log is not
                    // empty; each round runs the posted reports, then the window messages.
                    for (int i = 0; i < 200 && new FileInfo(sLog).Length == 0; i++)
                    {
                        Action aWork;
                        while (oLoop.qWork.TryDequeue(out aWork))
                            aWork();
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                }
                long nSize = new FileInfo(msRoot + "stubs/update/www/Update9999.msi").Length;
                // The download must have the served file's size, and the log must show the install
                // called with /i, the saved path and that size.
                Assert.Equal(nSize, new FileInfo(sFile).Length);
                Assert.Equal("/i " + sFile + " " + nSize, File.ReadAllText(sLog).Trim());
            }
            finally
            {
                // Disposes whatever forms are still open, restores the context and AutoInstall,
                // and stops the server, even when an assertion failed.
                foreach (Form oForm in Application.OpenForms.Cast<Form>().ToArray())
                    oForm.Dispose();
                SynchronizationContext.SetSynchronizationContext(oldContext);
                WindowsFormsSynchronizationContext.AutoInstall = true;
                oServer.Kill();
            }
        }

        [Fact]
        public void SavedSettingsKeepTheirDefaults()
        {
            // The test host's saved settings are removed, so every setting starts at its default.
            foreach (string sConfig in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories))
                if (sConfig.Contains("BMDS20.Tests"))
                    File.Delete(sConfig);
            System.Configuration.ApplicationSettingsBase oSettings = (System.Configuration.ApplicationSettingsBase)
                Activator.CreateInstance(typeof(mainForm).Assembly.GetType("BMDS20.Properties.Settings"), true);
            Assert.Equal("Startup", oSettings["updateCheck"]);
            // Saving and reloading must keep the defaults, and the update address default must
            // match the one the download test serves.
            oSettings.Save();
            oSettings.Reload();
            Assert.Equal("Startup", oSettings["updateCheck"]);
            Assert.Equal("http://127.0.0.1:8765/version.txt", oSettings["sUpdateURL"]);
        }
    }
}
