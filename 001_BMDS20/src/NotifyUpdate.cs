/*
 * Shows an update prompt only when a newer build exists. getNewVersion decides from the saved
 * schedule whether to check. If so, checkUpdate downloads a space-separated record from the
 * configured update URL and stores the version, folder name and package URL in static fields. The
 * record's version is then compared with the running assembly's. The Ok handler either starts a
 * download through downloadUpdate or backdates the last-check time. install runs msiexec on the
 * package that sits in the Temp folder. Because the fields are static, downloadUpdate does nothing
 * until a check has stored zipURL.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Net;
using System.Resources;

namespace BMDS20
{
    public partial class NotifyUpdate : Form
    {
        /// <summary>
        /// Stays null until a check succeeds; a failed check leaves the previous value in place.
        /// </summary>
        private static Version newVersion = null;

        private static string zipURL;
        private static string folderName;
        public static bool downloadLater;

        /// <summary>
        /// ForceDownload makes getNewVersion check regardless of schedule; ForceInstall is set by
        /// the "Download and Install Now" choice.
        /// </summary>
        public static bool ForceInstall = false;
        public static bool ForceDownload = false;

        /// <summary>
        /// InitializeComponent runs only when getNewVersion reports a newer version, so otherwise
        /// the form is never built or shown.
        /// </summary>
        public NotifyUpdate(bool msgbox)
        {
            if (getNewVersion(msgbox))
            {
                InitializeComponent();

                nowRadioBtn.Checked = true;

                updateVerLbl.Text = newVersion.ToString();
                fileLocTBox.Text = CMiscellaneous.getBMDS_HOME() + "Temp";

                Show();
                this.BringToFront(); 
            }
        }

        /// <summary>
        /// Returns now minus the saved lastUpdateCheck; a check ten days ago gives ten days, which
        /// exceeds the weekly limit of seven.
        /// </summary>
        private TimeSpan timeSinceCheck()
        {
            DateTime currDT;
            DateTime lastCheck;
            TimeSpan diff;

            currDT = DateTime.Now;

            lastCheck = Properties.Settings.Default.lastUpdateCheck;

             diff = currDT - lastCheck;

            return diff;
        }

        // returns "true" if a new version is available
        public bool getNewVersion(bool msgbox)
        {
            TimeSpan longestSinceCheck;

            bool runUpdateCheck = false;
            bool newVerAvailable = false;

            if (ForceDownload)
                runUpdateCheck = true;
            else
            {
                // Any value other than these three leaves runUpdateCheck false, so no check is
                // made.
                switch (Properties.Settings.Default.updateCheck)
                {
                    case "Startup":
                        runUpdateCheck = true;
                        break;

                    case "Weekly":
                        longestSinceCheck = new TimeSpan(7, 0, 0, 0); // 7 days
                        if (timeSinceCheck() > longestSinceCheck)
                            runUpdateCheck = true;
                        break;

                    case "Monthly":
                        longestSinceCheck = new TimeSpan(30, 0, 0, 0);// 30 days
                        if (timeSinceCheck() > longestSinceCheck)
                            runUpdateCheck = true;
                        break;
                }
            }

            // The timestamp is written on every call, even when no check ran, and it is read by
            // timeSinceCheck on the next call.
            Properties.Settings.Default.lastUpdateCheck = DateTime.Now;

            if (runUpdateCheck)
            {
                Version thisVer = AssemblyVersion;

                checkUpdate();
                bool newVer = false;

                // Version.CompareTo(null) returns a positive value, so a failed check (newVersion
                // null) counts as "not newer".
                int compare = thisVer.CompareTo(newVersion);

                if (compare < 0)
                {
                    // newversion greater
                    newVer = true;
                }

                if (!newVer)
                {
                    // The message appears only on a manual request with a successful check;
                    // checkUpdate has already reported any failure.
                    if (msgbox && newVersion != null)
                        MessageBox.Show("You are running the most recent version of BMDS available");
                }
                else
                {
                    // With skipUpdate set, a newer version is found but the form is not shown.
                    if (!Properties.Settings.Default.skipUpdate)
                        // sets whether a new version message is displayed when updates are checked
                        newVerAvailable = true;
                }
            }
            return newVerAvailable;
        }

        /// <summary>
        /// Repeats the network check and comparison on each call; it returns true only when the
        /// remote version is strictly greater.
        /// </summary>
        private bool compareVersion()
        {
            Version thisVer = AssemblyVersion;

            checkUpdate();
            
            int compare = thisVer.CompareTo(newVersion);
            if (compare < 0)
            {
                // newversion greater
                return true;
            }
            else
            {
                return false;
            }
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            this.Close();
            if (nowRadioBtn.Checked)
            {
                ForceInstall = false;
                ForceDownload = false;
                downloadUpdate();
            }
            else
                if (installNowBtn.Checked)
            {
                ForceInstall = true;
                downloadUpdate();
            }
            else
                    if (noDLRadioBtn.Checked)
            {
                // Sixty days back exceeds both the 7- and 30-day limits, so the next Weekly or
                // Monthly call checks again.
                Properties.Settings.Default.lastUpdateCheck = DateTime.Now - new TimeSpan(60, 0, 0, 0);
            } 
        }

        /// <summary>
        /// The DownloadFileFrm is created and not kept here; a null zipURL means nothing was
        /// fetched.
        /// </summary>
        public static void downloadUpdate()
        {
            if (zipURL != null)
            {
                DownloadFileFrm dfrm;
                Uri URL = new Uri(zipURL);
                dfrm = new DownloadFileFrm(URL);
            }
        }

        private void checkUpdate()
        {
            WebClient client = null;            
            string webRead;
            string[] splitWords;

            try
            {
                client = new WebClient();
                client.Headers.Add("User-Agent: Other "); // needed to download properly

                webRead = client.DownloadString(Properties.Settings.Default.sUpdateURL);

                splitWords = webRead.Split(' ');

                zipURL = splitWords[3];
                folderName = splitWords[2];
                
                // Fewer than four fields, or a version without four numeric parts, throws an
                // exception that the catch below handles.
                int[] tempNums = Array.ConvertAll(splitWords[1].Split('.'), int.Parse);
                newVersion = new Version(tempNums[0], tempNums[1], tempNums[2], tempNums[3]);
            }
            catch
            {
                MessageBox.Show("BMDS could not check for the latest version.\nCheck your Internet connection and try again later.")
;            }
            finally
            {
                if (client != null) ((IDisposable)client).Dispose();
            }
        }

        public Version AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
        
        /// <summary>
        /// Builds the package path from the Temp folder and the URL's file name, strips quotes, and
        /// runs msiexec /i with the path quoted.
        /// </summary>
        public static bool install(Uri URL)
        {             
            bool rt = true;

            string zipPath = CMiscellaneous.getBMDS_HOME() + "Temp" + '\\' + Path.GetFileName(URL.LocalPath);

            ProcessStartInfo procInfo = new ProcessStartInfo();
            procInfo.RedirectStandardError = true;
            procInfo.FileName = "msiexec";
            procInfo.Arguments = "/i \"" + zipPath.Replace("\"", "") + "\"";
            procInfo.UseShellExecute = false;
            Process MSIEXEC = new Process();
            MSIEXEC.StartInfo = procInfo;
            MSIEXEC.Start();
            // False if msiexec has not exited within 60000 ms (60 s); that false is returned to
            // the caller.
            rt = MSIEXEC.WaitForExit(60000);
            string output = MSIEXEC.StandardError.ReadToEnd().Trim();
            MSIEXEC.Close();

            // Any stderr text, even when the process exited in time, triggers both messages.
            if (output != string.Empty || !rt)
            {
                MessageBox.Show("An error occurred while installing the update.");
                MessageBox.Show(output);
            }
            return rt;
        }
    }
}
