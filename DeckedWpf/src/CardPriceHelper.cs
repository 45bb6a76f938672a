using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// The price of one card at one source, looked up off the UI thread through the core's
    /// pricer. "Price" is raised on the UI thread when the lookup ends. Helpers sort by price,
    /// cheapest first, those with no price last.
    /// </summary>
    public class CardPriceHelper : INotifyPropertyChanged, IComparable {
        private readonly Card mCard;
        private readonly CardPriceSource mSource;
        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private CardPrice mPrice;

        public CardPriceHelper(Card card, CardPriceSource source) {
            mCard = new Card(card);
            mSource = source;
        }

        public string SourceName => mSource.name;
        public bool Complete { get; private set; }

        /// <summary>
        /// The store page of the card at this source; null when there is none.
        /// </summary>
        public string Link => mPrice == null || !mPrice.isValid() || mPrice.regularPrice.link.Length == 0 ? null : mPrice.regularPrice.link;

        public string Price {
            get {
                if (!Complete) return "...";
                if (!mPrice.isValid()) return "n/a";
                return dbcrosswin.formatCents(mSource, mPrice.regularPrice.cents);
            }
        }

        public void Start() {
            CancellationToken token = mCancel.Token;
            Task.Run(() => WpfCardDb.Instance.DbSystem.getPricer().fetchPrice(mSource.sourceId, mCard.mvid())).ContinueWith(t => {
                if (token.IsCancellationRequested) return;
                mPrice = t.Exception == null ? t.Result : CardPrice.invalid;
                Complete = true;
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    if (!token.IsCancellationRequested) {
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Price"));
                    }
                }));
            });
        }

        /// <summary>
        /// A lookup still running ends without raising anything.
        /// </summary>
        public void Cancel() {
            mCancel.Cancel();
        }

        private int SortCents => Complete && mPrice.isValid() ? mPrice.regularPrice.cents : int.MaxValue;

        public int CompareTo(object obj) {
            return SortCents.CompareTo((obj as CardPriceHelper)?.SortCents ?? int.MaxValue);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
