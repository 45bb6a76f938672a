/*
 * Shows the app's update status on a settings page. Each navigation to the page starts an update
 * check and shows a placeholder status. When the asynchronous check finishes, the status becomes
 * an error, update-available or up-to-date message. StatusText is a plain auto-property, so every
 * assignment is followed by an explicit NotifyPropertyChanged call to refresh bound views. A
 * button handler opens the download page through the shell.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using FirstFloor.ModernUI.Windows;
using DeckedWpf;
using FirstFloor.ModernUI.Windows.Navigation;

namespace DeckedWpf
{
    public partial class SettingsUpdatePage : UserControl, INotifyPropertyChanged, IContent
    {
        public SettingsUpdatePage()
        {
            InitializeComponent();
        }

        public string StatusText { get; set; }

        public void Check()
        {
            // The placeholder is announced before the check starts, so the page shows activity
            // while the result is pending.
            StatusText = "Searching for Updates...";
            NotifyPropertyChanged("StatusText");

            Registration.CheckForUpdates().ContinueWith(t =>
            {
                // The exception is tested before t.Result because reading Result on a faulted task
                // rethrows the error inside this continuation.
                if (t.Exception != null)
                {
                    StatusText = "Error: " + AppUtils.GetMessage(t.Exception);
                }
                else if (t.Result)
                {
                    StatusText = "App update found, please download the latest version.";
                }
                else
                {
                    StatusText = "No app updates found.";
                }
                
                // One notification covers all three branches, since each of them only assigns
                // StatusText.
                NotifyPropertyChanged("StatusText");
            });
        }

        public void OnFragmentNavigation(FirstFloor.ModernUI.Windows.Navigation.FragmentNavigationEventArgs e)
        {
      
        }

        public void OnNavigatedFrom(FirstFloor.ModernUI.Windows.Navigation.NavigationEventArgs e)
        {
           
        }

        public void OnNavigatingFrom(FirstFloor.ModernUI.Windows.Navigation.NavigatingCancelEventArgs e)
        {
         
        }

        public void OnNavigatedTo(FirstFloor.ModernUI.Windows.Navigation.NavigationEventArgs e)
        {
            // Navigating back to the page runs a fresh check each time, and any earlier result is
            // replaced.
            Check();
        }

       

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute hands the address to the system's default handler instead of trying
            // to run it as an executable.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://updates.example/download/") { UseShellExecute = true });
        }
    }
}
