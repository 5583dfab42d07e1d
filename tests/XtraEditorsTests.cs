/*
 * Checks the DevExpress editors of the library. DoubleTextEdit must read and show numbers the same
 * way under a German culture, and it must be registered so a grid column can use it as cell
 * editor. ImageTextEdit draws an icon chosen through its OnIconSelection event and reports clicks
 * on that icon. Drawing is checked by rendering the editor with DrawToBitmap and reading single
 * pixels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Vector.UtilityFunctions.XtraEditors;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class XtraEditorsTests
	{
		/// <summary>
		/// Focuses the editor, sets its text and moves focus away so the editor commits the text,
		/// then returns EditValue. It waits for ContainsFocus because focus lands on a child of the
		/// editor. The cast limits it to DoubleTextEdit.
		/// </summary>
		private static object TypeAndLeave(Control editor, Control other, string text)
		{
			editor.Focus();
			Ui.WaitFor(() => editor.ContainsFocus);
			editor.Text = text;
			other.Focus();
			Ui.WaitFor(() => other.Focused);
			return ((DoubleTextEdit)editor).EditValue;
		}

		[Fact]
		public void DoubleTextEditParsesAndShowsNumbersInEnglishWhateverTheCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// German culture uses a comma as decimal separator, so passing here shows parsing does
			// not follow the thread culture; the finally block restores the culture for later
			// tests.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				DoubleTextEdit edit = new DoubleTextEdit();
				TextBox other = new TextBox { Top = 40 };
				using (Form form = Ui.Show(200, 80, edit, other))
				{
					// Exponent form with a dot is read as 2500.
					Assert.Equal(2500.0, TypeAndLeave(edit, other, "2.5e3"));
					// A comma does not parse, so the typed text stays as a string EditValue.
					Assert.Equal("1,000", TypeAndLeave(edit, other, "1,000"));

					edit.EditValue = 1.5;
					// Formatting uses a dot even under de-DE.
					Assert.Equal("1.5", edit.Text);
					Assert.IsType<RepositoryItemDoubleTextEdit>(edit.Properties);
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void DoubleTextEditIsRegisteredAndEditsGridCells()
		{
			// Registers the editor under DoubleTextEditName, which the lookup below then finds
			// with its editor, properties, view info and painter types.
			RepositoryItemDoubleTextEdit.RegisterDoubleTextEdit();
			EditorClassInfo info = EditorRegistrationInfo.Default.Editors[RepositoryItemDoubleTextEdit.DoubleTextEditName];
			Assert.Equal(typeof(DoubleTextEdit), info.EditorType);
			Assert.Equal(typeof(RepositoryItemDoubleTextEdit), info.PropertiesType);
			Assert.Equal(typeof(TextEditViewInfo), info.ViewInfoType);
			Assert.IsType<TextEditPainter>(info.Painter);

			GridView view = new GridView();
			GridControl grid = new GridControl { Size = new Size(200, 80), MainView = view, DataSource = new BindingList<TestRow> { new TestRow() } };
			// The column is bound to the string Text field; the test only checks that opening the
			// cell editor yields a DoubleTextEdit.
			view.Columns.Add(new GridColumn { FieldName = "Text", Visible = true, ColumnEdit = new RepositoryItemDoubleTextEdit() });
			using (Form form = Ui.Show(200, 80, grid))
			{
				view.ShowEditor();
				Assert.IsType<DoubleTextEdit>(view.ActiveEditor);
			}
		}

		[Fact]
		public void ImageTextEditDrawsTheChosenIconAndReportsClicksOnIt()
		{
			ImageList images = new ImageList { ImageSize = new Size(16, 16) };
			Bitmap red = new Bitmap(16, 16);
			using (Graphics graphics = Graphics.FromImage(red))
			{
				graphics.Clear(Color.Red);
			}
			images.Images.Add(red);
			ImageTextEdit edit = new ImageTextEdit { Size = new Size(120, 30), BackColor = Color.Yellow };
			edit.Properties.ImageList = images;
			// Index 5 is beyond the single image; the OnIconSelection handler is shown this list
			// and index and switches it to 0, so the red image is drawn.
			edit.Properties.ImageIndex = 5;
			OnIconSelectionEventArgs offered = null;
			edit.Properties.OnIconSelection += (sender, e) =>
			{
				// Copies list and index before the handler changes ImageIndex, so the asserts see
				// what was offered.
				offered = new OnIconSelectionEventArgs(e.ImageList, e.ImageIndex);
				e.ImageIndex = 0;
			};
			MouseEventArgs iconClick = null;
			int mouseDowns = 0;
			edit.Properties.IconClick += (sender, e) => iconClick = e;
			edit.MouseDown += (sender, e) => mouseDowns++;
			using (Form form = Ui.Show(200, 60, edit))
			using (Bitmap shot = new Bitmap(120, 30))
			{
				edit.DrawToBitmap(shot, new Rectangle(0, 0, 120, 30));
				Assert.Same(images, offered.ImageList);
				Assert.Equal(5, offered.ImageIndex);
				// The icon area covers the point (8,20) but not (8,3).
				Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(8, 20).ToArgb());
				Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(8, 3).ToArgb());

				Ui.Mouse(edit, "MouseDown", 5, 9);
				Ui.Mouse(edit, "MouseDown", 60, 9);
				// A MouseDown at (5,9) raises IconClick; the one at (60,9) does not, or the
				// location would be (60,9). Both still reach the editor's MouseDown, giving 2.
				Assert.Equal(new Point(5, 9), iconClick.Location);
				Assert.Equal(2, mouseDowns);
			}
		}

		[Fact]
		public void ImageTextEditBlanksTheIconAreaWithoutAnIcon()
		{
			ImageTextEdit edit = new ImageTextEdit { Size = new Size(120, 30), BackColor = Color.Yellow };
			using (Form form = Ui.Show(200, 60, edit))
			using (Bitmap shot = new Bitmap(120, 30))
			{
				edit.DrawToBitmap(shot, new Rectangle(0, 0, 120, 30));
				// Without an icon the point (8,8) is painted white, while (8,25) keeps the yellow
				// back color.
				Assert.Equal(Color.White.ToArgb(), shot.GetPixel(8, 8).ToArgb());
				Assert.Equal(Color.Yellow.ToArgb(), shot.GetPixel(8, 25).ToArgb());
			}
		}
	}
}
