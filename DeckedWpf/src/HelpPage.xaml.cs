/*
 * Fills the help page's two hyperlinks with the FAQ and contact addresses the core supplies, and
 * opens whichever one is clicked.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// How the pages are used, with the FAQ and contact addresses.
    /// </summary>
    public partial class HelpPage : UserControl {
        public HelpPage() {
            InitializeComponent();
            FaqLink.Inlines.Add(dbcrosswin.getFaqUrl());
            ContactLink.Inlines.Add(dbcrosswin.getContactUrl());
        }

        private void Link_Click(object sender, RoutedEventArgs e) {
            // The address is read back from the link's own text, so the opened address is the one
            // shown; UseShellExecute hands it to the default handler.
            string url = new TextRange(((Hyperlink)sender).ContentStart, ((Hyperlink)sender).ContentEnd).Text;
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
