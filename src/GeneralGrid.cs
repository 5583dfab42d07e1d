using System.Drawing;

namespace Vector.UtilityFunctions
{
    /// <summary>
    /// Summary description for GeneralGrid.
    /// </summary>
    public static class GeneralGrid
    {

        /// <summary>
        /// Grid lines use an opaque light grey of 235 on every channel; even rows use the lighter
        /// 249, so lines stay darker than row backgrounds.
        /// </summary>
        public static Color GUIGridGetColorForGridLines()
        {
            Color Clr = new Color();
            Clr = Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));


            return Clr;
        }

        public static Color GUIGridGetBackgroundColorForEvenRows()
        {
            Color Clr = new Color();
            Clr = Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));

            return Clr;
        }
    }
}
