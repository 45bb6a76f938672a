/*
 * Backs a card search screen: UiSearchOptions keeps one SearchOptionsState that the sort and
 * collection pickers, the text box and every category and row wrapper read and change. A
 * UiSearchCat turns one option category into rows, and a UiSearchRow reports or toggles one option
 * in that shared state. Most option changes call RefreshResults, which goes back to the first
 * page, runs the database search, wraps the results and raises change events for bound views. Text
 * changes are searched on a later timer tick instead of at once. Collection quantity changes
 * update the current results and the owned total without a new search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;
using com.ixmedor;

namespace DeckedWpf
{
    public class UiSearchOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// Option definitions used to look up categories, sections and rows. The collection and
        /// sort pickers and the UiSearchCat instances all read from this same object.
        /// </summary>
        SearchOptions mOpts;
        /// <summary>
        /// The user's current choices. Reset replaces this object, and rows read it through
        /// SearchState each time, so they follow the new one.
        /// </summary>
        SearchOptionsState mSearchState;
        private string mSearchText = "";
        UiCollection mColl;
        SearchCardResults mSearchResults;
        UiSearchCardResultsList mResults;
        /// <summary>
        /// Category wrappers cached by category id, so a binding gets the same instance on every
        /// read.
        /// </summary>
        Dictionary<string, UiSearchCat> mSearchCats = new Dictionary<string, UiSearchCat>();
        /// <summary>
        /// Delays a text-driven search by one interval. PerformSearch stops it, so it fires at most
        /// once per pending change.
        /// </summary>
        DispatcherTimer mTimer;

        /// <summary>
        /// Zero-based page of results that the next search asks for.
        /// </summary>
        private int mPage;

        public UiSearchOptions(UiCollection uicoll)
        {
            mSearchState = new SearchOptionsState();
            mTimer = new DispatcherTimer();
            mTimer.Interval = new TimeSpan(0, 0, 1);
            // The tick only runs a fresh search from page zero.
            mTimer.Tick += mTimer_Tick;

            mColl = uicoll;

            mOpts = new SearchOptions();
            mOpts.setExpansionList(WpfCardDb.Instance.ExpList);
            
            mOpts.init();

            // Runs the first search so SearchResults has a value before any binding reads it.
            RefreshResults();

            if (mColl != null)
            {
                mColl.OnQtyChanged += mColl_OnQtyChanged;
            }
        }

        public SearchOptionsState SearchState
        {
            get
            {
                return mSearchState;
            }
        }

        /// <summary>
        /// Raised when the collection changes a card's quantity. The result list refreshes its
        /// quantities in place, and the owned total is summed again.
        /// </summary>
        void mColl_OnQtyChanged(object coll, Card card)
        {
            SearchResults.NotifyCollQtyChanged();
            UpdateCollectionSearchQuantity();
        }

        /// <summary>
        /// Clears text, sort and unique choices on a fresh state. Setting SortIndex applies the
        /// first sort row and searches, and the final RefreshResults searches again with the reset
        /// categories. Only categories created so far are told to re-read.
        /// </summary>
        public void Reset()
        {
            mSearchState = new SearchOptionsState();
            mSearchText = "";
            NotifyPropertyChanged("SearchText");
            SortIndex = 0;
            NotifyPropertyChanged("SortIndex");
            mUniqueCardsIndex = 0;
            NotifyPropertyChanged("UniqueCardsIndex");

            foreach ( UiSearchCat c in mSearchCats.Values )
            {
                c.Reset();
            }
            RefreshResults();
        }

        void mTimer_Tick(object sender, EventArgs e)
        {
            RefreshResults();
        }

        /// <summary>
        /// Creates the category wrapper the first time an id is asked for and returns the cached
        /// one after that.
        /// </summary>
        UiSearchCat GetSearchCat(string id)
        {
            if (!mSearchCats.ContainsKey(id))
            {
                mSearchCats.Add(id, new UiSearchCat(this, mOpts, id));
            }
            return mSearchCats[id];
        }

        public UiSearchCat ExpansionCat
        {
            get
            {
                return GetSearchCat("expansion");
            }
        }

        public UiSearchCat ColorCat
        {
            get
            {
                return GetSearchCat("coloronly");
            }
        }

        public UiSearchCat ProdColorCat
        {
            get
            {
                return GetSearchCat("prodcolor");
            }
        }

        public UiSearchCat ColorIdCat
        {
            get
            {
                return GetSearchCat("coloridonly");
            }
        }

        public UiSearchCat RarityCat
        {
            get
            {
                return GetSearchCat("rarity");
            }
        }

        public UiSearchCat PowerCat
        {
            get
            {
                return GetSearchCat("power");
            }
        }
        public UiSearchCat ToughnessCat
        {
            get
            {
                return GetSearchCat("toughness");
            }
        }

        public UiSearchCat CmcCat
        {
            get
            {
                return GetSearchCat("cmc");
            }
        }

        public UiSearchCat TypeCat
        {
            get
            {
                return GetSearchCat("cardtype2");
            }
        }


        public string SearchText
        {
            get
            {
                return mSearchText;
            }
            // Does not search here. The timer tick runs the search, so quick typing is not
            // searched after each character.
            set
            {
                mSearchText = value;
                mTimer.Start();
            }
        }

        public int CollSelectedIndex
        {
            // Position of the chosen row within the collection section, as found from the current
            // state.
            get
            {
                return dbcrosswin.getSelectedRow(mOpts.getCollSection(), mSearchState);
            }
            set
            {
                // Applies the row at that position to the state, then searches again from page
                // zero.
                dbcrosswin.apply(mSearchState, mOpts.getCollSection().getRow(value), true);
                RefreshResults();
            }
        }

        public IEnumerable<string> CollItems
        {
            get
            {
                return from x in mOpts.getCollSection().GetRows()
                       select x.getTitle();
            }
        }

        public int SortIndex
        {
            get
            {
                return dbcrosswin.getSelectedRow(mOpts.getSortSection(), mSearchState);
            }
            set
            {
                dbcrosswin.apply(mSearchState, mOpts.getSortSection().getRow(value), true);
                RefreshResults();
            }
        }

        public IEnumerable<string> SortItems
        {
            get
            {
                return from x in mOpts.getSortSection().GetRows()
                       select "Sorted by " + x.getTitle();
            }
        }
        
        public bool SearchingOwned
        {
            get
            {
                // True unless the "not owned" collection row is selected. It is raised after every
                // search because its value follows the collection choice.
                return CollSelectedIndex != (int)SearchCollEnum.SEARCH_COLL_NO_QTY;
            }
        }

        int mUniqueCardsIndex = 0;
        public int UniqueCardsIndex
        {
            get
            {
                return mUniqueCardsIndex;
            }
            // Index 0 asks the search for unique cards, and any other value turns that off.
            set
            {
                mUniqueCardsIndex = value;
                RefreshResults();
            }
        }

        public void RefreshResults()
        {
            mPage = 0;
            PerformSearch();
        }

        /// <summary>
        /// Builds search parameters from the state, the collection, the text, the page and the
        /// unique flag, and fills a new result set. It also builds a new result list, so bound
        /// views are notified to rebind instead of being updated in place.
        /// </summary>
        private void PerformSearch()
        {
            mTimer.Stop();
            SearchCardParams p = new SearchCardParams();
            dbcrosswin.apply(p, mSearchState, mColl.Coll);
            p.setSearchText(mSearchText);
            p.setPage(mPage);
            p.setUnique( mUniqueCardsIndex == 0);

            mSearchResults = new SearchCardResults();
            WpfCardDb.Instance.DbSystem.getDb().searchCards(p, mSearchResults);
            mResults = new UiSearchCardResultsList(mColl, mSearchResults);
            NotifyPropertyChanged("SearchResults");
            NotifyPropertyChanged("HasNextPage");
            NotifyPropertyChanged("HasPrevPage");
            NotifyPropertyChanged("SearchingOwned");
            // The owned total depends on the new result set, so it must be worked out after the
            // search.
            UpdateCollectionSearchQuantity();
        }

        /// <summary>
        /// Adds up collection quantities for each result. For example, results whose cards are
        /// owned 2, 0 and 3 times give a CollectionQty of 5.
        /// </summary>
        private void UpdateCollectionSearchQuantity()
        {
            int collqty = 0;
            for (int i = 0; i < mSearchResults.count(); i++)
            {
                int mvid = mSearchResults.getMvid(i);
                collqty += mColl.Coll.totalQty(mvid);
            }
            CollectionQty = collqty;
            NotifyPropertyChanged("CollectionQty");
        }

        public int CollectionQty { get; private set; }

        /// <summary>
        /// Unlike RefreshResults, the page stays as moved, so the same search is shown at the next
        /// page. Views can gate this with HasNextPage, which is raised after each search.
        /// </summary>
        public void NextPage()
        {
            mPage++;
            PerformSearch();
        }
        
        public void PrevPage()
        {
            mPage--;
            PerformSearch();
        }

        /// <summary>
        /// False while no result set exists. After a search it follows what the result set reports.
        /// </summary>
        public bool HasNextPage
        {
            get
            {
                return mSearchResults != null && mSearchResults.hasNextPage();
            }
        }

        public bool HasPrevPage
        {
            get
            {
                return mSearchResults != null && mSearchResults.hasPrevPage();
            }
        }

        public UiSearchCardResultsList SearchResults
        {
            get
            {
                return mResults;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            // Copies the handler first so a subscriber that leaves between the check and the call
            // does not cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

    }

    public class UiSearchCat : INotifyPropertyChanged
    {
        UiSearchOptions mUiOpts;
        SearchOptions mOpts;
        string mCatId = "";
        List<Object> mRows;

        public UiSearchCat(UiSearchOptions uiopts, SearchOptions opts, string cat)
        {
            mUiOpts = uiopts;
            mOpts = opts;
            mCatId = cat;
            RefreshRows();
        }

        /// <summary>
        /// Built once, when the category is created. A single-section category gives a flat list of
        /// rows. Otherwise each section adds a header followed by its rows, so a category with
        /// sections of 3 and 2 rows gives 7 entries. That mix of types is why the list holds
        /// object.
        /// </summary>
        private void RefreshRows()
        {
            mRows = new List<object>();
            SearchOptionCategory cat = mOpts.getCategory(mCatId);
            if (cat.getSectionCount() == 1)
            {
                SearchOptionSection sec = cat.getSection(0);
                for (int i = 0; i < sec.getRowCount(); i++)
                {
                    UiSearchRow row = new UiSearchRow(mUiOpts, this, sec.getRow(i));
                    mRows.Add(row);
                }
            }
            else
            {
                for (int j = 0; j < cat.getSectionCount(); j++)
                {
                    SearchOptionSection sec = cat.getSection(j);
                    mRows.Add(new UiDeckRowHeader(sec.getTitle(), 0));
                    for (int i = 0; i < sec.getRowCount(); i++)
                    {
                        UiSearchRow row = new UiSearchRow(mUiOpts, this, sec.getRow(i));
                        mRows.Add(row);
                    }
                }
            }
        }

        public string CatHeader
        {
            // Text from the category and the current state, so it changes with the selection. Rows
            // raise this name after each toggle.
            get
            {
                return dbcrosswin.getText(mOpts.getCategory(mCatId), mUiOpts.SearchState);
            }
        }

        public string CatLabel
        {
            get
            {
                return mOpts.getCategory(mCatId).getTitle();
            }
        }

        public List<Object> CatRows
        {
            get
            {
                return mRows;
            }
        }

        /// <summary>
        /// Rows stay as they are. It only re-raises the header, the label and each row's Selected
        /// state, so bindings re-read them against the state that Reset put in place.
        /// </summary>
        public void Reset()
        {
            NotifyPropertyChanged("CatHeader");
            NotifyPropertyChanged("CatLabel");
            foreach ( Object o in mRows )
            {
                if ( o is UiSearchRow )
                {
                    (o as UiSearchRow).Reset();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

    }

    public class UiSearchRow : INotifyPropertyChanged
    {
        SearchOptionRow mRow;
        UiSearchOptions mOpts;
        UiSearchCat mCat;

        public UiSearchRow( UiSearchOptions opts, UiSearchCat cat, SearchOptionRow r)
        {
            mRow = r;
            mCat = cat;
            mOpts = opts;
        }

        public string Name
        {
            get
            {
                return mRow.getTitle();
            }
        }

        /// <summary>
        /// Icon looked up by the row's option id.
        /// </summary>
        public System.Windows.Media.ImageSource SetIcon
        {
            get
            {
                return WpfCardDb.Instance.GetSetIcon( mRow.getId() );
            }
        }

        /// <summary>
        /// Reads and writes the state held by UiSearchOptions, not a flag in this row.
        /// </summary>
        public bool Selected
        {
            get
            {
                return dbcrosswin.isApplied(mOpts.SearchState, mRow);
            }
            set
            {
                // After applying the choice, the row tells views about its own state and its
                // category's header, then searches again from page zero.
                dbcrosswin.apply(mOpts.SearchState, mRow, value);
                NotifyPropertyChanged("Selected");
                mCat.NotifyPropertyChanged("CatHeader");
                mOpts.RefreshResults();
            }
        }

        /// <summary>
        /// Only raises Selected again, so the view re-reads it from the current state.
        /// </summary>
        public void Reset()
        {
            NotifyPropertyChanged("Selected");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

    }
}
