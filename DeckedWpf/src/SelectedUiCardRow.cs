using System;
using System.ComponentModel;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// The row of the selected card: a UiCardRow that also gives its price from the selected
    /// source. Disposing it cancels the pending price lookup.
    /// </summary>
    public class SelectedUiCardRow : UiCardRow, IDisposable {
        private CardPriceHelper mPrice;

        public SelectedUiCardRow(UiCollection coll, Card c) : base(coll, c) {
            CardSourceManager.Instance.PropertyChanged += SourceChanged;
            StartPrice();
        }

        public CardPriceHelper Price => mPrice;

        private void StartPrice() {
            mPrice?.Cancel();
            mPrice = new CardPriceHelper(Card, CardSourceManager.Instance.SelectedSource);
            mPrice.PropertyChanged += (s, e) => NotifyPropertyChanged(nameof(Price));
            mPrice.Start();
            NotifyPropertyChanged(nameof(Price));
        }

        private void SourceChanged(object sender, PropertyChangedEventArgs e) {
            StartPrice();
        }

        public void Dispose() {
            CardSourceManager.Instance.PropertyChanged -= SourceChanged;
            mPrice?.Cancel();
        }
    }
}
