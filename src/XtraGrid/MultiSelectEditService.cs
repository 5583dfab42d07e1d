/*
 * Lets a user who has several grid rows selected edit one cell and have the new value copied into
 * the same column of every other selected row. The host passes the grid's mouse-down, mouse-up and
 * cell-value-changed events to MouseDown, MouseUp and CellValueChanged. The mouse handlers open
 * the editor on the clicked cell of the focused row and mark the click handled, so the grid does
 * not process it itself. CellValueChanged then spreads the committed value. Only columns in the
 * multi-edit list take part. mIsMultiSelectionEditing carries a pending edit from MouseDown to
 * MouseUp.
 */
namespace Vector.UtilityFunctions.XtraGrid {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    /// <summary>
    /// DevExpress のグリッドビューで、複数行選択の際に選択してセルを編集するのを
    /// 容易にするクラス。
    /// </summary>
    public class MultiSelectEditService {
        private readonly GridView mGridView;
        /// <summary>
        /// Columns whose edits are copied to all selected rows. The constructor fills the list and
        /// EnableMultiEdit changes it at runtime.
        /// </summary>
        private readonly List<GridColumn> mMultiEditColumnList;
        /// <summary>
        /// True only while SetSelectedCellValues runs from CellValueChanged, so value changes
        /// caused by that copying are ignored.
        /// </summary>
        private bool mLockCellValueChangedEvent;
        /// <summary>
        /// Set by MouseDown when the editor show mode opens the editor later than mouse-down. The
        /// next MouseUp that sees it clears it.
        /// </summary>
        private bool mIsMultiSelectionEditing;

        public MultiSelectEditService(GridView gridView, params GridColumn[] multiSelectEditColumns) {
            mGridView = gridView;
            mMultiEditColumnList = new List<GridColumn>();
            mMultiEditColumnList.AddRange(multiSelectEditColumns);
        }

        /// <summary>
        /// ユーザーの編集を使用可能とするか。
        /// 複数の列では編集を可能にさせて、特定の列では編集を不可能とさせる。
        /// </summary>
        /// <param name="gridColumn">編集を可能または不可能とさせる対象の列</param>
        /// <param name="enable">true の場合編集を可能に、False の場合編集を不可能とさせる</param>
        public void EnableMultiEdit(GridColumn gridColumn, bool enable) {
            // Adding a column that is already listed, or removing one that is absent, does
            // nothing, so this method never adds a duplicate.
            if(enable && !mMultiEditColumnList.Contains(gridColumn)) {
                mMultiEditColumnList.Add(gridColumn);
                return;
            }
            if(!enable && mMultiEditColumnList.Contains(gridColumn)) {
                mMultiEditColumnList.Remove(gridColumn);
            }
        }

        /// <summary>
        /// A click is taken over only when it lands on a cell of the focused row, two or more rows
        /// are selected and the column under the cursor is listed. Any other click returns early
        /// and the grid handles it as usual.
        /// </summary>
        public void MouseDown(MouseEventArgs e) {
            // 今選択されているセルでなければ、今までの動作のまま行う
            if(!IsInFocusedRowCell(e)){
                return;
            }

            if(mGridView.SelectedRowsCount <= 1) {
                return;
            }

            GridHitInfo gridHitInfo = mGridView.CalcHitInfo(e.Location);

            // 選択している列がナビゲート可能な列でなければ終了
            if(gridHitInfo.Column == null) {
                return;
            }

            if(!mMultiEditColumnList.Contains(gridHitInfo.Column)) {
                return;
            }

            // フォーカス列の更新
            mGridView.FocusedColumn = gridHitInfo.Column;

            // エディタが見える
            if(mGridView.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown || mGridView.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDownFocused) {
                // In MouseDown and MouseDownFocused modes the editor opens right away. In other
                // modes the flag defers opening to MouseUp.
                mGridView.ShowEditorByMouse();
            } else {
                mIsMultiSelectionEditing = true;
            }
            // DevExpress によるイベントの伝搬を止める
            DXMouseEventArgs.GetMouseArgs(e).Handled = true;
        }

