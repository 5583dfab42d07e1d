namespace Vector.UtilityFunctions
{
	partial class SearchControl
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchControl));
			this.mSearchText = new System.Windows.Forms.ComboBox();
			this.mBtnSearch = new System.Windows.Forms.Button();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.mBtnReset = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// mSearchText
			// 
			resources.ApplyResources(this.mSearchText, "mSearchText");
			this.mSearchText.FormattingEnabled = true;
			this.mSearchText.Name = "mSearchText";
			this.mSearchText.DropDown += new System.EventHandler(this.mSearchText_DropDown);
			this.mSearchText.SelectedIndexChanged += new System.EventHandler(this.mSearchText_SelectedIndexChanged);
			this.mSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mSearchText_KeyDown);
			// 
			// mBtnSearch
			// 
			resources.ApplyResources(this.mBtnSearch, "mBtnSearch");
			this.mBtnSearch.FlatAppearance.BorderSize = 0;
			this.mBtnSearch.ImageList = this.mImageList;
			this.mBtnSearch.Name = "mBtnSearch";
			this.toolTip1.SetToolTip(this.mBtnSearch, resources.GetString("mBtnSearch.ToolTip"));
			this.mBtnSearch.UseVisualStyleBackColor = true;
			this.mBtnSearch.Click += new System.EventHandler(this.mBtnSearch_Click);
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "find.ico");
			this.mImageList.Images.SetKeyName(1, "findDelete.ico");
			// 
			// mBtnReset
			// 
			resources.ApplyResources(this.mBtnReset, "mBtnReset");
			this.mBtnReset.FlatAppearance.BorderSize = 0;
			this.mBtnReset.ImageList = this.mImageList;
			this.mBtnReset.Name = "mBtnReset";
			this.toolTip1.SetToolTip(this.mBtnReset, resources.GetString("mBtnReset.ToolTip"));
			this.mBtnReset.UseVisualStyleBackColor = true;
			this.mBtnReset.Click += new System.EventHandler(this.mBtnReset_Click);
			// 
			// SearchControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.mBtnReset);
			this.Controls.Add(this.mBtnSearch);
			this.Controls.Add(this.mSearchText);
			this.Name = "SearchControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ComboBox mSearchText;
		private System.Windows.Forms.Button mBtnSearch;
		private System.Windows.Forms.Button mBtnReset;
		private System.Windows.Forms.ImageList mImageList;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
