using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Vector.UtilityFunctions
{
	partial class PathEdit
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathEdit));
			this.mBtBrowse = new System.Windows.Forms.Button();
			this.mTextBox = new System.Windows.Forms.TextBox();
			this.mPanel = new System.Windows.Forms.Panel();
			this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.mPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mBtBrowse
			// 
			resources.ApplyResources(this.mBtBrowse, "mBtBrowse");
			this.mBtBrowse.Name = "mBtBrowse";
			this.mBtBrowse.UseVisualStyleBackColor = true;
			this.mBtBrowse.Click += new System.EventHandler(this.mBtBrowse_Click);
			// 
			// mTextBox
			// 
			resources.ApplyResources(this.mTextBox, "mTextBox");
			this.mTextBox.Name = "mTextBox";
			this.mTextBox.SizeChanged += new System.EventHandler(this.mTextBox_SizeChanged);
			this.mTextBox.Enter += new System.EventHandler(this.mTextBox_Enter);
			this.mTextBox.Leave += new System.EventHandler(this.mTextBox_Leave);
			this.mTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mTextBox_MouseUp);
			this.mTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.mTextBox_Validating);
			this.mTextBox.Validated += new System.EventHandler(this.mTextBox_Validated);
			// 
			// mPanel
			// 
			this.mPanel.Controls.Add(this.mTextBox);
			this.mPanel.Controls.Add(this.mBtBrowse);
			resources.ApplyResources(this.mPanel, "mPanel");
			this.mPanel.Name = "mPanel";
			// 
			// mToolTip
			// 
			this.mToolTip.AutoPopDelay = 5000;
			this.mToolTip.InitialDelay = 100;
			this.mToolTip.ReshowDelay = 100;
			// 
			// PathEdit
			// 
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.Controls.Add(this.mPanel);
			this.Name = "PathEdit";
			resources.ApplyResources(this, "$this");
			this.mPanel.ResumeLayout(false);
			this.mPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel mPanel;
		private System.Windows.Forms.ToolTip mToolTip;
		private System.Windows.Forms.Button mBtBrowse;
		private System.Windows.Forms.TextBox mTextBox;
	}
}
