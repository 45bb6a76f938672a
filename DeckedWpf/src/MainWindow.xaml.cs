/*
 * Main application window, reachable anywhere through the static Instance. The constructor creates
 * the shared collection and deck before InitializeComponent builds the XAML content. It then
 * starts background registration and update checks, whose notices are shown on the UI thread.
 * Loading opens any startup file and shows help once; closing saves the collection and stores the
 * window placement that OnSourceInitialized restores on the next start.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DeckedWpf {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ModernWindow {
        private static MainWindow GlobalInstance;

        public UiDeck Deck { get; set; }
        public UiCollection Coll { get; set; }

        public static MainWindow Instance {
            get {
                return GlobalInstance;
            }
        }

        public MainWindow() {
            // Assigned first so anything reaching Instance during construction already finds this
            // window.
            GlobalInstance = this;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            Coll = new UiCollection();
            Deck = new UiDeck();

            InitializeComponent();

            Registration.StartVerifyBkg();
            // Continuations skip a faulted task before reading Result, which would otherwise
            // rethrow, and hand the message box to the UI thread.
            Registration.CheckForUpdates().ContinueWith(t => {
                if (t.Exception == null && t.Result) {
                    AppUtils.InvokeOnMainThread(() => {
                        MessageBox.Show("An application update is available. Please check from the Settings page.");  
                    });
                }
            });
            WpfCardDb.Instance.CheckForUpdatesAsync().ContinueWith(t => {
                if (t.Exception == null && t.Result.hasUpdate) {
                    AppUtils.InvokeOnMainThread(() => {
                        MessageBox.Show("A database update is available. Please check from the Settings page.");
                    });
                }
            });
        }

        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            // Marking the exception handled keeps the application running after the dialog instead
            // of letting it terminate.
            ExceptionDialog.ShowException(null, e.Exception);
            e.Handled = true;
        }

        private void ModernWindow_Loaded(object sender, RoutedEventArgs e) {
            String fn = App.StartupFilename;
            if (fn != null) {
                // Files ending in .coll2 load as a collection; any other startup file is treated
                // as a deck.
                if (fn.EndsWith(".coll2")) {
                    Coll.LoadColl(fn);
                }
                else {
                    Deck.LoadDeck(fn);
                }
            }

            // The flag is set right after showing help, so help appears only while the stored flag
            // is still false.
            if (!MyConfig.Instance.FirstTimeHelp) {
                ShowHelp();
                MyConfig.Instance.FirstTimeHelp = true;
            }
        }

        private void SetPage(String displayName) {
            // Navigates by matching a link group's display name and showing its first link; an
            // unknown name leaves the current page unchanged.
            for (int i = 0; i < MenuLinkGroups.Count; i++) {
                if (MenuLinkGroups[i].DisplayName == displayName) {
                    ContentSource = MenuLinkGroups[i].Links[0].Source;
                    return;
                }
            }
        }

        public void ShowColl() {
            SetPage("Collection");
        }

        public void ShowDeck() {
            SetPage("Deck");
        }

        public void ShowHelp() {
            SetPage("Help");
        }

        private void ModernWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            Coll.Save();
            // Placement is read through the native window handle and kept in the config so the
            // next start can put the window back where it was.
            var wp = WindowPlacement.GetPlacement((new System.Windows.Interop.WindowInteropHelper(this)).Handle);
            MyConfig.Instance.MainWindowPlacement = wp;
        }

        protected override void OnSourceInitialized(EventArgs e) {
            base.OnSourceInitialized(e);

            var wp = MyConfig.Instance.MainWindowPlacement;
            WindowPlacement.SetPlacement((new System.Windows.Interop.WindowInteropHelper(this)).Handle, wp);
        }
    }
}
