/*
 * A virtualizing wrap panel that is also its own vertical scroller. Measure takes the size of the
 * first item once, updates the extent and viewport, and turns the vertical offset into a range of
 * item indexes. It creates containers only for that range and removes the rest. Arrange then
 * places each container in the grid by its item index. Offset changes through IScrollInfo
 * invalidate measure, so the realized range follows scrolling.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace DeckedWpf {
    /// <summary>
    /// Lays its items out in rows that wrap, all of the size of the first one, and makes
    /// containers only for the rows in view. It scrolls vertically.
    /// </summary>
    public class VirtualizingWrapPanel : VirtualizingPanel, IScrollInfo {
        /// <summary>
        /// Empty until the first item is measured; later items never change it.
        /// </summary>
        private Size mItemSize = Size.Empty;
        private Size mExtent = new Size(0, 0);
        private Size mViewport = new Size(0, 0);
        private Point mOffset;
        /// <summary>
        /// Pixels per line step; the mouse wheel moves three lines at a time.
        /// </summary>
        private const double LineHeight = 40;

        private int ItemCount => ItemsControl.GetItemsOwner(this)?.Items.Count ?? 0;
        /// <summary>
        /// For example, a 500-wide viewport with 120-wide items fits 4 per row; the result is at
        /// least 1 even when the viewport is narrower than one item.
        /// </summary>
        private int PerRow => Math.Max(1, (int)(mViewport.Width / Math.Max(1, mItemSize.Width)));

        protected override Size MeasureOverride(Size availableSize) {
            IItemContainerGenerator generator = ItemContainerGenerator;
            if (mItemSize.IsEmpty && ItemCount > 0) {
                // The first item sets the size of every item.
                GeneratorPosition start = generator.GeneratorPositionFromIndex(0);
                using (generator.StartAt(start, GeneratorDirection.Forward, true)) {
                    var child = (UIElement)generator.GenerateNext(out bool isNew);
                    if (isNew) {
                        AddInternalChild(child);
                        generator.PrepareItemContainer(child);
                    }
                    // Measured with unlimited room so that DesiredSize is the item's natural size,
                    // which then fixes the cell size.
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    mItemSize = child.DesiredSize;
                }
            }
            // A 1×1 cell keeps the divisions below away from zero while no item has been measured.
            Size item = mItemSize.IsEmpty ? new Size(1, 1) : mItemSize;
            UpdateScrollInfo(availableSize, item);

            // Example: offset 250, item height 100, viewport 300, 4 per row. That gives firstRow 2
            // and 4 rows, the extra row covering one that is partly shown. With 30 items, the
            // range is items 8 to 23.
            int firstRow = (int)(mOffset.Y / item.Height);
            int rows = (int)Math.Ceiling(mViewport.Height / item.Height) + 1;
            int first = Math.Min(firstRow * PerRow, ItemCount);
            int last = Math.Min((firstRow + rows) * PerRow, ItemCount) - 1;

            if (last >= first) {
                GeneratorPosition start = generator.GeneratorPositionFromIndex(first);
                // With offset 0, the index already has a container at that child position;
                // otherwise the position falls after realized child Index, so the new one goes one
                // further.
                int childIndex = start.Offset == 0 ? start.Index : start.Index + 1;
                using (generator.StartAt(start, GeneratorDirection.Forward, true)) {
                    for (int i = first; i <= last; i++, childIndex++) {
                        var child = (UIElement)generator.GenerateNext(out bool isNew);
                        if (isNew) {
                            // Appending or inserting keeps InternalChildren in item order, which
                            // Arrange and CleanUp rely on when they map child positions to item
                            // indexes.
                            if (childIndex >= InternalChildren.Count) {
                                AddInternalChild(child);
                            } else {
                                InsertInternalChild(childIndex, child);
                            }
                            generator.PrepareItemContainer(child);
                        }
                        child.Measure(item);
                    }
                }
            }
            CleanUp(first, last);
            // With unlimited width, the panel asks for one full row; with unlimited height, it
            // asks for all rows.
            return new Size(double.IsInfinity(availableSize.Width) ? item.Width * PerRow : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? mExtent.Height : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize) {
            IItemContainerGenerator generator = ItemContainerGenerator;
            Size item = mItemSize.IsEmpty ? new Size(1, 1) : mItemSize;
            UpdateScrollInfo(finalSize, item);
            for (int i = 0; i < InternalChildren.Count; i++) {
                // GeneratorPosition(i, 0) is the i-th realized container. For example, index 9
                // with 4 per row lands at row 2, column 1, shifted up by the offset.
                int index = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                int row = index / PerRow, col = index % PerRow;
                InternalChildren[i].Arrange(new Rect(col * item.Width, row * item.Height - mOffset.Y, item.Width, item.Height));
            }
            return finalSize;
        }

        /// <summary>
        /// Containers outside first..last go.
        /// </summary>
        private void CleanUp(int first, int last) {
            IItemContainerGenerator generator = ItemContainerGenerator;
            // Walks backwards so that removing a child does not shift the positions still to be
            // checked.
            for (int i = InternalChildren.Count - 1; i >= 0; i--) {
                var position = new GeneratorPosition(i, 0);
                int index = generator.IndexFromGeneratorPosition(position);
                if (index < first || index > last) {
                    // The container is removed from the generator and from the panel together,
                    // which keeps the two in step.
                    generator.Remove(position, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args) {
            switch (args.Action) {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // Containers of the affected items are dropped at their position; the next
                    // measure pass regenerates any that are in view.
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A reset list scrolls back to its top.
                    mOffset = new Point();
                    break;
            }
        }

        private void UpdateScrollInfo(Size available, Size item) {
            var viewport = new Size(double.IsInfinity(available.Width) ? item.Width : available.Width,
                                    double.IsInfinity(available.Height) ? item.Height : available.Height);
            mViewport = viewport;
            // Ceiling division: 30 items at 4 per row gives 8 rows.
            int rows = (ItemCount + PerRow - 1) / PerRow;
            mExtent = new Size(viewport.Width, rows * item.Height);
            // Clamps the offset between 0 and extent minus viewport; when the content is shorter
            // than the viewport, Max makes the offset 0.
            mOffset.Y = Math.Max(0, Math.Min(mOffset.Y, mExtent.Height - mViewport.Height));
            ScrollOwner?.InvalidateScrollInfo();
        }

        /// <summary>
        /// Scrolls so that the row of the item at index is the first in view.
        /// </summary>
        public void SetFirstRowViewItemIndex(int index) {
            if (!mItemSize.IsEmpty) {
                // Integer division gives the row: index 9 with 4 per row is row 2, so the offset
                // becomes twice the item height, clamped by SetVerticalOffset.
                SetVerticalOffset(index / PerRow * mItemSize.Height);
            }
        }

        public Rect MakeVisible(Visual visual, Rect rectangle) {
            var element = visual as UIElement;
            int childIndex = element == null ? -1 : InternalChildren.IndexOf(element);
            // A visual that is not realized here, or any visual before an item has been sized,
            // leaves scrolling unchanged.
            if (childIndex < 0 || mItemSize.IsEmpty) {
                return rectangle;
            }
            int index = ItemContainerGenerator.IndexFromGeneratorPosition(new GeneratorPosition(childIndex, 0));
            double top = index / PerRow * mItemSize.Height;
            // A row above the view scrolls to its top; a row below the view scrolls just enough to
            // bring its bottom to the viewport's bottom.
            if (top < mOffset.Y) {
                SetVerticalOffset(top);
            } else if (top + mItemSize.Height > mOffset.Y + mViewport.Height) {
                SetVerticalOffset(top + mItemSize.Height - mViewport.Height);
            }
            return new Rect(0, 0, mItemSize.Width, mItemSize.Height);
        }

        public bool CanHorizontallyScroll { get; set; }
        public bool CanVerticallyScroll { get; set; }
        public double ExtentWidth => mExtent.Width;
        public double ExtentHeight => mExtent.Height;
        public double ViewportWidth => mViewport.Width;
        public double ViewportHeight => mViewport.Height;
        /// <summary>
        /// Horizontal offset stays 0, and every horizontal scroll method below does nothing.
        /// </summary>
        public double HorizontalOffset => 0;
        public double VerticalOffset => mOffset.Y;
        public ScrollViewer ScrollOwner { get; set; }

        public void LineUp() => SetVerticalOffset(mOffset.Y - LineHeight);
        public void LineDown() => SetVerticalOffset(mOffset.Y + LineHeight);
        public void PageUp() => SetVerticalOffset(mOffset.Y - mViewport.Height);
        public void PageDown() => SetVerticalOffset(mOffset.Y + mViewport.Height);
        public void MouseWheelUp() => SetVerticalOffset(mOffset.Y - 3 * LineHeight);
        public void MouseWheelDown() => SetVerticalOffset(mOffset.Y + 3 * LineHeight);
        public void LineLeft() { }
        public void LineRight() { }
        public void PageLeft() { }
        public void PageRight() { }
        public void MouseWheelLeft() { }
        public void MouseWheelRight() { }
        public void SetHorizontalOffset(double offset) { }

        public void SetVerticalOffset(double offset) {
            mOffset.Y = Math.Max(0, Math.Min(offset, mExtent.Height - mViewport.Height));
            ScrollOwner?.InvalidateScrollInfo();
            // Invalidating measure makes the next measure pass realize the rows at the new offset.
            InvalidateMeasure();
        }
    }
}
