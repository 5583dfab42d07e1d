#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Vector.UtilityFunctions.XtraGrid;

#endregion

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// This class implements a document management control derived from the <see cref="UserControl"/> class.
	/// A control of this type can handle the following tasks:
	/// 1. Display of a list of files which are to be added to a document,
	/// 2. Allowing the user to launch viewers (software to edit the documents, provided that the viewer application is already installed) for the files in the list,
	/// 3. Automatic updates of the list if a file is changed externally by the viewer (if so, an event is thrown so the program inserting the control can react),
	/// 4. Displaying of a missing document error for files that were removed outside of the UI of the control,
	/// 5. Adding and removing items from the list,
	/// 6. Notification of parent dialogs / controls when actions like add and remove take place (events are used here),
	/// 7. Customizing the behavior of the control (through its properties).
	/// </summary>
	public partial class DocumentManagementViewer : UserControl
	{
		#region Event Handling

		/// <summary>
		/// Encapsulates a method that receives a single object that represents a document management item.
		/// </summary>
		public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);

		/// <summary>
		/// Occurs after the focused document has changed.
		/// </summary>
		public event DocumentEventHandler SelectedDocumentChanged;

		/// <summary>
		/// Occurs when a document is to be edited.
		/// </summary>
		public event DocumentEventHandler EditDocument;

		/// <summary>
		/// Occurs after a new document has been added to the list.
		/// </summary>
		public event DocumentEventHandler DocumentAdded;

		/// <summary>
		/// Occurs after a document has been removed from the list.
		/// </summary>
		public event DocumentEventHandler DocumentRemoved;

		/// <summary>
		/// Occurs after a document has been activated.
		/// </summary>
		public event DocumentEventHandler DocumentActivated;

		/// <summary>
		/// Occurs after a document has been deactivated.
		/// </summary>
		public event DocumentEventHandler DocumentDeactivated;

		/// <summary>
		/// Occurs after the list has been modified by adding or removing documents.
		/// </summary>
		public event EventHandler DocumentListModified;

		#endregion

		#region Private Properties

		private BindingList<DocumentManagementViewerItem> mDocumentList = new BindingList<DocumentManagementViewerItem>();
		private IList<string> mExtensionsWithEditors = new List<string>();
		private string[] mValidFileFormats = new string[0];
		private bool mEditAllowed = true;
		private bool mDocumentListEnabled = true;
		private bool mAllowManualInput = true;
		private bool mLockFocusRowChanged = false;
		private bool mShowCheckbox = false;
		private bool mEditPathActive = false;

		#endregion

		#region Utility Service Objects

		private Vector.UtilityFunctions.XtraGrid.GeneralService mUtilityGeneralService;
		private Vector.UtilityFunctions.XtraGrid.KeyboardNavigationService mUtilityKeyboardNavigationService;

		#endregion

		#region Constructor

		public DocumentManagementViewer()
		{
			this.InitializeComponent();

			this.mUtilityGeneralService = new GeneralService(this.mGridView);
			this.mUtilityKeyboardNavigationService = new KeyboardNavigationService(this.mGridView);

			this.mUtilityGeneralService.InitAppearance();
			// The grid is bound directly to mDocumentList, replacing the designer's binding
			// source, so every Add, Remove and Clear on the list shows in the grid at once.
			this.mGridControl.DataSource = this.mDocumentList;
		}

		#endregion

		#region Event Handling Methods from Controls

		#region RepositoryItems Events

		private void mRepositoryItemAddNewDocument_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			// Suppresses FocusedRowChanged while rows are added from the dialog, so the host gets
			// one SelectedDocumentChanged after the whole batch instead of one per row.
			this.mLockFocusRowChanged = true;
			this.mGridView.CancelUpdateCurrentRow(); // to avoid an empty new row
			this.mOpenFileDialog.FileName = string.Empty;
			this.mOpenFileDialog.Multiselect = true;

			if (this.mOpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.AddNewDocuments(this.mOpenFileDialog.FileNames, true);
				this.SendEventSelectedDocumentChanged();
			}

			// Must be reset on every path, including a cancelled dialog, or focus changes would be
			// ignored from then on.
			this.mLockFocusRowChanged = false;
		}

		private void mRepositoryItemDocumentPath_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			if (this.mGridView.FocusedRowHandle >= 0)
			{
				DocumentManagementViewerItem row = (this.mGridView.GetFocusedRow() as DocumentManagementViewerItem);

				if (row == null)
				{
					return;
				}

				if (row.DocumentExists)
				{
					this.mOpenFileDialog.FileName = Path.GetFileName(row.DocumentPath);
					this.mOpenFileDialog.InitialDirectory = Path.GetDirectoryName(row.DocumentPath);
				}
				else
				{
					this.mOpenFileDialog.FileName = string.Empty;
				}

				this.mOpenFileDialog.Multiselect = false;

				if (this.mOpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.ReplaceDocument(this.mOpenFileDialog.FileName);
				}
			}
		}

		private void mRepositoryItemEditRemoveDocument_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			switch (e.Button.Index)
			{
				case 0: // edit
					this.SendEventEditDocument();
					break;

				case 1: // remove
					this.RemoveDocument();
					break;

				default:
					break;
			}
		}

		private void mRepositoryItemRemoveDocument_ButtonPressed(object sender, ButtonPressedEventArgs e)
		{
			this.RemoveDocument();
		}

		private void mRepositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			CheckEdit tempCheckEdit = sender as CheckEdit;

			if (tempCheckEdit == null)
			{
				return;
			}

			// Commits the checkbox value to the row before the event is raised, so handlers
			// reading DocumentActivated see the new state.
			this.mGridView.CloseEditor();

			if (this.mGridView.FocusedRowHandle >= 0)
			{
				DocumentManagementViewerItem tempRow = (DocumentManagementViewerItem)this.mGridView.GetFocusedRow();

				if (tempCheckEdit.Checked)
				{
					this.OnDocumentActivated(new DocumentEventArgs(tempRow.DocumentPath));
				}
				else
				{
					this.OnDocumentDeactivated(new DocumentEventArgs(tempRow.DocumentPath));
				}
			}
		}

		#endregion

		#region XtraGridView Events

		/// <summary>
		/// Dynamically uses different repository items for add new row.
		/// </summary>
		private void mGridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (this.mGridView.IsNewItemRow(e.RowHandle))
			{
				if (e.Column == this.mGridColumnCheck)
				{
					e.RepositoryItem = this.mRepositoryItemCheckEdit_AllDisabled;
				}

				if (e.Column == this.mGridColumnPathOrURL)
				{
					e.RepositoryItem = this.mRepositoryItemAddNewDocument;
				}

				if (e.Column == this.mGridColumnEditRemove)
				{
					if (this.mEditAllowed)
					{
						e.RepositoryItem = this.mRepositoryItemEditRemoveDocument_AllDisabled;
					}
					else
					{
						e.RepositoryItem = this.mRepositoryItemRemoveDocument_AllDisabled;
					}
				}
			}
			else
			{
				if (e.Column == this.mGridColumnEditRemove)
				{
					if (this.mEditAllowed)
					{
						DocumentManagementViewerItem tempRow = this.mGridView.GetRow(e.RowHandle) as DocumentManagementViewerItem;

						if (tempRow == null)
						{
							return;
						}

						if (this.IsEditorAvailable(tempRow.DocumentPath))
						{
							e.RepositoryItem = this.mRepositoryItemEditRemoveDocument;
						}
						else
						{
							e.RepositoryItem = this.mRepositoryItemEditRemoveDocument_FirstDisabled;
						}
					}
					else
					{
						e.RepositoryItem = this.mRepositoryItemRemoveDocument;
					}
				}
			}
		}

		private void mGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (this.mLockFocusRowChanged)
			{
				return;
			}

			this.mUtilityGeneralService.FocusedRowChanged(e);

			// The new item row is not backed by a DocumentManagementViewerItem, so casting it
			// further down would fail; leave before that.
			if (this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle)) // causing ArgumentOutOfRangeException because a new item is not a DocumentManagementViewerItem
			{
				return;
			}

			// Moving to another row ends manual path editing so the save button does not carry
			// over to the new row.
			if (this.mEditPathActive)
			{
				this.DisablePathEditor();
			}

			this.SendEventSelectedDocumentChanged();
		}

		private void mGridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			this.mUtilityGeneralService.FocusedColumnChanged(e);
		}

		private void mGridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			if (this.mGridView.FocusedColumn != this.mGridColumnPathOrURL) // only react to values of the editor fields in the path column
			{
				return;
			}

			if (e.Value == null)
			{
				return;
			}

			string valueToCheck = e.Value.ToString();
			Uri validationTest;
			bool cancelInput = false;

			// The old path is read before the edited value is committed, so the DocumentRemoved
			// event below still gets the previous path.
			string formerValue = (this.mGridView.GetFocusedRow() as DocumentManagementViewerItem)?.DocumentPath; // don't use mGridColumnPathOrURL.AbsoluteIndex because it is perverted to -2147483647

			if (valueToCheck == string.Empty)
			{
				if (!this.mEditPathActive)
				{
					// Moves focus to the new item row so the rejected row is left. While the path
					// editor is active, focus stays so the user can correct the input.
					this.mGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
				}

				cancelInput = true;
			}
			else if (formerValue == valueToCheck)
			{
				// Re-entering the unchanged path is rejected so that no remove/add events fire for
				// a no-op edit.
				cancelInput = true; // by design
			}
			else if (this.IsDuplicate(valueToCheck))
			{
				// we don't want some values to appear twice
				MessageBox.Show(valueToCheck + "\n\n" + UtilityResources.ErrorDuplicate, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				if (!this.mEditPathActive)
				{
					this.mGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
				}

				cancelInput = true;
			}
			else if (Uri.TryCreate(valueToCheck, UriKind.Absolute, out validationTest) && validationTest.IsFile && !this.IsValidFile(valueToCheck))
			{
				// if file format is not supported
				MessageBox.Show(valueToCheck + "\n\n" + UtilityResources.ErrorFileFormat, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				if (!this.mEditPathActive)
				{
					this.mGridView.FocusedRowHandle = GridControl.NewItemRowHandle;
				}

				cancelInput = true;
			}

			if (cancelInput)
			{
				cancelInput = false;
				e.Valid = false;
				return;
			}

			// Event order here is list modified, then removed (old path), then added (new path),
			// then selection changed. The new value is passed explicitly because the focused row
			// still holds the old path until validation finishes.
			this.OnDocumentListModified(e);
			this.OnDocumentRemoved(new DocumentEventArgs(formerValue));
			this.OnDocumentAdded(new DocumentEventArgs(valueToCheck));
			this.SendEventSelectedDocumentChanged(valueToCheck);
		}

		private void mGridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
		{
			// Ignore suppresses the grid's own error message; the user has already been told by
			// the message boxes in ValidatingEditor.
			e.ExceptionMode = ExceptionMode.Ignore;
		}

		private void mGridView_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			string valueToCheck = this.mGridView.GetRowCellValue(e.RowHandle, this.mGridColumnPathOrURL).ToString();

			if (valueToCheck == string.Empty)
			{
				// A new row left with an empty path is discarded instead of being committed as an
				// empty entry.
				this.mGridView.CancelUpdateCurrentRow(); // that's needed to discard an empty new row
			}
		}

		private void mGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Rechecks all file paths after any cell edit so a changed path gets its error icon
			// right away.
			this.CheckForMissingDocuments(); // to "refresh" the error icon in the row e.g. with the editor (the icon would only disappear after scrolling)
		}

		private void mGridView_ShownEditor(object sender, EventArgs e)
		{
			this.mUtilityKeyboardNavigationService.GridViewShownEditor();

			if (this.mEditPathActive)
			{
				// Selects the whole path on entering edit mode so typing replaces it.
				this.mGridView.ActiveEditor.SelectAll();
			}
		}

		private void mGridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (!this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle)) // an empty new row shouldn't be cancelled
			{
				if (this.mGridView.FocusedColumn == this.mGridColumnPathOrURL)
				{
					if (!this.mEditPathActive) // only if we forced it to activate the editor
					{
						e.Cancel = true;
					}
				}
			}
		}

		private void mGridView_HiddenEditor(object sender, EventArgs e)
		{
			this.DisablePathEditor();
		}

		private void mGridView_MouseDown(object sender, MouseEventArgs e)
		{
			this.mUtilityGeneralService.MouseDown(e);
		}

		/// <summary>
		/// Shortens the path with "...".
		/// </summary>
		private void mGridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column != this.mGridColumnPathOrURL || e.Value == null)
			{
				return;
			}

			// Shortens the text to the column's visible width with the control font; the stored
			// path is unchanged.
			e.DisplayText = PathUtil.GetShortenedPath(e.Value.ToString(), this.Font, this.mGridColumnPathOrURL.VisibleWidth, false);
		}

		/// <summary>
		/// Paints the missing document error icon.
		/// </summary>
		private void mGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			try
			{
				if (e.RowHandle >= 0)
				{
					if (e.Column == this.mGridColumnPathOrURL)
					{
						// Runs for every painted path cell and sets or clears the error icon from
						// DocumentExists, then recalculates the view info so the change appears in
						// this paint pass.
						bool result = (this.mGridView.GetRow(e.RowHandle) as DocumentManagementViewerItem).DocumentExists;
						BaseEditViewInfo tempVi = (e.Cell as GridCellInfo).ViewInfo;

						if (!result)
						{
							this.SetMissingDocumentError(tempVi);
						}
						else
						{
							this.ResetMissingDocumentError(tempVi);
						}

						tempVi.CalcViewInfo(e.Graphics);
					}
				}
			}
			catch (Exception)
			{
				// only prevents a issue raised when deleting the item after a missing document error
			}
		}

		private void mGridView_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.mGridView.FocusedRowHandle >= 0)
			{
				// delete item
				if (e.KeyData == Keys.Delete)
				{
					this.RemoveDocument();
					return;
				}

				// F2 is pressed
				if (e.KeyData == Keys.F2)
				{
					this.EnablePathEditor();
					return;
				}

				// enter manual input
				if (e.KeyData == Keys.Return)
				{
					if (this.mEditPathActive)
					{
						this.mGridView.CloseEditor();
						this.DisablePathEditor();
						return;
					}
				}

				// quit manual input
				if (e.KeyData == Keys.Escape)
				{
					if (this.mEditPathActive)
					{
						this.mGridView.CancelUpdateCurrentRow(); // prevents to apply current input
						this.DisablePathEditor();
					}
				}
			}
		}

		private void mGridView_DoubleClick(object sender, EventArgs e)
		{
			if (this.mGridView.FocusedRowHandle >= 0)
			{
				GridView gView = sender as GridView;

				if (gView == null)
				{
					return;
				}

				Point pt = gView.GridControl.PointToClient(Control.MousePosition);
				GridHitInfo info = gView.CalcHitInfo(pt);

				if (info.InRowCell && info.Column == mGridColumnPathOrURL)
				{
					this.EnablePathEditor();
				}
			}
		}

		private void mGridControl_Leave(object sender, EventArgs e)
		{
			this.mGridView.HideEditor();
		}

		#endregion

		#region Winforms DragDrop Events

		private void mGridControl_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.StringFormat)) // from DotNetBar window internal drag
			{
				string[] tempString = { (string)e.Data.GetData(DataFormats.StringFormat) };
				this.AddNewDocuments(tempString, false);
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop)) // from Windows Explorer
			{
				string[] tempFilenames = (string[])e.Data.GetData(DataFormats.FileDrop);
				this.AddNewDocuments(tempFilenames, true);
			}
		}

		private void mGridControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Cancels an open new row before the drop adds documents, so no empty row is left
			// behind. Copy is accepted for any dragged data; DragDrop decides what is used.
			this.mGridView.CancelUpdateCurrentRow(); // to avoid an empty new row
			e.Effect = DragDropEffects.Copy;
		}

		#endregion

		#region General GridControl Events

		private void mGridControl_EditorKeyDown(object sender, KeyEventArgs e)
		{
			this.mUtilityKeyboardNavigationService.GridControlEditorKeyDown(e);
		}

		private void mGridControl_ProcessGridKey(object sender, KeyEventArgs e)
		{
			// The keyboard navigation service is not used on the new item row, whose Enter
			// handling follows below.
			if (!this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle))
			{
				this.mUtilityKeyboardNavigationService.GridControlProcessGridKey(e);
			}

			if (this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle) && e.KeyData == Keys.Return)
			{
				// Enter on the new item row commits the typed path: the path column is focused,
				// the editor closed and the row updated, which runs ValidatingEditor and
				// ValidateRow.
				this.mGridView.FocusedColumn = this.mGridColumnPathOrURL;
				this.mGridView.CloseEditor();
				this.mGridView.UpdateCurrentRow();
			}
		}

		#endregion

		#region ContextMenu Events

		private void mEditDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SendEventEditDocument();
		}

		private void mRemoveDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.RemoveDocument();
		}

		private void mEditPathToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EnablePathEditor(true);
		}

		private void mAddNewDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.mGridView.MoveLastVisible();
			this.mGridView.ShowEditor();
		}

		private void mContextMenu_Opening(object sender, CancelEventArgs e)
		{
			Point pt = this.mGridControl.PointToClient(Control.MousePosition);
			GridHitInfo info = this.mGridView.CalcHitInfo(pt);

			if (info.Column == this.mGridColumnPathOrURL && info.HitTest == GridHitTest.RowCell)
			{
				if (this.mGridView.IsNewItemRow(info.RowHandle)) // new row
				{
					e.Cancel = true;
					return;
				}

				// A right click focuses the row under the mouse, so the menu actions, which all
				// act on the focused row, work on that row.
				this.mGridView.FocusedRowHandle = info.RowHandle;
				string selectedDocumentPath = ((DocumentManagementViewerItem)this.mGridView.GetRow(info.RowHandle)).DocumentPath;
				bool editingAvailableForSelectedDocument = this.IsEditorAvailable(selectedDocumentPath);

				// The edit entry appears only when editing is allowed and the extension is in the
				// editor list.
				if (this.mEditAllowed)
				{
					if (editingAvailableForSelectedDocument)
					{
						this.mEditDocumentToolStripMenuItem.Visible = true;
					}
					else
					{
						this.mEditDocumentToolStripMenuItem.Visible = false;
					}
				}
				else
				{
					this.mEditDocumentToolStripMenuItem.Visible = false;
				}

				return;
			}

			// The menu opens only over a path cell of an existing row.
			e.Cancel = true;
		}

		#endregion

		#region ToolTip Events

		private void mXtraToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			GridHitInfo hitInfo = this.mGridView.CalcHitInfo(e.ControlMousePosition);

			if (hitInfo.InRowCell && hitInfo.Column == mGridColumnPathOrURL && !this.mGridView.IsNewItemRow(hitInfo.RowHandle))
			{
				GridCellInfo cell = (this.mGridView.GetViewInfo() as GridViewInfo).GetGridCellInfo(hitInfo);
				DocumentManagementViewerItem hitRow = this.mGridView.GetRow(hitInfo.RowHandle) as DocumentManagementViewerItem;

				if (cell == null || cell.ViewInfo == null || hitRow == null)
				{
					return;
				}

				// The error icon area is taken as a square at the cell's top left, 10 pixels
				// smaller than the cell height; with RowHeight 25 this gives 15 x 15.
				Rectangle missingDocumentBounds = new Rectangle(cell.Bounds.Location, new Size(cell.Bounds.Height - 10, cell.Bounds.Height - 10));

				// Over the error icon the grid shows its own error text, so the path tooltip is
				// not offered there.
				if (!cell.ViewInfo.ShowErrorIcon || !missingDocumentBounds.Contains(e.ControlMousePosition))
				{
					string tooltipString = hitRow.DocumentPath;

					// The full path is shown as a tooltip only when it does not fit the column
					// width minus a 10 pixel margin, i.e. when the cell shows a shortened path.
					if (!TextUtil.FitsText(tooltipString, this.Font, this.mGridColumnPathOrURL.VisibleWidth - 10))
					{
						e.Info = new ToolTipControlInfo(hitInfo.RowHandle, tooltipString);
					}
				}
			}
		}

		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Sets all file formats which are allowed to be added to the list.
		/// </summary>
		/// <param name="formats">The array of file formats accepted by the control.</param>
		public void SetValidFileFormats(string[] formats)
		{
			this.mValidFileFormats = formats;
		}

		/// <summary>
		/// Sets all file formats which are supported for editing from the control (having the editing software installed).
		/// </summary>
		/// <param name="extensions">The collection of file formats supported for editing.</param>
		public void SetExtensionsWithEditors(IList<string> extensions)
		{
			this.mExtensionsWithEditors = extensions;
		}

		#region Events sent from outside the window

		/// <summary>
		/// Called from the encapsulation class for <see cref="FileSystemWatcher"/>. Marks a specific file as modified,
		/// so its file status will be updated (either existing or not existing).
		/// </summary>
		/// <param name="file">The absolute path to the file that has been changed.</param>
		public void FileChanged(string file)
		{
			// first update mark missing documents
			foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
			{
				// Exact, case-sensitive match; only rows with exactly this string are updated.
				if (loopRow.DocumentPath == file)
				{
					loopRow.DocumentExists = File.Exists(file);
				}
			}

			this.mGridView.Invalidate();

			// then check for file selected to refresh options
			if (this.mGridView.FocusedRowHandle >= 0)
			{
				string tempDocumentPath = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;

				if (tempDocumentPath == file)
				{
					this.SendEventSelectedDocumentChanged();
				}
			}
		}

		/// <summary>
		/// Called from the containing window, adds a new file without invoking any event.
		/// </summary>
		/// <param name="file">The absolute path to the file that has been created.</param>
		public void AddFileFromClient(string file)
		{
			// Unlike AddNewDocuments, this applies no duplicate or format check and raises no
			// event.
			this.mDocumentList.Add(new DocumentManagementViewerItem(file));
		}

		/// <summary>
		/// Called from the containing window, removes a file without invoking any event.
		/// </summary>
		/// <param name="file">The absolute path to the file that has been removed.</param>
		public void RemoveFile(string file)
		{
			int tempIndex = -1;

			foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
			{
				// If the path occurs more than once, the index of the last match is removed.
				if (loopRow.DocumentPath == file)
				{
					tempIndex = this.mDocumentList.IndexOf(loopRow);
				}
			}

			if (tempIndex >= 0)
			{
				this.mDocumentList.RemoveAt(tempIndex);
			}
		}

		/// <summary>
		/// Called from containing window to set specific document instructions for packaging as active or inactive.
		/// </summary>
		public void SetFileState(string file, bool activate)
		{
			foreach (DocumentManagementViewerItem loopRow in mDocumentList)
			{
				if (loopRow.DocumentPath == file)
				{
					switch (activate)
					{
						case false:
							loopRow.DocumentActivated = false;
							this.OnDocumentDeactivated(new DocumentEventArgs(file));
							break;

						case true:
							loopRow.DocumentActivated = true;
							this.OnDocumentActivated(new DocumentEventArgs(file));
							break;
					}

					// Only the first entry with this path is changed; the comparison is
					// case-sensitive.
					break;
				}
			}

			this.mGridView.RefreshData();
		}

		#endregion

		#endregion

		#region Private Methods

		private void SetMissingDocumentError(BaseEditViewInfo cellInfo)
		{
			cellInfo.ErrorIconText = UtilityResources.ErrorFileNotExisting;
			cellInfo.ShowErrorIcon = true;
			cellInfo.FillBackground = true;
		}

		private void ResetMissingDocumentError(BaseEditViewInfo cellInfo)
		{
			cellInfo.ShowErrorIcon = false;
			cellInfo.FillBackground = false;
		}

		private bool IsEditorAvailable(string document)
		{
			Uri fUri;

			// True only for absolute file paths whose extension is in the editor list. Contains is
			// called with the extension including its dot and as the list compares it, so case
			// matters for the default List<string>.
			return (Uri.TryCreate(document, UriKind.Absolute, out fUri) && fUri.IsFile && this.mExtensionsWithEditors.Contains(Path.GetExtension(document)));
		}

		private void CheckForMissingDocuments()
		{
			foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
			{
				string s = loopRow.DocumentPath;
				Uri fUri;

				// Only file paths are checked against the file system; other entries keep their
				// current DocumentExists value.
				if (Uri.TryCreate(s, UriKind.Absolute, out fUri) && fUri.IsFile)
				{
					loopRow.DocumentExists = File.Exists(s);
				}
			}
		}

		private bool IsDuplicate(string itemToCheck)
		{
			foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
			{
				// Paths are compared case-insensitively, so two paths that differ only in case
				// count as duplicates.
				if (loopRow.DocumentPath.ToLower() == itemToCheck.ToLower())
				{
					return true;
				}
			}

			return false;
		}

		private bool IsValidFile(string path)
		{
			string tempExtension = Path.GetExtension(path);

			foreach (string loopFormat in this.mValidFileFormats)
			{
				// Path.GetExtension keeps the leading dot, so entries must look like ".txt". The
				// comparison ignores case. With no formats set, no file is valid.
				if (loopFormat.ToLower() == tempExtension.ToLower())
				{
					return true;
				}
			}

			return false;
		}

		private void AddNewDocuments(string[] documentsToAdd, bool areFiles)
		{
			// Each item is checked on its own. A rejected item shows a message and is skipped
			// while the rest are still added, and list-modified fires once per added item.
			foreach (string loopItem in documentsToAdd)
			{
				if (this.IsDuplicate(loopItem))
				{
					MessageBox.Show(loopItem + "\n\n" + UtilityResources.ErrorDuplicate, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					continue;
				}

				if (areFiles && !this.IsValidFile(loopItem))
				{
					MessageBox.Show(loopItem + "\n\n" + UtilityResources.ErrorFileFormat, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					continue;
				}

				this.mDocumentList.Add(new DocumentManagementViewerItem(loopItem));
				this.OnDocumentAdded(new DocumentEventArgs(loopItem));
				this.OnDocumentListModified(new EventArgs());
			}
		}

		private void ReplaceDocument(string replacementDocument)
		{
			string focusedRowValue = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;

			// Choosing the same file again only ends path editing and raises no events.
			if (focusedRowValue == replacementDocument)
			{
				this.DisablePathEditor();
				return;
			}

			// we don't want some values to appear twice
			if (this.IsDuplicate(replacementDocument))
			{
				MessageBox.Show(replacementDocument + "\n\n" + UtilityResources.ErrorDuplicate, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// if file format is not supported
			if (!this.IsValidFile(replacementDocument))
			{
				MessageBox.Show(replacementDocument + "\n\n" + UtilityResources.ErrorFileFormat, UtilityResources.WindowTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// if everything is fine
			this.mGridView.SetFocusedValue(replacementDocument);
			this.DisablePathEditor();

			// Here added is raised before removed, the reverse of ValidatingEditor.
			this.OnDocumentAdded(new DocumentEventArgs(replacementDocument));
			this.OnDocumentRemoved(new DocumentEventArgs(focusedRowValue));
			this.OnDocumentListModified(new EventArgs());
			this.SendEventSelectedDocumentChanged();
		}

		private void RemoveDocument()
		{
			if (!this.DocumentListEnabled)
			{
				return;
			}

			if (this.mGridView.IsNewItemRow(this.mGridView.FocusedRowHandle)) // can't delete the new item row
			{
				return;
			}

			// Closes any open editor before the row is removed so no pending edit is applied to
			// another row.
			this.mGridView.HideEditor();
			// The path is read before removal because the focused row changes afterwards.
			string removedRowValue = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;

			this.mDocumentList.Remove((DocumentManagementViewerItem)this.mGridView.GetFocusedRow());

			this.OnDocumentListModified(new EventArgs());
			this.OnDocumentRemoved(new DocumentEventArgs(removedRowValue));
			// Reports the row that has focus after the removal, or an empty path if none.
			this.SendEventSelectedDocumentChanged();
		}

		private void EnablePathEditor(bool forceShowEditor = false)
		{
			// Only real rows can be edited, and only while the list is enabled and manual input is
			// allowed.
			if (this.mGridView.FocusedRowHandle >= 0 && this.DocumentListEnabled && this.AllowManualInput)
			{
				this.mGridColumnPathOrURL.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedCell; // "save" button
				this.mEditPathActive = true;
				string selectedDocumentPath = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;
				Uri validationTest;

				if (Uri.TryCreate(selectedDocumentPath, UriKind.Absolute, out validationTest) && validationTest.IsFile)
				{
					// The browse button is shown only for file paths; DisablePathEditor hides it
					// again.
					this.mRepositoryItemDocumentPath.Buttons[0].Visible = true;
				}

				if (forceShowEditor)
				{
					this.mGridView.ShowEditor();
				}
			}
		}

		private void DisablePathEditor()
		{
			this.mGridColumnPathOrURL.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor; // no "save" button

			this.mEditPathActive = false;

			// Guards against an editor without buttons.
			if (this.mRepositoryItemDocumentPath.Buttons.Count > 0)
			{
				this.mRepositoryItemDocumentPath.Buttons[0].Visible = false;
			}
		}

		private void SendEventSelectedDocumentChanged(string newDocument = "")
		{
			string tempDocument = string.Empty;

			// An empty argument means "use the focused row"; with no focused row the event carries
			// an empty path.
			if (newDocument == "")
			{
				if (this.mGridView.FocusedRowHandle >= 0)
				{
					tempDocument = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;
				}
			}
			else
			{
				tempDocument = newDocument;
			}

			this.OnSelectedDocumentChanged(new DocumentEventArgs(tempDocument));
		}

		private void SendEventEditDocument()
		{
			string tempDocument = string.Empty;

			// With no focused row the host receives an empty path.
			if (this.mGridView.FocusedRowHandle >= 0)
			{
				tempDocument = ((DocumentManagementViewerItem)this.mGridView.GetFocusedRow()).DocumentPath;
			}

			this.OnEditDocument(new DocumentEventArgs(tempDocument));
		}

		#endregion

		#region Event Methods

		protected virtual void OnSelectedDocumentChanged(DocumentEventArgs e)
		{
			if (SelectedDocumentChanged != null)
			{
				this.SelectedDocumentChanged(this, e);
			}
		}

		protected virtual void OnDocumentListModified(EventArgs e)
		{
			if (DocumentListModified != null)
			{
				this.DocumentListModified(this, e);
			}
		}

		protected virtual void OnEditDocument(DocumentEventArgs e)
		{
			if (EditDocument != null)
			{
				this.EditDocument(this, e);
			}
		}

		protected virtual void OnDocumentRemoved(DocumentEventArgs e)
		{
			if (DocumentRemoved != null)
			{
				this.DocumentRemoved(this, e);
			}
		}

		protected virtual void OnDocumentAdded(DocumentEventArgs e)
		{
			if (DocumentAdded != null)
			{
				this.DocumentAdded(this, e);
			}
		}

		protected virtual void OnDocumentActivated(DocumentEventArgs e)
		{
			if (DocumentActivated != null)
			{
				this.DocumentActivated(this, e);
			}
		}

		protected virtual void OnDocumentDeactivated(DocumentEventArgs e)
		{
			if (DocumentDeactivated != null)
			{
				this.DocumentDeactivated(this, e);
			}
		}

		#endregion

		#region Properties

		#region Values from outside the control

		/// <summary>
		/// Returns a list with all documents currently managed by the viewer. This property is both readable and settable.
		/// </summary>
		public IList<string> ManagedDocuments
		{
			get
			{
				List<string> newList = new List<string>(this.mDocumentList.Count);

				foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
				{
					newList.Add(loopRow.DocumentPath);
				}

				// Returns a read-only copy; changes to the list do not affect the control.
				return newList.AsReadOnly();
			}
			set
			{
				// Blocks FocusedRowChanged while the list is rebuilt so no selection events fire
				// for intermediate rows.
				this.mLockFocusRowChanged = true;

				this.mDocumentList.Clear();

				foreach (string loopItem in value)
				{
					this.mDocumentList.Add(new DocumentManagementViewerItem(loopItem));
				}

				this.mLockFocusRowChanged = false;
				// Existence is evaluated once after loading so missing files are flagged at once.
				this.CheckForMissingDocuments();
			}
		}

		/// <summary>
		/// Returns a dictionary with all documents currently managed by the viewer, including their
		/// file states. This property is both readable and settable.
		/// </summary>
		public IDictionary<string, bool> ManagedDocumentsWithStates
		{
			get
			{
				Dictionary<string, bool> newDict = new Dictionary<string, bool>(this.mDocumentList.Count);

				foreach (DocumentManagementViewerItem loopRow in this.mDocumentList)
				{
					// Dictionary.Add throws if the same path appears twice. The returned
					// dictionary is a copy, so editing it does not change the control.
					newDict.Add(loopRow.DocumentPath, loopRow.DocumentActivated);
				}

				return newDict;
			}
			set
			{
				this.mLockFocusRowChanged = true;

				this.mDocumentList.Clear();

				foreach (string loopItem in value.Keys)
				{
					DocumentManagementViewerItem newRow = new DocumentManagementViewerItem(loopItem);
					newRow.DocumentActivated = value[loopItem];
					this.mDocumentList.Add(newRow);
				}

				this.mLockFocusRowChanged = false;
				this.CheckForMissingDocuments();
			}
		}

		/// <summary>
		/// Returns the index of the currently selected row. If nothing is selected, zero will be returned.
		/// This property is both readable and settable.
		/// </summary>
		public int FocusedIndex
		{
			get
			{
				// Returns 0 both for the first row and when no row is focused; callers cannot tell
				// these apart.
				return this.mGridView.FocusedRowHandle < 0 ? 0 : this.mGridView.FocusedRowHandle;
			}
			set
			{
				// Only a non-negative index raises SelectedDocumentChanged; a negative value
				// focuses row 0 silently.
				if (value >= 0)
				{
					this.mGridView.FocusedRowHandle = value;
					this.SendEventSelectedDocumentChanged();
				}
				else
				{
					this.mGridView.FocusedRowHandle = 0;
				}
			}
		}

		/// <summary>
		/// Sets whether or not the files should be editable.
		/// </summary>
		public bool IsEditAllowed
		{
			get
			{
				return this.mEditAllowed;
			}
			set
			{
				bool changed = this.mEditAllowed != value;
				this.mEditAllowed = value;

				// Only a change resizes the column: switching editing off halves the width, for
				// example 60 becomes 30, and switching it on again doubles it.
				if (changed && !this.mEditAllowed) // if editing is deactivated, make the button column narrower as only the remove button is left
				{
					this.mGridColumnEditRemove.Width = this.mGridColumnEditRemove.Width / 2;
				}
				else if (changed)
				{
					this.mGridColumnEditRemove.Width = this.mGridColumnEditRemove.Width * 2;
				}
			}
		}

		[Localizable(true)]
		public string ColumnHeaderCaption
		{
			get
			{
				return this.mGridColumnPathOrURL == null ? string.Empty : this.mGridColumnPathOrURL.Caption;
			}
			set
			{
				if (this.mGridColumnPathOrURL != null)
				{
					this.mGridColumnPathOrURL.Caption = value;
				}
			}
		}

		public bool ShowCheckboxes
		{
			get
			{
				return this.mShowCheckbox;
			}
			set
			{
				this.mShowCheckbox = value;

				// Removes the first column (the checkbox column from the designer) only while more
				// than two columns exist; setting true later does not add it back.
				if (!this.mShowCheckbox && this.mGridView.Columns.Count > 2)
				{
					this.mGridView.Columns.RemoveAt(0);
				}
			}
		}

		#endregion

		#region Deleting / Adding Items

		[Localizable(true)]
		public string OpenFileDialogFilter
		{
			get
			{
				return this.mOpenFileDialog == null ? string.Empty : this.mOpenFileDialog.Filter;
			}
			set
			{
				if (this.mOpenFileDialog != null)
				{
					this.mOpenFileDialog.Filter = value;
				}
			}
		}

		public int OpenFileDialogDefaultFilterIndex
		{
			get
			{
				return this.mOpenFileDialog == null ? 1 : this.mOpenFileDialog.FilterIndex;
			}
			set
			{
				if (this.mOpenFileDialog != null)
				{
					this.mOpenFileDialog.FilterIndex = value;
				}
			}
		}

		public bool DocumentListEnabled
		{
			get
			{
				return this.mDocumentListEnabled;
			}
			set
			{
				// Enables or disables every way to change the list together: cell editing, the add
				// and remove buttons, the menu entries and drag and drop.
				if (value)
				{
					this.mDocumentListEnabled = true;

					this.mGridColumnCheck.OptionsColumn.AllowEdit = true;
					this.mGridColumnPathOrURL.OptionsColumn.AllowEdit = true;

					if (this.mRepositoryItemAddNewDocument.Buttons.Count > 0)
					{
						this.mRepositoryItemAddNewDocument.Buttons[0].Visible = true;
					}

					if (this.mRepositoryItemRemoveDocument.Buttons.Count > 0)
					{
						this.mRepositoryItemRemoveDocument.Buttons[0].Enabled = true;
					}

					this.mRemoveDocumentToolStripMenuItem.Enabled = true;
					this.mEditPathToolStripMenuItem.Enabled = true;
					this.mAddNewDocumentToolStripMenuItem.Enabled = true;
					this.mGridControl.AllowDrop = true;
				}
				else
				{
					this.mDocumentListEnabled = false;

					this.mGridColumnCheck.OptionsColumn.AllowEdit = false;
					this.mGridColumnPathOrURL.OptionsColumn.AllowEdit = false;

					if (this.mRepositoryItemAddNewDocument.Buttons.Count > 0)
					{
						this.mRepositoryItemAddNewDocument.Buttons[0].Visible = false;
					}

					if (this.mRepositoryItemRemoveDocument.Buttons.Count > 0)
					{
						this.mRepositoryItemRemoveDocument.Buttons[0].Enabled = false;
					}

					this.mRemoveDocumentToolStripMenuItem.Enabled = false;
					this.mEditPathToolStripMenuItem.Enabled = false;
					this.mAddNewDocumentToolStripMenuItem.Enabled = false;
					this.mGridControl.AllowDrop = false;
				}
			}
		}

		public bool AllowManualInput
		{
			get
			{
				return this.mAllowManualInput;
			}
			set
			{
				if (value)
				{
					this.mAllowManualInput = true;

					// DisableTextEditor leaves only the browse button on the new item row, so
					// paths cannot be typed.
					this.mRepositoryItemAddNewDocument.TextEditStyle = TextEditStyles.Standard;
					this.mEditPathToolStripMenuItem.Visible = true;
					this.mToolStripSeparator2.Visible = true;
				}
				else
				{
					this.mAllowManualInput = false;

					this.mRepositoryItemAddNewDocument.TextEditStyle = TextEditStyles.DisableTextEditor;
					this.mEditPathToolStripMenuItem.Visible = false;
					this.mToolStripSeparator2.Visible = false;
				}
			}
		}

		#endregion

		#endregion
	}
}
