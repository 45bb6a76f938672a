/*
 * Runs a background delegate while a progress window is shown, then runs a follow-up on the UI
 * thread. On load, BkgDelegate gets this window on a pool thread and can poll IsCancelled or read
 * InitData. When it returns, the window closes itself and passes any non-null result to
 * PostExecuteDelegate. Errors are shown in a message box. Cancel and the close box only set
 * IsCancelled, so the window stays open until the delegate ends.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace DeckedWpf
{
    /// <summary>
    /// Encapsulates common progress bar programming conventions
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressBkgDlg BkgDelegate;
        public Action<object> PostExecuteDelegate;

        public bool IsCancelled;
        public object InitData;

        private bool mCanClose;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var ret = BkgDelegate(this);
                    this.Dispatcher.Invoke(() =>
                    {
                        // Set before Close so Window_Closing lets this close through instead of
                        // treating it as a cancel.
                        mCanClose = true;
                        DialogResult = true;
                        Close();
                        // A null result skips the post-execute step.
                        if (ret != null)
                            PostExecuteDelegate(ret);
                    });
                }
                catch (Exception ex)
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        // The window is already closed when the post-execute delegate failed.
                        if (!mCanClose)
                        {
                            mCanClose = true;
                            // DialogResult is true here as on success, so callers learn of
                            // cancellation only through IsCancelled.
                            DialogResult = true;
                            Close();
                        }
                        MessageBox.Show("Error:" + ex.Message);
                    });
                }
            });
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancellation is cooperative; the background delegate must check this flag and
            // return.
            IsCancelled = true;
        }

        /// <summary>
        /// Clicking the 'x' will instead treat the click as a cancel. The
        /// asynchronous result must then also send 'Close()' before we close
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!mCanClose)
            {
                IsCancelled = true;
                // Keeps the window open until the background delegate finishes and closes it.
                e.Cancel = true;
            }
        }

        public void ReportProgress(int p)
        {
            // The bar stays indeterminate until the first reported value.
            ProgressBar.IsIndeterminate = false;
            ProgressBar.Value = p;
        }
    }

    public delegate object ProgressBkgDlg(ProgressWindow dlg);
}
