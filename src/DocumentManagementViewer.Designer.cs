namespace Vector.UtilityFunctions
{
	partial class DocumentManagementViewer
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentManagementViewer));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
			this.components = new System.ComponentModel.Container();
			this.mGridControl = new DevExpress.XtraGrid.GridControl();
			this.mContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mEditDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mRemoveDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mEditPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mAddNewDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.mGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.mGridColumnCheck = new DevExpress.XtraGrid.Columns.GridColumn();
			this.mRepositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.mGridColumnPathOrURL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.mRepositoryItemDocumentPath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mGridColumnEditRemove = new DevExpress.XtraGrid.Columns.GridColumn();
			this.mRepositoryItemEditRemoveDocument = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemAddNewDocument = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemEditRemoveDocument_AllDisabled = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemRemoveDocument = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemRemoveDocument_AllDisabled = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemEditRemoveDocument_FirstDisabled = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.mRepositoryItemCheckEdit_AllDisabled = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.mXtraToolTipController = new XtraToolTipController(this.components);
			this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.mGridControl)).BeginInit();
			this.mContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemDocumentPath)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemAddNewDocument)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument_AllDisabled)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemRemoveDocument)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemRemoveDocument_AllDisabled)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument_FirstDisabled)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemCheckEdit_AllDisabled)).BeginInit();
			this.SuspendLayout();
			// 
			// mGridControl
			// 
			this.mGridControl.AllowDrop = true;
			this.mGridControl.ContextMenuStrip = this.mContextMenu;
			this.mGridControl.DataSource = this.mBindingSource;
			resources.ApplyResources(this.mGridControl, "mGridControl");
			this.mGridControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
			this.mGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mGridControl.LookAndFeel.UseWindowsXPTheme = true;
			this.mGridControl.MainView = this.mGridView;
			this.mGridControl.Name = "mGridControl";
			this.mGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.mRepositoryItemEditRemoveDocument,
			this.mRepositoryItemAddNewDocument,
			this.mRepositoryItemEditRemoveDocument_AllDisabled,
			this.mRepositoryItemRemoveDocument,
			this.mRepositoryItemRemoveDocument_AllDisabled,
			this.mRepositoryItemCheckEdit,
			this.mRepositoryItemDocumentPath,
			this.mRepositoryItemEditRemoveDocument_FirstDisabled,
			this.mRepositoryItemCheckEdit_AllDisabled});
			this.mGridControl.ToolTipController = this.mXtraToolTipController;
			this.mGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.mGridView});
			this.mGridControl.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.mGridControl_ProcessGridKey);
			this.mGridControl.EditorKeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridControl_EditorKeyDown);
			this.mGridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.mGridControl_DragDrop);
			this.mGridControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.mGridControl_DragEnter);
			this.mGridControl.Leave += new System.EventHandler(this.mGridControl_Leave);
			// 
			// mContextMenu
			// 
			this.mContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mEditDocumentToolStripMenuItem,
			this.mRemoveDocumentToolStripMenuItem,
			this.mToolStripSeparator1,
			this.mEditPathToolStripMenuItem,
			this.mToolStripSeparator2,
			this.mAddNewDocumentToolStripMenuItem});
			this.mContextMenu.Name = "mContextMenuStrip";
			resources.ApplyResources(this.mContextMenu, "mContextMenu");
			this.mContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.mContextMenu_Opening);
			// 
			// mEditDocumentToolStripMenuItem
			// 
			this.mEditDocumentToolStripMenuItem.Image = UtilityResources.Edit;
			this.mEditDocumentToolStripMenuItem.Name = "mEditDocumentToolStripMenuItem";
			resources.ApplyResources(this.mEditDocumentToolStripMenuItem, "mEditDocumentToolStripMenuItem");
			this.mEditDocumentToolStripMenuItem.Click += new System.EventHandler(this.mEditDocumentToolStripMenuItem_Click);
			// 
			// mRemoveDocumentToolStripMenuItem
			// 
			this.mRemoveDocumentToolStripMenuItem.Image = UtilityResources.Delete;
			this.mRemoveDocumentToolStripMenuItem.Name = "mRemoveDocumentToolStripMenuItem";
			resources.ApplyResources(this.mRemoveDocumentToolStripMenuItem, "mRemoveDocumentToolStripMenuItem");
			this.mRemoveDocumentToolStripMenuItem.Click += new System.EventHandler(this.mRemoveDocumentToolStripMenuItem_Click);
			// 
			// mToolStripSeparator1
			// 
			this.mToolStripSeparator1.Name = "mToolStripSeparator1";
			resources.ApplyResources(this.mToolStripSeparator1, "mToolStripSeparator1");
			// 
			// mEditPathToolStripMenuItem
			// 
			this.mEditPathToolStripMenuItem.Name = "mEditPathToolStripMenuItem";
			resources.ApplyResources(this.mEditPathToolStripMenuItem, "mEditPathToolStripMenuItem");
			this.mEditPathToolStripMenuItem.Click += new System.EventHandler(this.mEditPathToolStripMenuItem_Click);
			// 
			// mToolStripSeparator2
			// 
			this.mToolStripSeparator2.Name = "mToolStripSeparator2";
			resources.ApplyResources(this.mToolStripSeparator2, "mToolStripSeparator2");
			// 
			// mAddNewDocumentToolStripMenuItem
			// 
			this.mAddNewDocumentToolStripMenuItem.Name = "mAddNewDocumentToolStripMenuItem";
			resources.ApplyResources(this.mAddNewDocumentToolStripMenuItem, "mAddNewDocumentToolStripMenuItem");
			this.mAddNewDocumentToolStripMenuItem.Click += new System.EventHandler(this.mAddNewDocumentToolStripMenuItem_Click);
			// 
			// mBindingSource
			// 
			this.mBindingSource.DataSource = typeof(DocumentManagementViewerItem);
			// 
			// mGridView
			// 
			this.mGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.mGridColumnCheck,
			this.mGridColumnPathOrURL,
			this.mGridColumnEditRemove});
			this.mGridView.GridControl = this.mGridControl;
			this.mGridView.Name = "mGridView";
			this.mGridView.OptionsBehavior.ImmediateUpdateRowPosition = false;
			this.mGridView.OptionsCustomization.AllowColumnMoving = false;
			this.mGridView.OptionsCustomization.AllowFilter = false;
			this.mGridView.OptionsCustomization.AllowGroup = false;
			this.mGridView.OptionsCustomization.AllowSort = false;
			this.mGridView.OptionsFilter.AllowFilterEditor = false;
			this.mGridView.OptionsFind.AllowFindPanel = false;
			this.mGridView.OptionsMenu.EnableColumnMenu = false;
			this.mGridView.OptionsNavigation.AutoFocusNewRow = true;
			this.mGridView.OptionsNavigation.UseTabKey = false;
			this.mGridView.OptionsView.EnableAppearanceEvenRow = true;
			this.mGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.mGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.mGridView.OptionsView.ShowGroupPanel = false;
			this.mGridView.OptionsView.ShowIndicator = false;
			this.mGridView.RowHeight = 25;
			this.mGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.mGridView_CustomDrawCell);
			this.mGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.mGridView_CustomRowCellEdit);
			this.mGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.mGridView_ShowingEditor);
			this.mGridView.HiddenEditor += new System.EventHandler(this.mGridView_HiddenEditor);
			this.mGridView.ShownEditor += new System.EventHandler(this.mGridView_ShownEditor);
			this.mGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.mGridView_FocusedRowChanged);
			this.mGridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.mGridView_FocusedColumnChanged);
			this.mGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.mGridView_CellValueChanged);
			this.mGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.mGridView_ValidateRow);
			this.mGridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.mGridView_CustomColumnDisplayText);
			this.mGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridView_KeyDown);
			this.mGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mGridView_MouseDown);
			this.mGridView.DoubleClick += new System.EventHandler(this.mGridView_DoubleClick);
			this.mGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.mGridView_ValidatingEditor);
			this.mGridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.mGridView_InvalidValueException);
			// 
			// mGridColumnCheck
			// 
			this.mGridColumnCheck.ColumnEdit = this.mRepositoryItemCheckEdit;
			this.mGridColumnCheck.FieldName = "DocumentActivated";
			this.mGridColumnCheck.Name = "mGridColumnCheck";
			this.mGridColumnCheck.OptionsColumn.AllowSize = false;
			this.mGridColumnCheck.OptionsColumn.FixedWidth = true;
			this.mGridColumnCheck.OptionsColumn.ShowCaption = false;
			resources.ApplyResources(this.mGridColumnCheck, "mGridColumnCheck");
			// 
			// mRepositoryItemCheckEdit
			// 
			resources.ApplyResources(this.mRepositoryItemCheckEdit, "mRepositoryItemCheckEdit");
			this.mRepositoryItemCheckEdit.Name = "mRepositoryItemCheckEdit";
			this.mRepositoryItemCheckEdit.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
			this.mRepositoryItemCheckEdit.CheckedChanged += new System.EventHandler(this.mRepositoryItemCheckEdit_CheckedChanged);
			// 
			// mGridColumnPathOrURL
			// 
			resources.ApplyResources(this.mGridColumnPathOrURL, "mGridColumnPathOrURL");
			this.mGridColumnPathOrURL.ColumnEdit = this.mRepositoryItemDocumentPath;
			this.mGridColumnPathOrURL.FieldName = "DocumentPath";
			this.mGridColumnPathOrURL.Name = "mGridColumnPathOrURL";
			this.mGridColumnPathOrURL.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			// 
			// mRepositoryItemDocumentPath
			// 
			resources.ApplyResources(this.mRepositoryItemDocumentPath, "mRepositoryItemDocumentPath");
			this.mRepositoryItemDocumentPath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemDocumentPath.Buttons"))), resources.GetString("mRepositoryItemDocumentPath.Buttons1"), ((int)(resources.GetObject("mRepositoryItemDocumentPath.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemDocumentPath.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemDocumentPath.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemDocumentPath.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemDocumentPath.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemDocumentPath.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("mRepositoryItemDocumentPath.Buttons8"), resources.GetObject("mRepositoryItemDocumentPath.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemDocumentPath.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemDocumentPath.Buttons11"))))});
			this.mRepositoryItemDocumentPath.Name = "mRepositoryItemDocumentPath";
			this.mRepositoryItemDocumentPath.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mRepositoryItemDocumentPath_ButtonPressed);
			// 
			// mGridColumnEditRemove
			// 
			this.mGridColumnEditRemove.ColumnEdit = this.mRepositoryItemEditRemoveDocument;
			this.mGridColumnEditRemove.MaxWidth = 60;
			this.mGridColumnEditRemove.MinWidth = 30;
			this.mGridColumnEditRemove.Name = "mGridColumnEditRemove";
			this.mGridColumnEditRemove.OptionsColumn.AllowSize = false;
			this.mGridColumnEditRemove.OptionsColumn.FixedWidth = true;
			this.mGridColumnEditRemove.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			resources.ApplyResources(this.mGridColumnEditRemove, "mGridColumnEditRemove");
			// 
			// mRepositoryItemEditRemoveDocument
			// 
			resources.ApplyResources(this.mRepositoryItemEditRemoveDocument, "mRepositoryItemEditRemoveDocument");
			this.mRepositoryItemEditRemoveDocument.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons"))), resources.GetString("mRepositoryItemEditRemoveDocument.Buttons1"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("mRepositoryItemEditRemoveDocument.Buttons8"), resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons11")))),
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons12"))), resources.GetString("mRepositoryItemEditRemoveDocument.Buttons13"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons14"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons15"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons16"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("mRepositoryItemEditRemoveDocument.Buttons20"), resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons22"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument.Buttons23"))))});
			this.mRepositoryItemEditRemoveDocument.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mRepositoryItemEditRemoveDocument.LookAndFeel.UseWindowsXPTheme = true;
			this.mRepositoryItemEditRemoveDocument.Name = "mRepositoryItemEditRemoveDocument";
			this.mRepositoryItemEditRemoveDocument.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.mRepositoryItemEditRemoveDocument.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mRepositoryItemEditRemoveDocument_ButtonPressed);
			// 
			// mRepositoryItemAddNewDocument
			// 
			resources.ApplyResources(this.mRepositoryItemAddNewDocument, "mRepositoryItemAddNewDocument");
			this.mRepositoryItemAddNewDocument.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons"))), resources.GetString("mRepositoryItemAddNewDocument.Buttons1"), ((int)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("mRepositoryItemAddNewDocument.Buttons8"), resources.GetObject("mRepositoryItemAddNewDocument.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemAddNewDocument.Buttons11"))))});
			this.mRepositoryItemAddNewDocument.Name = "mRepositoryItemAddNewDocument";
			this.mRepositoryItemAddNewDocument.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mRepositoryItemAddNewDocument_ButtonPressed);
			// 
			// mRepositoryItemEditRemoveDocument_AllDisabled
			// 
			resources.ApplyResources(this.mRepositoryItemEditRemoveDocument_AllDisabled, "mRepositoryItemEditRemoveDocument_AllDisabled");
			this.mRepositoryItemEditRemoveDocument_AllDisabled.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons"))), resources.GetString("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons1"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons8"), resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons11")))),
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons12"))), resources.GetString("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons13"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons14"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons15"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons16"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, resources.GetString("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons20"), resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons22"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_AllDisabled.Buttons23"))))});
			this.mRepositoryItemEditRemoveDocument_AllDisabled.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mRepositoryItemEditRemoveDocument_AllDisabled.LookAndFeel.UseWindowsXPTheme = true;
			this.mRepositoryItemEditRemoveDocument_AllDisabled.Name = "mRepositoryItemEditRemoveDocument_AllDisabled";
			this.mRepositoryItemEditRemoveDocument_AllDisabled.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// mRepositoryItemRemoveDocument
			// 
			resources.ApplyResources(this.mRepositoryItemRemoveDocument, "mRepositoryItemRemoveDocument");
			this.mRepositoryItemRemoveDocument.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons"))), resources.GetString("mRepositoryItemRemoveDocument.Buttons1"), ((int)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, resources.GetString("mRepositoryItemRemoveDocument.Buttons8"), resources.GetObject("mRepositoryItemRemoveDocument.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument.Buttons11"))))});
			this.mRepositoryItemRemoveDocument.Name = "mRepositoryItemRemoveDocument";
			this.mRepositoryItemRemoveDocument.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.mRepositoryItemRemoveDocument.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mRepositoryItemRemoveDocument_ButtonPressed);
			// 
			// mRepositoryItemRemoveDocument_AllDisabled
			// 
			resources.ApplyResources(this.mRepositoryItemRemoveDocument_AllDisabled, "mRepositoryItemRemoveDocument_AllDisabled");
			this.mRepositoryItemRemoveDocument_AllDisabled.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons"))), resources.GetString("mRepositoryItemRemoveDocument_AllDisabled.Buttons1"), ((int)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject8, resources.GetString("mRepositoryItemRemoveDocument_AllDisabled.Buttons8"), resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemRemoveDocument_AllDisabled.Buttons11"))))});
			this.mRepositoryItemRemoveDocument_AllDisabled.Name = "mRepositoryItemRemoveDocument_AllDisabled";
			this.mRepositoryItemRemoveDocument_AllDisabled.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// mRepositoryItemEditRemoveDocument_FirstDisabled
			// 
			resources.ApplyResources(this.mRepositoryItemEditRemoveDocument_FirstDisabled, "mRepositoryItemEditRemoveDocument_FirstDisabled");
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons"))), resources.GetString("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons1"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons2"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons3"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons4"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, resources.GetString("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons8"), resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons10"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons11")))),
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons12"))), resources.GetString("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons13"), ((int)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons14"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons15"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons16"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject10, resources.GetString("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons20"), resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons22"))), ((bool)(resources.GetObject("mRepositoryItemEditRemoveDocument_FirstDisabled.Buttons23"))))});
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.LookAndFeel.UseWindowsXPTheme = true;
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.Name = "mRepositoryItemEditRemoveDocument_FirstDisabled";
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.mRepositoryItemEditRemoveDocument_FirstDisabled.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.mRepositoryItemEditRemoveDocument_ButtonPressed);
			// 
			// mRepositoryItemCheckEdit_AllDisabled
			// 
			resources.ApplyResources(this.mRepositoryItemCheckEdit_AllDisabled, "mRepositoryItemCheckEdit_AllDisabled");
			this.mRepositoryItemCheckEdit_AllDisabled.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style16;
			this.mRepositoryItemCheckEdit_AllDisabled.Name = "mRepositoryItemCheckEdit_AllDisabled";
			this.mRepositoryItemCheckEdit_AllDisabled.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
			this.mRepositoryItemCheckEdit_AllDisabled.ReadOnly = true;
			// 
			// mXtraToolTipController
			// 
			this.mXtraToolTipController.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("mXtraToolTipController.Appearance.BackColor")));
			this.mXtraToolTipController.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("mXtraToolTipController.Appearance.ForeColor")));
			this.mXtraToolTipController.Appearance.Options.UseBackColor = true;
			this.mXtraToolTipController.Appearance.Options.UseForeColor = true;
			this.mXtraToolTipController.AppearanceTitle.BackColor = ((System.Drawing.Color)(resources.GetObject("mXtraToolTipController.AppearanceTitle.BackColor")));
			this.mXtraToolTipController.AppearanceTitle.ForeColor = ((System.Drawing.Color)(resources.GetObject("mXtraToolTipController.AppearanceTitle.ForeColor")));
			this.mXtraToolTipController.AppearanceTitle.Options.UseBackColor = true;
			this.mXtraToolTipController.AppearanceTitle.Options.UseForeColor = true;
			this.mXtraToolTipController.MaxWidth = 500;
			this.mXtraToolTipController.UseNativeLookAndFeel = true;
			this.mXtraToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.mXtraToolTipController_GetActiveObjectInfo);
			// 
			// mOpenFileDialog
			// 
			this.mOpenFileDialog.Multiselect = true;
			// 
			// DocumentManagementViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mGridControl);
			this.Name = "DocumentManagementViewer";
			((System.ComponentModel.ISupportInitialize)(this.mGridControl)).EndInit();
			this.mContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemDocumentPath)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemAddNewDocument)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument_AllDisabled)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemRemoveDocument)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemRemoveDocument_AllDisabled)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemEditRemoveDocument_FirstDisabled)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mRepositoryItemCheckEdit_AllDisabled)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraGrid.GridControl mGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView mGridView;
		private DevExpress.XtraGrid.Columns.GridColumn mGridColumnPathOrURL;
		private DevExpress.XtraGrid.Columns.GridColumn mGridColumnEditRemove;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemEditRemoveDocument;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemAddNewDocument;
		private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
		private System.Windows.Forms.BindingSource mBindingSource;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemEditRemoveDocument_AllDisabled;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemRemoveDocument;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemRemoveDocument_AllDisabled;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit mRepositoryItemCheckEdit;
		private DevExpress.XtraGrid.Columns.GridColumn mGridColumnCheck;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemDocumentPath;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit mRepositoryItemEditRemoveDocument_FirstDisabled;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit mRepositoryItemCheckEdit_AllDisabled;
		private XtraToolTipController mXtraToolTipController;
		private System.Windows.Forms.ContextMenuStrip mContextMenu;
		private System.Windows.Forms.ToolStripMenuItem mEditDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mRemoveDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator mToolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mEditPathToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator mToolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mAddNewDocumentToolStripMenuItem;
	}
}
