using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DeckedWpf {
    /// <summary>
    /// Interaction logic for SettingsPage.xaml
    /// </summary>
    public partial class SettingsPage : UserControl {
        /// <summary>
        /// All content is defined in the XAML; this class adds no state. Each registration control
        /// gets its product's key.
        /// </summary>
        public SettingsPage() {
            InitializeComponent();
            AppRegistration.Setup("Decked", "App registration", Registration.Instance.Local);
            CardCamRegistration.Setup("Card Cam", "Card Cam registration", Registration.Instance.CardCam);
        }
    }
}
