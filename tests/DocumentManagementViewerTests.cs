/*
 * Drives a DocumentManagementViewer hosted in a form with keystrokes, clicks, drops, mouse moves
 * and direct calls, and checks its document list, file states and the exact order of the events it
 * raises. xUnit creates a new instance for each test, so the constructor builds a new temporary
 * folder holding a.txt, b.txt and c.xml. It then sets .txt and .xml as valid formats and only .txt
 * as editable, and subscribes to every event before the viewer is shown. Events are logged as
 * short strings such as "Added b.txt", and most tests call ShowDocuments first so the log holds
 * only what their own actions cause. Dispose deletes the folder with everything in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.ToolTip;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class DocumentManagementViewerTests : IDisposable
	{
		/// <summary>
		/// A random suffix from 1000 to 9999 gives each test instance its own folder under the temp
		/// path.
		/// </summary>
		private readonly string mFolder = Path.Combine(Path.GetTempPath(), "dmv" + new Random().Next(1000, 9999));
		private readonly DocumentManagementViewer mViewer = new DocumentManagementViewer();
		private readonly List<string> mEvents = new List<string>();
		private readonly GridControl mGrid;
		private readonly GridView mView;
		private readonly Form mForm;

		public DocumentManagementViewerTests()
		{
			Directory.CreateDirectory(mFolder);
			foreach (string name in new[] { "a.txt", "b.txt", "c.xml" })
			{
				File.WriteAllText(Doc(name), name);
			}
			// With only these formats, the dropped d.doc is refused with the invalid-format
			// message.
			mViewer.SetValidFileFormats(new[] { ".txt", ".xml" });
			// Only .txt rows get an edit button, which is why clicking the same spot on the a.txt
			// and c.xml rows gives different events below.
			mViewer.SetExtensionsWithEditors(new List<string> { ".txt" });
			mViewer.SelectedDocumentChanged += (sender, e) => mEvents.Add("Selected " + Path.GetFileName(e.FilePath));
			mViewer.DocumentAdded += (sender, e) => mEvents.Add("Added " + Path.GetFileName(e.FilePath));
			mViewer.DocumentRemoved += (sender, e) => mEvents.Add("Removed " + Path.GetFileName(e.FilePath));
			mViewer.DocumentActivated += (sender, e) => mEvents.Add("Activated " + Path.GetFileName(e.FilePath));
			mViewer.DocumentDeactivated += (sender, e) => mEvents.Add("Deactivated " + Path.GetFileName(e.FilePath));
			mViewer.EditDocument += (sender, e) => mEvents.Add("Edit " + Path.GetFileName(e.FilePath));
			mViewer.DocumentListModified += (sender, e) => mEvents.Add("Modified");
			// Single throws unless the viewer has exactly one GridControl among its direct child
			// controls, and the cast needs its main view to be a GridView.
			mGrid = mViewer.Controls.OfType<GridControl>().Single();
			mView = (GridView)mGrid.MainView;
			mForm = Ui.Show(400, 200, mViewer);
		}

		public void Dispose()
		{
			mForm.Dispose();
			Directory.Delete(mFolder, true);
		}

		private string Doc(string name) { return Path.Combine(mFolder, name); }

		private GridColumn Column(string fieldName) { return mView.Columns.Single(column => column.FieldName == fieldName); }

		/// <summary>
		/// Bounds of a grid cell taken from the view's layout info, used below as click and pixel
		/// positions within the grid.
		/// </summary>
		private Rectangle Cell(int rowHandle, GridColumn column) { return mView.GetViewInfo().GetGridCellInfo(rowHandle, column).Bounds; }

		private void ShowDocuments(params string[] names)
		{
			mViewer.ManagedDocuments = names.Select(Doc).ToList();
			Ui.WaitFor(() => false, 50);
			// Clearing after the list is set drops the events caused by loading it.
			mEvents.Clear();
		}

		private void TypeInNewRow(string text)
		{
			mGrid.Focus();
			mView.FocusedColumn = Column("DocumentPath");
			mView.MoveLastVisible();
			// After this keystroke the active editor must be a TextEdit or the cast fails; its
			// text is then overwritten, so only the given text is committed to the last row by
			// Enter.
			Ui.Keys("x");
			((TextEdit)mView.ActiveEditor).Text = text;
			Ui.Keys("{ENTER}");
		}

		[Fact]
		public void ShowsTheDocumentsAndRemovesTheFocusedOneWithDelete()
		{
			ShowDocuments("a.txt", "b.txt", "c.xml");

			mViewer.FocusedIndex = 1;
			Ui.Press(mGrid, Keys.Delete);

			Assert.Equal(new[] { Doc("a.txt"), Doc("c.xml") }, mViewer.ManagedDocuments);
			// Setting FocusedIndex logs the first "Selected b.txt" and Delete logs it again, then
			// Modified comes before Removed, and focus moves to c.xml, which now sits at index 1.
			Assert.Equal(new[] { "Selected b.txt", "Selected b.txt", "Modified", "Removed b.txt", "Selected c.xml" }, mEvents);
			Assert.Equal(1, mViewer.FocusedIndex);
		}

		[Fact]
		public void DroppedDuplicatesAndUnsupportedFormatsAreRejectedWithAMessage()
		{
			ShowDocuments("a.txt");

			// A.TXT matches the listed a.txt regardless of case and is refused as a duplicate,
			// d.doc has an unlisted extension, and of the three dropped files only b.txt is added.
			List<string> messages = Ui.ClosingMessageBoxes(() => Ui.Drop(mGrid, DataFormats.FileDrop, new[] { Doc("A.TXT"), Doc("d.doc"), Doc("b.txt") }));
			Ui.Drop(mGrid, DataFormats.StringFormat, "http://example.org/spec");

			// Each refusal shows one message box whose text is the path, a blank line and the
			// reason.
			Assert.Equal(new[] { Doc("A.TXT") + "\n\nKey dublettes found!", Doc("d.doc") + "\n\nThe file has an invalid format!" }, messages);
			// The dropped string is added as a path even though it has no valid file extension.
			Assert.Equal(new[] { Doc("a.txt"), Doc("b.txt"), "http://example.org/spec" }, mViewer.ManagedDocuments);
			// For drops, Added comes before Modified, the reverse of the Modified-then-Removed
			// order on delete.
			Assert.Equal(new[] { "Added b.txt", "Modified", "Added spec", "Modified" }, mEvents);
		}

		[Fact]
		public void TypedPathIsAddedWithEnterAndAnEmptyNewRowIsDiscarded()
		{
			ShowDocuments("a.txt");

			TypeInNewRow(Doc("b.txt"));
			Assert.Equal(new[] { Doc("a.txt"), Doc("b.txt") }, mViewer.ManagedDocuments);
			// The "Removed " entry carries an empty path and is logged before the typed path is
			// added and then selected twice.
			Assert.Equal(new[] { "Modified", "Removed ", "Added b.txt", "Selected b.txt", "Selected b.txt" }, mEvents);

			mEvents.Clear();
			TypeInNewRow(string.Empty);
			Assert.Equal(new[] { Doc("a.txt"), Doc("b.txt") }, mViewer.ManagedDocuments);
			// Committing an empty new row closes the editor, leaves the list unchanged and raises
			// no event.
			Assert.Null(mView.ActiveEditor);
			Assert.Empty(mEvents);

			// A.txt differs from the listed a.txt only in case, so it is refused with one message
			// and the count stays at 2.
			List<string> messages = Ui.ClosingMessageBoxes(() => TypeInNewRow(Doc("A.txt")));
			Assert.Single(messages);
			Assert.Equal(2, mViewer.ManagedDocuments.Count);
		}

		[Fact]
		public void F2EditsThePathEnterCommitsAndEscapeCancels()
		{
			ShowDocuments("a.txt");
			mView.FocusedColumn = Column("DocumentPath");

			Ui.Press(mGrid, Keys.F2);
			Ui.Keys("x");
			// The typed "x" replaces the whole path in the editor instead of being appended to it.
			Assert.Equal("x", mView.ActiveEditor.Text);
			mView.ActiveEditor.Text = Doc("b.txt");
			Ui.Keys("{ENTER}");

			Assert.Equal(new[] { "Modified", "Removed a.txt", "Added b.txt", "Selected b.txt" }, mEvents);
			Assert.Null(mView.ActiveEditor);
			Assert.Equal(new[] { Doc("b.txt") }, mViewer.ManagedDocuments);
			// Repeating the assertion shows that reading ActiveEditor and ManagedDocuments raised
			// no further events; editing a path is logged as removing the old path and adding the
			// new one.
			Assert.Equal(new[] { "Modified", "Removed a.txt", "Added b.txt", "Selected b.txt" }, mEvents);

			Ui.Press(mGrid, Keys.F2);
			Ui.Keys("x");
			Ui.Press(mView.ActiveEditor, Keys.Escape);
			Ui.Keys("y");

			// Escape discards the typed "x", and the following "y" does not open a new editor.
			Assert.Null(mView.ActiveEditor);
			Assert.Equal(new[] { Doc("b.txt") }, mViewer.ManagedDocuments);
		}

		[Fact]
		public void WithoutEditingOnlyTheRemoveButtonIsOfferedAndManualInputCanBeSwitchedOff()
		{
			ShowDocuments("a.txt", "b.txt");
			mViewer.IsEditAllowed = false;
			mViewer.AllowManualInput = false;
			mViewer.ShowCheckboxes = false;

			Assert.Equal(2, mView.Columns.Count);
			// With editing, manual input and checkboxes off, only the path column and the unnamed
			// button column remain, and the button column narrows to 30 pixels for the single
			// remove button.
			Assert.Equal(30, Column(null).VisibleWidth);
			Ui.Click(mGrid, Cell(0, Column(null)).Location + new Size(20, 10));
			Assert.Equal(new[] { Doc("b.txt") }, mViewer.ManagedDocuments);

			mView.MoveLastVisible();
			Ui.Keys("x");
			// With manual input off, typing into the last row leaves the editor text empty.
			Assert.Equal(string.Empty, mView.ActiveEditor.Text);
		}

		[Fact]
		public void CheckBoxAndSetFileStateActivateAndDeactivate()
		{
			ShowDocuments("a.txt", "b.txt");

			// Clicking 12 pixels into the checkbox cell of a.txt deactivates it.
			Ui.Click(mGrid, Cell(0, Column("DocumentActivated")).Location + new Size(12, 12));
			Assert.False(mViewer.ManagedDocumentsWithStates[Doc("a.txt")]);

			mViewer.SetFileState(Doc("a.txt"), true);
			Assert.True(mViewer.ManagedDocumentsWithStates[Doc("a.txt")]);
			// SetFileState raises Activated just as the click raised Deactivated, whereas
			// AddFileFromClient and RemoveFile raise no Added, Removed or Modified.
			Assert.Equal(new[] { "Deactivated a.txt", "Activated a.txt" }, mEvents);
		}

		[Fact]
		public void MissingFileIsMarkedInPaintUntilItExists()
		{
			// The list and states are set directly without ShowDocuments; new.txt does not exist
			// yet and its given state false is kept.
			mViewer.ManagedDocumentsWithStates = new Dictionary<string, bool> { { Doc("a.txt"), true }, { Doc("new.txt"), false } };
			Func<int, Color> markPixel = row =>
			{
				using (Bitmap shot = new Bitmap(mGrid.Width, mGrid.Height))
				{
					mGrid.DrawToBitmap(shot, mGrid.ClientRectangle);
					Rectangle cell = Cell(row, Column("DocumentPath"));
					// Renders the whole grid and reads the pixel 3 pixels in from the top-left
					// corner of the row's path cell.
					return shot.GetPixel(cell.X + 3, cell.Y + 3);
				}
			};

			// Row 1, the missing new.txt, is red there, while the existing a.txt in row 0 is not.
			Assert.Equal(Color.Red.ToArgb(), markPixel(1).ToArgb());
			Assert.NotEqual(Color.Red.ToArgb(), markPixel(0).ToArgb());
			Assert.False(mViewer.ManagedDocumentsWithStates[Doc("new.txt")]);

			File.WriteAllText(Doc("new.txt"), "new");
			// Once the file exists, FileChanged makes the row paint without the red mark.
			mViewer.FileChanged(Doc("new.txt"));
			Assert.NotEqual(Color.Red.ToArgb(), markPixel(1).ToArgb());
		}

		[Fact]
		public void EditButtonOnlyForEditorExtensionsAndRemoveButtonRemoves()
		{
			ShowDocuments("a.txt", "c.xml");
			GridColumn buttons = Column(null);

			// Offset 10 in the button cell hits the edit button on the .txt row; on the .xml row
			// the same spot only selects the row, and offset 40 hits its remove button.
			Ui.Click(mGrid, Cell(0, buttons).Location + new Size(10, 10));
			Ui.Click(mGrid, Cell(1, buttons).Location + new Size(10, 10));
			Ui.Click(mGrid, Cell(1, buttons).Location + new Size(40, 10));

			Assert.Equal(new[] { "Edit a.txt", "Selected c.xml", "Selected a.txt", "Modified", "Removed c.xml", "Selected a.txt" }, mEvents);
			Assert.Equal(new[] { Doc("a.txt") }, mViewer.ManagedDocuments);
		}

		[Fact]
		public void DisabledDocumentListIgnoresChanges()
		{
			ShowDocuments("a.txt");

			// While the list is disabled, Delete and the checkbox click change nothing, dropping
			// is switched off on the grid and no event is raised.
			mViewer.DocumentListEnabled = false;
			Ui.Press(mGrid, Keys.Delete);
			Ui.Click(mGrid, Cell(0, Column("DocumentActivated")).Location + new Size(12, 12));

			Assert.Equal(new[] { Doc("a.txt") }, mViewer.ManagedDocuments);
			Assert.True(mViewer.ManagedDocumentsWithStates[Doc("a.txt")]);
			Assert.False(mGrid.AllowDrop);
			Assert.Empty(mEvents);

			mViewer.DocumentListEnabled = true;
			// Re-enabling the list brings back Delete, which empties it.
			Ui.Press(mGrid, Keys.Delete);
			Assert.Empty(mViewer.ManagedDocuments);
		}

		[Fact]
		public void TooltipShowsTheFullPathOnlyWhereItDoesNotFit()
		{
			// The second name has 80 x characters, far too long for the path cell, while a.txt
			// fits.
			mViewer.ManagedDocuments = new[] { Doc("a.txt"), Doc(new string('x', 80) + ".txt") };
			Ui.WaitFor(() => false, 50);
			Func<int, bool> hover = row =>
			{
				Rectangle cell = Cell(row, Column("DocumentPath"));
				Ui.Mouse(mGrid, "MouseMove", cell.X + 40, cell.Y + 12);
				return Application.OpenForms.OfType<ToolTipWindow>().Any(window => window.Visible);
			};

			Assert.False(hover(0));
			Assert.True(hover(1));
			// Hovering row 0 again checks that the tooltip hides after leaving the long path, not
			// only that it never appeared.
			Assert.False(hover(0));
		}

		[Fact]
		public void ClientCallsChangeTheListWithoutEvents()
		{
			ShowDocuments("a.txt");

			mViewer.AddFileFromClient(Doc("b.txt"));
			mViewer.RemoveFile(Doc("a.txt"));

			Assert.Equal(new[] { Doc("b.txt") }, mViewer.ManagedDocuments);
			// The client calls change the list but raise no Added, Removed or Modified event;
			// selection events are not checked.
			Assert.DoesNotContain(mEvents, e => e.StartsWith("Added") || e.StartsWith("Removed") || e == "Modified");
		}
	}
}
