using System;
using System.Windows;
using System.Windows.Media;

namespace DeckedWpf {
    /// <summary>
    /// Small helpers shared by the pages.
    /// </summary>
    public static class AppUtils {
        /// <summary>
        /// Runs act on the UI thread; callers on pool threads wait for it.
        /// </summary>
        public static void InvokeOnMainThread(Action act) {
            Application.Current.Dispatcher.Invoke(act);
        }

        /// <summary>
        /// The first descendant of parent of type T, depth first, or null.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++) {
                Visual child = VisualTreeHelper.GetChild(parent, i) as Visual;
                if (child is T found) {
                    return found;
                }
                T below = child == null ? null : GetVisualChild<T>(child);
                if (below != null) {
                    return below;
                }
            }
            return null;
        }

        public static void Log(string msg) {
            Console.WriteLine(msg);
        }

        /// <summary>
        /// The innermost message, so an AggregateException from a task reads as its cause.
        /// </summary>
        public static string GetMessage(Exception e) {
            while (e.InnerException != null) {
                e = e.InnerException;
            }
            return e.Message;
        }
    }
}
