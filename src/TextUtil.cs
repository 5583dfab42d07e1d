using System;
using System.Drawing;

namespace Vector.UtilityFunctions
{
    /// <summary>
    /// Helper functions for measuring and cutting text
    /// </summary>
    public class TextUtil
    {
        /// <summary>
        /// Null text or a null font measures as zero width. FitsText therefore reports them as
        /// fitting any non-negative width.
        /// </summary>
        public static int GetTextWidth(string text, Font font)
        {
            if (text == null || font == null)
            {
                return 0;
            }

            IntPtr _windowdc = Win32.GetDC(IntPtr.Zero);
            // ToHfont creates a new GDI font. It is freed below after being swapped back out of
            // the screen DC.
            IntPtr _fonthandle = font.ToHfont();
            IntPtr _savedOldFont = Win32.SelectObject(_windowdc, _fonthandle);

            Size _size = Size.Empty;
            Win32.GetTextExtentPoint32(_windowdc, text, text.Length, out _size);

            Win32.DeleteObject(Win32.SelectObject(_windowdc, _savedOldFont));
            Win32.ReleaseDC(IntPtr.Zero, _windowdc);

            return _size.Width;
        }

        /// <summary>
        /// Find out whether a text fits into an area when rendered.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font">The font</param>
        /// <param name="availableWidth">Maximum width in pixel.</param>
        /// <returns></returns>

        public static bool FitsText(string text, Font font, int availableWidth)
        {
            // Equal width counts as fitting.
            return (TextUtil.GetTextWidth(text, font) <= availableWidth);
        }
    }
}
