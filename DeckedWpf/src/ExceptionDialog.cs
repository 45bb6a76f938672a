/*
 * Builds a modal window in code that shows an exception's full text, with its innermost message in
 * the title.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DeckedWpf {
    /// <summary>
    /// A modal window with an exception's details.
    /// </summary>
    public static class ExceptionDialog {
        public static void ShowException(Window owner, Exception e) {
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Width = 80, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            var dock = new DockPanel();
            // The button is docked at the bottom before the text box is added, so the text box, as
            // the last child, fills the remaining space.
            DockPanel.SetDock(ok, Dock.Bottom);
            dock.Children.Add(ok);
            dock.Children.Add(new TextBox {
                Text = e.ToString(), IsReadOnly = true, TextWrapping = TextWrapping.Wrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(8),
            });
            var window = new Window {
                Title = "Error: " + AppUtils.GetMessage(e), Content = dock, Width = 640, Height = 400,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
            };
            if (owner != null) {
                window.Owner = owner;
            }
            ok.Click += (s, a) => window.Close();
            // Blocks until the window closes, either through OK or through Escape, because the
            // button is also IsCancel.
            window.ShowDialog();
        }
    }
}
