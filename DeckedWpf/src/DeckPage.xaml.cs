using System.Windows;
using System.Windows.Controls;

namespace DeckedWpf {
    /// <summary>
    /// The deck of the main window: its sorted rows, statistics and notes.
    /// </summary>
    public partial class DeckPage : UserControl {
        public DeckPage() {
            InitializeComponent();
            DataContext = Deck;
        }

        private UiDeck Deck => MainWindow.Instance.Deck;

        private void New_Click(object sender, RoutedEventArgs e) {
            Deck.NewDeck();
        }

        private void Load_Click(object sender, RoutedEventArgs e) {
            var dlg = new Microsoft.Win32.OpenFileDialog { Filter = "Deck Files (*.dec;*.txt)|*.dec;*.txt|All Files (*.*)|*.*" };
            if (dlg.ShowDialog() == true) {
                Deck.LoadDeck(dlg.FileName);
            }
        }

        private void SaveAs_Click(object sender, RoutedEventArgs e) {
            if (!Registration.Instance.Local.IsValid) {
                MessageBox.Show("Please register the app from the Settings page to enable saving decks.");
                return;
            }
            var dlg = new Microsoft.Win32.SaveFileDialog { Filter = "Dec Files (*.dec)|*.dec|Text Files (*.txt)|*.txt" };
            if (dlg.ShowDialog() == true) {
                Deck.SaveDeck(dlg.FileName);
            }
        }

        /// <summary>
        /// One copy more or less of a row's card, in the part of the deck the row is in.
        /// </summary>
        private void Delta(object sender, int qty) {
            if ((sender as FrameworkElement)?.DataContext is UiCardRow row) {
                Deck.DeltaCard(row.IsMainDeck, row.Card, qty);
            }
        }

        private void Plus_Click(object sender, RoutedEventArgs e) {
            Delta(sender, 1);
        }

        private void Minus_Click(object sender, RoutedEventArgs e) {
            Delta(sender, -1);
        }
    }
}
