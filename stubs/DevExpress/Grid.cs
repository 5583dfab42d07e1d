// Stand-in for DevExpress XtraGrid (GridControl, GridView and their event arguments): only the types
// and members that Vector.UtilityFunctions uses, with plain state-based behaviour, a plain layout
// (header, rows of RowHeight, columns side by side, the new-item row at the bottom, no scrolling)
// and plain text-and-rectangle drawing. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
	/// <summary>The control that shows its MainView, fills it from DataSource and passes it the input.</summary>
	public class GridControl : Control, ISupportInitialize
	{
		public const int NewItemRowHandle = -2147483647;

		private readonly BoundList mRows;
		private BaseView mMainView;
		private Point mHoveredCell = new Point(-1, -1);

		public GridControl()
		{
			mRows = new BoundList(() => View?.RefreshData());
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
		}

		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public ToolTipController ToolTipController { get; set; }
		/// <summary>
		/// Always the MainView here, because this stub has no detail views; in DevExpress the
		/// focused view can be an opened detail view of the main one.
		/// </summary>
		public BaseView FocusedView { get { return MainView; } }
		public bool IsFocused { get { return ContainsFocus; } }

		public BaseView MainView
		{
			get { return mMainView; }
			set
			{
				mMainView = value;
				if (View != null)
				{
					View.GridControl = this;
					View.RefreshData();
				}
			}
		}

		/// <summary>The rows: an IList (a BindingSource or IBindingList too), followed through ListChanged.</summary>
		public object DataSource
		{
			get { return mRows.Source; }
			set { mRows.Bind(value); }
		}

		public event KeyEventHandler ProcessGridKey;
		public event KeyEventHandler EditorKeyDown;

		internal GridView View { get { return mMainView as GridView; } }
		internal IList List { get { return mRows.List; } }

		internal void RaiseProcessGridKey(KeyEventArgs e) { ProcessGridKey?.Invoke(this, e); }

		internal void RaiseEditorKeyDown(KeyEventArgs e) { EditorKeyDown?.Invoke(this, e); }

		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || key == Keys.Enter || key == Keys.Escape || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				View?.ProcessKey(e, false);
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!char.IsControl(e.KeyChar))
			{
				(View?.ActiveEditor as TextEdit)?.TypeChar(e.KeyChar);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			View?.ProcessMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			View?.ProcessMouseUp(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			View?.RaiseDoubleClick();
		}

		/// <summary>Asks the ToolTipController about each cell the mouse moves onto.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			GridHitInfo hitInfo = View?.CalcHitInfo(e.Location);
			Point cell = hitInfo != null && hitInfo.InRowCell ? new Point(View.Columns.IndexOf(hitInfo.Column), hitInfo.RowHandle) : new Point(-1, -1);
			if (ToolTipController != null && cell != mHoveredCell)
			{
				mHoveredCell = cell;
				ToolTipController.ProcessMouse(this, e.Location);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mHoveredCell = new Point(-1, -1);
			ToolTipController?.HideHint();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			ToolTipController?.HideHint();
			base.OnHandleDestroyed(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			View?.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			View?.Draw(e.Graphics);
		}

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		private int mWidth = 75;
		private RepositoryItem mColumnEdit;

		public string Name { get; set; }
		public string FieldName { get; set; }
		public string Caption { get; set; }
		public RepositoryItem ColumnEdit
		{
			get { return mColumnEdit; }
			set
			{
				mColumnEdit = value;
				View?.Invalidate();
			}
		}

		public ColumnOptions OptionsColumn { get; } = new ColumnOptions();
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		/// <summary>
		/// Visible and VisibleIndex are independent here: VisibleColumns needs Visible set and only
		/// orders by VisibleIndex. In DevExpress, setting Visible to true gives the column a
		/// VisibleIndex, and setting VisibleIndex to -1 hides it.
		/// </summary>
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int MinWidth { get; set; } = 20;
		public int MaxWidth { get; set; }

		/// <summary>The wished width, kept within MinWidth and MaxWidth (0: no maximum).</summary>
		public int Width
		{
			get { return mWidth; }
			set
			{
				mWidth = Math.Max(MinWidth, MaxWidth > 0 ? Math.Min(MaxWidth, value) : value);
				View?.Invalidate();
			}
		}

		/// <summary>The width the column has in its view's layout.</summary>
		public int VisibleWidth { get { return View != null ? View.ColumnBounds(this).Width : Width; } }

		internal GridView View;
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		private readonly GridView mView;

		internal GridColumnCollection(GridView view) { mView = view; }

		public void AddRange(GridColumn[] columns)
		{
			foreach (GridColumn column in columns)
			{
				Add(column);
			}
		}

		protected override void InsertItem(int index, GridColumn item)
		{
			item.View = mView;
			base.InsertItem(index, item);
			mView.Invalidate();
		}

		protected override void RemoveItem(int index)
		{
			this[index].View = null;
			base.RemoveItem(index);
			mView.Invalidate();
		}
	}
}

