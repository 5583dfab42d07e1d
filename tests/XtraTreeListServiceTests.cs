/*
 * Exercises the tree-list helper services for multi-select editing, editor behaviour, appearance,
 * menus and keyboard navigation against a real TreeList. The tree has three columns and is bound
 * to three TestRow items. The constructor builds this fixture, and each test wires tree events to
 * service methods before or after calling Show, which puts the tree on a form and focuses it. Once
 * the tree has a layout, the hit-test helpers turn a visible row index and a column into a point,
 * a node or an editor view info. Dispose closes the form.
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
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using Vector.UtilityFunctions.XtraTreeList;
using Xunit;

namespace Vector.UtilityFunctions.Tests
{
	public class XtraTreeListServiceTests : IDisposable
	{
		/// <summary>
		/// Rows start as "one", "two", "three"; the F2 test relies on "one" having three
		/// characters.
		/// </summary>
		private readonly BindingList<TestRow> mRows = new BindingList<TestRow> { new TestRow { Text = "one" }, new TestRow { Text = "two" }, new TestRow { Text = "three" } };
		private readonly TreeList mTree = new TreeList { Size = new Size(300, 150) };
		private readonly TreeListColumn mText = new TreeListColumn { FieldName = "Text", VisibleIndex = 0 };
		private readonly TreeListColumn mFlag = new TreeListColumn { FieldName = "Flag", VisibleIndex = 1 };
		private readonly TreeListColumn mOther = new TreeListColumn { FieldName = "Other", VisibleIndex = 2 };
		/// <summary>
		/// Counts ButtonPressed events from every item made by ButtonItem.
		/// </summary>
		private int mPressed;
		/// <summary>
		/// Stays null until Show runs, which is why Dispose uses the null-conditional call.
		/// </summary>
		private Form mForm;

		public XtraTreeListServiceTests()
		{
			foreach (TreeListColumn column in new[] { mText, mFlag, mOther })
			{
				mTree.Columns.Add(column);
			}
			// The columns are added before the data is bound.
			mTree.DataSource = mRows;
		}

		public void Dispose() { mForm?.Dispose(); }

		private void Show()
		{
			mForm = Ui.Show(300, 150, mTree);
			mTree.Focus();
		}

		/// <summary>
		/// Hit-tests the text cell of the row at the given visible position to get its node.
		/// </summary>
		private TreeListNode Node(int index) { return mTree.CalcHitInfo(CellPoint(index, mText)).Node; }

		private Point CellPoint(int index, TreeListColumn column)
		{
			// Takes the top-left corner of the index-th row's cell and moves 5 pixels right and
			// down so the point lies inside the cell. A cell at (0, 20) gives (5, 25).
			return mTree.ViewInfo.RowsInfo.Select(row => row[column].Bounds.Location).ElementAt(index) + new Size(5, 5);
		}

		/// <summary>
		/// Goes through the node found by hit-testing, so it needs the same laid-out tree as Node.
		/// </summary>
		private BaseEditViewInfo CellViewInfo(int index, TreeListColumn column) { return mTree.ViewInfo.RowsInfo[Node(index)][column].EditorViewInfo; }

		private RepositoryItemButtonEdit ButtonItem(Keys shortcut)
		{
			RepositoryItemButtonEdit item = new RepositoryItemButtonEdit();
			// Adds one ellipsis button whose shortcut is the given key; Keys.None gives a button
			// with no shortcut.
			item.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis, "", -1, true, true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(shortcut), null, "", null, null, true));
			item.ButtonPressed += (sender, e) => mPressed++;
			return item;
		}

		/// <summary>
		/// The service sees keys sent to the tree and also keys sent to each editor. Every time an
		/// editor is shown, the service is told first and then subscribed to that editor's KeyDown.
		/// </summary>
		private void AttachKeyboardNavigationService()
		{
			KeyboardNavigationService service = new KeyboardNavigationService(mTree);
			mTree.KeyDown += (sender, e) => service.KeyDown(e);
			mTree.ShownEditor += (sender, e) =>
			{
				service.ShownEditor();
				mTree.ActiveEditor.KeyDown += (editor, key) => service.EditorKeyDown(key);
			};
		}

		[Fact]
		public void ValueSetOnOneOfThreeSelectedNodesReachesAllThree()
		{
			MultiSelectEditService service = new MultiSelectEditService(mTree, mText);
			mTree.OptionsSelection.MultiSelect = true;
			mTree.MouseDown += (sender, e) => service.MouseDown(e);
			mTree.MouseUp += (sender, e) => service.MouseUp(e);
			mTree.CellValueChanged += (sender, e) => service.CellValueChanged(e);
			Show();
			// Shift+Down twice extends the selection from the first node to all three.
			Ui.Keys("+{DOWN}");
			Ui.Keys("+{DOWN}");
			Assert.Equal(3, mTree.Selection.Count);
			mTree.FocusedColumn = mOther;

			// The click lands on the text cell of the third row while mOther is focused. The
			// service is expected to keep the three-node selection and move focus to the text
			// column.
			Ui.Click(mTree, CellPoint(2, mText));
			Assert.Equal(3, mTree.Selection.Count);
			Assert.Same(mText, mTree.FocusedColumn);
			mTree.ActiveEditor.Text = "same";
			// Enter commits the edit. The CellValueChanged wiring is expected to copy "same" to
			// every selected row.
			Ui.Keys("{ENTER}");

			Assert.Equal(new[] { "same", "same", "same" }, mRows.Select(row => row.Text));
			Assert.Same(Node(2), mTree.FocusedNode);

			// With multi-edit turned off for the text column, a value set on one node changes only
			// its own row.
			service.EnableMultiEdit(mText, false);
			Node(2).SetValue(mText, "alone");
			Assert.Equal(new[] { "same", "same", "alone" }, mRows.Select(row => row.Text));
		}

		[Fact]
		public void EditorOpensAsTheFocusedEditorTypeNeeds()
		{
			GeneralService service = new GeneralService(mTree);
			mTree.FocusedColumnChanged += (sender, e) => service.FocusedColumnChanged(e);
			mTree.FocusedNodeChanged += (sender, e) => service.FocusedNodeChanged(e);
			mTree.MouseDown += (sender, e) => service.MouseDown(e);
			Show();
			// Focuses mText and then mOther so that FocusedColumnChanged fires even when mOther
			// was already focused. It reports the two option flags as a string such as "True
			// False".
			Func<RepositoryItem, string> modeFor = item =>
			{
				mOther.ColumnEdit = item;
				mTree.FocusedColumn = mText;
				mTree.FocusedColumn = mOther;
				return mTree.OptionsBehavior.ImmediateEditor + " " + mTree.OptionsBehavior.ShowEditorOnMouseUp;
			};

			Assert.Equal("True False", modeFor(new RepositoryItemCheckEdit()));
			Assert.Equal("True False", modeFor(new RepositoryItemTrackBar()));
			Assert.Equal("False True", modeFor(new RepositoryItemTextEdit()));
			Assert.Equal("False False", modeFor(new RepositoryItemComboBox()));
			Assert.Equal("False True", modeFor(ButtonItem(Keys.None)));

			// The point lies near the right edge of the second row's mOther cell. CellPoint has
			// already added 5, so it falls 7 pixels inside the right edge, where the ellipsis
			// button is expected to be hit once.
			Point button = CellPoint(1, mOther) + new Size(mOther.Width - 12, 0);
			Ui.Click(mTree, button);
			Assert.Equal("True False", mTree.OptionsBehavior.ImmediateEditor + " " + mTree.OptionsBehavior.ShowEditorOnMouseUp);
			Assert.Equal(1, mPressed);
		}

		[Fact]
		public void ShowingEditorIsCancelledForReadOnlyRecords()
		{
			GeneralService service = new GeneralService(mTree);
			mRows[0].Flag = true;
			// The first predicate marks a row read-only by its Flag, and the second never does.
			// The editor is therefore cancelled on row 0 and allowed on row 1.
			mTree.ShowingEditor += (sender, e) => service.ShowingEditor(e, mTree.GetDataRecordByNode(mTree.FocusedNode) as TestRow, mTree.FocusedColumn, (row, column) => row.Flag, (row, column) => false);
			Show();

			mTree.ShowEditor();
			Assert.Null(mTree.ActiveEditor);
			mTree.FocusedNode = Node(1);
			mTree.ShowEditor();
			Assert.NotNull(mTree.ActiveEditor);
		}

		[Fact]
		public void ReadOnlyCellsAreDrawnInactive()
		{
			GeneralService service = new GeneralService(mTree);
			service.InitAppearance();
			mOther.ColumnEdit = ButtonItem(Keys.None);
			mRows[0].Flag = true;
			mRows[1].Other = "locked";
			mRows[2].Other = "locked";
			// Row 0 is flagged, and rows 1 and 2 match the second predicate through Other. The
			// assertions expect disabled states in row 0, gray text in the text cells of rows 1
			// and 2, and no gray text in row 2's flag cell.
			mTree.CustomDrawNodeCell += (sender, e) => service.CustomDrawNodeCell<TestRow>(e, (row, column) => row.Flag, (row, column) => row.Other == "locked");
			Show();
			mTree.FocusedNode = Node(2);
			mTree.Selection.Add(new[] { Node(2) });
			// Refresh recalculates the view infos after focus and selection change and before the
			// assertions read them.
			mTree.Refresh();

			CheckEditViewInfo check = (CheckEditViewInfo)CellViewInfo(0, mFlag);
			Assert.True(check.AllowOverridedState);
			Assert.Equal(ObjectState.Disabled, check.OverridedState);
			Assert.Equal(ObjectState.Disabled, CellViewInfo(0, mText).State);
			Assert.Equal(ObjectState.Disabled, ((ButtonEditViewInfo)CellViewInfo(0, mOther)).RightButtons[0].State);
			Assert.NotEqual(SystemColors.GrayText, CellViewInfo(0, mText).PaintAppearance.ForeColor);
			Assert.Equal(SystemColors.GrayText, CellViewInfo(1, mText).PaintAppearance.ForeColor);
			Assert.Equal(SystemColors.GrayText, CellViewInfo(2, mText).PaintAppearance.ForeColor);
			Assert.NotEqual(SystemColors.GrayText, CellViewInfo(2, mFlag).PaintAppearance.ForeColor);
			Assert.Equal(GeneralGrid.GUIGridGetColorForGridLines(), mTree.Appearance.HorzLine.BackColor);
		}

		[Fact]
		public void ColumnMenuLosesTheFilterItemsAndFocusMovesOnMouseUp()
		{
			GeneralService service = new GeneralService(mTree);
			TreeListMenu menu = new TreeListMenu(mTree) { MenuType = TreeListMenuType.Column };
			// The filter items surround "sort". After PopupMenuShowing only "sort" should remain,
			// and it no longer begins a group.
			foreach (object tag in new object[] { TreeListStringId.MenuPopupClearFilters, "sort", TreeListStringId.MenuPopupFilterEditor })
			{
				menu.Items.Add(new DXMenuItem { Tag = tag, BeginGroup = true });
			}
			service.PopupMenuShowing(new PopupMenuShowingEventArgs(menu));
			Assert.Equal(new object[] { "sort" }, menu.Items.Select(item => item.Tag));
			Assert.False(menu.Items[0].BeginGroup);

			mTree.OptionsSelection.MultiSelect = true;
			Show();
			TreeListNode first = mTree.FocusedNode;
			Point point = CellPoint(2, mText);
			// The service methods are called directly. Mouse down is expected to select the
			// clicked node without moving focus, and mouse up then moves focus to it.
			service.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
			Assert.Same(first, mTree.FocusedNode);
			Assert.Equal(new[] { Node(2) }, mTree.Selection);
			service.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
			Assert.Same(Node(2), mTree.FocusedNode);
		}

		[Fact]
		public void TypingStartsAQuickEditThatAnArrowOrTabCommits()
		{
			AttachKeyboardNavigationService();
			Show();

			// Typing a character on the tree opens an editor holding it. Down commits it to the
			// row and moves to the next node, and Tab also commits.
			Ui.Keys("x");
			Assert.Equal("x", mTree.ActiveEditor.Text);
			Ui.Keys("{DOWN}");
			Assert.Null(mTree.ActiveEditor);
			Assert.Equal("x", mRows[0].Text);
			Assert.Same(Node(1), mTree.FocusedNode);

			Ui.Keys("y");
			Ui.Keys("{TAB}");
			Assert.Null(mTree.ActiveEditor);
			Assert.Equal("y", mRows[1].Text);
		}

		[Fact]
		public void F2EditModeKeepsTheArrowsInTheText()
		{
			AttachKeyboardNavigationService();
			Show();

			Ui.Press(mTree, Keys.Control | Keys.C);
			Ui.Press(mTree, Keys.F2);
			// After F2 the caret sits at the end of "one", at position 3. Up is kept in the
			// editor, and Left moves the caret to 2.
			TextEdit editor = (TextEdit)mTree.ActiveEditor;
			Assert.Equal(3, editor.SelectionStart);
			Ui.Keys("{UP}");
			Ui.Keys("{LEFT}");
			Assert.Same(editor, mTree.ActiveEditor);
			Assert.Equal(2, editor.SelectionStart);

			// A second F2 leaves this mode, so Down closes the editor and the row keeps "one".
			Ui.Press(editor, Keys.F2);
			Ui.Keys("{DOWN}");
			Assert.Null(mTree.ActiveEditor);
			Assert.Equal("one", mRows[0].Text);
		}

		[Fact]
		public void PopupKeysOpenThePopupAndAButtonShortcutPressesTheButton()
		{
			AttachKeyboardNavigationService();
			mOther.ColumnEdit = new RepositoryItemComboBox();
			Show();
			mTree.FocusedColumn = mOther;

			// Alt+Down and F4 should both open the combo popup, and Escape closes it before the
			// next key. Then the editor is swapped for a button item whose F5 shortcut should
			// press its button once.
			Ui.Press(mTree, Keys.Alt | Keys.Down);
			Assert.True(((PopupBaseEdit)mTree.ActiveEditor).IsPopupOpen);
			Ui.Press(mTree.ActiveEditor, Keys.Escape);
			Ui.Press(mTree, Keys.F4);
			Assert.True(((PopupBaseEdit)mTree.ActiveEditor).IsPopupOpen);

			Ui.Press(mTree.ActiveEditor, Keys.Escape);
			mOther.ColumnEdit = ButtonItem(Keys.F5);
			Ui.Press(mTree, Keys.F5);
			Assert.Equal(1, mPressed);
		}
	}
}
