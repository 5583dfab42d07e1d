/*
 * Classifies WinForms key codes: IsPrintable accepts letters, top-row digits, keypad digits and
 * Space, and IsArrowKey accepts the four arrow keys.
 */
namespace Vector.UtilityFunctions {
    using System.Windows.Forms;

    internal static class InternalKeyUtil {
        public static bool IsPrintable(Keys keys) {
            // The range checks rely on A–Z, D0–D9 and NumPad0–NumPad9 being contiguous Keys
            // values, so a key combined with a modifier flag falls outside every range.
            if ((keys >= Keys.A) && (keys <= Keys.Z)) {
                return true;
            }
            if ((keys >= Keys.D0) && (keys <= Keys.D9)) {
                return true;
            }
            if ((keys >= Keys.NumPad0) && (keys <= Keys.NumPad9)) {
                return true;
            }
            return (keys == Keys.Space);
        }

        public static bool IsArrowKey(Keys keys) {
            return ((((keys == Keys.Left) || (keys == Keys.Right)) || (keys == Keys.Up)) || (keys == Keys.Down));
        }
    }
}
