/*
 * Attaches to one TreeList and supplies handlers that the hosting form calls from the tree list's
 * own events. It sets the grid colours and decides per focused cell whether the editor opens at
 * once or on mouse up. Through caller-supplied read-only callbacks it cancels editors and paints
 * read-only cells as disabled. It also trims the column header menu and makes a plain click select
 * a single node in multi-select mode. MouseDown sets two flags that later calls read: the button
 * flag is used by UpdateEditorShowMode, and the focus flag is consumed and cleared by MouseUp, so
 * both mouse handlers must be wired.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace Vector.UtilityFunctions.XtraTreeList {
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed. Keep m like convention.")]
	public class GeneralService {
		private readonly TreeList mTreeList;

		/// <summary>
		/// Set by a plain left MouseDown on an unfocused node and cleared by MouseUp; focus moves
		/// only at release.
		/// </summary>
		private bool mSetFocusedNodeInMouseUp;

		/// <summary>
		/// True only when the latest MouseDown hit an editor button; reset at the start of every
		/// MouseDown.
		/// </summary>
		private bool mButtonClickedInEditor;

		public GeneralService(TreeList treeList) {
			mTreeList = treeList;
			mSetFocusedNodeInMouseUp = false;
		}

		public void InitAppearance() {
			mTreeList.Appearance.HorzLine.BackColor = GeneralGrid.GUIGridGetColorForGridLines();
			mTreeList.Appearance.VertLine.BackColor = GeneralGrid.GUIGridGetColorForGridLines();
			mTreeList.Appearance.HideSelectionRow.BackColor = SystemColors.Control;
			mTreeList.Appearance.HideSelectionRow.ForeColor = Color.Black;
			mTreeList.Appearance.EvenRow.BackColor = GeneralGrid.GUIGridGetBackgroundColorForEvenRows();
		}

		public void FocusedColumnChanged(FocusedColumnChangedEventArgs e) {
			UpdateEditorShowMode(e.Column, mTreeList.FocusedNode);
		}

		public void FocusedNodeChanged(FocusedNodeChangedEventArgs e) {
			UpdateEditorShowMode(mTreeList.FocusedColumn, e.Node);
		}

		/// <summary>
		/// Both kinds cancel editing, but only the by-content kind also greys the cell text in
		/// CustomDrawCellReadOnlyInactiveState.
		/// </summary>
		public delegate bool IsReadOnlyAtAll<in T>(T dataRecord, TreeListColumn column) where T : class;

		public delegate bool IsReadOnlyByCellContent<in T>(T dataRecord, TreeListColumn column) where T : class;

		/// <summary>
		/// For example, a check edit cell gives ImmediateEditor true and ShowEditorOnMouseUp false,
		/// while a plain text cell gives false and true. A button edit opens at once only if a
		/// button was just pressed and no editor is open. A cell with no row or cell info leaves
		/// the options unchanged.
		/// </summary>
		private void UpdateEditorShowMode(TreeListColumn column, TreeListNode node) {
			RepositoryItem ri = GetRepositoryItem(node, column);

			if(null == ri) {
				return;
			}

			bool imediateEditor;

			if(ri is RepositoryItemCheckEdit || ri is RepositoryItemTrackBar || ri is RepositoryItemHyperLinkEdit) {
				imediateEditor = true;
			} else if(ri is RepositoryItemButtonEdit) {
				imediateEditor = mButtonClickedInEditor && null == mTreeList.ActiveEditor;
			} else {
				imediateEditor = false;
			}

			// Popup items never get mouse-up showing, whatever the immediate choice.
			if(ri is RepositoryItemPopupBase) {
				mTreeList.OptionsBehavior.ImmediateEditor = imediateEditor;
				mTreeList.OptionsBehavior.ShowEditorOnMouseUp = false;
			} else {
				mTreeList.OptionsBehavior.ImmediateEditor = imediateEditor;
				mTreeList.OptionsBehavior.ShowEditorOnMouseUp = !imediateEditor;
			}
		}

		/// <summary>
		/// A null record returns early, so e is not changed. Both callbacks always run; neither
		/// result cuts the other short.
		/// </summary>
		public void ShowingEditor<T>(CancelEventArgs e, T dataRecord, TreeListColumn column, IsReadOnlyAtAll<T> callbackIsReadOnlyAtAll, IsReadOnlyByCellContent<T> callbackIsReadOnlyByCellContent) where T : class {
			if(null == dataRecord) {
				return;
			}

			bool isReadOnlyAtAll = callbackIsReadOnlyAtAll(dataRecord, column);
			bool isReadOnlyByCellContent = callbackIsReadOnlyByCellContent(dataRecord, column);
			ShowingEditor(e, isReadOnlyAtAll, isReadOnlyByCellContent);
		}

		/// <summary>
		/// Cancel is only ever set to true here, never cleared, so a cancel made by another handler
		/// stands.
		/// </summary>
		public void ShowingEditor(CancelEventArgs e, bool isReadOnlyAtAll, bool isReadOnlyByCellContent) {
			if(isReadOnlyAtAll || isReadOnlyByCellContent) {
				e.Cancel = true;
			}
		}

		public void CustomDrawNodeCell<T>(CustomDrawNodeCellEventArgs e, IsReadOnlyAtAll<T> callbackIsReadOnlyAtAll, IsReadOnlyByCellContent<T> callbackIsReadOnlyByCellContent) where T : class {
			if(null == e.Node) {
				return;
			}

			if(null == e.Column) {
				return;
			}

			// Records of a type other than T turn into null through the as cast, and the cell is
			// then drawn unchanged.
			T dataRecord = mTreeList.GetDataRecordByNode(e.Node) as T;

			if(null == dataRecord) {
				return;
			}

			bool isReadOnlyAtAll = callbackIsReadOnlyAtAll(dataRecord, e.Column);
			bool isReadOnlyByCellContent = callbackIsReadOnlyByCellContent(dataRecord, e.Column);
			CustomDrawCellReadOnlyInactiveState(e, isReadOnlyAtAll, isReadOnlyByCellContent);
		}

		public void CustomDrawCellReadOnlyInactiveState(CustomDrawNodeCellEventArgs e, bool isReadOnlyAtAll, bool isReadOnlyByCellContent) {
			if(null == e.Column) {
				return;
			}

			if(null == e.Node) {
				return;
			}

			if(null == e.EditViewInfo) {
				return;
			}

			if(null == e.Appearance) {
				return;
			}

			// These are separate if checks, so an item that matches more than one type gets each
			// matching change.
			if(isReadOnlyAtAll || isReadOnlyByCellContent) {
				RepositoryItem ri = e.EditViewInfo.Item;

				if(null != ri) {
					if(ri is RepositoryItemComboBox) {
						if(e.EditViewInfo is ButtonEditViewInfo be && be.RightButtons.Count > 0) {
							be.RightButtons[0].State = ObjectState.Disabled;
						}
					}

					if(ri is RepositoryItemTextEdit) {
						if(e.EditViewInfo is TextEditViewInfo textEditViewInfo) {
							textEditViewInfo.State = ObjectState.Disabled;
						}
					}

					if(ri is RepositoryItemButtonEdit) {
						if(e.EditViewInfo is ButtonEditViewInfo be && be.RightButtons.Count > 0) {
							be.RightButtons[0].State = ObjectState.Disabled;
						}
					} else if(ri is RepositoryItemTrackBar) {
						if(e.EditViewInfo is TrackBarViewInfo trackBarViewInfo) {
							trackBarViewInfo.State = ObjectState.Disabled;
						}
					} else if(ri is RepositoryItemCheckEdit) {
						if(e.EditViewInfo is CheckEditViewInfo checkEditViewInfo) {
							checkEditViewInfo.AllowOverridedState = true;
							checkEditViewInfo.OverridedState = ObjectState.Disabled;
							// The view info is recalculated so that the overridden disabled state
							// is used when the cell is painted.
							checkEditViewInfo.CalcViewInfo(e.Graphics);
						}
					}
				} else {
					// Without a repository item, the column's data type picks the view info to
					// disable: bool columns are treated as check boxes and anything else as text.
					Type columnType = e.Column.ColumnType;

					if(columnType == typeof(bool)) {
						if(e.EditViewInfo is CheckEditViewInfo checkEditViewInfo) {
							checkEditViewInfo.AllowOverridedState = true;
							checkEditViewInfo.OverridedState = ObjectState.Disabled;
							checkEditViewInfo.CalcViewInfo(e.Graphics);
						}
					} else if(e.EditViewInfo is TextEditViewInfo textEditViewInfo) {
						textEditViewInfo.State = ObjectState.Disabled;
					}
				}
			}

			// Only content-dependent read-only cells have their text colour changed.
			if(!isReadOnlyByCellContent) {
				return;
			}

			// When the tree or its editor has focus, a selected row keeps its colours except in
			// the focused cell, which turns grey; an unfocused selection gets ControlDarkDark, and
			// unselected rows get GrayText.
			if(mTreeList.Selection.Contains(e.Node) && (mTreeList.Focused || null != mTreeList.ActiveEditor)) {
				if(mTreeList.FocusedColumn == e.Column && mTreeList.FocusedNode == e.Node) {
					e.Appearance.ForeColor = SystemColors.GrayText;
				}
			} else if(mTreeList.Selection.Contains(e.Node)) {
				e.Appearance.ForeColor = SystemColors.ControlDarkDark;
			} else {
				e.Appearance.ForeColor = SystemColors.GrayText;
			}
		}

		public void PopupMenuShowing(PopupMenuShowingEventArgs e)
		{
			if(null == e.Menu) {
				return;
			}

			if(e.Menu.MenuType != TreeListMenuType.Column) {
				return;
			}

			// The loop runs backwards so that RemoveAt does not shift items that have not been
			// visited yet. Clearing BeginGroup on every item removes all group separators from the
			// menu.
			for(int i = e.Menu.Items.Count - 1; i >= 0; i--) {
				DXMenuItem item = e.Menu.Items[i];
				item.BeginGroup = false;
				if(item.Tag.Equals(TreeListStringId.MenuPopupClearFilters) || item.Tag.Equals(TreeListStringId.MenuPopupFilterEditor)) {
					e.Menu.Items.RemoveAt(i);
				}
			}
		}

		public void MouseDown(MouseEventArgs e) {
			mButtonClickedInEditor = false;
			TreeListHitInfo hitInfo = mTreeList.CalcHitInfo(e.Location);

			if(null == hitInfo) {
				return;
			}

			if(hitInfo.HitInfoType == HitInfoType.Cell) {
				// The editor's own hit test tells whether the press landed on one of its buttons.
				// If it did, the show mode is worked out again so that the button edit opens at
				// once.
				if(mTreeList.ViewInfo.RowsInfo[hitInfo.Node].Cells[hitInfo.Column.VisibleIndex] is CellInfo cellInfo) {
					EditHitInfo editHitInfo = cellInfo.EditorViewInfo.CalcHitInfo(e.Location);

					if(null != editHitInfo) {
						mButtonClickedInEditor = editHitInfo.HitTest == EditHitTest.Button || editHitInfo.HitTest == EditHitTest.MinusButton;

						if(mButtonClickedInEditor) {
							UpdateEditorShowMode(hitInfo.Column, hitInfo.Node);
						}
					}
				}
			}

			if(!mTreeList.OptionsSelection.MultiSelect) {
				return;
			}

			if(e.Button != MouseButtons.Left) {
				return;
			}

			// A plain left click on a different node clears the multi-selection and selects only
			// that node. The focus change waits for MouseUp.
			if((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == 0 && null != hitInfo.Node && hitInfo.Node != mTreeList.FocusedNode) {
				mTreeList.Selection.Clear();
				hitInfo.Node.Selected = true;
				mSetFocusedNodeInMouseUp = true;
			}
		}

		public void MouseUp(MouseEventArgs e) {
			if(!mTreeList.OptionsSelection.MultiSelect) {
				return;
			}

			TreeListHitInfo hitInfo = mTreeList.CalcHitInfo(e.Location);

			if(null == hitInfo) {
				return;
			}

			if(mSetFocusedNodeInMouseUp) {
				// The node under the pointer at release becomes the focused node, which may differ
				// from the node that was pressed.
				mTreeList.FocusedNode = hitInfo.Node;
			}

			mSetFocusedNodeInMouseUp = false;
		}

		/// <summary>
		/// Walks view info, then row info, then cell info, and returns null if any step is missing.
		/// </summary>
		private static RepositoryItem GetRepositoryItem(TreeListNode node, TreeListColumn column) {
			if(null == column || null == node) {
				return null;
			}

			TreeListViewInfo viewInfo = node.TreeList.ViewInfo;

			if(null == viewInfo) {
				return null;
			}

			RowInfo ri = viewInfo.RowsInfo[node];

			if(null == ri) {
				return null;
			}

			CellInfo ci = ri[column];

			return null == ci ? null : ci.Item;
		}
	}
}
