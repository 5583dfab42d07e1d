/*
 * Adjusts one GridView's look and behavior through handlers called from its events. It sets grid
 * line and row colors, removes some entries from the filter popup list and the column header menu,
 * and picks the editor show mode from the focused cell's editor type. MouseDown records whether a
 * press hit an editor button, and UpdateEditorShowMode reads that flag, so it only affects focus
 * changes handled after that press. Caller callbacks decide per record and column whether a cell
 * is read-only; that result cancels editing and paints the cell disabled or grey. Cell drawing
 * also fills the strip right of the last visible column.
 */
namespace Vector.UtilityFunctions.XtraGrid {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Localization;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;


    public class GeneralService {

        /// <summary>
        /// A true result cancels editing and disables button, track bar and check box drawing for
        /// the cell.
        /// </summary>
        public delegate bool IsReadOnlyAtAll<in T>(T dataRecord, GridColumn column);

        /// <summary>
        /// A true result does everything IsReadOnlyAtAll does and also disables text editors and
        /// changes the cell's fore color.
        /// </summary>
        public delegate bool IsReadOnlyByCellContent<in T>(T dataRecord, GridColumn column);

        #region Instance fields

        private readonly GridView mGridView;

        /// <summary>
        /// True when the last press in a row cell hit an editor button or read-only button; reset
        /// on every MouseDown call and read only for button editors.
        /// </summary>
        private bool mButtonClickedInEditor;

        #endregion

        #region Constructors

        public GeneralService(GridView gridView) {
            this.mGridView = gridView;
        }

        #endregion

        #region Public methods

        public void InitAppearance() {
            this.mGridView.Appearance.HorzLine.BackColor         = GeneralGrid.GUIGridGetColorForGridLines();
            this.mGridView.Appearance.VertLine.BackColor         = GeneralGrid.GUIGridGetColorForGridLines();
            this.mGridView.Appearance.HideSelectionRow.BackColor = SystemColors.Control;
            this.mGridView.Appearance.HideSelectionRow.ForeColor = Color.Black;
            this.mGridView.Appearance.EvenRow.BackColor          = GeneralGrid.GUIGridGetBackgroundColorForEvenRows();
        }

