using System.Windows;
using System.Windows.Controls;

namespace DeckedWpf {
    /// <summary>
    /// The search panel of the collection page: it binds the page's SearchOpts.
    /// </summary>
    public partial class SearchPanelUserControl : UserControl {
        /// <summary>
        /// The list of results, brought back to its top when the page of results changes.
        /// </summary>
        public ListBox SearchResultsListBox { get; set; }

        public SearchPanelUserControl() {
            InitializeComponent();
        }

        private UiSearchOptions SearchOpts => (DataContext as CollectionPage)?.SearchOpts;

        private void ShowFirst() {
            if (SearchResultsListBox != null && SearchResultsListBox.Items.Count > 0) {
                SearchResultsListBox.ScrollIntoView(SearchResultsListBox.Items[0]);
            }
        }

        private void Prev_Click(object sender, RoutedEventArgs e) {
            SearchOpts?.PrevPage();
            ShowFirst();
        }

        private void Next_Click(object sender, RoutedEventArgs e) {
            SearchOpts?.NextPage();
            ShowFirst();
        }

        private void Reset_Click(object sender, RoutedEventArgs e) {
            SearchOpts?.Reset();
        }
    }
}
