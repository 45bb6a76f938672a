/*
 * Shows and updates the registration state of one product key. The page must call Setup before
 * anything else. It stores the key and labels and raises notifications, because every property
 * here is a plain auto-property that bindings only re-read when told. The Register button starts
 * an online check of the entered name and key. The button stays disabled until the check finishes
 * with either success or failure. A failure keeps its message and exception, and clicking the
 * message opens the full exception.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

namespace DeckedWpf
{
    public partial class SettingsRegistrationControl : UserControl, INotifyPropertyChanged
    {
        public string HeadingText { get; set; }
        public string ProductName { get; set; }
        public ProductKey? MyProductKey { get; set; }
        public string? LastError { get; set; }
        public Exception? LastException { get; set; }

        public SettingsRegistrationControl() {
            InitializeComponent();
        }

        public void Setup(string prod, string hdr, ProductKey pk  ) {
            HeadingText = hdr;
            ProductName = prod;
            MyProductKey = pk;

            NotifyPropertyChanged(nameof(HeadingText));
            NotifyPropertyChanged(nameof(ProductName));
            NotifyPropertyChanged(nameof(RegisteredName));
            NotifyPropertyChanged(nameof(IsLocalValid));
            NotifyPropertyChanged(nameof(IsLocalInvalid));
        }

        public string RegisteredName {
            // Empty when no key is set; otherwise the registered name in lower case.
            get { return MyProductKey == null ? "" : MyProductKey.RegName.ToLower(); }
        }


        public string RegName { get; set; }
        public string RegKey { get; set; }

        /// <summary>
        /// With no key both visibilities are Hidden; with a key exactly one of this and
        /// IsLocalInvalid is Visible.
        /// </summary>
        public Visibility IsLocalValid {
            get {
                if (MyProductKey == null) return Visibility.Hidden;
                if (!MyProductKey.IsValid) return Visibility.Hidden;
                return Visibility.Visible;
            }
        }

        public Visibility IsLocalInvalid {
            get {
                if (MyProductKey == null) return Visibility.Hidden;
                if (MyProductKey.IsValid) return Visibility.Hidden;
                return Visibility.Visible;
            }
        }

        private async Task ValidateKey(string name, string key) {
            try {
                // The null-forgiving access relies on Setup having stored a key first.
                await MyProductKey!.RegisterKeyOnline(name, key);
                // On success the error is cleared and the name and validity bindings are refreshed
                // to show the new registration.
                LastError = null;
                NotifyPropertyChanged(nameof(LastError));
                NotifyPropertyChanged(nameof(RegisteredName));
                NotifyPropertyChanged(nameof(IsLocalValid));
                NotifyPropertyChanged(nameof(IsLocalInvalid));
            }
            catch (Exception ex){
                Console.Out.WriteLine(ex);
                // On failure only LastError is raised; the validity and name displays keep their
                // previous values.
                LastError = ex.Message;
                LastException = ex;
                NotifyPropertyChanged(nameof(LastError));
            }

            // Placed after the try/catch so the button is re-enabled whether registration
            // succeeded or threw.
            RegisterBtn.IsEnabled = true;
        }

        private void Register_Click(object sender, RoutedEventArgs e) {
            // Disabling first blocks a second submission while a check is in flight. The task is
            // discarded because ValidateKey catches its own exceptions.
            RegisterBtn.IsEnabled = false;
            _ = ValidateKey(RegName, RegKey);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        public void NotifyPropertyChanged(string name) {
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private void Buy_Click(object sender, RoutedEventArgs e) {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://shop.example/pricing/") { UseShellExecute = true });
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
        }

        private void LastError_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (LastException != null) {
                ExceptionDialog.ShowException( Window.GetWindow(this), LastException);
            }
        }
    }
}
