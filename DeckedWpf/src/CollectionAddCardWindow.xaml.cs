using System.Windows;

namespace DeckedWpf {
    /// <summary>
    /// Asks whether to add or remove one regular or foil copy of every search result.
    /// </summary>
    public partial class CollectionAddCardWindow : Window {
        /// <summary>0 adds, 1 removes.</summary>
        public int AddSubIndex { get; set; }
        /// <summary>0 regular, 1 foil.</summary>
        public int RegFoilIndex { get; set; }

        public CollectionAddCardWindow(int resultCount) {
            InitializeComponent();
            DataContext = this;
            Message.Text = "Change " + resultCount + " card(s) of the search results:";
        }

        private void Ok_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }
    }
}
