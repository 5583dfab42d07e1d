using DevExpress.XtraEditors.Registrator;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace Vector.UtilityFunctions.XtraEditors
{
    /// <summary>
    /// Class RepositoryItemImageTextEdit: the settings of an <see cref="ImageTextEdit"/>, a text
    /// editor with an icon at its left.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.Repository.RepositoryItemTextEdit" />
    [UserRepositoryItem("RegisterCustomIconTextEdit")]
    public class RepositoryItemImageTextEdit : RepositoryItemTextEdit, IIconSelector
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static RepositoryItemImageTextEdit()
        {
            RegisterCustomIconTextEdit();
        }

        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            get { return "ImageTextEdit"; }
        }

        /// <summary>
        /// Occurs when the icon is clicked; the coordinates are relative to the icon's top-left corner.
        /// </summary>
        public event IconClickEventHandler IconClick;

        /// <summary>
        /// Occurs before the icon is drawn; handlers may choose another icon.
        /// </summary>
        public event OnIconSelectionEventHandler OnIconSelection;

        /// <summary>
        /// The image list holding the icon offered to the OnIconSelection handlers.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// The index of the offered icon in <see cref="ImageList"/>; -1 means no icon.
        /// </summary>
        public int ImageIndex { get; set; } = -1;

        /// <summary>
        /// Registers the image text edit.
        /// </summary>
        public static void RegisterCustomIconTextEdit()
        {
            // Links the editor name to the editor, its repository item, view info and painter, so
            // grids can create the editor by name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                "ImageTextEdit",
                typeof(ImageTextEdit),
                typeof(RepositoryItemImageTextEdit),
                typeof(ImageTextEditViewInfo),
                new ImageTextEditPainter(),
                true));
        }

        /// <summary>
        /// Raises the <see cref="IconClick"/> event.
        /// </summary>
        /// <param name="e">The mouse event args, relative to the icon.</param>
        public void RaiseIconClick(MouseEventArgs e)
        {
            if (IconClick != null)
            {
                IconClick(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="OnIconSelection"/> event.
        /// </summary>
        /// <param name="e">The offered icon, which handlers may change.</param>
        public void RaiseOnIconSelection(OnIconSelectionEventArgs e)
        {
            if (OnIconSelection != null)
            {
                OnIconSelection(this, e);
            }
        }
    }
}
