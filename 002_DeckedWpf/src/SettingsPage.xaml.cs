using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DeckedWpf {
    /// <summary>
    /// Interaction logic for SettingsPage.xaml
    /// </summary>
    public partial class SettingsPage : UserControl {
        /// <summary>
        /// All content is defined in the XAML; this class adds no state.
        /// </summary>
        public SettingsPage() {
            InitializeComponent();
        }
    }
}
