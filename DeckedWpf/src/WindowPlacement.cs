using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DeckedWpf {
    /// <summary>
    /// A window's placement (position, size, maximised or not) to and from the text kept in
    /// MyConfig.MainWindowPlacement. No text or bad text leaves the window as it is.
    /// </summary>
    public static class WindowPlacement {
        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPLACEMENT {
            public int length, flags, showCmd, minX, minY, maxX, maxY, left, top, right, bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool GetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT wp);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPlacement(IntPtr hwnd, ref WINDOWPLACEMENT wp);

        private const int SW_SHOWMINIMIZED = 2, SW_SHOWNORMAL = 1;

        public static string GetPlacement(IntPtr hwnd) {
            var wp = new WINDOWPLACEMENT { length = Marshal.SizeOf<WINDOWPLACEMENT>() };
            GetWindowPlacement(hwnd, ref wp);
            return string.Join(",", wp.flags, wp.showCmd, wp.minX, wp.minY, wp.maxX, wp.maxY, wp.left, wp.top, wp.right, wp.bottom);
        }

        public static void SetPlacement(IntPtr hwnd, string placement) {
            int[] v = (placement ?? "").Split(',').Select(x => int.TryParse(x, out int n) ? n : (int?)null)
                .Where(n => n.HasValue).Select(n => n.Value).ToArray();
            if (v.Length != 10) {
                return;
            }
            var wp = new WINDOWPLACEMENT {
                length = Marshal.SizeOf<WINDOWPLACEMENT>(), flags = 0,
                // A window closed minimised comes back shown.
                showCmd = v[1] == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : v[1],
                minX = v[2], minY = v[3], maxX = v[4], maxY = v[5], left = v[6], top = v[7], right = v[8], bottom = v[9],
            };
            SetWindowPlacement(hwnd, ref wp);
        }
    }
}
