/*
 * Turns key presses into quantities for a caller's handler, with Shift meaning foil. Each method
 * marks the key handled and returns true only for its own keys. A caller can therefore try one
 * method, then the other, then its own keys.
 */
using System;
using System.Windows.Input;

namespace DeckedWpf {
    /// <summary>
    /// Quantity keys: a digit sets a count, + and - change it by one; with Shift held they are
    /// for foil copies.
    /// </summary>
    public static class KeyUtils {
        /// <summary>
        /// Shift is read from the keyboard's state at the moment of handling, not from the event.
        /// </summary>
        private static bool Foil => (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

        public static bool HandleNumbers(KeyEventArgs e, Action<int, bool> handler) {
            int qty;
            if (e.Key >= Key.D0 && e.Key <= Key.D9) {
                // Top-row and keypad digits both map to 0 to 9 by their offset from the zero key;
                // for example, D7 minus D0 gives 7.
                qty = e.Key - Key.D0;
            } else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) {
                qty = e.Key - Key.NumPad0;
            } else {
                return false;
            }
            handler(qty, Foil);
            e.Handled = true;
            return true;
        }

        public static bool HandlePlusMinus(KeyEventArgs e, Action<int, bool> handler) {
            int delta;
            // Both the keypad keys and the main-keyboard keys count, so + and - work on either.
            if (e.Key == Key.Add || e.Key == Key.OemPlus) {
                delta = 1;
            } else if (e.Key == Key.Subtract || e.Key == Key.OemMinus) {
                delta = -1;
            } else {
                return false;
            }
            handler(delta, Foil);
            e.Handled = true;
            return true;
        }
    }
}
