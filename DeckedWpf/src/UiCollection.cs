/*
 * Holds the user's card collection for the UI and handles its persistence. The constructor reopens
 * the collection path stored in config and ignores any failure. Quantity edits through SetCardQty,
 * AddCard and DeltaCardQty update the CardCollection under the database lock, mark it dirty and
 * start a 15-second timer whose tick saves a dirty collection; a successful save stops the timer.
 * Filename carries an asterisk while dirty, so edits, saves and loads all raise a Filename change.
 * OnQtyChanged tells listeners which card changed, or passes null for bulk changes.
 */
using System.ComponentModel;
using System.Collections.Generic;
using com.ixmedor;
using System.Windows.Controls;
using System.Windows.Threading;
using System;
using System.IO;
using System.Windows;

namespace DeckedWpf {
    /// <summary>
    /// The card argument is null when the whole collection was replaced or many rows changed at
    /// once.
    /// </summary>
    public delegate void CollQtyChangedDelegate(object sender, Card c);

    public class UiCollection : INotifyPropertyChanged {
        public event CollQtyChangedDelegate OnQtyChanged;

        public CardCollection Coll { get { return mColl; } }
        /// <summary>
        /// Set to true whenever OnQtyChanged fires to a subscriber; nothing in this class resets
        /// it.
        /// </summary>
        public bool CollectionChanged { get; set; }

        private bool mDirty = false;
        private CardCollection mColl = new CardCollection();
        private string mFilePath;
        /// <summary>
        /// Autosave timer: started by each edit and stopped only by a successful SaveColl.
        /// </summary>
        private DispatcherTimer mTimer = new DispatcherTimer();

        public UiCollection() {
            // A DispatcherTimer ticks on its dispatcher's thread, so the autosave runs on the same
            // thread as the edits.
            mTimer.Interval = new TimeSpan(0, 0, 15);
            mTimer.Tick += mTimer_Tick;
            mColl = new CardCollection();

            string lastcollpath = MyConfig.Instance.LoadedColl;
            try {
                // An empty stored path returns quietly. A missing or unreadable file throws and is
                // caught here, which leaves an empty collection.
                LoadColl(lastcollpath);
            }
            catch (Exception e) {
                Console.Out.WriteLine("Ignoring:" + e);
            }
        }

        private void mTimer_Tick(object sender, EventArgs e) {
            // If SaveColl returns early because there is no path or the key is invalid, the timer
            // keeps running and the save is retried on each tick.
            Save();
        }

        public bool HasFilename { get { return mFilePath != null; } }

        /// <summary>
        /// Example: a dirty "cards.coll" shows as "cards.coll*", and an unsaved new collection
        /// shows as "&lt;New Collection&gt;*".
        /// </summary>
        public string Filename { get { return mFilePath == null ? "<New Collection>" + (mDirty ? "*" : "") : Path.GetFileName(mFilePath) + (mDirty ? "*" : ""); } }

        public void Save() {
            if (mDirty) {
                SaveColl(mFilePath);
            }
        }

        /// <summary>
        /// Clears the stored path so that the next start-up also begins with an empty collection,
        /// since LoadColl ignores an empty path.
        /// </summary>
        public void NewColl() {
            mColl = new CardCollection();
            mDirty = false;
            MyConfig.Instance.LoadedColl = "";
            mFilePath = null;
            NotifyPropertyChanged("Filename");
            NotifyQtyChanged(null);
        }

        /// <summary>
        /// Returns without saving on an empty name or an invalid registration; either way the dirty
        /// flag and timer are left unchanged.
        /// </summary>
        public void SaveColl(string filename) {
            if (filename == null || filename.Length == 0) {
                return;
            }

            // make sure we have a valid key
            if (!Registration.Instance.Local.IsValid) {
                return;
            }
          

            string output = mColl.serialize();

            AtomicFile.WriteAllText(filename, output);
            // These are reached only after the write succeeds, so a failed write keeps the old
            // path and the dirty flag.
            MyConfig.Instance.LoadedColl = filename;
            mFilePath = filename;
            mDirty = false;
            mTimer.Stop();
            NotifyPropertyChanged("Filename");
        }