namespace DevExpress.XtraGrid.Localization
{
	public enum GridStringId
	{
		PopupFilterCustom, PopupFilterBlanks, PopupFilterNonBlanks,
		MenuColumnBestFit, MenuColumnBestFitAllColumns, MenuColumnFilterEditor, MenuColumnColumnCustomization, MenuColumnGroup,
		MenuColumnAutoFilterRowHide, MenuColumnFindFilterShow, MenuColumnFindFilterHide, MenuColumnAutoFilterRowShow, MenuColumnShowColumn,
		MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse
	}

	/// <summary>Gives a fixed plain text per id: the id's name.</summary>
	public class GridLocalizer
	{
		public static GridLocalizer Active { get; } = new GridLocalizer();

		/// <summary>
		/// Returns the id's enum name, such as MenuColumnBestFit. DevExpress instead returns the
		/// interface text for the id from the active localizer, which code may replace through a
		/// settable Active; here Active is fixed.
		/// </summary>
		public string GetLocalizedString(GridStringId id) { return id.ToString(); }
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public abstract class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }
	}

	public enum ShowButtonModeEnum { Default, ShowForFocusedCell, ShowOnlyInEditor }

	public enum ShowFilterPanelMode { Default, Never }

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }

		public int FocusedRowHandle { get; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class FocusedColumnChangedEventArgs : EventArgs
	{
		public FocusedColumnChangedEventArgs(GridColumn focusedColumn) { FocusedColumn = focusedColumn; }

		public GridColumn FocusedColumn { get; }
	}

	public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
		{
			RowHandle = rowHandle;
			Column = column;
			Value = value;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public object Value { get; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class ValidateRowEventArgs : EventArgs
	{
		public ValidateRowEventArgs(int rowHandle) { RowHandle = rowHandle; }

		public int RowHandle { get; }
	}

	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText)
		{
			Column = column;
			Value = value;
			DisplayText = displayText;
		}

		public GridColumn Column { get; }
		public object Value { get; }
		public string DisplayText { get; set; }
	}

	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cell)
		{
			Cache = cache;
			Bounds = bounds;
			Appearance = appearance;
			RowHandle = rowHandle;
			Column = column;
			Cell = cell;
		}

		public GraphicsCache Cache { get; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; }
		public AppearanceObject Appearance { get; }
		public int RowHandle { get; }
		public GridColumn Column { get; }
		public object Cell { get; }

		/// <summary>Set by a handler that drew the cell itself.</summary>
		public bool Handled { get; set; }
	}

	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Bottom }

	public enum GridMenuType { Column, Row }

	public class GridOptionsBehavior
	{
		public bool ImmediateUpdateRowPosition { get; set; } = true;
		public EditorShowMode EditorShowMode { get; set; }
	}

	/// <summary>
	/// These flags are only stored. This stub has no sorting, filtering, grouping or column
	/// dragging, which DevExpress offers when they are true, as they are by default.
	/// </summary>
	public class GridOptionsCustomization
	{
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowSort { get; set; } = true;
	}

	public class GridOptionsFilter
	{
		public bool AllowFilterEditor { get; set; } = true;
	}

	public class GridOptionsFind
	{
		public bool AllowFindPanel { get; set; } = true;
	}

	public class GridOptionsMenu
	{
		/// <summary>
		/// Only stored: no column menu ever opens here, while DevExpress opens one on a right click
		/// on a column header when this is true.
		/// </summary>
		public bool EnableColumnMenu { get; set; } = true;
	}

	public class GridOptionsNavigation
	{
		public bool AutoFocusNewRow { get; set; }
		/// <summary>
		/// Only stored: the grid here does nothing with Tab, while DevExpress moves the focus to
		/// the next or previous cell with Tab and Shift+Tab when this is true.
		/// </summary>
		public bool UseTabKey { get; set; } = true;
	}

	public class GridOptionsSelection
	{
		public bool MultiSelect { get; set; }
	}

	/// <summary>
	/// ShowGroupPanel, ShowIndicator and ShowFilterPanelMode are only stored, and no group panel,
	/// row indicator or filter panel is drawn. DevExpress shows the group panel and the row
	/// indicator when these are true.
	/// </summary>
	public class GridOptionsView
	{
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public NewItemRowPosition NewItemRowPosition { get; set; }
		public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
	}

	public class CustomRowCellEditEventArgs : EventArgs
	{
		public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
		{
			RowHandle = rowHandle;
			Column = column;
			RepositoryItem = repositoryItem;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public RepositoryItem RepositoryItem { get; set; }
	}

	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

	public class PopupMenuShowingEventArgs : EventArgs
	{
		public PopupMenuShowingEventArgs(GridMenuType menuType, DXPopupMenu menu)
		{
			MenuType = menuType;
			Menu = menu;
		}

		public GridMenuType MenuType { get; }
		public DXPopupMenu Menu { get; }
	}

	public class FilterPopupListBoxEventArgs : EventArgs
	{
		public FilterPopupListBoxEventArgs(GridColumn column, RepositoryItemComboBox comboBox)
		{
			Column = column;
			ComboBox = comboBox;
		}

		public GridColumn Column { get; }
		public RepositoryItemComboBox ComboBox { get; }
	}

	/// <summary>
	/// The rows of the grid's list by handle 0..n-1, and the new-item row under
	/// GridControl.NewItemRowHandle; its focus, selection, in-place editor, layout and drawing.
	/// </summary>
	public class GridView : BaseView
	{
		internal const int InvalidRowHandle = int.MinValue;
		private const int cHeaderHeight = 22;

		private readonly RepositoryItemTextEdit mDefaultTextItem = new RepositoryItemTextEdit();
		private readonly RepositoryItemCheckEdit mDefaultCheckItem = new RepositoryItemCheckEdit();
		private readonly SortedSet<int> mSelection = new SortedSet<int>();
		private int mFocusedRowHandle = InvalidRowHandle;
		private GridColumn mFocusedColumn;
		private object mNewRow;
		private int mSelectionAnchor;
		private GridViewInfo mViewInfo;
		private bool mClosingEditor;
		private bool mShowOnMouseUp;
		private Point mMouseDownPoint;

		public GridView() { Columns = new GridColumnCollection(this); }

		public GridControl GridControl { get; set; }
		public GridColumnCollection Columns { get; }
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
		public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
		public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
		public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public ViewAppearances Appearance { get; } = new ViewAppearances();
		/// <summary>
		/// The same object as Appearance here. In DevExpress, PaintAppearance is the read-only
		/// result of Appearance combined with the look-and-feel defaults that the view actually
		/// paints with.
		/// </summary>
		public ViewAppearances PaintAppearance { get { return Appearance; } }

		/// <summary>The row height in pixels; -1 for the font's height plus a margin.</summary>
		public int RowHeight { get; set; } = -1;

		public BaseEdit ActiveEditor { get; private set; }

		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event CustomRowCellEditEventHandler CustomRowCellEdit;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;
		public event EventHandler HiddenEditor;
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event FocusedColumnChangedEventHandler FocusedColumnChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event ValidateRowEventHandler ValidateRow;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event BaseContainerValidateEditorEventHandler ValidatingEditor;
		public event InvalidValueExceptionEventHandler InvalidValueException;
		public event KeyEventHandler KeyDown;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;
		public event EventHandler DoubleClick;

		private IList List { get { return GridControl?.List; } }

		/// <summary>The data rows: the list without the row being added in the new-item row.</summary>
		internal int RowCount { get { return List == null ? 0 : List.Count - (mNewRow != null ? 1 : 0); } }

		private int RowHeightInPixels { get { return RowHeight > 0 ? RowHeight : (GridControl?.Font ?? Control.DefaultFont).Height + 8; } }

		private bool ShowsNewItemRow { get { return OptionsView.NewItemRowPosition != NewItemRowPosition.None; } }

		public List<GridColumn> VisibleColumns
		{
			get { return Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex).ToList(); }
		}

		public int FocusedRowHandle
		{
			get { return mFocusedRowHandle; }
			set
			{
				if (value == mFocusedRowHandle || !CloseEditorForFocusChange())
				{
					return;
				}
				if (IsNewItemRow(mFocusedRowHandle) && mNewRow != null)
				{
					CommitNewRow();
				}
				mFocusedRowHandle = value;
				Invalidate();
				FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value));
			}
		}

		/// <summary>The focused column; the first visible one until another is focused.</summary>
		public GridColumn FocusedColumn
		{
			get { return mFocusedColumn != null && Columns.Contains(mFocusedColumn) ? mFocusedColumn : VisibleColumns.FirstOrDefault(); }
			set
			{
				if (value == FocusedColumn || !CloseEditorForFocusChange())
				{
					return;
				}
				mFocusedColumn = value;
				Invalidate();
				FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(value));
			}
		}

		public bool IsFocusedView { get { return GridControl != null && GridControl.FocusedView == this && GridControl.ContainsFocus; } }

		public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

		public int[] GetSelectedRows()
		{
			return OptionsSelection.MultiSelect ? mSelection.ToArray() : IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
		}

		public bool IsRowSelected(int rowHandle)
		{
			return OptionsSelection.MultiSelect ? mSelection.Contains(rowHandle) : rowHandle == FocusedRowHandle && IsValidRowHandle(rowHandle);
		}

		/// <summary>This stand-in has no detail views, so no master row is ever expanded.</summary>
		public bool GetMasterRowExpanded(int rowHandle) { return false; }

		public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

		public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

		public object GetRow(int rowHandle)
		{
			return IsValidRowHandle(rowHandle) ? List[rowHandle] : IsNewItemRow(rowHandle) ? mNewRow : null;
		}

		public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor property = Property(column);
			return row == null || property == null ? null : property.GetValue(row);
		}

		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor property = Property(column);
			if (row == null || property == null)
			{
				return;
			}
			value = ConvertValue(property.PropertyType, value);
			property.SetValue(row, value);
			Invalidate();
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
		}

		public void SetFocusedValue(object value) { SetRowCellValue(FocusedRowHandle, FocusedColumn, value); }

		/// <summary>True when the focused cell may be edited: its column allows it and no ShowingEditor handler cancels.</summary>
		public bool CanShowEditor
		{
			get
			{
				return FocusedColumn != null && FocusedColumn.OptionsColumn.AllowEdit && (IsValidRowHandle(FocusedRowHandle) || IsNewItemRow(FocusedRowHandle))
					&& InplaceEditor.ShowingEditorAllows(this, ShowingEditor);
			}
		}

		/// <summary>Opens the focused cell's editor; in the new-item row this starts adding a row.</summary>
		public void ShowEditor()
		{
			if (ActiveEditor != null || !CanShowEditor)
			{
				return;
			}
			IBindingList bindingList = List as IBindingList;
			if (IsNewItemRow(FocusedRowHandle) && mNewRow == null && bindingList != null && bindingList.AllowNew)
			{
				mNewRow = bindingList.AddNew();
				Invalidate();
			}
			GridCellInfo cell = GetViewInfo().GetGridCellInfo(FocusedRowHandle, FocusedColumn);
			if (cell != null)
			{
				ActiveEditor = InplaceEditor.Show(GridControl, cell.Editor, cell.Bounds, GetRowCellValue(FocusedRowHandle, FocusedColumn), e => ProcessKey(e, true));
				ShownEditor?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Opens the editor and passes it the last mouse down.</summary>
		public void ShowEditorByMouse()
		{
			ShowEditor();
			ActiveEditor?.ProcessMouseDown(mMouseDownPoint);
		}

		/// <summary>
		/// Closes the editor: a changed value is validated (an invalid one keeps the editor open), then
		/// written, then HiddenEditor follows.
		/// </summary>
		public void CloseEditor()
		{
			if (ActiveEditor == null || mClosingEditor)
			{
				return;
			}
			mClosingEditor = true;
			try
			{
				BaseEdit editor = ActiveEditor;
				editor.CommitText();
				object value = null;
				if (editor.IsModified)
				{
					BaseContainerValidateEditorEventArgs e = new BaseContainerValidateEditorEventArgs(editor.EditValue);
					ValidatingEditor?.Invoke(this, e);
					if (!e.Valid || !TryConvert(FocusedColumn, e.Value, out value))
					{
						InvalidValueExceptionEventArgs invalid = new InvalidValueExceptionEventArgs();
						InvalidValueException?.Invoke(this, invalid);
						if (invalid.ExceptionMode == ExceptionMode.DisplayError)
						{
							MessageBox.Show("Invalid value");
						}
						return;
					}
				}
				DetachEditor();
				if (editor.IsModified)
				{
					SetRowCellValue(FocusedRowHandle, FocusedColumn, value);
				}
				HiddenEditor?.Invoke(this, EventArgs.Empty);
			}
			finally
			{
				mClosingEditor = false;
			}
		}

		/// <summary>Drops the editor without writing its value.</summary>
		public void HideEditor()
		{
			if (ActiveEditor != null)
			{
				DetachEditor();
				HiddenEditor?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>Drops the editor and the row being added, if any.</summary>
		public void CancelUpdateCurrentRow()
		{
			HideEditor();
			if (mNewRow != null)
			{
				object row = mNewRow;
				mNewRow = null;
				((ICancelAddNew)List).CancelNew(List.IndexOf(row));
				RefreshData();
			}
		}

		/// <summary>Validates the row being added (ValidateRow), keeps it unless a handler cancelled it, and focuses it.</summary>
		public void UpdateCurrentRow()
		{
			if (mNewRow != null)
			{
				int index = CommitNewRow();
				if (index >= 0)
				{
					FocusedRowHandle = index;
				}
			}
		}

		private int CommitNewRow()
		{
			ValidateRow?.Invoke(this, new ValidateRowEventArgs(GridControl.NewItemRowHandle));
			if (mNewRow == null)
			{
				return -1;
			}
			object row = mNewRow;
			mNewRow = null;
			int index = List.IndexOf(row);
			((ICancelAddNew)List).EndNew(index);
			RefreshData();
			return index;
		}

		/// <summary>Focuses the last row: the new-item row where it is shown.</summary>
		public void MoveLastVisible()
		{
			FocusedRowHandle = ShowsNewItemRow ? GridControl.NewItemRowHandle : RowCount > 0 ? RowCount - 1 : InvalidRowHandle;
		}

		/// <summary>Follows a changed list: drops selections and focus beyond its end.</summary>
		public void RefreshData()
		{
			mSelection.RemoveWhere(rowHandle => rowHandle >= RowCount);
			if (mFocusedRowHandle >= RowCount || (mFocusedRowHandle == InvalidRowHandle && RowCount > 0))
			{
				FocusedRowHandle = RowCount > 0 ? Math.Min(Math.Max(mFocusedRowHandle, 0), RowCount - 1) : InvalidRowHandle;
			}
			Invalidate();
		}

		/// <summary>Drops the layout and repaints.</summary>
		public void Invalidate()
		{
			mViewInfo = null;
			GridControl?.Invalidate();
		}

		public GridViewInfo GetViewInfo() { return mViewInfo ?? (mViewInfo = new GridViewInfo(this, CalculateCells())); }

		public GridHitInfo CalcHitInfo(Point point)
		{
			GridHitInfo hitInfo = new GridHitInfo();
			hitInfo.Column = VisibleColumns.Find(column => point.X >= ColumnBounds(column).Left && point.X < ColumnBounds(column).Right);
			if (point.Y < cHeaderHeight || hitInfo.Column == null)
			{
				return hitInfo;
			}
			int index = (point.Y - cHeaderHeight) / RowHeightInPixels;
			if (index < RowCount || (index == RowCount && ShowsNewItemRow))
			{
				hitInfo.RowHandle = index < RowCount ? index : GridControl.NewItemRowHandle;
				hitInfo.HitTest = GridHitTest.RowCell;
			}
			return hitInfo;
		}

		/// <summary>
		/// The column's place: fixed-width columns keep Width, the others share the rest of the
		/// control's width in proportion to their Width.
		/// </summary>
		internal Rectangle ColumnBounds(GridColumn column)
		{
			List<GridColumn> columns = VisibleColumns;
			int fixedWidth = columns.Where(c => c.OptionsColumn.FixedWidth).Sum(c => c.Width);
			int flexibleWidth = columns.Where(c => !c.OptionsColumn.FixedWidth).Sum(c => c.Width);
			int room = Math.Max(0, (GridControl?.ClientSize.Width ?? 0) - fixedWidth);
			int x = 0;
			foreach (GridColumn c in columns)
			{
				int width = c.OptionsColumn.FixedWidth ? c.Width : Math.Max(c.MinWidth, room * c.Width / flexibleWidth);
				if (c == column)
				{
					return new Rectangle(x, 0, width, cHeaderHeight);
				}
				x += width;
			}
			return Rectangle.Empty;
		}

		/// <summary>The value as the column's property type takes it; false when that type cannot take it.</summary>
		private bool TryConvert(GridColumn column, object value, out object converted)
		{
			converted = value;
			try
			{
				converted = ConvertValue(Property(column)?.PropertyType, value);
				return true;
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
			{
				return false;
			}
		}

		/// <summary>The value as the type takes it; throws when the type cannot take it.</summary>
		private static object ConvertValue(Type type, object value)
		{
			return value == null || type == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}

		private PropertyDescriptor Property(GridColumn column)
		{
			return GridControl?.DataSource == null || column?.FieldName == null ? null : ListBindingHelper.GetListItemProperties(GridControl.DataSource).Find(column.FieldName, false);
		}

		/// <summary>The cell's repository item: the column's, else one for its type; CustomRowCellEdit may swap it.</summary>
		private RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
		{
			RepositoryItem item = column.ColumnEdit ?? (Property(column)?.PropertyType == typeof(bool) ? (RepositoryItem)mDefaultCheckItem : mDefaultTextItem);
			CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle, column, item);
			CustomRowCellEdit?.Invoke(this, e);
			return e.RepositoryItem;
		}

		private List<GridCellInfo> CalculateCells()
		{
			List<GridCellInfo> cells = new List<GridCellInfo>();
			List<int> rowHandles = Enumerable.Range(0, RowCount).ToList();
			if (ShowsNewItemRow)
			{
				rowHandles.Add(GridControl.NewItemRowHandle);
			}
			int top = cHeaderHeight;
			foreach (int rowHandle in rowHandles)
			{
				foreach (GridColumn column in VisibleColumns)
				{
					Rectangle columnBounds = ColumnBounds(column);
					RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column);
					object value = GetRowCellValue(rowHandle, column);
					CustomColumnDisplayTextEventArgs text = new CustomColumnDisplayTextEventArgs(column, value, item.GetDisplayText(value));
					CustomColumnDisplayText?.Invoke(this, text);
					BaseEditViewInfo viewInfo = item.CreateViewInfo();
					viewInfo.Bounds = new Rectangle(0, 0, columnBounds.Width, RowHeightInPixels);
					viewInfo.EditValue = value;
					viewInfo.DisplayText = text.DisplayText;
					ButtonEditViewInfo buttonInfo = viewInfo as ButtonEditViewInfo;
					if (buttonInfo != null)
					{
						buttonInfo.ShowButtons = column.ShowButtonMode == ShowButtonModeEnum.Default
							|| (column.ShowButtonMode == ShowButtonModeEnum.ShowForFocusedCell && rowHandle == FocusedRowHandle && column == FocusedColumn);
					}
					viewInfo.CalcViewInfo(null);
					cells.Add(new GridCellInfo(rowHandle, column, new Rectangle(columnBounds.X, top, columnBounds.Width, RowHeightInPixels), item, viewInfo));
				}
				top += RowHeightInPixels;
			}
			return cells;
		}

		private AppearanceObject RowAppearance(int rowHandle)
		{
			if (IsRowSelected(rowHandle))
			{
				return IsFocusedView ? Appearance.SelectedRow : Appearance.HideSelectionRow;
			}
			if (rowHandle % 2 == 0)
			{
				return OptionsView.EnableAppearanceOddRow ? Appearance.OddRow : Appearance.Row;
			}
			return OptionsView.EnableAppearanceEvenRow ? Appearance.EvenRow : Appearance.Row;
		}

		/// <summary>Header, then each cell: CustomDrawCell (clipped to the cell), then the plain cell and grid lines.</summary>
		internal void Draw(Graphics graphics)
		{
			mViewInfo = null;
			GridViewInfo viewInfo = GetViewInfo();
			using (GraphicsCache cache = new GraphicsCache(graphics))
			{
				foreach (GridColumn column in VisibleColumns)
				{
					InplaceEditor.DrawHeader(graphics, column.OptionsColumn.ShowCaption ? column.Caption : null, ColumnBounds(column));
				}
				foreach (GridCellInfo cell in viewInfo.Cells)
				{
					AppearanceObject appearance = RowAppearance(cell.RowHandle).Clone();
					graphics.SetClip(cell.Bounds);
					RowCellCustomDrawEventArgs e = new RowCellCustomDrawEventArgs(cache, cell.Bounds, appearance, cell.RowHandle, cell.Column, cell);
					CustomDrawCell?.Invoke(this, e);
					graphics.ResetClip();
					if (!e.Handled)
					{
						InplaceEditor.DrawCell(cache, cell.ViewInfo, cell.Editor.Painter, appearance, cell.Bounds.Location);
					}
					graphics.DrawLine(Appearance.HorzLine.GetBackPen(cache), cell.Bounds.Left, cell.Bounds.Bottom - 1, cell.Bounds.Right - 1, cell.Bounds.Bottom - 1);
					graphics.DrawLine(Appearance.VertLine.GetBackPen(cache), cell.Bounds.Right - 1, cell.Bounds.Top, cell.Bounds.Right - 1, cell.Bounds.Bottom - 1);
				}
			}
		}

		/// <summary>
		/// A key on the grid or in its editor: EditorKeyDown (editor keys), ProcessGridKey and KeyDown
		/// handlers first, then the grid's own handling unless one of them handled it.
		/// </summary>
		internal void ProcessKey(KeyEventArgs e, bool inEditor)
		{
			if (inEditor)
			{
				GridControl.RaiseEditorKeyDown(e);
			}
			if (!e.Handled)
			{
				GridControl.RaiseProcessGridKey(e);
			}
			if (!e.Handled)
			{
				KeyDown?.Invoke(this, e);
			}
			if (e.Handled)
			{
				return;
			}
			if (ActiveEditor != null)
			{
				InplaceEditor.ProcessEditorKey(e, CloseEditor, HideEditor);
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				MoveFocusedRow(e.KeyCode == Keys.Up ? -1 : 1, e.Shift);
			}
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				List<GridColumn> columns = VisibleColumns;
				int index = columns.IndexOf(FocusedColumn) + (e.KeyCode == Keys.Left ? -1 : 1);
				FocusedColumn = columns.Count > 0 ? columns[Math.Max(0, Math.Min(columns.Count - 1, index))] : null;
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

		private void MoveFocusedRow(int step, bool extendSelection)
		{
			List<int> rowHandles = Enumerable.Range(0, RowCount).ToList();
			if (ShowsNewItemRow)
			{
				rowHandles.Add(GridControl.NewItemRowHandle);
			}
			if (rowHandles.Count > 0)
			{
				int index = Math.Max(0, Math.Min(rowHandles.Count - 1, rowHandles.IndexOf(FocusedRowHandle) + step));
				FocusedRowHandle = rowHandles[index];
				Select(FocusedRowHandle, extendSelection ? Keys.Shift : Keys.None);
			}
		}

		/// <summary>A plain click or move selects the row alone; Shift extends from the last one, Control toggles.</summary>
		private void Select(int rowHandle, Keys modifiers)
		{
			if (!IsValidRowHandle(rowHandle))
			{
				return;
			}
			if ((modifiers & Keys.Shift) != 0)
			{
				mSelection.Clear();
				mSelection.UnionWith(Enumerable.Range(Math.Min(mSelectionAnchor, rowHandle), Math.Abs(mSelectionAnchor - rowHandle) + 1));
				return;
			}
			if ((modifiers & Keys.Control) == 0)
			{
				mSelection.Clear();
			}
			if (!mSelection.Remove(rowHandle))
			{
				mSelection.Add(rowHandle);
			}
			mSelectionAnchor = rowHandle;
		}

		/// <summary>
		/// MouseDown handlers first; unless one handled it, the cell is focused and selected, and its
		/// editor opens as OptionsBehavior.EditorShowMode says.
		/// </summary>
		internal void ProcessMouseDown(MouseEventArgs mouse)
		{
			mMouseDownPoint = mouse.Location;
			mShowOnMouseUp = false;
			DXMouseEventArgs e = DXMouseEventArgs.GetMouseArgs(mouse);
			MouseDown?.Invoke(this, e);
			if (e.Handled)
			{
				return;
			}
			GridHitInfo hitInfo = CalcHitInfo(mouse.Location);
			if (!hitInfo.InRowCell)
			{
				CloseEditor();
				return;
			}
			bool wasFocused = hitInfo.RowHandle == FocusedRowHandle && hitInfo.Column == FocusedColumn;
			FocusedRowHandle = hitInfo.RowHandle;
			FocusedColumn = hitInfo.Column;
			if (FocusedRowHandle != hitInfo.RowHandle || FocusedColumn != hitInfo.Column || mouse.Button != MouseButtons.Left)
			{
				return;
			}
			Select(hitInfo.RowHandle, Control.ModifierKeys);
			EditorShowMode mode = OptionsBehavior.EditorShowMode;
			if (mode == EditorShowMode.MouseDown || (wasFocused && (mode == EditorShowMode.MouseDownFocused || mode == EditorShowMode.Default)))
			{
				ShowEditorByMouse();
			}
			mShowOnMouseUp = mode == EditorShowMode.MouseUp;
		}

		internal void ProcessMouseUp(MouseEventArgs mouse)
		{
			DXMouseEventArgs e = DXMouseEventArgs.GetMouseArgs(mouse);
			MouseUp?.Invoke(this, e);
			GridHitInfo hitInfo = CalcHitInfo(mouse.Location);
			if (!e.Handled && mShowOnMouseUp && hitInfo.InRowCell && hitInfo.RowHandle == FocusedRowHandle && hitInfo.Column == FocusedColumn)
			{
				ShowEditorByMouse();
			}
			mShowOnMouseUp = false;
		}

		internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }

		/// <summary>Closes the editor before focus moves; false when an invalid value keeps it open.</summary>
		private bool CloseEditorForFocusChange()
		{
			CloseEditor();
			return ActiveEditor == null;
		}

		private void DetachEditor()
		{
			BaseEdit editor = ActiveEditor;
			ActiveEditor = null;
			InplaceEditor.Hide(GridControl, editor);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public enum GridHitTest { None, RowCell }

	public class GridHitInfo
	{
		public GridHitTest HitTest { get; internal set; }
		public int RowHandle { get; internal set; } = GridView.InvalidRowHandle;
		public GridColumn Column { get; internal set; }
		public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
	}

	public class GridViewRects
	{
		public int ColumnPanelWidth { get; internal set; }
		public int ColumnTotalWidth { get; internal set; }
	}

	public class GridCellInfo
	{
		internal GridCellInfo(int rowHandle, GridColumn column, Rectangle bounds, RepositoryItem editor, BaseEditViewInfo viewInfo)
		{
			RowHandle = rowHandle;
			Column = column;
			Bounds = bounds;
			Editor = editor;
			ViewInfo = viewInfo;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public Rectangle Bounds { get; }
		public RepositoryItem Editor { get; }

		/// <summary>The cell editor's view info, its bounds relative to the cell.</summary>
		public BaseEditViewInfo ViewInfo { get; }
	}

	/// <summary>The calculated layout: the cells and the column panel's widths.</summary>
	public class GridViewInfo
	{
		internal GridViewInfo(GridView view, List<GridCellInfo> cells)
		{
			Cells = cells;
			ViewRects = new GridViewRects
			{
				ColumnPanelWidth = view.GridControl?.ClientSize.Width ?? 0,
				ColumnTotalWidth = view.VisibleColumns.Sum(column => view.ColumnBounds(column).Width)
			};
		}

		internal List<GridCellInfo> Cells { get; }
		public GridViewRects ViewRects { get; }

		public GridCellInfo GetGridCellInfo(GridHitInfo hitInfo)
		{
			return hitInfo.InRowCell ? GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column) : null;
		}

		public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
		{
			return Cells.Find(cell => cell.RowHandle == rowHandle && cell.Column == column);
		}
	}
}
