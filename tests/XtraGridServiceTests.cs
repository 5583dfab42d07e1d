/*
 * Builds a three-row grid of TestRow with the columns Text, Flag and Other. Each test then
 * attaches one of GeneralService, KeyboardNavigationService or MultiSelectEditService by routing
 * view and grid events to its methods, as a hosting form would. After that it shows the grid and
 * drives it through Ui key and mouse helpers. Editors and handlers are set before Show wherever
 * the first layout or the first focus change must already see them. Cell bounds come from the view
 * info and are only meaningful once the grid is shown. mPressed counts button presses across all
 * items made by ButtonItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Vector.UtilityFunctions.XtraGrid;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class XtraGridServiceTests : IDisposable
	{
		/// <summary>
		/// Flag starts false and Other null in every row; tests set them per row.
		/// </summary>
		private readonly BindingList<TestRow> mRows = new BindingList<TestRow> { new TestRow { Text = "one" }, new TestRow { Text = "two" }, new TestRow { Text = "three" } };
		private readonly GridView mView = new GridView();
		private readonly GridControl mGrid;
		private readonly GridColumn mText = new GridColumn { FieldName = "Text", Visible = true, VisibleIndex = 0 };
		private readonly GridColumn mFlag = new GridColumn { FieldName = "Flag", Visible = true, VisibleIndex = 1 };
		private readonly GridColumn mOther = new GridColumn { FieldName = "Other", Visible = true, VisibleIndex = 2 };
		private int mPressed;
		/// <summary>
		/// Stays null in a test that never calls Show, hence the null check in Dispose.
		/// </summary>
		private Form mForm;

		public XtraGridServiceTests()
		{
			mGrid = new GridControl { Size = new Size(300, 150), MainView = mView };
			mView.Columns.AddRange(new[] { mText, mFlag, mOther });
			mGrid.DataSource = mRows;
		}

		public void Dispose() { mForm?.Dispose(); }

		private void Show()
		{
			mForm = Ui.Show(300, 150, mGrid);
			// Focus on the grid makes SendKeys input reach it.
			mGrid.Focus();
		}

		private Rectangle Cell(int rowHandle, GridColumn column) { return mView.GetViewInfo().GetGridCellInfo(rowHandle, column).Bounds; }

		private RepositoryItemButtonEdit ButtonItem(Keys shortcut)
		{
			RepositoryItemButtonEdit item = new RepositoryItemButtonEdit();
			// One ellipsis button carrying the given shortcut; the shortcut matters only where a
			// test presses that key.
			item.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis, "", -1, true, true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(shortcut), null, "", null, null, true));
			item.ButtonPressed += (sender, e) => mPressed++;
			return item;
		}

		private GeneralService AttachGeneralService()
		{
			GeneralService service = new GeneralService(mView);
			mView.MouseDown += (sender, e) => service.MouseDown(e);
			mView.FocusedRowChanged += (sender, e) => service.FocusedRowChanged(e);
			mView.FocusedColumnChanged += (sender, e) => service.FocusedColumnChanged(e);
			return service;
		}

		private void AttachKeyboardNavigationService()
		{
			KeyboardNavigationService service = new KeyboardNavigationService(mView);
			// Keys arrive through ProcessGridKey while no cell editor is open and through
			// EditorKeyDown while one is.
			mGrid.ProcessGridKey += (sender, e) => service.GridControlProcessGridKey(e);
			mGrid.EditorKeyDown += (sender, e) => service.GridControlEditorKeyDown(e);
			mView.ShownEditor += (sender, e) => service.GridViewShownEditor();
		}

		private MultiSelectEditService AttachMultiSelectEditService()
		{
			// Text is the column registered for multi edit from the start. MultiSelect must be on
			// for Shift+Down to build a selection.
			MultiSelectEditService service = new MultiSelectEditService(mView, mText);
			mView.OptionsSelection.MultiSelect = true;
			mView.MouseDown += (sender, e) => service.MouseDown(e);
			mView.MouseUp += (sender, e) => service.MouseUp(e);
			mView.CellValueChanged += (sender, e) => service.CellValueChanged(e);
			return service;
		}

		[Fact]
		public void ClickOnAButtonMakesTheFocusChangeOpenButtonEditorsOnMouseDown()
		{
			mOther.ColumnEdit = ButtonItem(Keys.None);
			AttachGeneralService();
			Show();

			Rectangle cell = Cell(0, mOther);
			// A click near the right edge of row 0's button cell hits the button. It presses it
			// once and leaves the mode at MouseDown.
			Ui.Click(mGrid, new Point(cell.Right - 5, cell.Y + 5));
			Assert.Equal(EditorShowMode.MouseDown, mView.OptionsBehavior.EditorShowMode);
			Assert.Equal(1, mPressed);

			cell = Cell(1, mOther);
			// A click on the text part of the row 1 cell switches the mode to MouseDownFocused, so
			// this first click opens no editor and presses nothing.
			Ui.Click(mGrid, new Point(cell.X + 5, cell.Y + 5));
			Assert.Equal(EditorShowMode.MouseDownFocused, mView.OptionsBehavior.EditorShowMode);
			Assert.Null(mView.ActiveEditor);
			Assert.Equal(1, mPressed);
		}

		[Fact]
		public void EditorShowModeFollowsTheFocusedEditorType()
		{
			AttachGeneralService();
			Show();
			// Moving focus away to Text and back to Other raises FocusedColumnChanged, so the
			// service sets the mode again for the new editor.
			Func<RepositoryItem, EditorShowMode> modeFor = item =>
			{
				mOther.ColumnEdit = item;
				mView.FocusedColumn = mText;
				mView.FocusedColumn = mOther;
				return mView.OptionsBehavior.EditorShowMode;
			};

			// Check, track bar and hyperlink editors react on the first MouseDown. Text and button
			// edits need MouseDownFocused, and the bool Flag column gives MouseDown again.
			Assert.Equal(EditorShowMode.MouseDown, modeFor(new RepositoryItemCheckEdit()));
			Assert.Equal(EditorShowMode.MouseDown, modeFor(new RepositoryItemTrackBar()));
			Assert.Equal(EditorShowMode.MouseDown, modeFor(new RepositoryItemHyperLinkEdit()));
			Assert.Equal(EditorShowMode.MouseDownFocused, modeFor(new RepositoryItemTextEdit()));
			Assert.Equal(EditorShowMode.MouseDownFocused, modeFor(ButtonItem(Keys.None)));
			mView.FocusedColumn = mFlag;
			Assert.Equal(EditorShowMode.MouseDown, mView.OptionsBehavior.EditorShowMode);
		}

		[Fact]
		public void ShowingEditorIsCancelledForReadOnlyRecords()
		{
			GeneralService service = AttachGeneralService();
			mRows[0].Flag = true;
			mRows[1].Other = "locked";
			// Row 0 is read-only through Flag and row 1 through Other == "locked", so only row 2
			// (handle 2) lets the editor open.
			mView.ShowingEditor += (sender, e) => service.ShowingEditor(e, mView.GetFocusedRow() as TestRow, mView.FocusedColumn, (row, column) => row.Flag, (row, column) => row.Other == "locked");
			Show();

			for (int rowHandle = 0; rowHandle < 3; rowHandle++)
			{
				mView.FocusedRowHandle = rowHandle;
				mView.ShowEditor();
				Assert.Equal(rowHandle == 2, mView.ActiveEditor != null);
				mView.HideEditor();
			}
		}

		[Fact]
		public void ReadOnlyCellsAreDrawnInactive()
		{
			GeneralService service = AttachGeneralService();
			mOther.ColumnEdit = ButtonItem(Keys.None);
			mRows[0].Flag = true;
			mRows[1].Other = "locked";
			mRows[2].Other = "locked";
			// The first predicate covers Flag rows except the Text column; the second covers whole
			// locked rows.
			mView.CustomDrawCell += (sender, e) => service.CustomDrawCell<TestRow>(e, (row, column) => row.Flag && column != mText, (row, column) => row.Other == "locked");
			Show();
			mView.FocusedRowHandle = 2;
			// Repaints so the CustomDrawCell handler runs and the view info holds its results.
			mGrid.Refresh();
			GridViewInfo viewInfo = mView.GetViewInfo();
			Func<int, GridColumn, BaseEditViewInfo> cell = (row, column) => viewInfo.GetGridCellInfo(row, column).ViewInfo;

			CheckEditViewInfo check = (CheckEditViewInfo)cell(0, mFlag);
			Assert.True(check.AllowOverridedState);
			// Row 0's check box and button are drawn disabled, but its cells keep normal text
			// color; only locked rows get GrayText.
			Assert.Equal(ObjectState.Disabled, check.OverridedState);
			Assert.Equal(ObjectState.Disabled, ((ButtonEditViewInfo)cell(0, mOther)).RightButtons[0].State);
			Assert.Equal(ObjectState.Normal, cell(0, mText).State);
			Assert.Equal(SystemColors.WindowText, cell(0, mFlag).PaintAppearance.ForeColor);

			Assert.Equal(ObjectState.Disabled, cell(1, mText).State);
			Assert.Equal(SystemColors.GrayText, cell(1, mText).PaintAppearance.ForeColor);
			Assert.Equal(SystemColors.GrayText, cell(2, mText).PaintAppearance.ForeColor);
			// In focused row 2, the Text cell stays GrayText while the Other cell takes
			// HighlightText.
			Assert.Equal(SystemColors.HighlightText, cell(2, mOther).PaintAppearance.ForeColor);

			TextBox other = new TextBox();
			mForm.Controls.Add(other);
			other.Focus();
			mGrid.Refresh();
			// Once focus leaves the grid, the locked cell's text in the focused row turns
			// ControlDarkDark.
			Assert.Equal(SystemColors.ControlDarkDark, mView.GetViewInfo().GetGridCellInfo(2, mText).ViewInfo.PaintAppearance.ForeColor);
		}

		[Fact]
		public void RowIsContinuedRightOfTheLastColumn()
		{
			GeneralService service = AttachGeneralService();
			foreach (GridColumn column in mView.Columns)
			{
				// Three fixed 60-pixel columns fill 180 of the 300 pixels, so x = 250 lies right
				// of the last column.
				column.OptionsColumn.FixedWidth = true;
				column.Width = 60;
			}
			mView.Appearance.Row.BackColor = Color.Yellow;
			Show();
			Func<Color> pixelRightOfRow2 = () =>
			{
				using (Bitmap shot = new Bitmap(mGrid.Width, mGrid.Height))
				{
					mGrid.DrawToBitmap(shot, mGrid.ClientRectangle);
					return shot.GetPixel(250, Cell(2, mText).Y + 5);
				}
			};
			Assert.Equal(60, mView.GetViewInfo().ViewRects.ColumnTotalWidth / 3);
			Assert.NotEqual(Color.Yellow.ToArgb(), pixelRightOfRow2().ToArgb());

			// With this handler, row 2's yellow back color is painted past the last column up to x
			// = 250.
			mView.CustomDrawCell += (sender, e) => service.CustomDrawCell(e, false, false);

			Assert.Equal(Color.Yellow.ToArgb(), pixelRightOfRow2().ToArgb());
		}

		[Fact]
		public void AppearanceFilterListAndColumnMenuAreTrimmed()
		{
			GeneralService service = new GeneralService(mView);
			service.InitAppearance();
			Assert.Equal(GeneralGrid.GUIGridGetColorForGridLines(), mView.Appearance.HorzLine.BackColor);
			Assert.Equal(GeneralGrid.GUIGridGetBackgroundColorForEvenRows(), mView.Appearance.EvenRow.BackColor);
			Assert.Equal(SystemColors.Control, mView.Appearance.HideSelectionRow.BackColor);

			RepositoryItemComboBox filterList = new RepositoryItemComboBox();
			// Of these five entries only "(All)" and "red" remain; the localized custom, blanks
			// and non-blanks entries are removed.
			filterList.Items.AddRange(new object[] { "(All)", GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterCustom), "red",
				GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks), GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterNonBlanks) });
			service.ShowFilterPopupListBox(new FilterPopupListBoxEventArgs(mText, filterList));
			Assert.Equal(new object[] { "(All)", "red" }, filterList.Items);

			Func<GridMenuType, object[]> trimmed = menuType =>
			{
				DXPopupMenu menu = new DXPopupMenu();
				// For a column menu, BestFit and FilterEditor are removed. The expand and collapse
				// items stay only while grouping is allowed. A row menu keeps all 5 items.
				foreach (object tag in new object[] { GridStringId.MenuColumnBestFit, "sort", GridStringId.MenuGroupPanelFullExpand, GridStringId.MenuColumnFilterEditor, GridStringId.MenuGroupPanelFullCollapse })
				{
					menu.Items.Add(new DXMenuItem { Tag = tag });
				}
				service.PopupMenuShowing(new PopupMenuShowingEventArgs(menuType, menu));
				return menu.Items.Select(item => item.Tag).ToArray();
			};
			Assert.Equal(new object[] { "sort", GridStringId.MenuGroupPanelFullExpand, GridStringId.MenuGroupPanelFullCollapse }, trimmed(GridMenuType.Column));
			Assert.Equal(5, trimmed(GridMenuType.Row).Length);
			mView.OptionsCustomization.AllowGroup = false;
			Assert.Equal(new object[] { "sort" }, trimmed(GridMenuType.Column));
		}

		[Fact]
		public void TypingStartsAQuickEditThatAnArrowCommits()
		{
			AttachKeyboardNavigationService();
			Show();

			// Typing with no editor open starts one holding "x"; Down commits it to row 0 and
			// moves to row 1, and Tab commits the next quick edit the same way.
			Ui.Keys("x");
			Assert.Equal("x", mView.ActiveEditor.Text);
			Ui.Keys("{DOWN}");

			Assert.Null(mView.ActiveEditor);
			Assert.Equal("x", mRows[0].Text);
			Assert.Equal(1, mView.FocusedRowHandle);

			Ui.Keys("y");
			Ui.Keys("{TAB}");
			Assert.Null(mView.ActiveEditor);
			Assert.Equal("y", mRows[1].Text);
		}

		[Fact]
		public void F2EditModeKeepsTheArrowsInTheText()
		{
			AttachKeyboardNavigationService();
			Show();

			Ui.Press(mGrid, Keys.Control | Keys.C);
			Ui.Press(mGrid, Keys.F2);
			TextEdit editor = (TextEdit)mView.ActiveEditor;
			// F2 opens the editor with the caret at 3, the end of "one".
			Assert.Equal(3, editor.SelectionStart);
			Ui.Keys("{UP}");
			Ui.Keys("{RIGHT}");
			Ui.Keys("{LEFT}");
			Assert.Same(editor, mView.ActiveEditor);
			// The caret ends at 2 and the same editor stays active, so Up, Right and Left moved
			// the caret instead of the focus.
			Assert.Equal(2, editor.SelectionStart);

			// A second F2 leaves this mode, so Down closes the unchanged editor and moves to row
			// 1.
			Ui.Press(editor, Keys.F2);
			Ui.Keys("{DOWN}");
			Assert.Null(mView.ActiveEditor);
			Assert.Equal(1, mView.FocusedRowHandle);
			Assert.Equal("one", mRows[0].Text);
		}

		[Fact]
		public void PopupKeyOpensThePopupAndAButtonShortcutPressesTheButton()
		{
			AttachKeyboardNavigationService();
			mOther.ColumnEdit = new RepositoryItemComboBox();
			Show();
			mView.FocusedColumn = mOther;

			Ui.Press(mGrid, Keys.F4);
			// F4 opens the combo's popup.
			Assert.True(((PopupBaseEdit)mView.ActiveEditor).IsPopupOpen);

			mView.HideEditor();
			mOther.ColumnEdit = ButtonItem(Keys.F5);
			// F5 matches the button's shortcut and presses it once.
			Ui.Press(mGrid, Keys.F5);
			Assert.Equal(1, mPressed);
		}

		[Fact]
		public void ValueEditedInOneOfThreeSelectedRowsReachesAllThree()
		{
			AttachMultiSelectEditService();
			Show();
			// Two Shift+Down select rows 0 to 2.
			Ui.Keys("+{DOWN}");
			Ui.Keys("+{DOWN}");
			Assert.Equal(3, mView.SelectedRowsCount);

			Rectangle cell = Cell(2, mText);
			Ui.Click(mGrid, new Point(cell.X + 5, cell.Y + 5));
			// The click into row 2 opens its editor without losing the three-row selection.
			Assert.Equal(3, mView.SelectedRowsCount);
			mView.ActiveEditor.Text = "same";
			Ui.Keys("{ENTER}");

			// Committing the value copies it to every selected row, while focus stays on row 2.
			Assert.Equal(new[] { "same", "same", "same" }, mRows.Select(row => row.Text));
			Assert.Equal(2, mView.FocusedRowHandle);
		}

		[Fact]
		public void OnlyRegisteredColumnsAndEditableRowsAreCopied()
		{
			MultiSelectEditService service = AttachMultiSelectEditService();
			// A cancelled editor makes row 1 count as not editable, so copies skip it.
			mView.ShowingEditor += (sender, e) => e.Cancel = mView.FocusedRowHandle == 1;
			Show();
			Ui.Keys("+{DOWN}");
			Ui.Keys("+{DOWN}");

			service.EnableMultiEdit(mText, false);
			// With multi edit off for Text, only row 2 changes.
			mView.SetRowCellValue(2, mText, "alone");
			Assert.Equal(new[] { "one", "two", "alone" }, mRows.Select(row => row.Text));

			service.EnableMultiEdit(mText, true);
			mView.SetRowCellValue(2, mText, "copied");
			// Back on, the value reaches rows 0 and 2 but not the locked row 1.
			Assert.Equal(new[] { "copied", "two", "copied" }, mRows.Select(row => row.Text));
		}
	}
}
