/*
 * Draws a bar chart of the assigned list: one bar per item scaled to its Total, a left axis with
 * five numbered ticks and a bottom row of item indexes. Redraw runs on resize and whenever a list
 * arrives through the Curve setter or through CurveProperty, whose callback forwards to that
 * setter. Each redraw discards all children and rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace DeckedWpf
{
    class ManaCurveCanvas  : Canvas
    {
        public ManaCurveCanvas() : base()
        {
            this.SizeChanged += ManaCurve_SizeChanged;
            this.IsVisibleChanged += ManaCurveCanvas_IsVisibleChanged;
        }

        private void ManaCurveCanvas_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        void ManaCurve_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Redraw(e.NewSize.Width, e.NewSize.Height);
        }
        /// <summary>
        /// The helpers take y measured upward from the bottom and flip it by subtracting it from
        /// myH, the canvas height.
        /// </summary>
        void line(double x1, double y1, double x2, double y2, double myH)
        {
            Line myLine = new Line();
            myLine.Stroke = System.Windows.Media.Brushes.Black;
            myLine.StrokeThickness = 1;
            myLine.X1 = x1;
            myLine.Y1 = myH - y1;
            myLine.X2 = x2;
            myLine.Y2 = myH - y2;
            Children.Add(myLine);
        }
        /// <summary>
        /// The text is centred in width w with its top h/2 above y1, so with h of 0 it hangs just
        /// below y1.
        /// </summary>
        void text(string txt, double x1, double y1, double w, double h, double myH)
        {
            TextBlock myText = new TextBlock();
            myText.Text = txt;
            Canvas.SetLeft(myText, x1);
            Canvas.SetTop(myText, myH - y1 - h / 2);
            myText.TextAlignment = TextAlignment.Center;
            myText.Width = w;
            Children.Add(myText);
        }
        void rect(double x1, double y1, double w, double h, double myH)
        {
            Rectangle myRect = new Rectangle();
            Canvas.SetLeft(myRect, x1);
            Canvas.SetTop(myRect, myH - y1 - h);
            myRect.Width = w;
            myRect.Height = h;
            Brush myBrush = new LinearGradientBrush(Colors.LightBlue, Colors.LightGreen, 45);
            myRect.Fill = myBrush;
            Children.Add(myRect);
        }

        public void Redraw(double myW, double myH)
        {
            // A zero or NaN size occurs before layout; SizeChanged later calls again with the real
            // size.
            if (mCurve == null)
                return;
            if (double.IsNaN(myW) || double.IsNaN(myH))
                return;
            if (myW == 0 || myH == 0)
                return;

            Children.Clear();
            double labelWidth = 20;
            double horMargin = 10;
            double vertMargin = 5;

            double textHeight = 20;
            double barXSep = labelWidth + 1;
            double bxMargin = 5;
            double byMargin = 5;
            double topMargin = 5;
            double bottomMargin = 5;

            // The plot area is inset by the margins, leaving room for tick labels at the left and
            // for a text row below and above; its Y is measured from the bottom.
            Rect drawArea = new Rect(horMargin + barXSep + bxMargin, vertMargin + textHeight + byMargin,
                myW - horMargin * 2 - barXSep - bxMargin, myH - vertMargin * 2 - textHeight - byMargin - bottomMargin - topMargin - textHeight);

            line(drawArea.X, drawArea.Y, drawArea.X, drawArea.Y + drawArea.Height, myH);

            // Calculate tick intervals
            int myDivs = 5;
            int max = 0;
            foreach (UiStatsAggregateItem i in mCurve)
            {
                max = Math.Max(max, i.Total);
            }
            // Rounds max up to a multiple of five so ticks are whole numbers: max 12 gives maxMod
            // 2, max 15, step 3 and ticks 3 to 15; an empty list or all-zero totals give step 1.
            int maxMod = max % myDivs;
            max += maxMod == 0 ? 0 : myDivs - maxMod;
            int step = Math.Max(1, max / myDivs);

            for (int h = 1; h <= myDivs; h++)
            {
                // Only five of six height slices get ticks, leaving the top slice free for count
                // labels above the tallest bar.
                double tickY = drawArea.Y + drawArea.Height / (myDivs + 1) * h;
                line(drawArea.X, tickY, drawArea.X - bxMargin, tickY, myH);
                text("" + step * h, drawArea.X - barXSep - bxMargin, tickY - textHeight / 4, barXSep, textHeight, myH);
            }
            int total = mCurve.Count;
            for (int i = 0; i < total; i++)
            {
                // Each item gets an equal slot and its bar fills the middle half of it; an empty
                // list skips this loop and draws only the axes.
                double myX = drawArea.X + drawArea.Width / total * i;
                double myXOther = drawArea.X + drawArea.Width / total * (i + 1);
                double myY = drawArea.Y;
                double width = myXOther - myX;
                double realWidth = 0.5 * width;
                int h = mCurve[i].Total;
                // With Height 600 and step 3, a total of 15 gives 600/6/3*15 = 500, level with the
                // fifth tick.
                double realH = drawArea.Height / (myDivs + 1) / step * h;
                rect(myX + realWidth * 0.5, myY, realWidth, realH, myH);

                String trs = "" + i;
                text(trs, myX, myY, width, 0, myH);
                // Counts sit one margin plus one text row above the bar top and are omitted for
                // zero.
                if (h > 0)
                {
                    text("" + h, myX, myY + realH + topMargin + textHeight, width, 0, myH);
                }
            }
            line(drawArea.X, drawArea.Y, drawArea.X + drawArea.Width, drawArea.Y, myH);
        }

        public IList<UiStatsAggregateItem> Curve
        {
            set
            {
                // Before layout ActualWidth is 0, so Redraw returns and the first SizeChanged
                // draws the chart.
                mCurve = value;
                Redraw(this.ActualWidth, this.ActualHeight);
            }
        }
        IList<UiStatsAggregateItem> mCurve;
        // trigger aggregate model changes on property change
        private static void OnCurvePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ManaCurveCanvas).Curve = e.NewValue as IList<UiStatsAggregateItem>;
        }
        public static readonly DependencyProperty CurveProperty =
        DependencyProperty.Register("Curve", typeof(IList<UiStatsAggregateItem>), typeof(ManaCurveCanvas),
            new PropertyMetadata(null, new PropertyChangedCallback(OnCurvePropertyChanged)));
    }
}
