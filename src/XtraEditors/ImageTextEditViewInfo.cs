using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Vector.UtilityFunctions.XtraEditors
{
    /// <summary>
    /// Class ImageTextEditViewInfo: the icon at the left of the editor's bounds and the text area
    /// to its right.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.ViewInfo.TextEditViewInfo" />
    public class ImageTextEditViewInfo : TextEditViewInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageTextEditViewInfo"/> class.
        /// </summary>
        /// <param name="item">The repository item.</param>
        public ImageTextEditViewInfo(RepositoryItem item) : base(item)
        {
        }

        /// <summary>
        /// The repository item of the editor.
        /// </summary>
        public new RepositoryItemImageTextEdit Item
        {
            get { return base.Item as RepositoryItemImageTextEdit; }
        }

        /// <summary>
        /// The image list of the item.
        /// </summary>
        public ImageList ImageList
        {
            get { return Item.ImageList; }
        }

        /// <summary>
        /// The icon index of the item.
        /// </summary>
        public int ImageIndex
        {
            get { return Item.ImageIndex; }
        }

        /// <summary>
        /// The icon's rectangle at the left of the bounds, as large as the image list's images
        /// (16 x 16 without a list, the image list default).
        /// </summary>
        public Rectangle IconRect { get; private set; }

        /// <summary>
        /// Calculates the icon rectangle and puts the text area to its right; the text area is
        /// empty when no width is left for it.
        /// </summary>
        /// <param name="g">The graphics.</param>
        public override void CalcViewInfo(Graphics g)
        {
            base.CalcViewInfo(g);
            Size iconSize = ImageList != null ? ImageList.ImageSize : new Size(16, 16);
            IconRect = new Rectangle(Bounds.Location, iconSize);
            int textWidth = Bounds.Width - iconSize.Width;
            MaskBoxRect = textWidth > 0 ? new Rectangle(IconRect.Right, Bounds.Y, textWidth, Bounds.Height) : Rectangle.Empty;
        }

        /// <summary>
        /// Tells whether a point lies on the icon.
        /// </summary>
        /// <param name="point">The point in the editor's coordinates.</param>
        /// <returns>True inside <see cref="IconRect"/>.</returns>
        public bool IsIconClick(Point point)
        {
            return IconRect.Contains(point);
        }
    }
}
