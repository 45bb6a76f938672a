/*
 * Shows the currently selected card, lets the user flip the displayed image to the card's other
 * face, and opens price-related actions. Setting SelectedCard builds two separate rows for the
 * same card. SelectedUiCard drives prices and the store link, while DisplayUiCard drives the image
 * and can be swapped alone. After each change the panel raises property notifications for
 * bindings. It also pushes the card into the compare-prices control, but only while that tab is
 * showing. Tab switches repeat that push, so the control catches up when its tab is opened later.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;

using com.ixmedor;

namespace DeckedWpf {
    /// <summary>
    /// Interaction logic for SelectedCardPanel.xaml
    /// </summary>
    /// 
    public partial class SelectedCardPanel : UserControl, INotifyPropertyChanged {
        /// <summary>
        /// Row for the chosen card; prices, the store link and the compare tab read from it.
        /// </summary>
        private SelectedUiCardRow mSelectedUiCard;
        /// <summary>
        /// Row for the face being shown; starts as the same card as mSelectedUiCard but is replaced
        /// on image clicks.
        /// </summary>
        private SelectedUiCardRow mDisplayUiCard;
        public UiCollection? CollRef { get; set; }

        public SelectedCardPanel() {
            InitializeComponent();
        }

        // ==============================================
        // ==============================================
        // ==============================================
        // Pop our ContextMenu on a left click (not right click)

        private void Show_PriceMenu_Click(object sender, MouseButtonEventArgs e) {
            // A new menu is built on every click and attached to the clicked element, then opened
            // at once, so a left click behaves like a right click.
            ContextMenu? cm = CardPricer.CreatePriceContextMenu();
            (sender as FrameworkElement)!.ContextMenu = cm;
            (sender as FrameworkElement)!.ContextMenu!.IsOpen = true;
        }

        private void RefreshPriceChart() {
            SelectedUiCardRow? sr = SelectedUiCard;
            if (sr == null) {
                return;
            }


            // Only the visible compare tab gets the card, so hidden tabs never load prices for
            // selections the user never views.
            if (SelectedCardTabControl.SelectedValue == ComparePricesTabItem) {
                ComparePricesControl.SelectedCard = SelectedCard;
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            RefreshPriceChart();
        }
        public Card? SelectedCard {
            get {
                if (mSelectedUiCard==null) return null;
                return mSelectedUiCard.Card;
            }
            set {
                // Null is ignored, so the previous selection and its rows stay in place.
                if (value == null) return;
                SelectedUiCardRow? oldSelectedUi = mSelectedUiCard;
                SelectedUiCardRow? oldDisplayUi = mDisplayUiCard;
                // Both old rows are disposed before they are replaced, even when the display row
                // had been flipped to another face.
                if (oldSelectedUi != null) oldSelectedUi.Dispose();
                if (oldDisplayUi != null) oldDisplayUi.Dispose();

                mSelectedUiCard = new SelectedUiCardRow(CollRef, value);
                mDisplayUiCard = new SelectedUiCardRow(CollRef, value);

                // All three names are raised because SelectedUiCard and DisplayUiCard have no
                // setters and change only through this setter.
                NotifyPropertyChanged(nameof(SelectedCard));
                NotifyPropertyChanged(nameof(SelectedUiCard));
                NotifyPropertyChanged(nameof(DisplayUiCard));
                RefreshPriceChart();
            }
        }

        public SelectedUiCardRow? SelectedUiCard {
            get { return mSelectedUiCard; }
        }

        public SelectedUiCardRow? DisplayUiCard {
            get { return mDisplayUiCard; }
        }

        // ==============================================
        // ==============================================
        // ==============================================
        // Handle Price and Stuff
        //

        public string SelectedPriceSourceName {
            get {
                // Returns a placeholder in the designer so the source manager singleton is not
                // touched there.
                if (DesignerProperties.GetIsInDesignMode(this)) {
                    return "<DesignMode>";
                }

                return CardSourceManager.Instance.SelectedUiSource.Name;
            }
        }

        // ==============================================
        // ==============================================
        // ==============================================
        // Handle INotifyPropertyChanged
        //


        public event PropertyChangedEventHandler? PropertyChanged;
        public void NotifyPropertyChanged(string name) {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // handler unsubscribes in between.
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        // ==============================================
        // ==============================================
        // ==============================================
        // Handle CardStore
        //
        private void StoreButton_Click(object sender, RoutedEventArgs e) {
            SelectedUiCardRow? cardRow = SelectedUiCard;
            if (cardRow == null) return;

            CardPriceHelper? ph = cardRow.Price;
            if (ph == null) return;
            // Nothing opens until the price lookup is complete and has produced a link; any
            // failure to start the shell is ignored.
            if (!ph.Complete) return;
            string? link = ph.Link;
            if (link == null) return;

            System.Diagnostics.ProcessStartInfo? psi = new System.Diagnostics.ProcessStartInfo(link);
            psi.UseShellExecute = true;
            psi.Verb = "open";
            try {
                System.Diagnostics.Process.Start(psi);
            } catch {
            }
        }


        private void CardImageViewer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            SelectedUiCardRow? cr = DisplayUiCard;
            if (cr==null) return;

            Card c = cr.Card;
            // A transformMvid above zero marks a card with another face; that face is loaded
            // inside the database lock.
            if (c.transformMvid()>0) {
                WpfCardDb.Instance.LockDb((CardDatabase db) => {
                    Card tCard = new Card();
                    db.findCard(c.transformMvid(), tCard);
                    // Only the display row changes. SelectedCard and the prices keep following the
                    // chosen face. The old display row is disposed before it is replaced.
                    mDisplayUiCard.Dispose();
                    mDisplayUiCard = new SelectedUiCardRow(CollRef, tCard);
                    NotifyPropertyChanged(nameof(DisplayUiCard));
                });
            }
        }
    }
}
