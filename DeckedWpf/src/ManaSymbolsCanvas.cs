/*
 * Canvas that draws a row of mana symbol images taken from the card database's cached icons.
 * Setting Symbols parses a symbol string into separate symbols and loads one image for each;
 * setting SingleSymbol loads one image directly. Either setter replaces the image array and
 * invalidates the visual. OnRender then lays the images out left to right, scaled to fit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DeckedWpf {
    class ManaSymbolsCanvas : Canvas {
        private static Dictionary<string, BitmapImage> BmCache = new Dictionary<string, BitmapImage>();

        private BitmapImage[] mImages;

        private BitmapImage LoadBitmap(string m) {
            return WpfCardDb.Instance.GetManaIcon(m);
        }

        public static readonly DependencyProperty SingleSymbolProperty =
            DependencyProperty.Register("SingleSymbol", typeof(string), typeof(ManaSymbolsCanvas), new PropertyMetadata(null, new PropertyChangedCallback(OnSingleSymbolPropertyChanged)));

        public string SingleSymbol {
            set {
                // The change callback turns a null value into an empty string, which yields an
                // empty array and so draws nothing.
                if (value == "") {
                    this.mImages = new BitmapImage[0];
                } else {
                    this.mImages = new BitmapImage[] { LoadBitmap(value) };
                }

                this.InvalidateVisual();
            }
        }

        private static void OnSingleSymbolPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            (d as ManaSymbolsCanvas).SingleSymbol = (string)e.NewValue ?? "";
        }

        public static readonly DependencyProperty SymbolsProperty =
            DependencyProperty.Register("Symbols", typeof(string), typeof(ManaSymbolsCanvas), new PropertyMetadata(null, new PropertyChangedCallback(OnSymbolsPropertyChanged)));

        public string Symbols {
            set {
                com.ixmedor.ManaSymbols m = new com.ixmedor.ManaSymbols(value);
                this.mImages = new BitmapImage[m.count()];
                for (int i = 0; i < this.mImages.Length; i++) {
                    String sym = m.get(i);
                    BitmapImage bm = this.LoadBitmap(sym);
                    if (bm != null) {
                        this.mImages[i] = bm;
                    }
                }

                this.InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext dc) {
            if (this.mImages == null) {
                return;
            }
            if (this.mImages.Length == 0) {
                return;
            }

            // Each symbol is 20 units wide at full size; the scale shrinks the row to fit Width
            // but never enlarges it. Example: Width 50 with 5 symbols gives 0.5, so 10-unit icons;
            // Width 100 with 2 symbols gives 2.5, capped at 1.
            double scale = (this.Width / (this.mImages.Length * 20));
            if (scale > 1.0) {
                scale = 1.0;
            }

            double h = 20 * scale;
            // Icons are centred vertically: with Height 20 and scale 0.5, h is 10 and the top edge
            // sits at 5.
            double yTop = (this.Height - h) / 2;
            for (int i = 0; i < this.mImages.Length; i++) {
                dc.DrawImage(this.mImages[i], new Rect(i * 20.0 * scale, yTop, 20 * scale, 20 * scale));
            }
        }

        private static void OnSymbolsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            (d as ManaSymbolsCanvas).Symbols = (string)e.NewValue;
        }
    }

}
