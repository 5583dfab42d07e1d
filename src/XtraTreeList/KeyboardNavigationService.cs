/*
 * Gives a TreeList two ways of editing text. In quick edit, started by typing a printable key, the
 * typed text replaces the cell and arrow keys commit it. In full edit, started by F2 or by opening
 * the editor any other way, arrow keys move the caret within the text. KeyDown runs on tree list
 * keys while no editor is open, ShownEditor runs when the editor appears, and EditorKeyDown runs
 * on the editor's keys. The two flags carry the mode between these calls. KeyDown also opens
 * popups and fires editor button shortcuts without an open editor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;

namespace Vector.UtilityFunctions.XtraTreeList {
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed. Keep m like convention.")]
	public class KeyboardNavigationService {
		private readonly TreeList mTreeList;

		/// <summary>
		/// Set by KeyDown when a printable key may open the editor, and cleared once the editor's
		/// key handling has run.
		/// </summary>
		private bool mIsQuickEditModeActivating;

		private bool mIsEditModeActive;

		public KeyboardNavigationService(TreeList treeList) {
			mTreeList = treeList;
		}

		/// <summary>
		/// For any editor that was not opened by typing, the mode is full edit, with the caret at
		/// the end of the text and nothing selected, e.g. text "abc" gives SelectionStart 3.
		/// </summary>
		public void ShownEditor() {
			if(mIsQuickEditModeActivating) {
				mIsEditModeActive = false;
				return;
			}

			mIsEditModeActive = true;

			if(mTreeList.ActiveEditor is TextEdit) {
				TextEdit te = mTreeList.ActiveEditor as TextEdit;
				te.SelectionLength = 0;
				te.SelectionStart = te.Text.Length;
			}
		}

		public void KeyDown(KeyEventArgs e) {
			// While an editor is open, keys are handled by EditorKeyDown instead.
			if(null != mTreeList.ActiveEditor) {
				return;
			}

			// Only a key that opens the editor starts a quick edit: no Ctrl or Alt, and the cell
			// can be edited.
			if(InternalKeyUtil.IsPrintable(e.KeyCode)) {
				mIsQuickEditModeActivating = !e.Control && !e.Alt && mTreeList.CanShowEditor;
				mIsEditModeActive = false;
			}

			if(GetFocusedRepositoryItem() is RepositoryItemPopupBase rip) {
				// Opens the popup for the editor's close-up key or for Alt+Down.
				if(e.KeyData == rip.CloseUpKey.Key || e.KeyData == (Keys.Alt | Keys.Down)) {
					// The editor must be shown first, because the popup belongs to the active
					// editor. The key is marked handled only if that editor really is a popup
					// editor.
					mTreeList.ShowEditor();

					if(mTreeList.ActiveEditor is PopupBaseEdit pbe) {
						pbe.ShowPopup();

						e.Handled = true;
					}
				}
			}

			if(!(GetFocusedRepositoryItem() is RepositoryItemButtonEdit ribe)) {
				return;
			}

			// The first button whose shortcut matches is clicked. The loop stops only after a
			// click has been performed.
			foreach(EditorButton eb in ribe.Buttons) {
				if(eb.Shortcut.Key == e.KeyData) {
					mTreeList.ShowEditor();

					if(mTreeList.ActiveEditor is ButtonEdit be) {
						be.PerformClick(eb);

						e.Handled = true;

						break;
					}
				}
			}
		}

		public void EditorKeyDown(KeyEventArgs e) {
			// Tab is turned into a Ctrl+Enter keystroke sent to the focused window, and no other
			// handling follows.
			if(e.KeyCode == Keys.Tab) {
				SendKeys.SendWait("^{Enter}");
				return;
			}

			PopupBaseEdit pbe = mTreeList.ActiveEditor as PopupBaseEdit;
			PopupBaseAutoSearchEdit autoSearchEdit = pbe as PopupBaseAutoSearchEdit;
			// True for an editor that is not a popup, or for an auto-search popup whose list is
			// closed. A closed popup of any other kind gives false, so its keys skip the text
			// handling.
			bool activeEditorPopupNotOpen = null == pbe || (null != autoSearchEdit && !pbe.IsPopupOpen);

			if(mTreeList.ActiveEditor is TextEdit) {
				if(activeEditorPopupNotOpen) {
					if(mIsEditModeActive) {
						HandleTextEditorKeyUpEditMode(e);
					} else {
						HandleTextEditorKeyUpQuickEditMode(e);
					}

					return;
				}
			}

			// The text key handling above was not used, so a quick edit start ends here.
			mIsQuickEditModeActivating = false;

			if(InternalKeyUtil.IsArrowKey(e.KeyCode) && !e.Control) {
				// Alt+Down on a closed popup is left alone so that the popup can open.
				if(null != pbe && !pbe.IsPopupOpen && (e.KeyCode & Keys.Down) == Keys.Down && e.Alt) {
					return;
				}

				if(null == pbe || !pbe.IsPopupOpen) {
					mTreeList.CloseEditor();
				}
			}
		}

		private void HandleTextEditorKeyUpEditMode(KeyEventArgs e) {
			BaseEdit ae = mTreeList.ActiveEditor;
			PopupBaseEdit pbe = ae as PopupBaseEdit;

			if(!(ae is TextEdit)) {
				return;
			}

			if(null != pbe && pbe.IsPopupOpen) {
				return;
			}

			TextEdit te = ae as TextEdit;

			// For example, with text "ab", caret at 2 and nothing selected, 2 + 0 >= 2, so Right
			// is suppressed and the caret stays at the end. Left at position 0 is suppressed the
			// same way.
			if(e.KeyData == Keys.Up || e.KeyData == Keys.Down) {
				e.SuppressKeyPress = true;
			} else if(e.KeyData == Keys.Right && te.SelectionStart + te.SelectionLength >= te.Text.Length) {
				e.SuppressKeyPress = true;
				te.SelectionLength = 0;
				te.SelectionStart = te.Text.Length;
			} else if(e.KeyData == Keys.Left && te.SelectionStart == 0) {
				e.SuppressKeyPress = true;
				te.SelectionLength = 0;
				te.SelectionStart = 0;
			} else if(e.KeyData == Keys.F2) {
				// F2 switches between the two modes in either direction.
				mIsEditModeActive = false;
				e.Handled = true;
			}
		}

		private void HandleTextEditorKeyUpQuickEditMode(KeyEventArgs e) {
			BaseEdit ae = mTreeList.ActiveEditor;
			PopupBaseEdit pbe = ae as PopupBaseEdit;

			if(ae is TextEdit) {
				if(null != pbe && pbe.IsPopupOpen) {
					return;
				}

				TextEdit te = ae as TextEdit;

				// http://www.devexpress.com/Support/Center/Question/Details/A2432

				if(mIsQuickEditModeActivating) {
					// Only the first key after a typed start selects all of the text.
					te.SelectAll();
				}

				mIsQuickEditModeActivating = false;

				if(InternalKeyUtil.IsArrowKey(e.KeyData)) {
					// In quick edit, an arrow key commits the value with a Ctrl+Enter keystroke.
					SendKeys.SendWait("^{Enter}");
				} else if(e.KeyData == Keys.F2) {
					mIsEditModeActive = true;
					e.Handled = true;
				}
			}

			// Also clears the flag when the active editor is not a TextEdit.
			mIsQuickEditModeActivating = false;
		}

		/// <summary>
		/// Uses the same view info, row info and cell info walk as in GeneralService, for the
		/// focused cell, and returns null when any step is missing.
		/// </summary>
		private RepositoryItem GetFocusedRepositoryItem() {
			TreeListViewInfo viewInfo = mTreeList.ViewInfo;

			if(null == viewInfo) {
				return null;
			}

			RowInfo ri = viewInfo.RowsInfo[mTreeList.FocusedNode];

			if(null == ri) {
				return null;
			}

			CellInfo ci = ri[mTreeList.FocusedColumn];

			return null == ci ? null : ci.Item;
		}
	}
}
