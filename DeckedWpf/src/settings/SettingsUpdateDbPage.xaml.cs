/*
 * Settings page that checks for a newer card database, then downloads and imports it. Navigating
 * to the page runs Check, which asks WpfCardDb for update info and enables Update only when an
 * update exists. Update downloads the file to a temp path, and the same button then cancels it;
 * navigating away cancels too. The completion handler discards replaced, cancelled or failed
 * downloads and deletes their files, and otherwise imports the file against the expected md5. A
 * hidden beta button, revealed by Ctrl+Shift on the link, swaps in beta update info and starts a
 * download the same way.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Shapes;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using System.Net;
using com.ixmedor;
using System.IO;
using System.Threading.Tasks;
using System.Net.Http;

namespace DeckedWpf.settings
{ 
    public partial class SettingsUpdateDbPage : System.Windows.Controls.UserControl, IContent
    {
        private static HttpClient http = new HttpClient();

        public SettingsUpdateDbPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by Check or the beta button; the download and import read its source, version and
        /// md5, so a successful check must come first.
        /// </summary>
        private DbDirUpdateInfo mUpdateInfo;
        /// <summary>
        /// While set, Update acts as Cancel, and the completion handler compares against it to tell
        /// the current download from one that has been replaced.
        /// </summary>
        private WebClient mWebClient;
        /// <summary>
        /// Latest temp file; the import reads and deletes this one, while completion handlers
        /// delete the file their own download carries.
        /// </summary>
        private string mTempFile;

        public async void Check()
        {
            ContentBlock.Text = "Fetching database update...";
            UpdateBtn.IsEnabled = false;
            try
            {
                mUpdateInfo = await WpfCardDb.Instance.CheckForUpdatesAsync();
                AppUtils.InvokeOnMainThread(() => { 
                    // When there is no update, the button stays disabled from the start of Check.
                    if (mUpdateInfo.hasUpdate) {
                        ContentBlock.Text = "Database update available.";
                        UpdateBtn.IsEnabled = true;
                    } else {
                        ContentBlock.Text = "No updates available (current " + WpfCardDb.Instance.DbDirVersion.ToString() + ")";
                    }
                });
            }
            catch (Exception ex)
            {
                // A failed check also leaves Update disabled.
                ContentBlock.Text = "Unable to find updates:" + ex.Message;
            }
        }

        #region IContent Members

        public void OnFragmentNavigation(FirstFloor.ModernUI.Windows.Navigation.FragmentNavigationEventArgs e) {
        }

        public void OnNavigatedFrom(FirstFloor.ModernUI.Windows.Navigation.NavigationEventArgs e) {
            // Leaving the page cancels any running download, and its completion handler then
            // deletes the partial file.
            CancelUpdate();
        }

        public void OnNavigatingFrom(FirstFloor.ModernUI.Windows.Navigation.NavigatingCancelEventArgs e) {

        }

        public void OnNavigatedTo(FirstFloor.ModernUI.Windows.Navigation.NavigationEventArgs e) {
            Check();
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private void CancelUpdate() {
            if (mWebClient == null) {
                return;
            }

            // The completion event comes later with Cancelled set; by then the field is null, so
            // the handler takes the cancel branch.
            mWebClient.CancelAsync();
            mWebClient = null;
        }

        private void Update_Click(object sender, RoutedEventArgs e) {
            if (mWebClient == null) {
                // GetTempFileName creates an empty file that the download overwrites. The download
                // carries its file, so its completion can remove it.
                mTempFile = System.IO.Path.GetTempFileName();
                mWebClient = new WebClient();
                mWebClient.DownloadFileCompleted += wc_DownloadFileCompleted;
                mWebClient.DownloadProgressChanged += wc_DownloadProgressChanged;
                // The source must be an absolute URI, or the Uri constructor throws before any
                // download starts.
                mWebClient.DownloadFileAsync(new Uri(mUpdateInfo.source), mTempFile, mTempFile);
                ContentBlock.Text = "Downloading update...";
                DownloadProgress.Visibility = Visibility.Visible;
                UpdateBtn.Content = "Cancel";

            } else {
                CancelUpdate();
            }
        }

        /// <summary>
        /// The import runs off the UI thread and checks against the md5 from mUpdateInfo. An empty
        /// err means success; on error, or when the import throws, the state is reset so Update can
        /// be tried again.
        /// </summary>
        private async Task ImportDatabaseAsync() {
            ContentBlock.Text = "Updating database " + mUpdateInfo.version.ToString() + "...";
            string err;
            try {
                err = await Task.Run(() => {
                    return dbcrosswin.importDbDir(WpfCardDb.Instance.BaseDbDir, mTempFile, mUpdateInfo.md5);
                });
            } catch (Exception ex) {
                err = ex.Message;
            }
            File.Delete(mTempFile);

            // An empty err means success; the page then only asks for a restart and leaves the
            // button as it is.
            if (err.Length == 0) {
                MessageBox.Show("Database updated. Please restart the app.");
                ContentBlock.Text = "Database updated. Please restart the app.";
            } else {
                ContentBlock.Text = "Error with download: " + err;
                DownloadProgress.Visibility = Visibility.Hidden;
                UpdateBtn.Content = "Update";
                // Clearing the client lets the next click start a fresh download.
                mWebClient = null;
            }
        }

        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            // A download that a newer one has replaced leaves the page to the newer one.
            if (mWebClient != null && sender != mWebClient) {
                File.Delete((string)e.UserState);
                return;
            }

            // A cancel through CancelUpdate has already cleared mWebClient, so it arrives here:
            // the partial file is removed and the button reset.
            if (e.Cancelled) {
                File.Delete((string)e.UserState);
                ContentBlock.Text = "Update Cancelled";
                DownloadProgress.Visibility = Visibility.Hidden;
                UpdateBtn.Content = "Update";
                return;
            }

            if (e.Error != null) {
                File.Delete((string)e.UserState);
                ContentBlock.Text = e.Error.Message;
                DownloadProgress.Visibility = Visibility.Hidden;
                UpdateBtn.Content = "Update";
                // Clearing the client after an error lets Update start over.
                mWebClient = null;
                return;
            }

            // Not awaited; ImportDatabaseAsync turns import exceptions into an error message
            // itself.
            ImportDatabaseAsync();
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
            // For 500 of 1000 bytes the text reads "Downloaded 500 of 1000 bytes" and the bar sits
            // at 50; the total is -1 when the server sends no length.
            ContentBlock.Text = string.Format("Downloaded {0} of {1} bytes", e.BytesReceived, e.TotalBytesToReceive);
            DownloadProgress.Value = e.ProgressPercentage;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e) {
            // Only a click with both the left Shift and left Ctrl keys held reveals the beta
            // button.
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) {
                UpdateVersionBtn.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// This replaces mUpdateInfo, so the import uses the beta source, version and md5. A
        /// running download is cancelled first.
        /// </summary>
        private async void UpdateVersionBtn_Click(object sender, RoutedEventArgs e) {
            try {
                mUpdateInfo = await WpfCardDb.Instance.CheckForBetaUpdatesAsync();
            } catch (Exception ex) {
                ContentBlock.Text = "Unable to find updates:" + ex.Message;
                return;
            }

            // Cancelling happens only after the beta info arrives, so a failed check leaves a
            // running download alone; the replaced download deletes its own file when it
            // completes.
            CancelUpdate();
            mTempFile = System.IO.Path.GetTempFileName();
            mWebClient = new WebClient();
            mWebClient.DownloadFileCompleted += wc_DownloadFileCompleted;
            mWebClient.DownloadProgressChanged += wc_DownloadProgressChanged;
            mWebClient.DownloadFileAsync(new Uri(mUpdateInfo.source), mTempFile, mTempFile);
            ContentBlock.Text = "Downloading update...";
            DownloadProgress.Visibility = Visibility.Visible;
            UpdateBtn.Content = "Cancel";
        }
    }
}
