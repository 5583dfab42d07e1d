namespace Vector.UtilityFunctions.XtraGrid {
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;


    /// <summary>
    /// Spreadsheet-like editing: typing starts a quick edit that replaces the content, F2 switches
    /// to a caret edit mode.
    /// </summary>
    public class KeyboardNavigationService{

        #region Instance fields

        private readonly GridView mGridView;

        // Quick Edit Mode: Start editing with typing. No need for F2 or mouse click. The content will be selected for direct replacement.
        private bool mIsQuickEditModeActivating;

        private bool mIsEditModeActive;

        #endregion

        #region Constructors

        public KeyboardNavigationService(GridView gridView) {
            this.mGridView = gridView;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// In quick edit the typed key becomes the content, so only a real edit mode puts the caret
        /// at the end.
        /// </summary>
        public void GridViewShownEditor() {
            if(this.mIsQuickEditModeActivating) {
                this.mIsEditModeActive = false;
                return;
            }

            this.mIsEditModeActive = true;

            if(this.mGridView.ActiveEditor is TextEdit) {
                TextEdit editor = this.mGridView.ActiveEditor as TextEdit;
                editor.SelectionLength = 0;
                editor.SelectionStart = editor.Text.Length;
            }
        }

        public void GridControlProcessGridKey(KeyEventArgs e) {
            if(this.mGridView.ActiveEditor == null) {
                // A printable key opens the editor through the grid; the flag makes the next key
                // handling select the text. Ctrl, Alt or a cell that cannot be edited open none.
                if(InternalKeyUtil.IsPrintable(e.KeyCode)) {
                    this.mIsQuickEditModeActivating = !e.Control && !e.Alt && this.mGridView.CanShowEditor;
                    this.mIsEditModeActive = false;
                    return;
                }

                GridViewInfo gridViewInfo = this.mGridView.GetViewInfo() as GridViewInfo;
                if(gridViewInfo == null) {
                    return;
                }

                GridCellInfo cellInfo = gridViewInfo.GetGridCellInfo(this.mGridView.FocusedRowHandle, this.mGridView.FocusedColumn);
                if(cellInfo == null) {
                    return;
                }

                RepositoryItemPopupBase repositoryItemPopupBase = cellInfo.Editor as RepositoryItemPopupBase;
                // The popup close key opens the editor and its popup straight from cell
                // navigation.
                if(repositoryItemPopupBase != null && e.KeyData == repositoryItemPopupBase.CloseUpKey.Key) {
                    this.mGridView.ShowEditor();
                    PopupBaseEdit popupBaseEdit = this.mGridView.ActiveEditor as PopupBaseEdit;
                    if(popupBaseEdit != null) {
                        popupBaseEdit.ShowPopup();
                        e.Handled = true;
                    }
                }

                RepositoryItemButtonEdit btnRepo = cellInfo.Editor as RepositoryItemButtonEdit;
                if(btnRepo != null) {
                    foreach(EditorButton btn in btnRepo.Buttons) {
                        // A button shortcut opens the editor and clicks that button, stopping at
                        // the first match.
                        if(btn.Shortcut.Key == e.KeyData) {
                            this.mGridView.ShowEditor();
                            ButtonEdit btnEdt = this.mGridView.ActiveEditor as ButtonEdit;
                            if(btnEdt != null) {
                                btnEdt.PerformClick(btn);
                                e.Handled = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public void GridControlEditorKeyDown(KeyEventArgs e) {

            #region TakeOverFor Ctrl-Enter
            // In row edit mode: record transition
            // In cell edit mode: cell transition
            // Postconditions: editor closed, cell focused, row focused 
            // Example: Crtl-Enter for transition cell or record
            // Related to bug report in support: http://www.devexpress.com/Support/Center/default.aspx?g=main&tb=tkp&c=p&grid=V10_2&page=WinForms&project=Grid&question=3_14_3_17_34_12_11_10_6
            if(e.KeyCode == Keys.Tab) {
                // Tab is turned into Ctrl-Enter to commit and move on, except in the new item row
                // when tab navigation is on.
                if(!this.mGridView.OptionsNavigation.UseTabKey || !this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle)) {
                    SendKeys.SendWait("^{Enter}");
                    return;
                }
            }
            #endregion TakeOverFor Ctrl-Enter

            PopupBaseEdit popupBaseEdit = this.mGridView.ActiveEditor as PopupBaseEdit;
            PopupBaseAutoSearchEdit popupBaseAutoSearchEdit = popupBaseEdit as PopupBaseAutoSearchEdit;

            // Auto-search popups count as no popup while closed, so they get text editor key
            // handling.
            bool isNoPopup = popupBaseEdit == null || popupBaseAutoSearchEdit != null && !popupBaseEdit.IsPopupOpen;

            if(this.mGridView.ActiveEditor is TextEdit) {

                if(isNoPopup) {
                    if(this.mIsEditModeActive) {
                        this.HandleTextEditorKeyUpEditMode(e);
                        return;
                    }

                    this.HandleTextEditorKeyUpQuickEditMode(e);
                    return;
                }
            }

            // The text key handling above was not used, so a quick edit start ends here.
            this.mIsQuickEditModeActivating = false;

            // arrow keys (fix for TextEdit cursor navigation)
            // bug fix: http://www.devexpress.com/Support/Center/p/B210848.aspx
            if(InternalKeyUtil.IsArrowKey(e.KeyCode) && !e.Control) {

                // Alt-Down on a closed popup is left to open the popup.
                if(popupBaseEdit != null && !popupBaseEdit.IsPopupOpen && (e.KeyCode & Keys.Down) == Keys.Down && e.Alt) {
                    return;
                }

                // Arrow keys close the editor so the grid moves to the next cell.
                if(popupBaseEdit == null || !popupBaseEdit.IsPopupOpen) {
                    this.mGridView.CloseEditor();
                }
            }
        }

        private void HandleTextEditorKeyUpEditMode(KeyEventArgs e) {
            BaseEdit baseEdit = this.mGridView.ActiveEditor;
            PopupBaseEdit popupBaseEdit = baseEdit as PopupBaseEdit;
            if(!(baseEdit is TextEdit)) {
                return;
            }

            if(popupBaseEdit != null && popupBaseEdit.IsPopupOpen) {
                return;
            }

            TextEdit textEdit = baseEdit as TextEdit;

            // jump behind prev editor problem with Edit mode (see http://www.devexpress.com/Support/Center/Question/Details/Q231419/f2-table-editor-issue)
            if(e.KeyData == Keys.Up || e.KeyData == Keys.Down) {
                e.SuppressKeyPress = true;
                return;
            }

            // At the end of the text Right is swallowed so the caret stays in the cell instead of
            // leaving it.
            if(e.KeyData == Keys.Right && textEdit.SelectionStart + textEdit.SelectionLength >= textEdit.Text.Length) {
                e.SuppressKeyPress = true;
                textEdit.SelectionLength = 0;
                textEdit.SelectionStart = textEdit.Text.Length;
                return;
            }

            // At the start of the text Left is swallowed for the same reason.
            if(e.KeyData == Keys.Left && textEdit.SelectionStart == 0) {
                e.SuppressKeyPress = true;
                textEdit.SelectionLength = 0;
                textEdit.SelectionStart = 0;
                return;
            }

            // F2 again returns from edit mode to quick edit mode.
            if(e.KeyData == Keys.F2) {
                this.mIsEditModeActive = false;
                e.Handled = true;
            }
        }

        private void HandleTextEditorKeyUpQuickEditMode(KeyEventArgs e) {
            BaseEdit baseEdit = this.mGridView.ActiveEditor;
            PopupBaseEdit popupBaseEdit = baseEdit as PopupBaseEdit;

            if(!(baseEdit is TextEdit)) {
                this.mIsQuickEditModeActivating = false;
                return;
            }

            if(popupBaseEdit != null && popupBaseEdit.IsPopupOpen) {
                this.mIsQuickEditModeActivating = false;
                return;
            }

            TextEdit textEdit = baseEdit as TextEdit;

            // Select text for quick editing on enter
            if(this.mIsQuickEditModeActivating) {
                textEdit.SelectAll();
            }
            // The selection happens only once, right after the editor opens.
            this.mIsQuickEditModeActivating = false;

            // no leaving of the cell in new row mode, it'll quit the editing
            if(InternalKeyUtil.IsArrowKey(e.KeyData)) {

                // Update: Come back to last cell
                // if arrow key is pressed in new edit cell, the editing should restart directly
                // without this, the last edit cell content will be erased
                if(this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle)) {
                    // Re-arms quick edit so editing restarts in the new item row rather than
                    // losing its content.
                    this.mIsQuickEditModeActivating = true;
                    return;
                }

                // Bug: http://www.devexpress.com/Support/Center/Question/Details/T171669/potential-memory-leak-with-queued-action-gridviewsetrowcelleditabove-on-uigrid
                // Workaround, because calling SetRowCellEditAbove
                // leaves the cell in editing and state
                SendKeys.SendWait("^{Enter}");

            }
            else if(e.KeyData == Keys.F2) {
                // F2 switches from quick edit into caret edit mode, where arrow keys move inside
                // the text.
                this.mIsEditModeActive = true;
                e.Handled = true;
            }
        }
        #endregion
    }
}
