/*
 * Applies one edit to every selected node for a set list of columns. The mouse handlers open the
 * editor on the focused row's cell when more than one node is selected, and mark the mouse event
 * handled so the tree list's own mouse handling skips it. MouseDown opens the editor at once, or,
 * when the tree list shows editors on mouse up, sets a flag that MouseUp uses. CellValueChanged
 * then copies the new value to the other selected nodes. A lock flag stops the copy from running
 * again when the SetValue calls raise CellValueChanged themselves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Vector.UtilityFunctions.XtraTreeList {
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification = "Reviewed. Keep m like convention.")]
	public class MultiSelectEditService {
		private readonly TreeList mTreeList;

		private readonly List<TreeListColumn> mMultiEditColumnList;

		private bool mLockCellValueChangedEvent;

		private bool mIsMultiSelectionEditing;

		/// <summary>
		/// The columns in the params array are added as given and may be empty.
		/// </summary>
		public MultiSelectEditService(TreeList treeList, params TreeListColumn[] multiSelectEditColumns) {
			mTreeList = treeList;
			mMultiEditColumnList = new List<TreeListColumn>();
			mMultiEditColumnList.AddRange(multiSelectEditColumns);
		}

		public void EnableMultiEdit(TreeListColumn treeListColumn, bool enable) {
			if(enable && !mMultiEditColumnList.Contains(treeListColumn)) {
				mMultiEditColumnList.Add(treeListColumn);
			} else if(!enable && mMultiEditColumnList.Contains(treeListColumn)) {
				mMultiEditColumnList.Remove(treeListColumn);
			}
		}

		public void MouseDown(MouseEventArgs e) {
			// Acts only on presses in the focused node's row while at least two nodes are
			// selected.
			if(!IsInFocusedRowCell(e) || mTreeList.Selection.Count <= 1) {
				return;
			}

			TreeListHitInfo hitInfo = mTreeList.CalcHitInfo(e.Location);

			if(null == hitInfo.Column || !mMultiEditColumnList.Contains(hitInfo.Column)) {
				return;
			}

			mTreeList.FocusedColumn = hitInfo.Column;

			if(!mTreeList.OptionsBehavior.ShowEditorOnMouseUp) {
				mTreeList.ShowEditor();
			} else {
				mIsMultiSelectionEditing = true;
			}

			DXMouseEventArgs.GetMouseArgs(e).Handled = true;
		}

		public void MouseUp(MouseEventArgs e) {
			if(!mTreeList.OptionsBehavior.ShowEditorOnMouseUp) {
				return;
			}

			// The pending flag is cleared before the position check, so a release outside the
			// focused row drops the pending edit.
			if(!mIsMultiSelectionEditing) {
				return;
			}

			mIsMultiSelectionEditing = false;

			if(!IsInFocusedRowCell(e)) {
				return;
			}

			mTreeList.ShowEditor();

			DXMouseEventArgs.GetMouseArgs(e).Handled = true;
		}

		public void CellValueChanged(CellValueChangedEventArgs e) {
			if(mLockCellValueChangedEvent) {
				return;
			}

			if(!mMultiEditColumnList.Contains(e.Column)) {
				return;
			}

			// Stops the SetValue calls below from starting the copy again through this handler.
			mLockCellValueChangedEvent = true;
			SetSelectedCellsValues(e.Value);
			mLockCellValueChangedEvent = false;
		}

		private bool IsInFocusedRowCell(MouseEventArgs e) {
			TreeListHitInfo hi = mTreeList.CalcHitInfo(e.Location);

			if(hi.HitInfoType != HitInfoType.Cell) {
				return false;
			}

			if(mTreeList.FocusedNode != hi.Node) {
				return false;
			}

			return true;
		}

		private void SetSelectedCellsValues(object value) {
			if(!mMultiEditColumnList.Contains(mTreeList.FocusedColumn)) {
				return;
			}

			if(!mTreeList.FocusedColumn.OptionsColumn.AllowEdit) {
				return;
			}

			if(mTreeList.Selection.Count < 2) {
				return;
			}

			TreeListColumn focusedColumn = mTreeList.FocusedColumn;
			TreeListNode focusedNode = mTreeList.FocusedNode;

			try {
				// The selection is copied first, because moving the focused node can change the
				// selection while the loop runs. It is added back after the loop.
				List<TreeListNode> selectedNodeList = new List<TreeListNode>();

				foreach(TreeListNode tln in mTreeList.Selection) {
					selectedNodeList.Add(tln);
				}

				foreach(TreeListNode tln in selectedNodeList) {
					mTreeList.FocusedNode = tln;

					// Focusing each node first lets CanShowEditor apply that node's own editing
					// rules. For example, with three nodes selected and one of them cancelling its
					// editor, two values are written.
					if(mTreeList.FocusedColumn == focusedColumn && mTreeList.CanShowEditor) {
						tln.SetValue(focusedColumn, value);
					}

					mTreeList.FocusedNode = focusedNode;
					mTreeList.FocusedColumn = focusedColumn;
				}

				mTreeList.Selection.Add(selectedNodeList);
			} catch(Exception) {
				mTreeList.FocusedNode = focusedNode;
				mTreeList.FocusedColumn = focusedColumn;
			}
		}
	}
}
