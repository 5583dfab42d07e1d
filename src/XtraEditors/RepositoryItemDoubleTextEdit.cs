using DevExpress.XtraEditors.Registrator;
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;

namespace Vector.UtilityFunctions.XtraEditors
{
    using System.Windows.Forms;

    /// <summary>
    /// Class RepositoryItemDoubleTextEdit.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.Repository.RepositoryItemTextEdit" />
    [UserRepositoryItem("RegisterDoubleTextEdit")]
    public class RepositoryItemDoubleTextEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// The double text edit name
        /// </summary>
        public const string DoubleTextEditName = "DoubleTextEdit";
        /// <summary>
        /// Static constructor.
        /// </summary>
        static RepositoryItemDoubleTextEdit()
        {
            RegisterDoubleTextEdit();
        }

        /// <summary>
        /// A fixed en-US culture makes the decimal separator a point whatever the user's regional
        /// settings are, so 1.5 never shows as 1,5.
        /// </summary>
        private CultureInfo cultureInfoEnUS = new CultureInfo("en-US");

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryItemDoubleTextEdit"/> class.
        /// </summary>
        public RepositoryItemDoubleTextEdit()
        {
            EditFormat.Format = this.cultureInfoEnUS;
            DisplayFormat.Format = this.cultureInfoEnUS;
            
            // Text that parses is converted to a double here. Everything else is left to the
            // editor's default conversion.
            ParseEditValue += OnParseEditValue;
        }

        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            get { 
                return DoubleTextEditName; 
            }
        }

        /// <summary>
        /// Registers the double text edit.
        /// </summary>
        public static void RegisterDoubleTextEdit()
        {

            // Links the editor name to the editor, its repository item, view info and painter, so
            // grids can create the editor by name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                DoubleTextEditName,
                typeof(DoubleTextEdit),
                typeof(RepositoryItemDoubleTextEdit),
                typeof(TextEditViewInfo),
                new TextEditPainter(),
                true));
        }

        private void OnParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Formatting with the same culture first lets a value that is already a double
            // round-trip through the parse. NumberStyles.Float accepts a sign, surrounding white
            // space, a decimal point and an exponent, so 2.5e3 becomes 2500. Thousands separators
            // such as 1,000 are rejected.
            var valueString = string.Format(this.cultureInfoEnUS, "{0}", e.Value);
            if (!double.TryParse(valueString, System.Globalization.NumberStyles.Float, this.cultureInfoEnUS, out var parsedValue))
            {
                // Handled stays false, so the default conversion processes the raw value.
                return;
            }

            e.Value = parsedValue;
            e.Handled = true;
        }
    }

    /// <summary>
    /// Class DoubleTextEdit.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.TextEdit" />
    public class DoubleTextEdit : TextEdit
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static DoubleTextEdit()
        {
            RepositoryItemDoubleTextEdit.RegisterDoubleTextEdit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleTextEdit"/> class.
        /// </summary>
        public DoubleTextEdit()
        {
        }

        /// <summary>
        /// Gets the name of the editor type.
        /// </summary>
        /// <value>The name of the editor type.</value>
        public override string EditorTypeName
        {
            get { return RepositoryItemDoubleTextEdit.DoubleTextEditName; }
        }

        /// <summary>
        /// A wrapper property exposing the Properties property. Allows users to access all of the control's editable properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        new public RepositoryItemDoubleTextEdit Properties
        {
            // Returns null when the underlying properties object is not a
            // RepositoryItemDoubleTextEdit.
            get { return base.Properties as RepositoryItemDoubleTextEdit; }
        }
    }

    /// <summary>
    /// Class ImageTextEdit.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.TextEdit" />
    public class ImageTextEdit : TextEdit
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static ImageTextEdit()
        {
            RepositoryItemImageTextEdit.RegisterCustomIconTextEdit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageTextEdit"/> class.
        /// </summary>
        public ImageTextEdit()
        {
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
        /// A wrapper property exposing the Properties property. Allows users to access all of the control's editable properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        new public RepositoryItemImageTextEdit Properties
        {
            // Returns null when the underlying properties object is not a
            // RepositoryItemImageTextEdit.
            get { return base.Properties as RepositoryItemImageTextEdit; }
        }

        /// <summary>
        /// Handles the MouseDown event
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.MouseEventArgs" /> instance containing the event data.</param>

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ImageTextEditViewInfo viewInfo = ViewInfo as ImageTextEditViewInfo;
            if (viewInfo.IsIconClick(e.Location))
            {
                // Richtige Klickkoordinaten für die CustomDraw berechnen.
                // Makes the position relative to the icon's top-left corner. A click at (105, 8)
                // on an icon at left 100, top 4 is reported as (5, 4).
                int XCoord = e.X - viewInfo.IconRect.Left;
                int YCoord = e.Y - viewInfo.IconRect.Top;

                MouseEventArgs mea = new MouseEventArgs(e.Button, e.Clicks, XCoord, YCoord, e.Delta);

                Properties.RaiseIconClick(mea);

            }
            // Ordinary mouse-down processing still runs after an icon click has been raised.
            base.OnMouseDown(e);
        }
    }
}
