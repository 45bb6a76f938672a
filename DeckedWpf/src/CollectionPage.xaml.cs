/*
 * Lets the user browse and edit the card collection owned by the main window. The constructor
 * builds search options over that collection and subscribes to its quantity-change event, so the
 * selected card's counts stay current. Selecting a row in either the collection list or the search
 * results pushes the card into SelectedCardPanel and puts the other list on the same index.
 * Buttons and number or plus/minus keys change the selected card's regular or foil quantity
 * through DeltaCard and SetCardQty. Menu handlers load, save, export or extend the collection.
 */
using System;
using System.Windows;

namespace DeckedWpf
{
    /// <summary>
    /// Interaction logic for CollectionPage.xaml
    /// </summary>

    public partial class CollectionPage : System.ComponentModel.INotifyPropertyChanged {

        public UiSearchOptions SearchOpts{ get; set; }

        public CollectionPage() {
            // Assigned before InitializeComponent because SearchOpts raises no change
            // notification, so a XAML binding to it that is created there would not see a later
            // assignment.
            SearchOpts = new UiSearchOptions(MainWindow.Instance.Coll);
            SearchOpts.UniqueCardsIndex = 1;
            InitializeComponent();
            CollRef.OnQtyChanged += CollRef_OnQtyChanged;
            // SearchPanel and SearchResultsListBox are created by InitializeComponent, so this
            // hand-off must come after it.
            SearchPanel.SearchResultsListBox = this.SearchResultsListBox;
        }

        private void Splitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e) {
        }

        /// <summary>
        /// Any quantity change in the collection refreshes the selected card's counts, whichever
        /// card changed; with nothing selected it does nothing.
        /// </summary>
        private void CollRef_OnQtyChanged(object coll, com.ixmedor.Card card) {
            if(SelectedUiCard != null) {
                SelectedUiCard.RefreshCollQty();
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string name) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        public UiCollection CollRef {
            get {
                return MainWindow.Instance?.Coll;
            }
        }

        private void Load_Coll_Click(object sender, RoutedEventArgs e) {
            var dlg = new Microsoft.Win32.OpenFileDialog {
                Filter = "Coll2 Files (*.coll2)|*.coll2|All Files (*.*)|*.*"
            };
            if (dlg.ShowDialog() != true) {
                return;
            }
            CollRef.LoadColl(dlg.FileName);
        }

        private void Save_Coll_Click(object sender, RoutedEventArgs e) {
            // Only Save As checks registration. A collection that already has a filename is saved
            // straight away, and one without a filename falls through to Save As.
            if (CollRef.HasFilename) {
                CollRef.Save();
            } else {
                SaveAs_Coll_Click(sender, e);
            }
        }

        private void SaveAs_Coll_Click(object sender, RoutedEventArgs e) {
            if (!Registration.Instance.Local.IsValid) {
                MessageBox.Show("Please register the app from the Settings page to enable saving collections.");
                return;
            }
            var dlg = new Microsoft.Win32.SaveFileDialog {
                Filter = "Coll2 Files (*.coll2)|*.coll2|All Files (*.*)|*.*"
            };
            if (dlg.ShowDialog() != true) {
                return;
            }
            CollRef.SaveColl(dlg.FileName);
        }

        private void ExportCsv_Coll_Click(object sender, RoutedEventArgs e) {
            var dlg = new Microsoft.Win32.SaveFileDialog {
                Filter = "CSV File (*.csv)|*.csv|All Files (*.*)|*.*"
            };
            if (dlg.ShowDialog() != true) {
                return;
            }
            CollRef.ExportCsv(dlg.FileName);
        }

        private void Show_Menu_Click(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            var ctrl = sender as System.Windows.FrameworkElement;
            // Opens the context menu of whichever element raised the mouse event, so any element
            // wired to this handler needs a ContextMenu.
            ctrl.ContextMenu.IsOpen = true;
        }

        private void CardRow_Selected(object sender, RoutedEventArgs e) {
            var target = sender as System.Windows.Controls.ListBox;
            if(target.SelectedItem == null) {
                return;
            }
            // Only UiCardRow items update the selected-card panel. The two notifications let
            // bindings re-read SelectedCard and SelectedUiCard, which forward to that panel.
            if (target.SelectedItem.GetType() == typeof(UiCardRow)) {
                SelectedCardPanel.CollRef = CollRef;
                SelectedCardPanel.SelectedCard = (target.SelectedItem as UiCardRow).Card;
                NotifyPropertyChanged("SelectedUiCard");
                NotifyPropertyChanged("SelectedCard");
            }
            // The other list is put on the same index, so selecting row 5 in one list selects row
            // 5 in the other.
            if (target == CollMainListBox) {
                var src = this.SearchResultsListBox;
                src.SelectedIndex = target.SelectedIndex;
                src.ScrollIntoView(src.SelectedItem);
            } else {
                CollMainListBox.SelectedIndex = target.SelectedIndex;
                var visual = CollMainListBox.ItemContainerGenerator.ContainerFromIndex(target.SelectedIndex) as System.Windows.Media.Visual;
                VirtualizingWrapPanel panel = AppUtils.GetVisualChild<VirtualizingWrapPanel>(CollMainListBox);
                // In the virtualized collection list, a row far from view may have no container
                // yet, so the wrap panel is told to start its view at that index. A row that
                // already has a container is brought into view instead.
                if (visual == null) {
                    panel.SetFirstRowViewItemIndex(target.SelectedIndex);
                } else {
                    panel.MakeVisible(visual, Rect.Empty);
                }
            }
        }

        public com.ixmedor.Card SelectedCard {
            get
            {
                // SelectedCardPanel is null until InitializeComponent has run, so both getters
                // return null before then.
                if(SelectedCardPanel != null) {
                    return SelectedCardPanel.SelectedCard;
                }
                return null;
            }
        }

        public SelectedUiCardRow SelectedUiCard {
            get
            {
                if (SelectedCardPanel != null) {
                    return SelectedCardPanel.SelectedUiCard;
                }
                return null;
            }
        }

        private void SetCardQty(bool foil, int qty) {
            this.CollRef.SetCardQty(foil, SelectedCard, qty);
        }

        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // Keystrokes typed into a text box are left alone so that digits and plus/minus signs
            // reach the text.
            if (e.OriginalSource is System.Windows.Controls.TextBox) {
                return;
            }
            // Number keys set an absolute quantity. When HandleNumbers reports that it handled the
            // key, plus/minus handling is skipped.
            if (KeyUtils.HandleNumbers(e, delegate (int qty, bool foil) {
                SetCardQty(foil, qty);
            })) {
                return;
            }
            KeyUtils.HandlePlusMinus(e, delegate (int delta, bool foil) {
                this.DeltaCard(foil, delta);
            });
        }

