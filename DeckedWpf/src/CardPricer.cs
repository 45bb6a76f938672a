/*
 * Shows the price of one card at the source that CardSourceManager has selected. Setting Card
 * cancels the running lookup and starts a CardPriceHelper for the new card. When that lookup ends,
 * it comes back here as a Price notification. When the selected source changes, each pricer sees
 * it through its constructor's subscription and starts a new lookup. The static menu is one way
 * that source gets changed.
 */
using System.ComponentModel;
using System.Windows.Controls;
using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// The price of one card from the selected source; a null card shows no price.
    /// </summary>
    public class CardPricer : INotifyPropertyChanged {
        private Card mCard;
        private CardPriceHelper mHelper;

        public CardPricer() {
            // Assigning the same card again runs the setter, so the lookup restarts at the newly
            // selected source.
            CardSourceManager.Instance.PropertyChanged += (s, e) => Card = mCard;
        }

        public Card Card {
            get { return mCard; }
            set {
                // Cancelling first keeps a late result for the old card from raising Price after
                // the card has changed.
                mHelper?.Cancel();
                mCard = value;
                mHelper = value == null ? null : new CardPriceHelper(value, CardSourceManager.Instance.SelectedSource);
                if (mHelper != null) {
                    // The helper raises only "Price", on the UI thread, when its lookup ends; it
                    // is forwarded here under this class's own Price.
                    mHelper.PropertyChanged += (s, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price)));
                    mHelper.Start();
                }
                // Raised at once, so bindings show "..." while the lookup runs, or "" when the
                // card is null.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price)));
            }
        }

        public string Price => mHelper == null ? "" : mHelper.Price;

        /// <summary>
        /// A menu of the price sources; choosing one makes it the selected source.
        /// </summary>
        public static ContextMenu CreatePriceContextMenu() {
            var menu = new ContextMenu();
            CardPriceSourceManager sources = CardSourceManager.Instance.Sources;
            // Compared by sourceId so that the item of the current source starts checked.
            string selected = CardSourceManager.Instance.SelectedSource?.sourceId;
            for (int i = 0; i < sources.sourceCount(); i++) {
                CardPriceSource src = sources.getSource(i);
                var item = new MenuItem {
                    Header = src.name, IsCheckable = true, IsChecked = src.sourceId == selected,
                    Icon = new Image { Source = new UiPriceSource(src).Icon, Width = 16, Height = 16 },
                };
                // src is declared inside the loop body, so each handler keeps its own source.
                item.Click += (s, e) => CardSourceManager.Instance.SelectedSource = src;
                menu.Items.Add(item);
            }
            return menu;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
