using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using com.ixmedor;
using System.Net.Http;
using System.Linq;

namespace DeckedWpf {
  // Download a file from the web, while showing a cancel button to the user.
  class DownloadProgressWindow{

    /// <summary>
    /// Polls every 100 ms and returns the client once it stops being busy, or null after
    /// cancelling.
    /// </summary>
    private object Download_Bkg(ProgressWindow w){
      WebClient wc = w.InitData as WebClient;
      while (true) {
        if (!wc.IsBusy)
          return wc;
        else if (w.IsCancelled) {
          wc.CancelAsync();
          return null;
        } else {
          Thread.Sleep(100);
        }
      }
    }

    public void StartDownload(string title, string url, Action<DownloadDataCompletedEventArgs> completion) {
      // This will pop up a window with progress bar and a cancel button.
      ProgressWindow w = new ProgressWindow();
      WebClient c = new WebClient();
      c.DownloadProgressChanged += (sender, e) => {
        w.ReportProgress(e.ProgressPercentage);
      };
      // Runs on close or cancel. A cancelled download never reaches completion, but one that
      // failed still does, carrying its error.
      c.DownloadDataCompleted += (sender, e) => {
        w.Close();
        if (!e.Cancelled)
          completion(e);
      };
      // Started before ShowDialog because ShowDialog blocks until the window closes.
      c.DownloadDataAsync(new Uri(url));
      w.Title = title;
      w.Owner = MainWindow.Instance;
      w.BkgDelegate = Download_Bkg;
      w.PostExecuteDelegate = (arg) => { };
      w.InitData = c;
      w.ShowDialog();
    }
  }
}