        private void DeltaCard(bool foil, int delta) {
            if (SelectedUiCard == null) {
                return;
            }
            // Quantities never go below zero. A regular count of 0 with delta -1 gives Math.Max(0,
            // -1) = 0, which equals the old value, so nothing is written. A count of 2 with +1
            // writes 3.
            int oldQty = foil ? SelectedUiCard.FoilQty : SelectedUiCard.RegQty;
            int newQty = Math.Max(0, oldQty + delta);
            if (newQty == oldQty) {
                return;
            }
            SetCardQty(foil, newQty);
        }

        private void Add_Reg_Click(object sender, RoutedEventArgs e) {
            DeltaCard(false, 1);
        }

        private void Add_Foil_Click(object sender, RoutedEventArgs e) {
            DeltaCard(true, 1);
        }

        private void Sub_Reg_Click(object sender, RoutedEventArgs e) {
            DeltaCard(false, -1);
        }

        private void Sub_Foil_Click(object sender, RoutedEventArgs e) {
            DeltaCard(true, -1);
        }

        private void New_Coll_Click(object sender, RoutedEventArgs e) {
            CollRef.NewColl();
        }

        private void Add_Deck_Click(object sender, RoutedEventArgs e) {
            var addedDeck = MainWindow.Instance.Deck;
            // The count shown is main deck plus sideboard, and Cancel is the default button.
            var confirm = MessageBox.Show(
                $"This will add {addedDeck.MainQty + addedDeck.SbQty} card(s) to the current collection. Do you wish to proceed?",
                "Add Deck to Collection",
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question,
                MessageBoxResult.Cancel);
            if(confirm == MessageBoxResult.OK) {
                CollRef.AddDeck(MainWindow.Instance.Deck.Deck);
            }
        }

        private void AddRemoveSearchResults_Click(object sender, RoutedEventArgs e) {
            int resultCount = this.SearchOpts.SearchResults.Count;
            if (resultCount == 0) {
                return;
            }
            var dialog = new CollectionAddCardWindow(resultCount);
            dialog.Owner = Window.GetWindow(this);
            if (dialog.ShowDialog()==true) {
                // AddSubIndex 0 adds one copy and any other index removes one; a nonzero
                // RegFoilIndex targets foil copies. The change applies to every current search
                // result.
                this.CollRef.DeltaCardQty((dialog.AddSubIndex == 0) ? 1 : -1, dialog.RegFoilIndex != 0, SearchOpts.SearchResults);
            }
        }

        private void Help_Click(object sender, RoutedEventArgs e) {
            MainWindow.Instance.ShowHelp();
        }
    }
}
