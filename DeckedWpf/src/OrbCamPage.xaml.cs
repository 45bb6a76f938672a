/*
 * Runs a card-recognition camera page: a set list whose checkboxes load or unload recognition
 * models, a live preview with a movable crop box, and a list of recognized cards to add to a deck
 * or collection. Page_Loaded builds the set rows and starts repainting. SelectInput_Click starts
 * capture, after which each frame passes through mVideoSource_NewFrame, is cropped by GetBytes and
 * is handed to the controller, which reports back through the IOrbCamUI methods. Row checkboxes
 * call SelectExp or UnselectExp, and a row's shown state changes only through Refresh once the
 * async load or unload finishes. boxX and boxY, set by clicks, are shared by cropping and
 * painting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Forms;
using DeckedWpf;
using DeckedWpf.orbcam;
using Microsoft.Win32;
using System.Threading.Tasks;
using System.IO;
using com.ixmedor;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Windows.Navigation;
using System.Collections.ObjectModel;
using ComboBox = System.Windows.Controls.ComboBox;
using UserControl = System.Windows.Controls.UserControl;
using MessageBox = System.Windows.MessageBox;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Color = System.Drawing.Color;
using System.Linq;
using System.Runtime.CompilerServices;
using Annotations = DeckedWpf.Annotations;
using System.Windows.Threading;
using PointF = System.Drawing.PointF;

namespace DeckedWpf {
   /// <summary>
   /// One selectable expansion in the set list. Setting Selected only asks the owner page to load
   /// or unload. mSelected, which the getter returns, changes only when the page calls Refresh
   /// after that work completes.
   /// </summary>
   public class OrbCamSetRow : INotifyPropertyChanged {

      public OrbCamPage Owner { get; set; }
      public CardExpansion Exp { get; set; }
      public string Name { get; set; }
      bool mSelected { get; set; }

      public ImageSource SetIcon { get { return WpfCardDb.Instance.GetSetIcon(Exp.getId()); } }


      public bool Selected {
         get { return mSelected; }
         // Notifying right away makes a bound checkbox re-read the unchanged mSelected, so a click
         // does not tick it before the model has loaded.
         set { if (value) { Owner.SelectExp(Exp); } else { Owner.UnselectExp(Exp); }
            NotifyPropertyChanged("Selected");
         }
      }


      /// <summary>
      /// Called by the page from a task continuation once a load or unload finishes; sel becomes
      /// the value Selected reports.
      /// </summary>
      public void Refresh(bool sel) {
         mSelected = sel;
         NotifyPropertyChanged("Selected");
      }

      public override string ToString() {
         return Name;
      }




      public event PropertyChangedEventHandler PropertyChanged;

      public void NotifyPropertyChanged(string name) {
         var handler = PropertyChanged;
         if (handler != null) handler(this, new PropertyChangedEventArgs(name));
      }
   }



   public partial class OrbCamPage : UserControl, IContent, INotifyPropertyChanged, IOrbCamUI
   {

      /// <summary>
      /// Mixes block-title strings, used as headers, with OrbCamSetRow items, in display order.
      /// </summary>
      List<object> mSetRows;
      /// <summary>
      /// The same rows keyed by expansion id, so async completions can find the row to refresh.
      /// </summary>
      Dictionary<string, OrbCamSetRow> mCamRows;

      List<UiCardRow> mCards = new List<UiCardRow>();
      OrbCamViewModel mViewModel = new OrbCamViewModel();
      public OrbCamViewModel ViewModel { get { return mViewModel; } }

      /// <summary>
      /// Size in pixels of the crop handed to recognition. bmBytes holds it at 3 bytes per pixel:
      /// 223 × 310 × 3 = 207,390 bytes.
      /// </summary>
      const int BOX_W = 223, BOX_H = 310;
      const int maxSetsLoaded = 1000;

      bool mInputFlipHorizontal;
      bool mDisplayFlipHorizontal;

      Bitmap mDisplayBitmap;
      Timer mRepaintTimer;

      /// <summary>
      /// Centre of the crop box as fractions of frame width and height, from 0 to 1; 0.5, 0.5
      /// starts it centred.
      /// </summary>
      double boxX = 0.5, boxY = 0.5;
      /// <summary>
      /// Reused for every frame, so GetBytes returns this same array each time and the next crop
      /// overwrites its contents.
      /// </summary>
      byte[] bmBytes = new byte[BOX_W * BOX_H * 3];

      bool mIsRecognizerPaused;
      public bool IsRecognizerPaused {
         get { return mIsRecognizerPaused; }
         set { mIsRecognizerPaused = value;
            if (value) { SetStatusText("..."); }
         }
      }
      bool mIsContinuousRecognize;
      public bool IsContinuousRecognize {
         get { return mIsContinuousRecognize; }
         set { mIsContinuousRecognize = value;
            // Continuous mode unpauses recognition. Single-shot mode pauses it until Space or the
            // snap button clears the pause. The "..." status this triggers is overwritten by the
            // next line.
            IsRecognizerPaused = !value;
            SetStatusText(value ? "" : "Press space to trigger recognition");
            SnapButton.Visibility = !value ? Visibility.Visible : Visibility.Hidden;
            // Persisted so Page_Loaded restores the mode, defaulting to continuous.
            MyConfig.Instance.SaveBoolSetting("cardcam_iscontinuousrecognize", value);
            OnPropertyChanged("IsContinuousRecognize");
         }
      }
      IOrbCam cam;
      OrbCamController controller;
      FileCache orbCache;


      private ObservableCollection<MatchCardUiRow> mMatchedCards = new ObservableCollection<MatchCardUiRow>();
      public ObservableCollection<MatchCardUiRow> MatchedCards { get { return mMatchedCards; } }

      /// <summary>
      /// Read from settings on load; RecognitionThreshold's setter keeps values written through it
      /// at 15 or more.
      /// </summary>
      int mThreshold;


      void Page_Loaded(object sender, RoutedEventArgs e) {
         cam = OrbCam.Instance;
         IsContinuousRecognize = MyConfig.Instance.GetBoolSetting("cardcam_iscontinuousrecognize", true);

         controller = new OrbCamController(this, WpfCardDb.Instance) { DupeDelay = MyConfig.Instance.CardCam_DupeDelay };
         mThreshold = MyConfig.Instance.CardCam_Threshold;
         mSetRows = new List<object>();
         mCamRows = new Dictionary<string, OrbCamSetRow>();
         CardExpansionList expList = WpfCardDb.Instance.ExpList;
         // Blocks are walked from the last index down, so the last block in ExpList is listed
         // first. Each block title precedes its expansions, which keep their order.
         for (int i = expList.getBlockCount() - 1; i >= 0; i--) {
            CardBlock block = expList.getBlock(i);
            mSetRows.Add(block.getTitle());
            for (int j = 0; j < block.getExpansionCount(); j++) {
               CardExpansion exp = block.getExpansion(j);
               OrbCamSetRow row = new OrbCamSetRow {
                  Owner = this,
                  Exp = exp,
                  Name = exp.getTitle(),
               };
               mSetRows.Add(row);
               // Dictionary.Add throws if two expansions share an id.
               mCamRows.Add(exp.getId(), row);
            }
         }
         DataContext = this;
         // SetRows is assigned after construction, so bindings have to be told it changed.
         OnPropertyChanged("SetRows");

         SetAnimateSelectCameraButton(true);

         // A Windows Forms timer ticks on the UI thread. 33 ms gives about 30 repaints a second,
         // whatever the camera's frame rate. Leaving the page stops it; each load starts a new one.
         Timer timer = new Timer {
            Interval = 33,
         };
         timer.Tick += (s, ev) => {
            pictureBox.Refresh();
         };
         timer.Start();
         mRepaintTimer = timer;
      }

      void IOrbCamUI.RunOnMainThread(Action act) {
         // Control.Invoke runs the action on the thread that owns pictureBox and blocks the caller
         // until the action finishes.
         pictureBox.Invoke(act);
      }

      /// <summary>
      /// Replaces the match list with this result's candidates. The score is truncated to int for
      /// the view model, so 87.9 shows as 87. With chooseMatch set, the chooser opens at once; it
      /// does nothing unless there are at least two matches.
      /// </summary>
      void IOrbCamUI.ShowMatches(double score, IEnumerable<MatchResultItem> matches, bool chooseMatch) { 
         MatchedCards.Clear();

         foreach (MatchResultItem item in matches) {
            MatchedCards.Add(new MatchCardUiRow { UiCard = new UiCardRow(null, item.Card),
               Score = item.Score,
            });
         }
         ViewModel.CurRecogScore = (int)score;
         if (chooseMatch) {
            ChooseCard_Click(null, null);
         }
      }

      void IOrbCamUI.ShowMatchTiming(string display) {
         SetStatusText(display);
      }

      public void AddMatch(Card c) {
         ViewModel.matched(c);
      }


      public bool InputFlipHorizontal {
         get { return mInputFlipHorizontal; }
         set { mInputFlipHorizontal = value; OnPropertyChanged("InputFlipHorizontal"); }
      }

      public bool DisplayFlipHorizontal {
         get { return mDisplayFlipHorizontal; }
         set { mDisplayFlipHorizontal = value; OnPropertyChanged("DisplayFlipHorizontal"); }
      }


      public void UnselectExp(CardExpansion exp) {
         // Uses the same cache lookup SelectExp uses before loading, so the path handed to the
         // controller matches the loaded one.
         string path = orbCache.load(exp.getOrbPath());
         string title = exp.getTitle();
         SetStatusText("Unloading " + title);

         // The continuation does not examine the task's outcome before updating the status and
         // marking the row unselected by id.
         controller.UnloadModelAsync(path).
            ContinueWith(t => {
               SetStatusText("Unloaded " + title);
               mCamRows[exp.getId()].Refresh(false);
            });
      }

      private void DownloadOrb(CardExpansion exp) {
         DownloadProgressWindow window = new DownloadProgressWindow();
         string url = exp.getOrbUrl();
         // The callback stores the downloaded bytes in the cache together with the expansion's MD5
         // value. It then calls SelectExp again, which now finds the cached path and loads it.
         window.StartDownload("Downloading " + exp.getTitle(), url, (args) => {
            orbCache.save(exp.getOrbPath(), args.Result.Length, args.Result, exp.getOrbMd5());
            SelectExp(exp);
         });
      }

      public void SelectExp(CardExpansion exp) {
         string path = orbCache.load(exp.getOrbPath());
         // An empty path means the cache has no file for this expansion, so it is downloaded first
         // and loading resumes in the download callback.
         if (path.Length == 0) {
            DownloadOrb(exp);
            return;
         }
         AppUtils.Log("Loading Model " + path);
         string title = exp.getTitle();
         SetStatusText("Loading " + title);
         // The row is marked selected only when the load task completes; the task's outcome is not
         // examined first.
         controller.LoadModelAsync(path).
            ContinueWith(t => {
               SetStatusText("Loaded " + title);
               mCamRows[exp.getId()].Refresh(true);
            });
      }

      public OrbCamPage() {
         InitializeComponent();
         // Models are cached per user under the local application data folder; CreateDirectory
         // does nothing if the folder already exists.
         string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ixmedor", "orbs");
         Directory.CreateDirectory(dir);
         orbCache = new FileCache(dir);
      }

      private void SetAnimateSelectCameraButton(bool v) {

      }

      /// <summary>
      /// Stops capture first so no new frames arrive, then starts unloading every model without
      /// waiting.
      /// </summary>
      private void OrbCamPage_OnExit() {
         if (cam != null) {
            cam.StopCapture();
         }
         controller.UnloadAllAsync();
      }

      private void Show_PriceMenu_Click(object sender, MouseButtonEventArgs e) {
         (sender as FrameworkElement).ContextMenu = CardPricer.CreatePriceContextMenu();
         (sender as FrameworkElement).ContextMenu.IsOpen = true;
      }

      public List<object> SetRows { get { return mSetRows; } }

      public void OnFragmentNavigation(FragmentNavigationEventArgs e) { }

      public void OnNavigatingFrom(NavigatingCancelEventArgs e) {
         if (cam != null) {
            cam.StopCapture();
         }
         // The null-conditional covers leaving before Page_Loaded has created a timer.
         mRepaintTimer?.Dispose();
         controller.UnloadAllAsync();
      }

      public void OnNavigatedFrom(NavigationEventArgs e) { }

      public void OnNavigatedTo(NavigationEventArgs e) { }



      public string SelectedPriceSourceName {
         get { return CardSourceManager.Instance.SelectedSource.name;
         }
      }

      private void Minus_Click(object sender, RoutedEventArgs e) {
         if (ViewModel.SelectedCard == null) { return; }
         // A quantity of 1 removes the row instead of leaving it at 0.
         if (ViewModel.SelectedCard.Qty == 1) {
            ViewModel.Cards.Remove(ViewModel.SelectedCard);
            return;
         }
         ViewModel.SelectedCard.Qty--;
      }

      private void Plus_Click(object sender, RoutedEventArgs e) {
         if (ViewModel.SelectedCard == null) { return; }
         ViewModel.SelectedCard.Qty++;
      }

      public void AddDeckCards(List<UiCardRow> cards) {
         // The count shown is the one Deck.AddCards returns, not summed quantities as for the
         // collection.
         int num = MainWindow.Instance.Deck.AddCards(cards);
         MessageBox.Show("Added " + num + " card(s) to your deck.");
         MainWindow.Instance.ShowDeck();
      }

      public void AddCollCards(List<UiCardRow> cards) {
         // Counts copies, so a row with Qty 3 adds 3 to the total.
         int numCards = 0;
         foreach (UiCardRow row in cards) {
            numCards += row.Qty;
            MainWindow.Instance.Coll.AddCard(row.Card, row.Qty);
         }
         MessageBox.Show("Added " + numCards + " card(s) to your collection.");
         MainWindow.Instance.ShowColl();
      }

      private void AddCards_Click(object sender, RoutedEventArgs e) {
         if (ViewModel.Cards.Count == 0) { return; }
         if (!Registration.Instance.CardCam.IsValid) {
            MessageBox.Show("Please register Card Cam from the settings tabs to enable adding cards.");
            return;
         }
         // Yes maps to the Deck button and No to Collection. Cancel matches neither branch and
         // leaves the list untouched.
         MessageBoxResult result = WPFCustomMessageBox.CustomMessageBox.ShowYesNoCancel("Add Cards to your Deck or Collection?", "Add Cards", "Deck", "Collection", "Cancel");
         if (result == MessageBoxResult.Yes) {
            // ToList copies the rows first because the list is cleared right after.
            AddDeckCards(ViewModel.Cards.ToList());
            ViewModel.Cards.Clear();
            ViewModel.Price.Card = null;
         }
         if (result == MessageBoxResult.No) {
            AddCollCards(ViewModel.Cards.ToList());
            ViewModel.Cards.Clear();
            ViewModel.Price.Card = null;
         }
      }

      /// <summary>
      /// A private orb is loaded straight from the chosen file, bypassing the cache and the set
      /// rows, so no checkbox reflects it.
      /// </summary>
      private void LoadPrivateOrb() {
         var dialog = new Microsoft.Win32.OpenFileDialog {
            Filter = "Orb Files (*.orb)|*.orb|All Files (*.*)|*.*",
         };
         bool? ok = dialog.ShowDialog();
         if (ok == false) { return; }
         var orbPath = dialog.FileName;
         SetStatusText("Loading Private Orb " + orbPath);
         controller.LoadModelAsync(orbPath).
            ContinueWith(t => SetStatusText("Loaded Private Orb " + orbPath));
      }

      private void UserControl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
      }

      private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
         if (e.Key == Key.O && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
            LoadPrivateOrb();
         }
         // Ctrl+Shift+C opens a chooser with one card fetched through .Result, which blocks the UI
         // thread until it arrives. Execution then falls through to the plain C check below, which
         // also matches.
         if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
            var dialog = new ChooseCardDialog(new UiCardRow[]{new UiCardRow(null, WpfCardDb.Instance.LoadCardAsync(1000).Result)});
            dialog.ShowDialog();
         }
         // Any C press, with or without modifiers, opens the chooser and skips the quantity keys.
         if (e.Key == Key.C) {
            ChooseCard_Click(sender, null);
            return;
         }
         // Number and plus/minus keys act only on the selected card.
         if (ViewModel.SelectedCard == null) { return; }
         // A number key sets the quantity outright and 0 removes the row. When HandleNumbers
         // reports the key handled, plus/minus is not checked. The foil flag is ignored in both
         // lambdas.
         if (KeyUtils.HandleNumbers(e, (int qty, bool foil) => {
            if (qty == 0) {
               ViewModel.Cards.Remove(ViewModel.SelectedCard);
            } else {
               ViewModel.SelectedCard.Qty = qty;
            }
         })) return;

         KeyUtils.HandlePlusMinus(e, (int delta, bool foil) => {
            if (delta == 1) {
               Plus_Click(this, null);
            } else {
               Minus_Click(this, null);
            }
         });
      }

      private void CardCamSetRow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
         // The clicked panel's DataContext is the row; a header string casts to null and is
         // ignored.
         var row = ((sender as DockPanel).DataContext) as OrbCamSetRow;
         if (row != null) {
            // Toggling goes through Selected, so this starts a load or unload rather than flipping
            // the checkbox directly.
            row.Selected = !row.Selected;
         }
      }

      public event PropertyChangedEventHandler PropertyChanged;

      [Annotations.NotifyPropertyChangedInvocator]
      protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
      }

      public void ShowMessage(string message) {
         MessageBox.Show(message, "Card cam", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }

      public void ShowException(Exception ex) {
         ExceptionDialog.ShowException(null, ex);
      }

      /// <summary>
      /// Dispatcher.Invoke blocks the caller until act has run on the UI thread. Any exception from
      /// it is discarded, so status updates never throw back into recognition or task
      /// continuations.
      /// </summary>
      void DispatchUi(Dispatcher dispatch, Action act) {
         try {
            dispatch.Invoke(act);
         } catch { }
      }

      /// <summary>
      /// Crops the recognition box out of bm into bmBytes. Input flipping mirrors bm itself in
      /// place, which is why the caller passes a private copy. Display flipping mirrors the box's x
      /// instead: in a 640-pixel frame with boxX 0.5 the box starts at 320 − 111 = 209, and
      /// mirrored at 640 − 209 − 223 = 208.
      /// </summary>
      byte[] GetBytes(Bitmap bm) {
         Rectangle rect = boxrect(boxX, boxY, bm.Width, bm.Height, BOX_W, BOX_H);
         if (InputFlipHorizontal) {
            bm.RotateFlip(RotateFlipType.RotateNoneFlipX);
         }
         if (DisplayFlipHorizontal) {
            rect = new Rectangle(bm.Width - rect.Left - rect.Width, rect.Top, rect.Width, rect.Height);
         }
         if (rect.Width != BOX_W || rect.Height != BOX_H) {
            throw new Exception("Assert wrong size");
         }
         BitmapHelper.GetBytes(bmBytes, bm, rect.Left, rect.Top, rect.Width, rect.Height);
         return bmBytes;
      }

      void SetStatusText(string msg) {
         DispatchUi(StatusText.Dispatcher, () => { StatusText.Text = msg; });
      }

      /// <summary>
      /// Recognition works on its own copy because GetBytes flips that bitmap in place. The display
      /// keeps a separate unflipped copy. The replaced display copy is released on the UI thread,
      /// where the paint and mouse handlers read it.
      /// </summary>
      void mVideoSource_NewFrame(Bitmap bitmap) {

         // The pause checks run inside the work passed to TryLockAsync, so a paused recognizer
         // skips the frame while the display copy below is still refreshed.
         controller.TryLockAsync(async () => {
            if (IsRecognizerPaused) { return; }
            // In single-shot mode the pause is set before recognizing, so later frames find it
            // paused until Space or snap clears it.
            if (!IsContinuousRecognize) {
               IsRecognizerPaused = true;
            }
            // Disposed when the lambda completes, after recognition on the worker thread has
            // finished.
            using var recogCopy = new Bitmap(bitmap);
            await Task.Run(() => {
               byte[] src = GetBytes(recogCopy);
               controller.DoRecognize(src, BOX_W, BOX_H);
            });
         });
         // The display copy is swapped in on every frame, paused or not.
         Bitmap oldDisplayBitmap = mDisplayBitmap;
         mDisplayBitmap = new Bitmap(bitmap);
         if (oldDisplayBitmap != null) {
            Dispatcher.BeginInvoke(new Action(oldDisplayBitmap.Dispose));
         }
      }

      /// <summary>
      /// A click moves the crop box centre to the clicked point, as a fraction of the letterboxed
      /// image area. Clicks in the margins clamp to the nearest edge, 0 or 1.
      /// </summary>
      void pictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
         Console.WriteLine("PB: {0} {1}", e.X, e.Y);
         Bitmap displayBitmap = this.mDisplayBitmap;
         if (displayBitmap == null) { return; }
         double ratio;
         Rectangle src = bestrect(displayBitmap.Width, displayBitmap.Height, pictureBox.Width, pictureBox.Height, out ratio);
         this.boxX = between((e.X - src.X) / (double)src.Width, 0, 1);
         this.boxY = between((e.Y - src.Y) / (double)src.Height, 0, 1);
      }

      /// <summary>
      /// Scales the image to fit the canvas while keeping its aspect ratio, then centres it. For
      /// 640×480 in 800×400: ratios 1.25 and 0.833, the smaller wins, giving 533×400 at x = (800 −
      /// 533) / 2 = 133, y = 0.
      /// </summary>
      Rectangle bestrect(int imgW, int imgH, int canvasW, int canvasH, out double outratio) {
         double ratioX = (double)canvasW / imgW;
         double ratioY = (double)canvasH / imgH;
         double ratio = ratioX < ratioY ? ratioX : ratioY;
         int newWidth = (int)(ratio * imgW);
         int newHeight = (int)(ratio * imgH);
         outratio = ratio;
         return new Rectangle((canvasW - newWidth) / 2, (canvasH - newHeight) / 2, newWidth, newHeight);
      }


      int between(int a, int min, int max) {
         return Math.Min(Math.Max(a, min), max);
      }
      double between(double a, double min, double max) {
         return Math.Min(Math.Max(a, min), max);
      }

      /// <summary>
      /// Places the crop box along one axis. When it fits, it is centred on bx and clamped inside
      /// the image: imgW 640, boxW 223, bx 0.95 gives 608 − 111 = 497, clamped to 417. When the box
      /// is at least as wide as the image, it starts at 0 with full box width.
      /// </summary>
      void box(double bx, int imgW, int boxW, out int retX, out int retW) {
         if (boxW >= imgW) {
            retX = 0;
            retW = boxW;
         } else {
            retX = between((int)((bx * imgW) - boxW / 2), 0, imgW - boxW);
            retW = boxW;
         }
      }

      /// <summary>
      /// Combines the two axes into a rectangle in image pixels; width and height always equal boxW
      /// and boxH.
      /// </summary>
      Rectangle boxrect(double bx, double by, int imgW, int imgH, int boxW, int boxH) {
         int x, w;
         box(bx, imgW, boxW, out x, out w);
         int y, h;
         box(by, imgH, boxH, out y, out h);
         return new Rectangle(x, y, w, h);
      }

      /// <summary>
      /// Letterboxes the frame into the picture box. It then darkens everything except the crop box
      /// with four half-transparent black bands: above, below, left and right of it.
      /// </summary>
      void pictureBox_Paint(object sender, PaintEventArgs e) {
         Graphics g = e.Graphics;
         using SolidBrush brush = new SolidBrush(Color.FromArgb(127, Color.Black));
         Bitmap displayBitmap = this.mDisplayBitmap;
         if (displayBitmap == null) {
            g.FillRectangle(System.Drawing.Brushes.Gray, g.ClipBounds);
            return;
         }

         double ratio;
         Rectangle dest = bestrect(displayBitmap.Width, displayBitmap.Height, pictureBox.Width, pictureBox.Height, out ratio);
         using var whiteBrush = new SolidBrush(Color.White);
         g.FillRectangle(whiteBrush, g.ClipBounds);
         // The preview is mirrored when exactly one flip is on, since both together cancel out. A
         // negative width makes DrawImage draw leftwards from dest's right edge.
         if ((DisplayFlipHorizontal && !InputFlipHorizontal) || (!DisplayFlipHorizontal && InputFlipHorizontal)) {
            g.DrawImage(displayBitmap, dest.X + dest.Width, dest.Y, -dest.Width, dest.Height);
         } else {
            g.DrawImage(displayBitmap, dest);
         }



         // The box is scaled by the frame's ratio and offset by the letterbox margin. With ratio
         // 0.833 and box left 209, that gives 133 + 174 = 307.
         Rectangle boxSrc = boxrect(boxX, boxY, displayBitmap.Width, displayBitmap.Height, BOX_W, BOX_H);
         Rectangle boxDest = new Rectangle(dest.Left + (int)(boxSrc.Left * ratio), dest.Top + (int)(boxSrc.Top * ratio),
            (int)(boxSrc.Width * ratio), (int)(boxSrc.Height * ratio));

         g.FillRectangle(brush, new Rectangle(dest.Left, dest.Top, dest.Width, boxDest.Top - dest.Top));
         g.FillRectangle(brush, new Rectangle(dest.Left, boxDest.Bottom, dest.Width, dest.Bottom - boxDest.Bottom));
         g.FillRectangle(brush, new Rectangle(dest.Left, boxDest.Top, boxDest.Left - dest.Left, boxDest.Height));
         g.FillRectangle(brush, new Rectangle(boxDest.Right, boxDest.Top, dest.Right - boxDest.Right, boxDest.Height));
      }

      private void pictureBox_Disposed(object sender, EventArgs e) {
         if (cam != null) {
            cam.StopCapture();
         }
         controller.UnloadAllAsync();
      }


      public int RecognitionThreshold {
         get { return mThreshold; }
         // Values below 15 are raised to 15. The stored value is saved to settings either way, and
         // no property change is raised.
         set { if (value < 15) {
               mThreshold = 15;
               MyConfig.Instance.CardCam_Threshold = 15;
            } else {
               mThreshold = value;
               MyConfig.Instance.CardCam_Threshold = value;
            }
         }
      }


      private void ChooseCard_Click(object sender, RoutedEventArgs e) {
         // With fewer than two candidates there is nothing to choose between.
         if (MatchedCards.Count < 2) { return; }
         // Recognition pauses for the modal dialog and resumes afterwards only in continuous mode.
         // In single-shot mode it stays paused until the next Space or snap.
         IsRecognizerPaused = true;
         ChooseCardDialog dialog = new ChooseCardDialog(MatchedCards.Select(r => r.UiCard));
         if (dialog.ShowDialog() == true) {
            var row = dialog.SelectedCard;
            if (row != null) {
               AddMatch(row.Card);
            }
         }
         if (IsContinuousRecognize) { 
            IsRecognizerPaused = false;
         }
      }

      private void SelectInput_Click(object sender, RoutedEventArgs e) {
         // From here on, frames are delivered to mVideoSource_NewFrame; the box size is passed
         // along.
         cam.StartCapture(mVideoSource_NewFrame, BOX_W, BOX_H);
      }


      private void Page_PreviewKeyDown(object sender, KeyEventArgs e) {
         // As a tunnelling preview event, this sees Space before focused child controls. Marking
         // it handled keeps it from also pressing a focused button.
         if (e.Key == Key.Space && !IsContinuousRecognize) {
            IsRecognizerPaused = false;
            e.Handled = true;
         }
      }

      private void UnloadAll_Click(object sender, RoutedEventArgs e) {
         SetStatusText("Unloading all orbs");
         controller.UnloadAllAsync().
            ContinueWith(t => {
               SetStatusText("Unloaded all orbs");
               // Only rows currently reporting Selected are refreshed, each back to unselected.
               foreach(var row in mCamRows.Values.Where(o => o.Selected)) {
                  row.Refresh(false);
               }
            });
      }

      /// <summary>
      /// Clearing the pause lets the next frame be recognized; in single-shot mode that frame
      /// pauses it again.
      /// </summary>
      private void Snap_Click(object sender, RoutedEventArgs e) {
         IsRecognizerPaused = false;
      }
   }

   /// <summary>
   /// Like OrbCamSetRow, but Selected is read from the owner on every get instead of a cached flag.
   /// The notification after a set therefore shows whatever the owner reports at that moment.
   /// </summary>
   public class CardCamSetRow : INotifyPropertyChanged {

      public ICardCamExpOwner Owner { get; set; }

      public CardExpansion Exp { get; set; }
      public string Name { get; set; }

      public ImageSource SetIcon { get { return WpfCardDb.Instance.GetSetIcon(Exp.getId()); } }

      public bool Selected {
         get { return Owner.IsExpSelected(Exp); }
         set { if (value) { Owner.SelectExp(Exp); } else { Owner.UnselectExp(Exp); }
            NotifyPropertyChanged("Selected");
         }
      }


      public override string ToString() {
         return Name;
      }




      public event PropertyChangedEventHandler PropertyChanged;

      public void NotifyPropertyChanged(string name) {
         var handler = PropertyChanged;
         if (handler != null) handler(this, new PropertyChangedEventArgs(name));
      }
   }

}