        /// <summary>
        /// Export leaves the saved path, the dirty flag and the timer untouched.
        /// </summary>
        public void ExportCsv(string filename) {
            if(filename == null || filename.Length == 0) {
                return;
            }

            string output = mColl.exportToCsv(WpfCardDb.Instance.DbSystem, CardSourceManager.Instance.SelectedSource);

            AtomicFile.WriteAllText(filename, output);
        }

        public void LoadColl(string filename) {
            if (filename == null || filename.Length == 0) {
                return;
            }

            // The file is read before anything is replaced, so a failed read keeps the current
            // collection.
            string text = AtomicFile.ReadAllText(filename);

            mColl = new CardCollection();
            mColl.deserialize(text);
          
            mDirty = false;
            MyConfig.Instance.LoadedColl = filename;
            mFilePath = filename;
            NotifyPropertyChanged("Filename");
            NotifyQtyChanged(null);
        }

        public void AddCard(Card c, int qty) {
            // Adds to the regular count only. For example, holding 2 and adding 3 stores 5. A
            // night-side card counts from its transform card, where SetCardQty stores it.
            SetCardQty(false, c, mColl.item(c.isNightSide() ? c.transformMvid() : c.mvid()).regularQty + qty);
        }

        /// <summary>
        /// Each card adds its own quantity, and each addition raises its own notifications and
        /// restarts the timer.
        /// </summary>
        public void AddCardList(CardList cl) {
            for (int i = 0; i < cl.count(); i++) {
                this.AddCard(cl.card(i), cl.card(i).qty());
            }
        }

        /// <summary>
        /// Main deck and sideboard quantities both go into regular counts.
        /// </summary>
        public void AddDeck(Deck deck) {
            CardList list = new CardList();
            deck.main().getCards(list);

            this.AddCardList(list);

            list = new CardList();
            deck.sb().getCards(list);

            this.AddCardList(list);
        }

        /// <summary>
        /// New counts come from each row's current value plus delta, clamped at zero, so RegQty 1
        /// with delta -3 stores 0. A row reads its own Coll, and a row without one reads 0.
        /// </summary>
        public void DeltaCardQty(int delta, bool foil, IList<UiCardRow> list) {
            WpfCardDb.Instance.LockDb((CardDatabase db) => {
                foreach (var row in list) {
                    Card target = row.Card;
                    if (!foil) {
                        mColl.setRegularQty(target.mvid(), Math.Max(0, row.RegQty + delta));
                    }
                    else {
                        mColl.setFoilQty(target.mvid(), Math.Max(0, row.FoilQty + delta));
                    }
                }
            });

            mDirty = true;
            mTimer.Start();
            NotifyPropertyChanged("Filename");
            NotifyQtyChanged(null);
        }

        public void SetCardQty(bool foil, Card c, int qty) {
            WpfCardDb.Instance.LockDb((CardDatabase db) => {
                // findCard overwrites c in place with its transform card, so the caller's Card
                // changes and listeners are told about the transform card.
                if (c.isNightSide()) {
                    db.findCard(c.transformMvid(), c);
                }

                if (!foil) {
                    mColl.setRegularQty(c.mvid(), qty);
                }
                else {
                    mColl.setFoilQty(c.mvid(), qty);
                }
            });

            mDirty = true;
            mTimer.Start();
            NotifyPropertyChanged("Filename");
            NotifyQtyChanged(c);
        }


        /// <summary>
        /// CollectionChanged is set only when someone is subscribed.
        /// </summary>
        private void NotifyQtyChanged(com.ixmedor.Card c) {
            if (OnQtyChanged != null) {
                OnQtyChanged(this, c);
                CollectionChanged = true;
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
