/*
 * Shows a price report for the main window's collection, priced by the currently selected price
 * source. Each navigation to the page regenerates the report and flattens it into Rows: a header
 * row for each section, followed by that section's card rows. The boolean flag passed to
 * UiCollPriceRow tells header rows from card rows. SourceName and IsLoading raise PropertyChanged
 * so that bound elements update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using com.ixmedor;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Navigation;

namespace DeckedWpf
{
    public partial class CollectionStatsPage : UserControl, INotifyPropertyChanged, IContent
    {
        public ObservableCollection<UiCollPriceRow> Rows { get; private set; } = new ObservableCollection<UiCollPriceRow>();

        private CancellationTokenSource _cancelSource;
        private bool _isLoading;
        private string _sourceName = "";

        public CollectionStatsPage()
        {
            InitializeComponent();
        }

        public void RefreshRows()
        {
            // The generator is disposed when the using block ends, after the report has been
            // copied into Rows.
            using (CollectionReportGenerator gen = new CollectionReportGenerator()) {
                CardPriceSource source = CardSourceManager.Instance.SelectedSource;
                SourceName = source.name;
                CollectionReport report = gen.generate(WpfCardDb.Instance.DbSystem, MainWindow.Instance.Coll.Coll, source);
                // A fresh id map for each refresh, together with Clear, means Rows is rebuilt from
                // scratch every time.
                Dictionary<string, int> rowIndexById = new Dictionary<string, int>();
                Rows.Clear();
                ShowReport(report, source, rowIndexById);
            }
        }

        /// <summary>
        /// Header rows are keyed by section id and card rows by section id plus "//" plus row
        /// title, so ids can only collide within one report.
        /// </summary>
        private void ShowReport(CollectionReport report, CardPriceSource source, Dictionary<string, int> rowIndexById)
        {
            for (int r = 0; r < report.sectionCount(); r++) {
                CollectionReportSection section = report.getSection(r);
                var sectionRow = new UiCollPriceRow(section.title, section.price.regularPrice.qty, section.price.regularPrice.cents, section.price.foilPrice.qty, section.price.foilPrice.cents, true, source);
                addRow(Rows, rowIndexById, sectionRow, section.sectionId);
                for (int c = 0; c < section.rowCount(); c++) {
                    CollectionReportRow row = section.getRow(c);
                    var uiRow = new UiCollPriceRow(row.title, row.price.regularPrice.qty, row.price.regularPrice.cents, row.price.foilPrice.qty, row.price.foilPrice.cents, false, source);
                    addRow(Rows, rowIndexById, uiRow, section.sectionId + "//" + row.title);
                }
            }
        }

        /// <summary>
        /// An id seen before replaces the earlier row in place instead of adding another. For
        /// example, two rows with the same title in one section leave a single entry, at the first
        /// row's position, holding the later row's prices.
        /// </summary>
        private void addRow(ObservableCollection<UiCollPriceRow> obs, Dictionary<string, int> rowIndexById, UiCollPriceRow newRow, string rowId)
        {
            if (rowIndexById.ContainsKey(rowId)) {
                obs[rowIndexById[rowId]] = newRow;
            } else {
                rowIndexById[rowId] = obs.Count;
                obs.Add(newRow);
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                NotifyPropertyChanged("IsLoading");
            }
        }

        public string SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                _sourceName = value;
                NotifyPropertyChanged("SourceName");
            }
        }

        public void OnFragmentNavigation(FragmentNavigationEventArgs e)
        {
        }

        /// <summary>
        /// Cancels and releases any pending cancellation source when the page is left.
        /// </summary>
        public void OnNavigatedFrom(NavigationEventArgs e)
        {
            _cancelSource?.Cancel();
            _cancelSource = null;
        }

        public void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        /// <summary>
        /// Runs synchronously on every navigation to the page, so the report reflects the
        /// collection and the selected source at that moment.
        /// </summary>
        public void OnNavigatedTo(NavigationEventArgs e)
        {
            RefreshRows();
        }

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion

    }
}
