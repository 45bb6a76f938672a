using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DeckedWpf {
    /// <summary>
    /// Picks one card among several that the camera may have seen.
    /// </summary>
    public partial class ChooseCardDialog : Window {
        public ChooseCardDialog(IEnumerable<UiCardRow> cards) {
            InitializeComponent();
            CardList.ItemsSource = cards.ToList();
            CardList.SelectedIndex = 0;
        }

        public UiCardRow SelectedCard => CardList.SelectedItem as UiCardRow;

        private void Ok_Click(object sender, RoutedEventArgs e) {
            DialogResult = SelectedCard != null;
        }
    }
}
