using System;
using System.Windows.Forms;

namespace Vector.UtilityFunctions.XtraEditors
{
    /// <summary>
    /// Arguments of the OnIconSelection event: the icon offered for drawing. A handler chooses
    /// another icon by setting ImageList and ImageIndex.
    /// </summary>
    public class OnIconSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnIconSelectionEventArgs"/> class.
        /// </summary>
        /// <param name="imageList">The image list holding the icon.</param>
        /// <param name="imageIndex">The index of the icon in the image list.</param>
        public OnIconSelectionEventArgs(ImageList imageList, int imageIndex)
        {
            ImageList = imageList;
            ImageIndex = imageIndex;
        }

        /// <summary>
        /// The image list holding the icon; null means no icon.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// The index of the icon in the image list; -1 means no icon.
        /// </summary>
        public int ImageIndex { get; set; }
    }
}
