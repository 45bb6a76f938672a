/*
 * View model for the deck being edited. The constructor builds the sort options from DeckSortInfo,
 * selects the first one and reloads the deck path stored in config. With no stored path it reads
 * an unsaved-deck file in app data. Every deck edit goes through NotifyDeckChanged, which writes
 * the deck to disk at once and then calls RefreshRows. RefreshRows re-sorts under the database
 * lock using the main window's collection, recompiles the statistics and raises change notices for
 * rows, totals and stats. Rows and the stats lists are rebuilt on every read.
 */
using com.ixmedor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace DeckedWpf {
    public class UiDeck : INotifyPropertyChanged {
        public com.ixmedor.Deck Deck { get { return mDeck; } }
        /// <summary>
        /// Shows "&lt;New Deck&gt;" whenever there is no path, including while the deck is kept in
        /// the unsaved file.
        /// </summary>
        public string Filename { get { return String.IsNullOrEmpty(mFilePath) ? "<New Deck>" : Path.GetFileName(mFilePath); } }

        /// <summary>
        /// A collection of valid sort types
        /// </summary>
        private UiSortDeckOption[] mSortTypes;
        private UiSortDeckOption mSelectedSortType;
        private Deck mDeck = new Deck();
        private CardSorter mSorter = new CardSorter();
        /// <summary>
        /// Replaced with a freshly compiled instance on each RefreshRows.
        /// </summary>
        private DeckStats mStats = new DeckStats();
        private string mSortText = "";
        private string mFilePath;

        public UiDeck() {
            DeckSortInfo info = new DeckSortInfo();
            mSortTypes = new UiSortDeckOption[info.getSortItemCount()];
            for (int i = 0; i < info.getSortItemCount(); i++) {
                DeckSortItem item = info.getSortItem(i);
                mSortTypes[i] = new UiSortDeckOption { SortType = item.getSortType(), Title = item.getName() };
            }

            // At least one sort item is required; with none this index would throw.
            mSelectedSortType = mSortTypes[0];

            string lastdeckpath = MyConfig.Instance.LoadedDeck;

            try {
                // A null or empty path reads unsaved.dec. If that read fails, the exception is
                // caught here and the empty field-initialised deck stays.
                LoadDeck(lastdeckpath);
            }
            catch (Exception e) {
                Console.Out.WriteLine("Error loading previous deck " + e);
            }
        }

        public void NewDeck() {
            mDeck = new Deck();
            // Passing null clears the path, so the empty deck is written to the unsaved file and
            // the stored config path is cleared.
            SaveDeck(null);
            RefreshRows();
            NotifyPropertyChanged("Notes");
        }

        public void SaveDeck(string filename) {

            // make sure we have a valid key
            if (!Registration.Instance.Local.IsValid && !String.IsNullOrEmpty(filename)) {
                return;
            }

            mFilePath = filename;
            Save();
            MyConfig.Instance.LoadedDeck = filename;
            NotifyPropertyChanged("Filename");
        }

        public static string UnsavedDeckPath { get { return Path.Combine(WpfCardDb.AppDataFolder, "unsaved.dec"); } }

        public void Save() {
            // With no path, the deck goes to unsaved.dec in the app data folder.
            string outpath = String.IsNullOrEmpty(mFilePath) ? UnsavedDeckPath : mFilePath;

            System.IO.FileInfo fi = new System.IO.FileInfo(outpath);
            string fileExtension = fi.Extension.ToLower();

            DeckFormatter fmt = new DeckFormatter(mDeck);
            // The extension is lower-cased first, so "Deck.TXT" gets MTGO text; every other
            // extension, including .dec, gets the dec format.
            string ddata = fileExtension == ".txt" ? fmt.exportMtgoText() : fmt.exportDec();

            AtomicFile.WriteAllText(outpath, ddata);
        }

        public void LoadDeck(string infile) {
            string input = AtomicFile.ReadAllText(String.IsNullOrEmpty(infile) ? UnsavedDeckPath : infile);

            mDeck = new Deck();
            DeckLoader loader = new DeckLoader(mDeck, WpfCardDb.Instance.DbSystem);
            loader.loadDec(input);
            RefreshRows();

            // The config and path are updated only after the file is read and parsed without
            // throwing.
            MyConfig.Instance.LoadedDeck = infile;
            mFilePath = infile;
            NotifyPropertyChanged("Filename");
            NotifyPropertyChanged("Notes");
        }

        /// <summary>
        /// Setting notes saves at once but does not refresh the rows.
        /// </summary>
        public string Notes { get { return mDeck.notes(); } set { mDeck.setNotes(value); Save(); } }

        /// <summary>
        /// Get a list of valid sort types
        /// </summary>
        public UiSortDeckOption[] SortTypes { get { return mSortTypes; } }
        public UiSortDeckOption SelectedSortType {
            get { return mSelectedSortType; }
            set {
                mSelectedSortType = value;
                // IsSortByText depends on the selected type, so it is announced before the rows
                // are re-sorted.
                NotifyPropertyChanged("IsSortByText");
                RefreshRows();
            }
        }

        public bool IsSortByText { get { return mSelectedSortType.SortType == CardSortType.SORTBY_TEXT; } }
        /// <summary>
        /// Every change to the text re-sorts the whole deck.
        /// </summary>
        public string SortText { get { return mSortText; } set { mSortText = value; RefreshRows(); } }

        /// <summary>
        /// Adds each row's Qty to the main deck and returns the sum, so rows of 2 and 3 return 5.
        /// Save and refresh run once after all rows.
        /// </summary>
        public int AddCards(List<UiCardRow> cards) {
            int n = 0;
            foreach (var r in cards) {
                mDeck.main().addCard(r.Card, r.Qty);
                n += r.Qty;
            }

            NotifyDeckChanged();
            return n;
        }

        /// <summary>
        /// A null card is ignored; otherwise qty is passed straight to the main deck or sideboard,
        /// followed by one save and refresh.
        /// </summary>
        public void DeltaCard(bool main, Card c, int qty) {
            if (c == null) {
                return;
            }

            if (main) {
                mDeck.main().addCard(c, qty);
            }
            else {
                mDeck.sb().addCard(c, qty);
            }

            NotifyDeckChanged();
        }

        public void NotifyDeckChanged() {
            Save();
            RefreshRows();
        }

        public void RefreshRows() {
            mSorter.setSortType(mSelectedSortType.SortType);
            // MainWindow.Instance and its collection must exist whenever rows are refreshed,
            // including the refresh that loading runs.
            mSorter.setSortColl(MainWindow.Instance.Coll.Coll);
            mSorter.setSortText(mSortText);

            // Sorting reads card data, so it runs under the database lock.
            WpfCardDb.Instance.LockDb((CardDatabase db) => mSorter.sortDeck(db, mDeck));
            NotifyPropertyChanged("Rows");
            NotifyPropertyChanged("MainQty");
            NotifyPropertyChanged("SbQty");

            mStats = new DeckStats();
            mStats.compile(mDeck);

            NotifyPropertyChanged("CardTypeStatRows");
            NotifyPropertyChanged("ManaSymbolsStatRows");
            NotifyPropertyChanged("StatsAvgCost");
            NotifyPropertyChanged("ManaCurve");
        }

        public int MainQty { get { return mDeck.main().totalQty(); } }
        public int SbQty { get { return mDeck.sb().totalQty(); } }

        /// <summary>
        /// Builds one item per factor of the aggregate, in factor order.
        /// </summary>
        private IList<UiStatsAggregateItem> GetAggList(DeckStatsAggregate agg) {
            List<UiStatsAggregateItem> list = new List<UiStatsAggregateItem>();
            for (int i = 0; i < agg.totalFactors(); i++) {
                list.Add(new UiStatsAggregateItem(agg, i));
            }

            return list;
        }

        public IList<UiStatsAggregateItem> CardTypeStatRows { get { return GetAggList(mStats.cardTypes()); } }
        public IList<UiStatsAggregateItem> ManaSymbolsStatRows { get { return GetAggList(mStats.manaSymbols()); } }
        public double StatsAvgCost { get { return mStats.avgCastingCost(); } }
        public IList<UiStatsAggregateItem> ManaCurve { get { return GetAggList(mStats.manaCurve()); } }

        public CardSorter Sorter { get { return mSorter; } }

        /// <summary>
        /// For each sorter list, adds a header with the list's name and quantity, then one row per
        /// card. A list with three cards yields four entries.
        /// </summary>
        public IList<object> Rows {
            get {
                List<object> rows = new List<object>();
                for (int i = 0; i < mSorter.listCount(); i++) {
                    CardList list = mSorter.list(i);
                    rows.Add(new UiDeckRowHeader(list.name(), list.qty()));

                    for (int j = 0; j < list.count(); j++) {
                        // Rows have no collection, so their collection counts read 0; cards in
                        // sideboard lists get IsMainDeck false.
                        rows.Add(new UiCardRow(null, list.card(j), !mSorter.isSideboardList(i)));
                    }
                }

                return rows;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
