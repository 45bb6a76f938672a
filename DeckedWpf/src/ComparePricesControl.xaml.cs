/*
 * Lists one card's prices from every source that CardSourceManager knows. Assigning SelectedCard
 * drops the old price helpers and raises PriceList. The PriceList getter then creates, subscribes
 * and starts one helper for each source. Whenever a helper reports a new Price, the helpers are
 * re-sorted and handed out as a new array.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using com.ixmedor;

namespace DeckedWpf
{
    /// <summary>
    /// Interaction logic for ComparePricesControl.xaml
    /// </summary>

    public partial class ComparePricesControl : System.ComponentModel.INotifyPropertyChanged {

        private CardPriceHelper[] mHelpers;
        private Card mCard;

        public ComparePricesControl() {
            InitializeComponent();
        }

        public Card SelectedCard {
            get {
                return mCard;
            }
            set {
                // Reassigning a card with the same mvid keeps the current helpers instead of
                // restarting every lookup.
                if(mCard != null && value != null && mCard.mvid() == value.mvid()) {
                    return;
                }
                this.mCard = value;
                // Old helpers are unsubscribed so that their late price updates no longer re-sort
                // the list shown for the new card.
                if(mHelpers != null) {
                    foreach(var helper in mHelpers) {
                        helper.PropertyChanged -= PriceChanged;
                    }
                }
                mHelpers = null;
                NotifyPropertyChanged("PriceList");
                NotifyPropertyChanged("CardTitle");
            }
        }

        public string CardTitle {
            get {
                if(mCard == null) {
                    return "";
                }
                // Produces text such as "Name, Expansion Rarity"; with no card the title is empty.
                return mCard.name() + ", " + mCard.expansion() + " " + mCard.rarity();
            }
        }

        public CardPriceHelper[] PriceList {
            get {
                // Built lazily on the first read after a card change. With no card, the list is an
                // empty array.
                if (mHelpers == null) {
                    if (mCard == null) {
                        mHelpers = new CardPriceHelper[0];
                    } else {
                        var mgr = CardSourceManager.Instance.Sources;
                        mHelpers = new CardPriceHelper[mgr.sourceCount()];
                        for (int i = 0; i < mHelpers.Length; i++) {
                            mHelpers[i] = new CardPriceHelper(mCard, mgr.getSource(i));
                            mHelpers[i].PropertyChanged += PriceChanged;
                            mHelpers[i].Start();
                        }
                    }
                }
                return mHelpers;
            }
        }

        private void PriceChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if(mHelpers != null && e.PropertyName == "Price") {
                // The sort order comes from CardPriceHelper's own comparison. The clone gives
                // bindings a different array object from the one they already hold.
                Array.Sort(mHelpers);
                mHelpers = (CardPriceHelper[])mHelpers.Clone();
                NotifyPropertyChanged("PriceList");
            }
        }

        #region INotifyPropertyChanged members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
        #endregion

        private void PriceListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var helper = PriceListBox.SelectedItem as CardPriceHelper;
            if(helper == null) {
                return;
            }
            // Only a completed helper that has a link is opened, through the shell, so the
            // system's default handler opens it.
            if (!helper.Complete) {
                return;
            }
            var link = helper.Link;
            if(link == null) {
                return;
            }
            Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }
    }
}