        public void ShowFilterPopupListBox(FilterPopupListBoxEventArgs e) {
            if(e.ComboBox == null)
                return;

            string strCustomLabel      = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterCustom);
            string strFilterBlanks     = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks);
            string strFilterNonBlanks  = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterNonBlanks);

            // Walks backwards so RemoveAt does not shift indexes still to be visited; items match
            // by their string form against the active localized labels.
            for(int iIdx = e.ComboBox.Items.Count - 1; iIdx >= 0; iIdx--) {
                string strItem = e.ComboBox.Items[iIdx].ToString();
                if(strItem == strCustomLabel || strItem == strFilterBlanks || strItem == strFilterNonBlanks) {
                    e.ComboBox.Items.RemoveAt(iIdx);
                }
            }
        }

        public void PopupMenuShowing(PopupMenuShowingEventArgs e) {
            if(e.Menu == null) {
                return;
            }

            // Only column header menus are trimmed; other menu types pass through unchanged.
            if(e.MenuType != GridMenuType.Column)
                return;

            // Iterates from the end for the same reason as the filter list: removing an entry
            // leaves lower indexes untouched.
            for(int iIdx = ((DXSubMenuItem)e.Menu).Items.Count - 1; iIdx >= 0; iIdx--) {
                DXMenuItem item = ((DXSubMenuItem)e.Menu).Items[iIdx];
                // Entries are identified by their Tag, compared against GridStringId values with
                // Equals.
                if(item.Tag.Equals(GridStringId.MenuColumnBestFit) ||
                   item.Tag.Equals(GridStringId.MenuColumnBestFitAllColumns) ||
                   item.Tag.Equals(GridStringId.MenuColumnFilterEditor) ||
                   item.Tag.Equals(GridStringId.MenuColumnColumnCustomization) ||
                   item.Tag.Equals(GridStringId.MenuColumnGroup) ||
                   item.Tag.Equals(GridStringId.MenuColumnAutoFilterRowHide) ||
                   item.Tag.Equals(GridStringId.MenuColumnFindFilterShow) ||
                   item.Tag.Equals(GridStringId.MenuColumnFindFilterHide) ||
                   item.Tag.Equals(GridStringId.MenuColumnAutoFilterRowShow) ||
                   item.Tag.Equals(GridStringId.MenuColumnShowColumn)
                ) {
                    ((DXSubMenuItem)e.Menu).Items.RemoveAt(iIdx);
                }
                // With grouping disallowed, the group panel full expand and full collapse entries
                // are dropped as well.
                if(!this.mGridView.OptionsCustomization.AllowGroup) {
                    if(item.Tag.Equals(GridStringId.MenuGroupPanelFullExpand) || item.Tag.Equals(GridStringId.MenuGroupPanelFullCollapse)) {
                        ((DXSubMenuItem)e.Menu).Items.RemoveAt(iIdx);
                    }
                }
            }
        }

        public void FocusedColumnChanged(FocusedColumnChangedEventArgs e) {
            // Pairs the newly focused column with the current row; FocusedRowChanged does the
            // reverse, so both paths judge the same cell.
            UpdateEditorShowMode(e.FocusedColumn, this.mGridView.FocusedRowHandle);
        }

        public void FocusedRowChanged(FocusedRowChangedEventArgs e) {
            UpdateEditorShowMode(this.mGridView.FocusedColumn, e.FocusedRowHandle);
        }

        public void MouseDown(MouseEventArgs e) {
            // Cleared first so a press outside a row cell, or one where any lookup yields null,
            // leaves the flag false.
            this.mButtonClickedInEditor = false;
            GridHitInfo hInfo = this.mGridView.CalcHitInfo(e.Location);
            if(hInfo == null) {
                return;
            }
            if(!hInfo.InRowCell) {
                return;
            }

            GridViewInfo gridViewInfo = this.mGridView.GetViewInfo() as GridViewInfo;
            if(gridViewInfo == null) {
                return;
            }

            GridCellInfo cellInfo = gridViewInfo.GetGridCellInfo(hInfo);
            if(cellInfo == null) {
                return;
            }

            BaseEditViewInfo editInfo = cellInfo.ViewInfo;
            if(editInfo == null) {
                return;
            }

            // The editor hit-tests in cell-relative coordinates; e.g. a press at (130, 45) in a
            // cell at (100, 40) is tested at (30, 5).
            Point editPoint = new Point(e.X - cellInfo.Bounds.X, e.Y - cellInfo.Bounds.Y);
            EditHitInfo editHI = editInfo.CalcHitInfo(editPoint);
            if(editHI != null) {
                this.mButtonClickedInEditor = (editHI.HitTest == EditHitTest.Button || editHI.HitTest == EditHitTest.ReadOnlyButton);
            }
        }

        #endregion

        #region Private methods

        private void UpdateEditorShowMode(GridColumn column, int rowHandle) {
            if(column == null) {
                return;
            }

            // The new item row is accepted even though its handle fails IsValidRowHandle.
            if(!this.mGridView.IsValidRowHandle(rowHandle) && !this.mGridView.IsNewItemRow(rowHandle)) {
                return;
            }

            GridViewInfo gridViewInfo = this.mGridView.GetViewInfo() as GridViewInfo;
            if(gridViewInfo == null) {
                return;
            }

            GridCellInfo cellInfo = gridViewInfo.GetGridCellInfo(rowHandle, column);
            if(cellInfo == null) {
                return;
            }

            RepositoryItem editorItem = cellInfo.Editor;
            if(editorItem == null) {
                return;
            }

            // These editors open on the first press; every other type, and a button editor whose
            // button was not hit, opens only on a press in an already focused cell.
            if(editorItem is RepositoryItemCheckEdit || editorItem is RepositoryItemTrackBar || editorItem is RepositoryItemHyperLinkEdit) {
                this.mGridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
            }
            else if(editorItem is RepositoryItemButtonEdit) {
                this.mGridView.OptionsBehavior.EditorShowMode = this.mButtonClickedInEditor ? EditorShowMode.MouseDown : EditorShowMode.MouseDownFocused;
            }
            else {
                this.mGridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDownFocused;
            }
        }

        #endregion

        #region ShowingEditor

        public void ShowingEditor<T>(CancelEventArgs e, T dataRecord, GridColumn column,
            IsReadOnlyAtAll<T> callbackIsReadOnlyAtAll, IsReadOnlyByCellContent<T> callbackIsReadOnlyByCellContent) where T : class {

            // A null record returns without touching e, so editing goes ahead.
            if(dataRecord == null) {
                return;
            }

            // Both callbacks run even when the first one already returns true.
            bool isReadOnlyAtAll = callbackIsReadOnlyAtAll(dataRecord, column);
            bool isReadOnlyByCellContent = callbackIsReadOnlyByCellContent(dataRecord, column);

            this.ShowingEditor(e, isReadOnlyAtAll, isReadOnlyByCellContent);
        }

        public void ShowingEditor(CancelEventArgs e, bool isReadOnlyAtAll, bool isReadOnlyByCellContent) {
            // Cancel is only ever set to true, never reset, so a cancel set elsewhere stays in
            // place.
            if(isReadOnlyAtAll || isReadOnlyByCellContent) {
                e.Cancel = true;
            }
        }

        #endregion

        #region CustomDrawCell

        public void CustomDrawCell<T>(RowCellCustomDrawEventArgs e,
                                   IsReadOnlyAtAll<T> callbackIsReadOnlyAtAll, IsReadOnlyByCellContent<T> callbackIsReadOnlyByCellContent) where T : class {
            if(e.Column == null)
                return;

            // An invalid row handle skips all custom drawing, including the strip painted by
            // CustomDrawCellRowContinuation.
            if(!this.mGridView.IsValidRowHandle(e.RowHandle))
                return;

            bool isReadOnlyAtAll = false;
            bool isReadOnlyByCellContent = false;
            // A row object that is null or not a T leaves both flags false, so only the strip
            // painting has an effect.
            T dataRecord = this.mGridView.GetRow(e.RowHandle) as T;
            
            if(dataRecord != null) {
                isReadOnlyAtAll = callbackIsReadOnlyAtAll(dataRecord, e.Column);
                isReadOnlyByCellContent = callbackIsReadOnlyByCellContent(dataRecord, e.Column);
            }

            this.CustomDrawCell(e, isReadOnlyAtAll, isReadOnlyByCellContent);
        }

        public void CustomDrawCell(RowCellCustomDrawEventArgs e, bool isReadOnlyAtAll, bool isReadOnlyByCellContent) {
            // Disabled state is applied before the strip is painted; both work on the same event
            // args.
            this.CustomDrawCellReadOnlyInactiveState(e, isReadOnlyAtAll, isReadOnlyByCellContent);
            this.CustomDrawCellRowContinuation(e);
        }

        public void CustomDrawCellReadOnlyInactiveState(RowCellCustomDrawEventArgs e, bool isReadOnlyAtAll, bool isReadOnlyByCellContent) {
            if(e.Column == null)
                return;

            if(e.Cell == null)
                return;

            if(e.Appearance == null)
                return;

            // Cells that are not read-only keep their normal look.
            if(!isReadOnlyAtAll && !isReadOnlyByCellContent)
                return;

            BaseEditViewInfo info = GetViewInfo(e);

            ButtonEditViewInfo viewBtnInfo = info as ButtonEditViewInfo;
            // Only the first right button of a button editor is disabled.
            if(viewBtnInfo != null && viewBtnInfo.RightButtons.Count > 0) {
                viewBtnInfo.RightButtons[0].State = ObjectState.Disabled;
            }

            TrackBarViewInfo viewInfoTrackBar = info as TrackBarViewInfo;
            if(viewInfoTrackBar != null)
                viewInfoTrackBar.State = ObjectState.Disabled;

            CheckEditViewInfo viewInfoCb = info as CheckEditViewInfo;
            if(viewInfoCb != null) {
                viewInfoCb.AllowOverridedState = true;
                viewInfoCb.OverridedState = ObjectState.Disabled;
                // The view info is recalculated so the overridden disabled state is applied before
                // painting.
                viewInfoCb.CalcViewInfo(e.Graphics);
            }

            // The steps below apply only to content read-only cells, not to those read-only at
            // all.
            if(!isReadOnlyByCellContent)
                return;

            TextEditViewInfo viewInfo = info as TextEditViewInfo;
            if(viewInfo != null) {
                viewInfo.State = ObjectState.Disabled;
            }

            // In a selected row of a focused grid only the focused cell turns grey; a selected row
            // of an unfocused grid gets a darker text, and unselected rows get grey text.
            if(this.mGridView.IsRowSelected(e.RowHandle) && this.mGridView.GridControl.IsFocused) {
                if(this.mGridView.FocusedColumn == e.Column) {
                    if(this.mGridView.FocusedRowHandle != e.RowHandle)
                        return;
                    e.Appearance.ForeColor = SystemColors.GrayText;
                }
            }
            else if(this.mGridView.IsRowSelected(e.RowHandle) && !this.mGridView.GridControl.IsFocused) {
                e.Appearance.ForeColor = SystemColors.ControlDarkDark;
            }
            else {
                e.Appearance.ForeColor = SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Returns null when the cell is not a GridCellInfo; the callers' as-casts then give null
        /// and nothing is changed.
        /// </summary>
        private static BaseEditViewInfo GetViewInfo(RowCellCustomDrawEventArgs e) {
            if(e == null) {
                return null;
            }

            GridCellInfo cellInfo = e.Cell as GridCellInfo;
            if(cellInfo == null) {
                return null;
            }

            BaseEditViewInfo info = cellInfo.ViewInfo;
            return info;
        }

        public void CustomDrawCellRowContinuation(RowCellCustomDrawEventArgs e) {
            if(e.Column == null)
                return;

            if(e.Graphics == null)
                return;

            bool rowExpanded = this.mGridView.GetMasterRowExpanded(e.RowHandle);

            // Only the cell of the last visible column paints the strip beside it.
            if(e.Column == this.mGridView.VisibleColumns[this.mGridView.VisibleColumns.Count - 1]) {
                GridViewInfo viewInfo = this.mGridView.GetViewInfo() as GridViewInfo;
                if(viewInfo == null) {
                    return;
                }

                // Width of the empty area right of the columns; e.g. a panel of 800 and columns of
                // 740 give 60, so the clip grows by 57 and a strip 57 wide is painted.
                int iDelta = viewInfo.ViewRects.ColumnPanelWidth - viewInfo.ViewRects.ColumnTotalWidth;
                if(iDelta > 0) {
                    // Widens the clip beyond the cell's own bounds so the strip beside it can be
                    // drawn.
                    Rectangle rectPaintRegion = new Rectangle((int)e.Graphics.ClipBounds.X, (int)e.Graphics.ClipBounds.Y,
                        (int)e.Graphics.ClipBounds.Width + iDelta - 3, (int)e.Graphics.ClipBounds.Height);
                    e.Graphics.SetClip(rectPaintRegion);

                    // Selected rows in the focused view use the selected row brush, selected rows
                    // of the focused view in an unfocused grid use the hidden selection brush;
                    // otherwise even handles such as 0 take OddRow and odd handles take EvenRow
                    // when enabled, else the plain row brush.
                    Brush backBrush =
                        this.mGridView.IsFocusedView && this.mGridView.IsRowSelected(e.RowHandle) ? this.mGridView.PaintAppearance.SelectedRow.GetBackBrush(e.Cache) :
                        !this.mGridView.GridControl.Focused && this.mGridView.GridControl.FocusedView == this.mGridView && this.mGridView.IsRowSelected(e.RowHandle) ? this.mGridView.PaintAppearance.HideSelectionRow.GetBackBrush(e.Cache) :
                        e.RowHandle % 2 == 0 ? (this.mGridView.OptionsView.EnableAppearanceOddRow ? this.mGridView.PaintAppearance.OddRow.GetBackBrush(e.Cache) : this.mGridView.PaintAppearance.Row.GetBackBrush(e.Cache)) :
                        (this.mGridView.OptionsView.EnableAppearanceEvenRow ? this.mGridView.PaintAppearance.EvenRow.GetBackBrush(e.Cache) : this.mGridView.PaintAppearance.Row.GetBackBrush(e.Cache));

                    // Starts one pixel right of the cell and one above it, three pixels taller, so
                    // it meets the neighbouring grid lines.
                    Rectangle rect = new Rectangle(e.Bounds.Right + 1, e.Bounds.Y - 1, iDelta - 3, e.Bounds.Height + 3);
                    Pen horzLinePen = this.mGridView.PaintAppearance.HorzLine.GetBackPen(e.Cache);

                    // An expanded master row gets no bottom line here, leaving no line between the
                    // row and its open detail.
                    if(!rowExpanded) {
                        e.Graphics.DrawLine(horzLinePen, rect.X, rect.Y + rect.Height - 1, rect.Right, rect.Bottom - 1);
                    }

                    e.Graphics.FillRectangle(backBrush, rect.X + 1, rect.Y, rect.Width, rect.Height - 1);
                }
            }
            // Left unhandled so the grid still draws the cell itself.
            e.Handled = false;
        }

        #endregion
    }
}