        public void MouseUp(MouseEventArgs e) {
            // In MouseDown mode the editor was already opened on mouse-down. In MouseDownFocused
            // mode the flag was never set, so the next check returns as well.
            if(mGridView.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown) {
                return;
            }

            //  何の手も加えていない。何もしない
            if(!mIsMultiSelectionEditing) {
                return;
            }

            // The flag is cleared before the cell check, so a release outside the focused row's
            // cell drops the pending edit.
            mIsMultiSelectionEditing = false;

            // 選択しているセルでエディットの処理を入れる。
            if(IsInFocusedRowCell(e)) {
                mGridView.ShowEditorByMouse();
                // DevExpress によるイベントの伝搬を止める
                DXMouseEventArgs.GetMouseArgs(e).Handled = true;
            }
        }

        /// <summary>
        /// For a listed column, copies e.Value into the focused column of every selected row.
        /// </summary>
        public void CellValueChanged(CellValueChangedEventArgs e) {
            // 再突入不可
            if(mLockCellValueChangedEvent) {
                return;
            }

            // 編集可能な列でなければ終了
            if(!mMultiEditColumnList.Contains(e.Column)) {
                return;
            }
            // The lock stays set while the copies are written, because each SetRowCellValue call
            // can raise CellValueChanged again and would otherwise start another round of copying.
            mLockCellValueChangedEvent = true;
            SetSelectedCellValues(e.Value);
            mLockCellValueChangedEvent = false;
        }

        /// <summary>
        /// ユーザーがマウスでクリックされた位置が選択している行のセルかどうか判定する
        /// </summary>
        /// <param name="e">
        /// MouseDown, MouseUp での引数
        /// </param>
        /// <returns></returns>
        private bool IsInFocusedRowCell(MouseEventArgs e) {
            // Returns true only when the point hits a data cell in the focused row. Clicks on
            // headers or on other rows return false.
            GridHitInfo info = mGridView.CalcHitInfo(e.Location);
            // セルではない
            if(!info.InRowCell) {
                return false;
            }

            // 行が違う
            if(mGridView.FocusedRowHandle != info.RowHandle) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// フォーカスされたセルの値を、編集している対象行の同じ列へも同じ値を設定する
        /// </summary>
        /// <param name="value">値</param>
        private void SetSelectedCellValues(object value) {
            // 編集可能な列ではなければ終了
            if(!mMultiEditColumnList.Contains(mGridView.FocusedColumn)) {
                return;
            }

            // Read-only columns are left untouched even when they are listed.
            if(!mGridView.FocusedColumn.OptionsColumn.AllowEdit) {
                return;
            }

            //選択している行が2行以上でなければ終了
            if(mGridView.SelectedRowsCount < 2) {
                return;
            }

            // 元のフォーカスセルを保存
            GridColumn orgColumn = mGridView.FocusedColumn;
            int orgRow = mGridView.FocusedRowHandle;

            // Any exception silently ends the copy, and the rows after the failing one keep their
            // old values; the focus goes back to the edited cell.
            try {
                int[] selected = mGridView.GetSelectedRows();
                // 見えない行には編集できないので、選択している列(今ユーザーが編集している)に直接値を設定していく
                foreach(int row in selected) {
                    // Focus is moved to each selected row so that CanShowEditor reflects that
                    // row's cell. The value is written only while the focused column is still the
                    // edited one. Example: with rows 3, 5 and 8 selected and row 5 focused, rows
                    // 3, 5 and 8 are written in that order, and focus returns to row 5 after each
                    // one.
                    mGridView.FocusedRowHandle = row;
                    if(mGridView.FocusedColumn == orgColumn && mGridView.CanShowEditor) {
                        mGridView.SetRowCellValue(row, orgColumn, value);
                    }
                    // フォーカス元に戻す
                    mGridView.FocusedRowHandle = orgRow;
                    // フォーカス列をもとに戻す
                    mGridView.FocusedColumn = orgColumn;
                }
            } catch(Exception) {
                // DevExpress may throw here; the exception is ignored and only the focus is restored.
                mGridView.FocusedRowHandle = orgRow;
                mGridView.FocusedColumn = orgColumn;
            }
        }
    }
}
