// Stand-in for DevExpress XtraTreeList (TreeList, its nodes, columns, view info and event
// arguments): only the types and members that Vector.UtilityFunctions uses, with plain state-based
// behaviour, a flat plain layout (one node per DataSource item, header, rows, columns by
// VisibleIndex and Width) and plain text-and-rectangle drawing. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
	public enum HitInfoType { None, Cell }

	public class TreeListHitInfo
	{
		public HitInfoType HitInfoType { get; internal set; }
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
	}

	/// <summary>
	/// The arguments carry only the new node, whereas the DevExpress FocusedNodeChangedEventArgs
	/// also gives the previously focused node as OldNode.
	/// </summary>
	public class FocusedNodeChangedEventArgs : EventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; }
	}

	public class FocusedColumnChangedEventArgs : EventArgs
	{
		public FocusedColumnChangedEventArgs(TreeListColumn column) { Column = column; }
		public TreeListColumn Column { get; }
	}

	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(TreeListColumn column, object value)
		{
			Column = column;
			Value = value;
		}

		public TreeListColumn Column { get; }
		public object Value { get; }
	}

	public class CustomDrawNodeCellEventArgs : EventArgs
	{
		public CustomDrawNodeCellEventArgs(Graphics graphics, TreeListNode node, TreeListColumn column, BaseEditViewInfo editViewInfo, AppearanceObject appearance)
		{
			Graphics = graphics;
			Node = node;
			Column = column;
			EditViewInfo = editViewInfo;
			Appearance = appearance;
		}

		public Graphics Graphics { get; }
		public TreeListNode Node { get; }
		public TreeListColumn Column { get; }
		public BaseEditViewInfo EditViewInfo { get; }
		public AppearanceObject Appearance { get; }
	}

	public class PopupMenuShowingEventArgs : EventArgs
	{
		public PopupMenuShowingEventArgs(TreeListMenu menu) { Menu = menu; }
		public TreeListMenu Menu { get; }
	}

	public class TreeListOptionsBehavior
	{
		public bool ImmediateEditor { get; set; } = true;
		public bool ShowEditorOnMouseUp { get; set; }
	}

	public class TreeListOptionsSelection
	{
		public bool MultiSelect { get; set; }
	}

	public class TreeListMultiSelection : IEnumerable<TreeListNode>
	{
		private readonly List<TreeListNode> mNodes = new List<TreeListNode>();
		private readonly TreeList mTreeList;

		internal TreeListMultiSelection(TreeList treeList) { mTreeList = treeList; }

		public int Count { get { return mNodes.Count; } }

		public bool Contains(TreeListNode node) { return mNodes.Contains(node); }

		public void Clear() { Set(mNodes.ToList(), false); }

		public void Add(IEnumerable<TreeListNode> nodes) { Set(nodes, true); }

		internal void Set(IEnumerable<TreeListNode> nodes, bool selected)
		{
			foreach (TreeListNode node in nodes.ToList())
			{
				mNodes.Remove(node);
				if (selected)
				{
					mNodes.Add(node);
				}
			}
			mTreeList.LayoutChanged();
		}

		public IEnumerator<TreeListNode> GetEnumerator() { return mNodes.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>Shows one node per item of DataSource, in order; with focus, selection and an in-place editor.</summary>
	public class TreeList : Control
	{
		private readonly RepositoryItemTextEdit mDefaultTextItem = new RepositoryItemTextEdit();
		private readonly RepositoryItemCheckEdit mDefaultCheckItem = new RepositoryItemCheckEdit();
		private List<TreeListNode> mNodes = new List<TreeListNode>();
		private readonly BoundList mRows;
		private TreeListNode mFocusedNode;
		private TreeListColumn mFocusedColumn;
		private TreeListViewInfo mViewInfo;
		private TreeListNode mSelectionAnchor;
		private Point mMouseDownPoint;
		private bool mShowOnMouseUp;
		private bool mClosingEditor;

		public TreeList()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
			mRows = new BoundList(OnListChanged);
			Columns = new TreeListColumnCollection(this);
			Selection = new TreeListMultiSelection(this);
		}

		public TreeListColumnCollection Columns { get; }
		public TreeListMultiSelection Selection { get; }
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
		public ViewAppearances Appearance { get; } = new ViewAppearances();
		public BaseEdit ActiveEditor { get; private set; }

		public event EventHandler<FocusedNodeChangedEventArgs> FocusedNodeChanged;
		public event EventHandler<FocusedColumnChangedEventArgs> FocusedColumnChanged;
		public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
		public event EventHandler<CustomDrawNodeCellEventArgs> CustomDrawNodeCell;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;

		internal int RowHeight { get { return Font.Height + 8; } }

		/// <summary>The items; one flat node each, following the list's ListChanged.</summary>
		public object DataSource
		{
			get { return mRows.Source; }
			set { mRows.Bind(value); }
		}

		internal List<TreeListNode> Nodes { get { return mNodes; } }

		/// <summary>
		/// Each list item becomes one top-level node in list order, and nodes whose item is still
		/// in the list are reused; DevExpress TreeList can build parent and child nodes from key
		/// and parent fields, which this stub does not do.
		/// </summary>
		private void OnListChanged()
		{
			List<TreeListNode> old = mNodes;
			mNodes = (mRows.List ?? new object[0]).Cast<object>().Select(record => old.Find(node => node.Record == record) ?? new TreeListNode(this, record)).ToList();
			Selection.Set(Selection.Where(node => !mNodes.Contains(node)), false);
			if (mFocusedNode == null || !mNodes.Contains(mFocusedNode))
			{
				FocusedNode = mFocusedNode == null ? mNodes.FirstOrDefault() : mNodes.LastOrDefault();
			}
			LayoutChanged();
		}

		public TreeListNode FocusedNode
		{
			get { return mFocusedNode; }
			set
			{
				if (value != mFocusedNode && CloseEditorForFocusChange())
				{
					mFocusedNode = value;
					LayoutChanged();
					FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(value));
				}
			}
		}

		/// <summary>The focused column; the first visible one until another is focused.</summary>
		public TreeListColumn FocusedColumn
		{
			get { return mFocusedColumn != null && Columns.Contains(mFocusedColumn) ? mFocusedColumn : Columns.VisibleColumns.FirstOrDefault(); }
			set
			{
				if (value != FocusedColumn && CloseEditorForFocusChange())
				{
					mFocusedColumn = value;
					LayoutChanged();
					FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(value));
				}
			}
		}

		public TreeListViewInfo ViewInfo { get { return mViewInfo ?? (mViewInfo = new TreeListViewInfo(this)); } }

		public object GetDataRecordByNode(TreeListNode node) { return node?.Record; }

		internal PropertyDescriptor Property(TreeListColumn column)
		{
			return DataSource == null || column.FieldName == null ? null : ListBindingHelper.GetListItemProperties(DataSource).Find(column.FieldName, false);
		}

		internal object GetNodeValue(TreeListNode node, TreeListColumn column) { return Property(column)?.GetValue(node.Record); }

		internal void SetNodeValue(TreeListNode node, TreeListColumn column, object value)
		{
			PropertyDescriptor property = Property(column);
			if (property != null)
			{
				property.SetValue(node.Record, value);
				LayoutChanged();
				CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, value));
			}
		}

		/// <summary>True when the focused cell may be edited: its column allows it and no ShowingEditor handler cancels.</summary>
		public bool CanShowEditor
		{
			get
			{
				return FocusedNode != null && FocusedColumn != null && FocusedColumn.OptionsColumn.AllowEdit && InplaceEditor.ShowingEditorAllows(this, ShowingEditor);
			}
		}

		internal RepositoryItem EditorItem(TreeListColumn column)
		{
			return column.ColumnEdit ?? (column.ColumnType == typeof(bool) ? (RepositoryItem)mDefaultCheckItem : mDefaultTextItem);
		}

		public void ShowEditor()
		{
			CellInfo cell = ViewInfo.RowsInfo[FocusedNode]?[FocusedColumn];
			if (ActiveEditor == null && cell != null && CanShowEditor)
			{
				ActiveEditor = InplaceEditor.Show(this, EditorItem(FocusedColumn), cell.Bounds, GetNodeValue(FocusedNode, FocusedColumn), ProcessKey);
				ShownEditor?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Closes the editor, writing a changed value to the focused node.</summary>
		public void CloseEditor()
		{
			if (ActiveEditor == null || mClosingEditor)
			{
				return;
			}
			mClosingEditor = true;
			BaseEdit editor = ActiveEditor;
			editor.CommitText();
			HideEditor();
			if (editor.IsModified)
			{
				FocusedNode.SetValue(FocusedColumn, editor.EditValue);
			}
			mClosingEditor = false;
		}

		internal void HideEditor()
		{
			if (ActiveEditor != null)
			{
				BaseEdit editor = ActiveEditor;
				ActiveEditor = null;
				InplaceEditor.Hide(this, editor);
			}
		}

		private bool CloseEditorForFocusChange()
		{
			CloseEditor();
			return ActiveEditor == null;
		}

		/// <summary>
		/// Only cells are told apart. The header row, the space right of the last column and the
		/// area below the last row all give HitInfoType.None, whereas DevExpress reports column
		/// headers, empty space and other parts with HitInfoType values of their own. The row is
		/// found by dividing Y by RowHeight, with no scroll offset: with a RowHeight of 21, Y = 50
		/// gives index (50 - 21) / 21 = 1, the second node.
		/// </summary>
		public TreeListHitInfo CalcHitInfo(Point point)
		{
			TreeListHitInfo hitInfo = new TreeListHitInfo();
			int index = (point.Y - RowHeight) / RowHeight;
			if (point.Y >= RowHeight && index < mNodes.Count)
			{
				CellInfo cell = ViewInfo.RowsInfo[mNodes[index]].Cells.Find(c => c.Bounds.Left <= point.X && point.X < c.Bounds.Right);
				hitInfo.Node = mNodes[index];
				hitInfo.Column = cell?.Column;
				hitInfo.HitInfoType = cell != null ? HitInfoType.Cell : HitInfoType.None;
			}
			return hitInfo;
		}

		/// <summary>Drops the layout and repaints.</summary>
		internal void LayoutChanged()
		{
			mViewInfo = null;
			Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutChanged();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || key == Keys.Enter || base.IsInputKey(keyData);
		}

		/// <summary>KeyDown handlers first, then the tree list's own handling of the key.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				ProcessKey(e);
			}
		}

		/// <summary>
		/// A key on the tree list or, unhandled, in its editor: Enter and Escape end the edit; without
		/// an editor arrows move the focus, and F2 or a typed key opens the editor.
		/// </summary>
		private void ProcessKey(KeyEventArgs e)
		{
			if (ActiveEditor != null)
			{
				InplaceEditor.ProcessEditorKey(e, CloseEditor, HideEditor);
				return;
			}
			List<TreeListColumn> columns = Columns.VisibleColumns;
			if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && mNodes.Count > 0)
			{
				int index = Math.Max(0, Math.Min(mNodes.Count - 1, mNodes.IndexOf(FocusedNode) + (e.KeyCode == Keys.Up ? -1 : 1)));
				mSelectionAnchor = mSelectionAnchor ?? FocusedNode;
				FocusedNode = mNodes[index];
				Select(FocusedNode, e.Shift ? Keys.Shift : Keys.None);
			}
			else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) && columns.Count > 0)
			{
				FocusedColumn = columns[Math.Max(0, Math.Min(columns.Count - 1, columns.IndexOf(FocusedColumn) + (e.KeyCode == Keys.Left ? -1 : 1)))];
			}
			else if (e.KeyCode == Keys.F2)
			{
				ShowEditor();
			}
			else if (InplaceEditor.IsTypingKey(e))
			{
				ShowEditor();
				ActiveEditor?.ProcessKey(e);
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!char.IsControl(e.KeyChar))
			{
				(ActiveEditor as TextEdit)?.TypeChar(e.KeyChar);
			}
		}

		/// <summary>A plain click selects the node alone; with MultiSelect, Shift extends from the last one and Control toggles.</summary>
		private void Select(TreeListNode node, Keys modifiers)
		{
			modifiers = OptionsSelection.MultiSelect ? modifiers : Keys.None;
			if ((modifiers & Keys.Control) == 0)
			{
				Selection.Clear();
			}
			if ((modifiers & Keys.Shift) != 0 && mSelectionAnchor != null)
			{
				int from = mNodes.IndexOf(mSelectionAnchor), to = mNodes.IndexOf(node);
				Selection.Add(mNodes.GetRange(Math.Min(from, to), Math.Abs(from - to) + 1));
				return;
			}
			node.Selected = !node.Selected;
			mSelectionAnchor = node;
		}

		/// <summary>
		/// MouseDown handlers get DXMouseEventArgs; unless one handled it, the cell is focused and
		/// selected, and the editor opens at once (ImmediateEditor, or a second click) or on mouse up
		/// (ShowEditorOnMouseUp).
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs mouse)
		{
			Focus();
			DXMouseEventArgs e = DXMouseEventArgs.GetMouseArgs(mouse);
			base.OnMouseDown(e);
			mShowOnMouseUp = false;
			mMouseDownPoint = mouse.Location;
			TreeListHitInfo hitInfo = CalcHitInfo(mouse.Location);
			if (e.Handled || hitInfo.HitInfoType != HitInfoType.Cell)
			{
				return;
			}
			bool wasFocused = hitInfo.Node == FocusedNode && hitInfo.Column == FocusedColumn;
			FocusedNode = hitInfo.Node;
			FocusedColumn = hitInfo.Column;
			if (FocusedNode != hitInfo.Node || FocusedColumn != hitInfo.Column || mouse.Button != MouseButtons.Left)
			{
				return;
			}
			Select(hitInfo.Node, Control.ModifierKeys);
			bool show = OptionsBehavior.ImmediateEditor || wasFocused;
			if (show && !OptionsBehavior.ShowEditorOnMouseUp)
			{
				ShowEditorByMouse();
			}
			mShowOnMouseUp = show && OptionsBehavior.ShowEditorOnMouseUp;
		}

		protected override void OnMouseUp(MouseEventArgs mouse)
		{
			DXMouseEventArgs e = DXMouseEventArgs.GetMouseArgs(mouse);
			base.OnMouseUp(e);
			TreeListHitInfo hitInfo = CalcHitInfo(mouse.Location);
			if (!e.Handled && mShowOnMouseUp && hitInfo.Node == FocusedNode && hitInfo.Column == FocusedColumn)
			{
				ShowEditorByMouse();
			}
			mShowOnMouseUp = false;
		}

		private void ShowEditorByMouse()
		{
			ShowEditor();
			ActiveEditor?.ProcessMouseDown(mMouseDownPoint);
		}

		/// <summary>Header, then each cell: CustomDrawNodeCell, then the plain cell and grid lines.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			mViewInfo = null;
			using (GraphicsCache cache = new GraphicsCache(e.Graphics))
			{
				foreach (TreeListColumn column in Columns.VisibleColumns)
				{
					InplaceEditor.DrawHeader(e.Graphics, column.FieldName, new Rectangle(Columns.Left(column), 0, column.Width, RowHeight));
				}
				foreach (RowInfo row in ViewInfo.RowsInfo)
				{
					foreach (CellInfo cell in row.Cells)
					{
						AppearanceObject appearance = (Selection.Contains(row.Node) ? (Focused || ActiveEditor != null ? Appearance.SelectedRow : Appearance.HideSelectionRow)
							: mNodes.IndexOf(row.Node) % 2 == 1 ? Appearance.EvenRow : Appearance.Row).Clone();
						CustomDrawNodeCell?.Invoke(this, new CustomDrawNodeCellEventArgs(e.Graphics, row.Node, cell.Column, cell.EditorViewInfo, appearance));
						InplaceEditor.DrawCell(cache, cell.EditorViewInfo, cell.Item.Painter, appearance, Point.Empty);
						e.Graphics.DrawRectangle(Appearance.HorzLine.GetBackPen(cache), cell.Bounds.X, cell.Bounds.Y, cell.Bounds.Width - 1, cell.Bounds.Height - 1);
					}
				}
			}
		}
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn
	{
		private RepositoryItem mColumnEdit;

		public string FieldName { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; } = 75;
		public ColumnOptions OptionsColumn { get; } = new ColumnOptions();

		public RepositoryItem ColumnEdit
		{
			get { return mColumnEdit; }
			set
			{
				mColumnEdit = value;
				TreeList?.LayoutChanged();
			}
		}

		/// <summary>The type of the bound property.</summary>
		public Type ColumnType { get { return TreeList?.Property(this)?.PropertyType ?? typeof(object); } }

		internal TreeList TreeList;
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		private readonly TreeList mTreeList;

		internal TreeListColumnCollection(TreeList treeList) { mTreeList = treeList; }

		internal List<TreeListColumn> VisibleColumns { get { return this.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList(); } }

		internal int Left(TreeListColumn column) { return VisibleColumns.TakeWhile(c => c != column).Sum(c => c.Width); }

		protected override void InsertItem(int index, TreeListColumn item)
		{
			item.TreeList = mTreeList;
			base.InsertItem(index, item);
			mTreeList.LayoutChanged();
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		internal TreeListNode(TreeList treeList, object record)
		{
			TreeList = treeList;
			Record = record;
		}

		public TreeList TreeList { get; }
		internal object Record { get; }

		public bool Selected
		{
			get { return TreeList.Selection.Contains(this); }
			set { TreeList.Selection.Set(new[] { this }, value); }
		}

		/// <summary>Writes the value to the record through the column's FieldName; raises CellValueChanged.</summary>
		public void SetValue(TreeListColumn column, object value) { TreeList.SetNodeValue(this, column, value); }
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	public class CellInfo
	{
		internal CellInfo(TreeListColumn column, Rectangle bounds, RepositoryItem item, BaseEditViewInfo editorViewInfo)
		{
			Column = column;
			Bounds = bounds;
			Item = item;
			EditorViewInfo = editorViewInfo;
		}

		public TreeListColumn Column { get; }
		public Rectangle Bounds { get; }

		/// <summary>The repository item the cell is edited with: the column's, else the tree list's default.</summary>
		public RepositoryItem Item { get; }

		/// <summary>The cell editor's view info, in the tree list's coordinates.</summary>
		public BaseEditViewInfo EditorViewInfo { get; }
	}

	public class RowInfo
	{
		internal RowInfo(TreeListNode node, List<CellInfo> cells)
		{
			Node = node;
			Cells = cells;
		}

		public TreeListNode Node { get; }

		/// <summary>The cells by visible index.</summary>
		public List<CellInfo> Cells { get; }

		public CellInfo this[TreeListColumn column] { get { return Cells.Find(cell => cell.Column == column); } }
	}

	public class RowInfoCollection : List<RowInfo>
	{
		public RowInfo this[TreeListNode node] { get { return Find(row => row.Node == node); } }
	}

	/// <summary>The calculated layout: a row per node, a cell per visible column.</summary>
	public class TreeListViewInfo
	{
		internal TreeListViewInfo(TreeList treeList)
		{
			int top = treeList.RowHeight;
			foreach (TreeListNode node in treeList.Nodes)
			{
				List<CellInfo> cells = new List<CellInfo>();
				foreach (TreeListColumn column in treeList.Columns.VisibleColumns)
				{
					Rectangle bounds = new Rectangle(treeList.Columns.Left(column), top, column.Width, treeList.RowHeight);
					RepositoryItem item = treeList.EditorItem(column);
					BaseEditViewInfo viewInfo = item.CreateViewInfo();
					viewInfo.Bounds = bounds;
					viewInfo.EditValue = treeList.GetNodeValue(node, column);
					viewInfo.CalcViewInfo(null);
					cells.Add(new CellInfo(column, bounds, item, viewInfo));
				}
				RowsInfo.Add(new RowInfo(node, cells));
				top += treeList.RowHeight;
			}
		}

		public RowInfoCollection RowsInfo { get; } = new RowInfoCollection();
	}
}

namespace DevExpress.XtraTreeList.Menu
{
	public enum TreeListMenuType { Column, Node }

	public class TreeListMenu : DXPopupMenu
	{
		public TreeListMenu(TreeList treeList) { }

		public TreeListMenuType MenuType { get; set; }
	}
}

namespace DevExpress.XtraTreeList.Localization
{
	public enum TreeListStringId { MenuPopupClearFilters, MenuPopupFilterEditor }
}
