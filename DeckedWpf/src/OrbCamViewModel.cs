/*
 * A view model that turns card-recognition results into displayed card details and a running list
 * of scanned cards, raising PropertyChanged for each bound property. Recognizer_Match filters
 * results by a score threshold and a minimum gap between accepted matches. It then looks the
 * numeric id up in the card database and hands any hit to matched. It also fires an optional web
 * request to a configured URL. matched fills the detail properties, updates the card list and
 * points the pricer at the card.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using com.ixmedor;
using System.Net;
using System.Windows;
using DeckedWpf.Annotations;
using FirstFloor.ModernUI.Windows;

namespace DeckedWpf
{
    public class OrbCamViewModel : INotifyPropertyChanged
    {
        private string mStatusText;
        public string CardName
        {
            get { return cardName; }
            set
            {
                if (value == cardName) return;
                cardName = value;
                OnPropertyChanged();
            }
        }

        public string CardType
        {
            get { return cardType; }
            set
            {
                if (value == cardType) return;
                cardType = value;
                OnPropertyChanged();
            }
        }

        public string CardSet
        {
            get { return cardSet; }
            set
            {
                if (value == cardSet) return;
                cardSet = value;
                OnPropertyChanged();
            }
        }

        public string CardText
        {
            get { return cardText; }
            set
            {
                if (value == cardText) return;
                cardText = value;
                OnPropertyChanged();
            }
        }

        public string StatusText
        {
            get { return mStatusText; }
            set
            {
                if (value == mStatusText) return;
                mStatusText = value;
                OnPropertyChanged();
            }
        }

        public CardImageHelper CardImage
        {
            get { return cardImage; }
            set
            {
                if (Equals(value, cardImage)) return;
                cardImage = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<UiCardRow> Cards
        {
            get { return cards; }
            set
            {
                if (Equals(value, cards)) return;
                cards = value;
                OnPropertyChanged();
            }
        }

        public UiCardRow SelectedCard
        {
            get { return selectedCard; }
            set
            {
                if (Equals(value, selectedCard)) return;
                selectedCard = value;
                OnPropertyChanged();
            }
        }

        public CardPricer Price
        {
            get { return price; }
            set
            {
                if (Equals(value, price)) return;
                price = value;
                OnPropertyChanged();
            }
        }

        private string cardName;
        private string cardType;
        private string cardSet;
        private string cardText;
        private CardImageHelper cardImage;
        private CardPricer price;
        private ObservableCollection<UiCardRow> cards;
        private UiCardRow selectedCard;
        /// <summary>
        /// Read once when the object is built, so later changes to the configured threshold are not
        /// seen by this instance.
        /// </summary>
        private int mThreshold = MyConfig.Instance.CardCam_Threshold;
        /// <summary>
        /// Starts at construction time, so matches within the configured delay after creation are
        /// also ignored.
        /// </summary>
        private DateTime mLastMatchTime = DateTime.Now;

        public OrbCamViewModel()
        {
            Price = new CardPricer();
            Cards = new ObservableCollection<UiCardRow>();
        }

        private int curRecogScore;
        public int CurRecogScore
        {
            get { return curRecogScore; }
            set
            {
                if (value == curRecogScore) return;
                curRecogScore = value;
                OnPropertyChanged();
            }
        }

        public void Recognizer_Match(string mvidstr, int score)
        {
            if (string.IsNullOrEmpty(mvidstr)) return;
            // Recorded for every non-empty id, even when the score is below the threshold or the
            // match is dropped as a repeat.
            CurRecogScore = score;
            var now = DateTime.Now;
            if (score >= mThreshold)
            {
                // Prevents it from being overly sensitive to a card staying in view
                if ((now - mLastMatchTime).TotalSeconds >= MyConfig.Instance.CardCam_DupeDelay) 
                {
                    // Set before the id is parsed, so an accepted but non-numeric id still
                    // restarts the delay window.
                    mLastMatchTime = now;

                    int mvid;
                    // A non-numeric id skips the database lookup, but the web request below is
                    // still sent.
                    if (Int32.TryParse(mvidstr, out mvid))
                    {
                        WpfCardDb.Instance.LockDb(delegate (CardDatabase db)
                                                            {
                                                                Card match = new Card();
                                                                // findCard fills the new Card in place; matched runs
                                                                // only when a card with this id exists.
                                                                if (db.findCard(mvid, match))
                                                                    matched(match);
                                                                return;
                                                            });
                    }

                    string webAddress = MyConfig.Instance["OrbCam_match_url"];
                    if (!string.IsNullOrEmpty(webAddress))
                    {
                        // The configured address is a format string whose {0} is replaced by the
                        // raw id string.
                        string queryWebAddr = string.Format(webAddress, mvidstr);
                        Console.WriteLine("Sending " + queryWebAddr);
                        // The response task is not awaited, so the match does not wait on the
                        // request. Its response is closed, or its failure written out, when it ends.
                        WebRequest.Create(queryWebAddr).GetResponseAsync().ContinueWith(t => {
                            if (t.IsFaulted) Console.WriteLine("Failed " + queryWebAddr + ": " + t.Exception.GetBaseException().Message);
                            else t.Result.Dispose();
                        });
                    }
                }
            }
        }

        public void matched(Card c)
        {
            SystemSounds.Beep.Play();
            CardName = c.name();
            CardType = c.typeAndPt();
            CardSet = string.Format("{0} {1}", c.expansion(), c.rarity());
            CardText = c.text();
            CardImage = new CardImageHelper(c, CardImageHelper.CardImageType.art);

            // Consecutive scans of the same card merge into the top row; a different card starts a
            // new top row. For example, with a top row for id 5 at qty 2, another 5 makes it qty
            // 3. A 7 then adds a qty 1 row above it. A later 5 starts a fresh row rather than
            // finding the older one.
            if (Cards.Count == 0 || Cards.First().Card.mvid() != c.mvid())
            {
                // The quantity is set on the card just read from the database, which the new row
                // wraps.
                c.setQty(1);
                var row = new UiCardRow(null, c);
                Cards.Insert(0, row);
            }
            else
            {
                var row = Cards.First();
                row.Card.setQty(row.Card.qty() + 1);
                // Removing and reinserting the same row raises collection change events, so bound
                // lists see the new quantity at index 0.
                cards.RemoveAt(0);
                cards.Insert(0, row);
            }

            // The top row is always the card just matched.
            SelectedCard = Cards.FirstOrDefault();
            Price.Card = c;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first keeps the null check and the call on the same set of
            // handlers if one unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
