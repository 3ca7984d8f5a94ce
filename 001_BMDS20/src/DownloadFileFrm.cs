/*
 * Shows a small window with a progress bar and starts an asynchronous download of the given URL as
 * soon as it is built. WebClient events then move the bar. At the end they dispose the client,
 * close the window, and either report the error or hand the URL to NotifyUpdate.install.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Downloads the update file to the home folder's Temp with a progress bar; then installs it
    /// through NotifyUpdate.install when NotifyUpdate.ForceInstall is set.
    /// </summary>
    public class DownloadFileFrm : Form
    {
        private Uri mURL;
        private ProgressBar progressBar1;

        public DownloadFileFrm(Uri URL)
        {
            mURL = URL;
            progressBar1 = new ProgressBar();
            progressBar1.Dock = DockStyle.Fill;
            Controls.Add(progressBar1);
            ClientSize = new System.Drawing.Size(400, 30);
            Text = "Downloading " + Path.GetFileName(URL.LocalPath);
            Show();

            WebClient client = new WebClient();
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            // The target keeps the last segment of the URL path, so .../setup.exe lands in
            // Temp\setup.exe. The home path is joined by plain concatenation, so it must end with
            // a separator.
            client.DownloadFileAsync(URL, CMiscellaneous.getBMDS_HOME() + "Temp\\" + Path.GetFileName(URL.LocalPath));
        }

        /// <summary>
        /// WebClient raises its events on the thread that started the download, here the UI thread,
        /// so the bar can be set directly.
        /// </summary>
        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches the bar's default range.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // The window closes before any message or install runs.
            Close();
            if (e.Error != null)
                MessageBox.Show("The update could not be downloaded.\n" + e.Error.Message);
            else if (NotifyUpdate.ForceInstall)
                NotifyUpdate.install(mURL);
        }
    }
}
