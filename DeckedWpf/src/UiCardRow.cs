/*
 * Wraps one card as a bindable row for lists and grids. A row is built either from a Card or from
 * a search-result set plus an index. In the second case the card is fetched from the database,
 * under its lock, on first access. Display properties read through Card so that they trigger the
 * load. Collection quantity properties consult the attached UiCollection and return 0 when none is
 * attached. Because these quantities are computed on every read, RefreshCollQty raises change
 * notices for all of them after the collection changes.
 */
using com.ixmedor;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DeckedWpf {
    /// <summary>
    /// Used for binding card UI to card list
    /// </summary>
    public class UiCardRow : INotifyPropertyChanged {
        /// <summary>
        /// Null for search-result rows until LoadCard fills it; set at construction for the other
        /// two constructors.
        /// </summary>
        private Card mCard;
        private SearchCardResults mResults;
        /// <summary>
        /// Position within mResults used to look up the card id when loading.
        /// </summary>
        private int mIdx;
        private UiCollection mColl;

        /// <summary>
        /// Only the three-argument constructor sets this; every other row keeps the default of
        /// false.
        /// </summary>
        public bool IsMainDeck;

        public UiCardRow(UiCollection coll, Card c) {
            if (c == null) {
                throw new NullReferenceException("Card cannot be null for UiCardRow");
            }

            mColl = coll;
            mCard = new Card(c);
        }

        public UiCardRow(UiCollection coll, Card c, bool ismain) {
            if (c == null) {
                throw new NullReferenceException("Card cannot be null for UiCardRow");
            }

            mColl = coll;
            mCard = new Card(c);
            IsMainDeck = ismain;
        }

        /// <summary>
        /// mCard stays null here, so no database work happens until a property first needs the
        /// card.
        /// </summary>
        public UiCardRow(UiCollection coll, SearchCardResults ares, int idx) {
            mColl = coll;
            mResults = ares;
            mIdx = idx;
        }

        public UiCollection Coll { get { return mColl; } set { mColl = value; } }

        /// <summary>
        /// Call after collection quantities change; none of these values is stored, so bindings
        /// only re-read them when notified.
        /// </summary>
        public void RefreshCollQty() {
            NotifyPropertyChanged("RegQty");
            NotifyPropertyChanged("FoilQty");
            NotifyPropertyChanged("TotalCollQty");
            NotifyPropertyChanged("HasRegQty");
            NotifyPropertyChanged("HasFoilQty");
            NotifyPropertyChanged("HasCollQty");
            NotifyPropertyChanged("CollQtyString");
        }

        public Card Card { get { LoadCard(); return mCard; } }

        public bool IsDataRow { get { return true; } }

        /// <summary>
        /// Only the first call does any work. It takes the database lock, asks the results for the
        /// id at mIdx and fills a new Card from the database.
        /// </summary>
        private void LoadCard() {
            if (mCard == null) {
                mCard = new Card();

                WpfCardDb.Instance.LockDb((CardDatabase db) => {
                    int mvid = mResults.getMvid(mIdx);
                    db.findCard(mvid, mCard);
                });
            }
        }

        public string Name { get { return Card.name(); } }
        public string ManaCost { get { return Card.manaCost(); } }
        public string TypeAndPt { get { return Card.typeAndPt(); } }
        public string Expansion { get { return Card.expansion(); } }
        public string Rarity { get { return Card.rarity(); } }
        public string CardText { get { return Card.text(); } }
        public string NameAndRarity { get { return Card.name() + ", " + Card.expansion() + " " + Card.rarity(); } }
        /// <summary>
        /// The setter changes the quantity on this row's own Card, not the counts in the
        /// collection.
        /// </summary>
        public int Qty { get { return Card.qty(); } set { Card.setQty(value); NotifyPropertyChanged("Qty"); } }

        public CardImageHelper Thumbnail { get { LoadCard(); return new CardImageHelper(mCard, CardImageHelper.CardImageType.thumbnail); } }
        public CardImageHelper HdImage { get { LoadCard(); return new CardImageHelper(mCard, CardImageHelper.CardImageType.art); } }
        public CardImageHelper SdImage { get { LoadCard(); return new CardImageHelper(mCard, CardImageHelper.CardImageType.art); } }

        public ImageSource SetIcon { get { LoadCard(); return WpfCardDb.Instance.GetSetIcon(mCard.expansion(), mCard.rarity()); } }
        /// <summary>
        /// Rows created without a collection, such as deck rows, always report 0 here.
        /// </summary>
        public int RegQty { get { LoadCard(); return mColl == null ? 0 : mColl.Coll.item(mCard.mvid()).regularQty; } }
        public int TotalCollQty {
            get {
                LoadCard();
                if (mColl == null) {
                    return 0;
                }

                int nqty = 0;
                // Counts every printing with the same name, not just this id. The query runs under
                // the database lock and the lambda writes its result into the captured nqty.
                WpfCardDb.Instance.LockDb(db => nqty = mColl.Coll.totalQtyForName(db, mCard.name()));
                return nqty;
            }
        }
        public bool HasRegQty { get { return RegQty > 0; } }
        public bool HasFoilQty { get { return FoilQty > 0; } }
        public bool HasCollQty { get { return HasRegQty || HasFoilQty; } }
        public int FoilQty { get { LoadCard(); return mColl == null ? 0 : mColl.Coll.item(mCard.mvid()).foilQty; } }
        /// <summary>
        /// Example: regular 2 and foil 1 give "2/1 ", regular 3 with no foils gives "3 ", and
        /// nothing owned gives "". Regular 0 with foil 1 gives "0/1 ".
        /// </summary>
        public string CollQtyString { get { if (!HasCollQty) return ""; return HasFoilQty ? String.Format("{0}/{1} ", RegQty, FoilQty) : String.Format("{0} ", RegQty); } }
        public ImageSource PriceChartImage {
            get {
                LoadCard();
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // The chart address comes from the card, and the bitmap loads from that URI when
                // it is initialised.
                bitmap.UriSource = new Uri(CardUtils.cardSharkChartUrl(mCard));
                bitmap.EndInit();
                return bitmap;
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
