using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// User control providing a textbox for the path and a button for a path browse dialog
	/// </summary>
	[Designer(typeof(PathEditDesigner))]
	public partial class PathEdit : UserControl
	{
		#region Fields

		/// <summary>
		/// True if the textbox currently shows the full path instead of the shortened one.
		/// </summary>
		private bool mFullPathShown;

		/// <summary>
		/// True if the text had already been selected on focusing the textbox.
		/// </summary>
		private bool mAlreadyFocused;

		/// <summary>
		/// Distance between the textbox and the browse button.
		/// </summary>
		private int mMargin;

		/// <summary>
		/// The full path.
		/// </summary>
		private string mFullPath = "";

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="PathEdit"/> class.
		/// </summary>
		public PathEdit()
		{
			// Must run first: the margin below reads control positions that InitializeComponent
			// sets.
			InitializeComponent();

			// Register developer events.
			mTextBox.GotFocus += new EventHandler(mTextBox_GotFocus);

			// The gap is measured once from the designer layout and reused when the browse button
			// is shown again.
			mMargin = mBtBrowse.Location.X - mTextBox.Size.Width;
		}

		#region Events

		/// <summary>
		/// This event is triggered after the user clicked the browse button.
		/// </summary>
		[Description("Occurs when the browse button is clicked. Handle this event to show file/folder dialog.")]
		[Category("PathEdit")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public event EventHandler BrowseButtonClicked;

		/// <summary>
		/// This event is triggered as soon as the path has changed. E.g. it is not triggerd
		/// while the user is typing or the control does not have the focus.
		/// </summary>
		[Description("Occurs when the Path property has changed. E.g. Path was set from client or derived class. Does not occur when the user is typing.")]
		[Category("PathEdit")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public event EventHandler PathChanged;

		#endregion

		#region Public Methods

		/// <summary>
		/// The full path which is being shown in the control. The displayed path might be shorter
		/// than the full path.
		/// </summary>
		[Description("The full path to be displayed. The displayed path is shortened depending on the control size.")]
		[Category("PathEdit")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public string Path
		{
			get { return mFullPath; }
			set
			{
				// A null value is ignored, and no PathChanged is raised.
				if (value != null)
				{
					mFullPath = value;
					mToolTip.SetToolTip(mTextBox, mFullPath);
					// While the user is editing, the full path stays visible; otherwise the
					// shortened form is shown.
					if ( mFullPathShown )
					{
						DisplayFullPath();
					}
					else
					{
						DisplayShortenPath();
					}
					// Raised on every non-null assignment, even when the value is unchanged.
					OnPathChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// The text displayed in the left part of the control. The displayed text might be
		/// different from the full path, because it is shortened when losing focus.
		/// </summary>
		[Description("The displayed text. Note that this text might be the shortened path. You should use the Path property to get the full path. It is not possible to set the Text.")]
		[Category("PathEdit")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return mTextBox.Text;
			}
			set
			{
				// Text cannot be set from outside
			}
		}

		/// <summary>
		/// A flag which controls the user being able to edit the path displayed in the control.
		/// </summary>
		[Description("Controls whether the path in the path control can be changed or not.")]
		[Category("PathEdit")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public bool ReadOnly
		{
			get { return mTextBox.ReadOnly; }
			set { mTextBox.ReadOnly = value; }
		}

		/// <summary>
		/// The flag which controls the visibility of the browse button in the right bottom corner.
		/// </summary>
		[Description("Controls whether the browse button is displayed or not.")]
		[Category("PathEdit")]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		public bool BrowseEnabled
		{
			get { return mBtBrowse.Visible; }
			set
			{
				if (value != BrowseEnabled)
				{
					if (value)
					{
						// Shrinks the text box so it ends mMargin pixels before the button.
						mTextBox.Size = new System.Drawing.Size(Width - mBtBrowse.Width - mMargin, mTextBox.Height);
					}
					else
					{
						mTextBox.Size = new System.Drawing.Size(Width, mTextBox.Height);
					}
					mBtBrowse.Visible = value;
				}
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Overridden in order to assure shortened display of file path after loading.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shortening needs the final width and a created control, which are only present after
			// loading.
			DisplayShortenPath();
		}

		#endregion

		#region Widget events

		/// <summary>
		/// Handles the mTextBox entered event.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_Enter(object sender, EventArgs e)
		{
			// Editing always works on the full path, not the shortened text.
			DisplayFullPath();
		}

		/// <summary>Selects the whole path if the textbox got the focus without the mouse.</summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_GotFocus(object sender, EventArgs e)
		{
			// On focus without mouse, select all text in path textbox.
			if (Control.MouseButtons == MouseButtons.None)
			{
				// Only keyboard focus selects here; a mouse focus is handled in MouseUp so the
				// click does not cancel the selection.
				mTextBox.Select(0, mTextBox.Text.Length);
				mAlreadyFocused = true;
			}
		}

		/// <summary>
		/// Handles the mTextBox leave event.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_Leave(object sender, EventArgs e)
		{
			// Resetting the flag lets the next mouse click select all again.
			mAlreadyFocused = false;
			// Order matters: the edited text must be saved as the full path before the box is
			// overwritten with the shortened form.
			UpdateFullPath();
			DisplayShortenPath();
		}

		/// <summary>
		/// On mouse up, if path edit box doesn't already have focus,
		/// selects all input (first time only).
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_MouseUp(object sender, MouseEventArgs e)
		{                        
			// Select all only on the first click and only if the user did not drag a selection.
			if (!mAlreadyFocused && mTextBox.SelectionLength == 0)
			{
				mAlreadyFocused = true;
				mTextBox.Select(0, mTextBox.Text.Length);
			}
		}

		#region Button events ...

		/// <summary>
		/// Triggers the browse button clicked event.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mBtBrowse_Click(object sender, EventArgs e)
		{
			OnBrowseButtonClicked(e);
		}

		#endregion

		#region Mirror TextBox events ...

		/// <summary>
		/// Distributes the validating event to the user control subscribed clients.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_Validating(object sender, CancelEventArgs e)
		{
			// Forwards the inner box's validation, so cancelling it holds focus under
			// EnablePreventFocusChange.
			this.OnValidating(e);
		}

		/// <summary>
		/// Distributes the validated event to the user control subscribed clients.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_Validated(object sender, EventArgs e)
		{
			this.OnValidated(e);
		}

		/// <summary>
		/// Changing size requires shorten display in control, e.g.
		/// - by form maximizing/resizing or
		/// - by setting <see cref="BrowseEnabled"/> property.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">Event args.</param>
		private void mTextBox_SizeChanged(object sender, EventArgs e)
		{                        
			// While the user edits, the full text is kept and not shortened.
			if (!mTextBox.ContainsFocus)
			{
				DisplayShortenPath();
			}
		}

		#endregion

		#endregion

		#region Implementation

		/// <summary>
		/// (Re-)displays full path from textbox holding shortened path.
		/// </summary>
		private void DisplayFullPath()
		{
			// Clears the tooltip because the full path is now visible in the box.
			mTextBox.Text = mFullPath;
			mToolTip.SetToolTip(mTextBox, string.Empty);
			mFullPathShown = true;
		}

		/// <summary>
		/// Updates internal text representing the full path if visible path had been changed
		/// by user.
		/// </summary>
		private void UpdateFullPath()
		{
			if (mFullPathShown)
			{
				// Whatever the user typed becomes the path; PathChanged is not raised here.
				mFullPath = mTextBox.Text;
				mToolTip.SetToolTip(mTextBox, mFullPath);
			}
		}

		/// <summary>
		/// (Re-)displays shortened path.
		/// </summary>
		private void DisplayShortenPath()
		{
			try
			{
				// Before creation the width is not final. An empty path fits and clears the box.
				if (Created)
				{
					// Deselect all selected text to prevent overflow exception on setting mTextBox.Text.
					mTextBox.SelectedText = string.Empty;
					// Removing the selected text first lowers the length before the new text is
					// set.
					mTextBox.SelectionStart = 0;

					// Display shortened path.
					mTextBox.Text = PathUtil.GetShortenedPath(mFullPath, mTextBox.Font, mTextBox.Width, false);

					// Display full path in tooltip.
					mToolTip.SetToolTip(mTextBox, mFullPath);
					// Only set after the shortened text is in place, so a failure leaves the
					// full-path state.
					mFullPathShown = false;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>Distributes the <see cref="BrowseButtonClicked"/> event.</summary>
		/// <param name="e">Event args.</param>
		protected virtual void OnBrowseButtonClicked(EventArgs e)
		{
			// Listeners are expected to show the dialog and set Path themselves.
			if (BrowseButtonClicked != null)
			{
				BrowseButtonClicked(this, e);
			}
		}

		/// <summary>
		/// Raised only from the Path setter, never by user typing.
		/// </summary>
		protected virtual void OnPathChanged(EventArgs e)
		{
			if (PathChanged != null)
			{
				PathChanged(this, e);
			}
		}

		#endregion

		#region Designer

		/// <summary>
		/// Design-time support for sizing and snap lines.
		/// </summary>
		internal class PathEditDesigner : ControlDesigner
		{
			#region Constructors
			/// <summary>Ctor.</summary>
			public PathEditDesigner()
				: base()
			{
			}
			#endregion

			#region Properties

			/// <summary>The design time selection rules.</summary>
			public override SelectionRules SelectionRules
			{
				get
				{
					// Width only: the height is fixed by the text box and button.
					SelectionRules rules = base.SelectionRules;

					// Enable sizing.
					rules |= SelectionRules.AllSizeable;

					// But disable vertical sizing.
					rules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);

					return rules;
				}
			}

			/// <summary>Gets the snap lines of this control.</summary>
			public override IList SnapLines
			{
				get
				{
					IList snapLines = base.SnapLines;
					// Snap lines for the inner parts are added only when the component is a
					// PathEdit.
					PathEdit c = Component as PathEdit;
					if (c != null)
					{
						snapLines.Add(new SnapLine(SnapLineType.Left, c.mBtBrowse.Left));
						snapLines.Add(new SnapLine(SnapLineType.Right, c.mTextBox.Right));
					}
					return snapLines;
				}
			}
			#endregion
		}

		#endregion
	}
}
