/*
 * Provides two fixed light-gray colors for grid drawing, one for grid lines and one for the
 * background of even rows.
 */
using System.Drawing;

namespace Vector.UtilityFunctions
{
    /// <summary>
    /// Summary description for GeneralGrid.
    /// </summary>
    public static class GeneralGrid
    {

        public static Color GUIGridGetColorForGridLines()
        {
            return Color.FromArgb(235, 235, 235);
        }

        public static Color GUIGridGetBackgroundColorForEvenRows()
        {
            return Color.FromArgb(249, 249, 249);
        }
    }
}
