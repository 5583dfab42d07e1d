/*
 * Reads tooltip fonts from the current visual-styles theme through uxtheme P/Invoke.
 * GetTooltipFont and GetTooltipTitleFont both go through the private GetThemeFont helper with the
 * TEXTSTYLE class and a text part id. The helper opens a theme handle, reads a LOGFONT for the
 * part, turns it into a pixel-sized Font and closes the handle in a finally block. When no theme
 * handle is available, the system caption font is returned instead. If building the title font
 * throws ArgumentException, a bold copy of the body font is used.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Vector.UtilityFunctions
{
    /// <summary>
    /// Helper class for reading the values from the currently used theme
    /// </summary>
    internal class StyleReader
    {
        #region Constants

        // part of basic themes
#pragma warning disable CS0414
        private const int TMT_INFOBK = 1625;       // inner tooltip background
        private const int TMT_FILLCOLOR = 3802;
        private const int TMT_GRADIENTCOLOR1 = 3810; // outer background start
        private const int TMT_GRADIENTCOLOR2 = 3812; // outer background end
        private const int TMT_GRADIENTCOLOR3 = 3813;
        private const int TMT_GRADIENTCOLOR4 = 3814;
        private const int TMT_GRADIENTCOLOR5 = 3815;

        // part of any theme
        private const int TMT_FONT = 210;

        // ids of theme parts (from Theme.h / Tmschema.h)
        private const int TEXT_MAININSTRUCTION = 1;
        /// <summary>
        /// Of these part ids, the wrapper methods below pass only TEXT_BODYTITLE and TEXT_BODYTEXT.
        /// </summary>
        private const int TEXT_INSTRUCTION = 2;
        private const int TEXT_BODYTITLE = 3;
        private const int TEXT_BODYTEXT = 4;
        private const int TEXT_SECONDARYTEXT = 5;
        private const int TEXT_HYPERLINKTEXT = 6;
        private const int TEXT_EXPANDED = 7;
        private const int TEXT_LABEL = 8;
        private const int TEXT_CONTROLLABEL = 9;

        #endregion

        #region External function wrappers

#pragma warning disable CS0649
        /// <summary>
        /// The field order R, G, B follows the low-to-high byte order of a Win32 COLORREF value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COLORREF
        {
            public byte R;
            public byte G;
            public byte B;
        }
#pragma warning restore CS0649

        [DllImportAttribute("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr GetThemeSysColorBrush(IntPtr hTheme, int iColorId);

        [DllImportAttribute("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern COLORREF GetThemeSysColor(IntPtr hTheme, int iColorId);

        /// <summary>
        /// Mirrors the Win32 LOGFONT layout, so field order and types must stay as they are for
        /// marshaling, and the face name is an inline buffer of LF_FACESIZE characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
#pragma warning disable CS0169
        private struct LOGFONT
        {
            public const int LF_FACESIZE = 32;
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName;
        }
#pragma warning restore CS0169

        [DllImportAttribute("uxtheme", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern int GetThemeFont(IntPtr hTheme, IntPtr hdc, int iPartId, int iStateId, int iPropId, out LOGFONT pFont);

        [DllImportAttribute("uxtheme.dll", ExactSpelling = true)]
        private static extern int GetThemeColor(IntPtr hTheme, int iPartId, int iStateId, int iPropId, out COLORREF pColor);

        /// <summary>
        /// Passing IntPtr.Zero as the window opens theme data that is not tied to a window; a zero
        /// result is treated by the helper as having no theme.
        /// </summary>
        [DllImportAttribute("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenThemeData(IntPtr hWnd, string classList);

        /// <summary>
        /// Must be called once for each handle returned by OpenThemeData; the helper does this in
        /// its finally block.
        /// </summary>
        [DllImportAttribute("uxtheme.dll", ExactSpelling = true)]
        private static extern int CloseThemeData(IntPtr hTheme);

        // Imports for getting brushes from theme

#pragma warning disable CS0649
        [StructLayout(LayoutKind.Sequential)]
#pragma warning disable CS0169
        private struct LOGBRUSH
        {
            public uint lbStyle;
            public uint lbColor;
            public int lbHatch;
        }
#pragma warning restore CS0169
#pragma warning restore CS0649

        [DllImport("gdi32.dll", EntryPoint = "GetObject")]
        private static extern int GetObject(IntPtr hgdiobj, int cbBuffer, out LOGBRUSH brush);

        #endregion

        #region External function wrapper methods

        /// <summary>
        /// Font for tooltip body text, taken from the body-text part of TEXTSTYLE.
        /// </summary>
        public static Font GetTooltipFont()
        {
            return GetThemeFont("TEXTSTYLE", TEXT_BODYTEXT);
        }

        public static Font GetTooltipTitleFont()
        {
            // FontFamily throws ArgumentException when the theme's face name does not name an
            // installed family, and that case falls back to the catch block.
            try
            {
                return GetThemeFont("TEXTSTYLE", TEXT_BODYTITLE);
            }
            catch (ArgumentException)
            {
                // The body font only serves as a template, because new Font(prototype, style)
                // creates a separate font, so disposing the template afterwards leaves the
                // returned bold font usable.
                using (Font bodyFont = GetTooltipFont())
                {
                    return new Font(bodyFont, FontStyle.Bold);
                }
            }
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Gets the theme's font.
        /// </summary>
        /// <param name="className">Name of the class.</param>
        /// <param name="partId">The part id.</param>
        /// <returns></returns>
        private static Font GetThemeFont(string className, int partId)
        {
            // get theme
            IntPtr _theme = OpenThemeData(IntPtr.Zero, className);
            // Without a theme handle there is nothing to close, which is why this return sits
            // before the try/finally.
            if (_theme == IntPtr.Zero)
            {
                return SystemFonts.CaptionFont;
            }
            // get font
            LOGFONT LogFont;
            try
            {
                // State 0 with TMT_FONT asks for the part's font property, and no device context
                // is passed.
                GetThemeFont(_theme, IntPtr.Zero, partId, 0, TMT_FONT, out LogFont);


                // create font
                FontFamily _fontFamily = new FontFamily(LogFont.lfFaceName);
                // lfHeight can be negative (character height) or positive (cell height); either
                // way its absolute value becomes the pixel size, so -15 gives 15.
                int _size = Math.Abs(LogFont.lfHeight);

                FontStyle _fontStyle = FontStyle.Regular;
                // Weights above 400 (normal) count as bold, so 600 and 700 both map to Bold while
                // 400 stays Regular.
                if (LogFont.lfWeight > 400)
                {
                    _fontStyle |= FontStyle.Bold;
                }
                // Italic, underline and strikeout are set only when the byte is exactly 1.
                if (LogFont.lfItalic == 1)
                {
                    _fontStyle |= FontStyle.Italic;
                }
                if (LogFont.lfUnderline == 1)
                {
                    _fontStyle |= FontStyle.Underline;
                }
                if (LogFont.lfStrikeOut == 1)
                {
                    _fontStyle |= FontStyle.Strikeout;
                }

                // GraphicsUnit.Pixel matches the LOGFONT height units, so the size is not read as
                // points.
                return new Font(_fontFamily, _size, _fontStyle, GraphicsUnit.Pixel);
            }
            finally
            {
                // Runs both on return and when font construction throws, so every opened theme
                // handle is released.
                CloseThemeData(_theme);
            }
        }

        #endregion
    }
}
