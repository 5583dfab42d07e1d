using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Net;

namespace Vector.UtilityFunctions
{
	/// <summary>
	/// The IPv4 control
	/// </summary>
	/// <remarks>
	/// Small bug fixes and adaptions to .NET 2.0 have been made.
	/// In addition the control has been reimplemented using a textbox, because it was the only control which worked correctly in .NET 2.0.
	/// All other controls suffered from flaws introduced by .NET 2.0.
	/// For instance a 3 stage autoselect which could hardly be disabled.
	/// </remarks>
	/// <example><code>
	/// ipControl1.ClearAdress();
	/// ipControl2.SetFieldFocus(0);
	/// ipControl3.SetFieldRange(0, 127, 233);
	/// </code></example>
	[Designer(typeof(IPv4ControlDesigner))]
	public partial class IPv4Control : TextBox
	{
		/// <summary>The <see cref="ValueChanged"/> event.</summary>
		private EventHandler _valueChanged;

		/// <summary>
		/// The control was initialised.
		/// </summary>
		public IPv4Control()
		{
			// Fake the creation of the font property to make the designer see it as one of the ambient font properties.
			// This makes the designer persist any changes to it, even if we return null to make the property invisible.
			Font = base.Font;
			// Also strip the Text property which could have been accidentally set by a derived class.
			base.Text = string.Empty;
		}

		/// <summary>
		/// Triggers when the <see cref="Value"/> property had changed.
		/// </summary>
		[Category("Property Changed")]
		public event EventHandler ValueChanged
		{
			add
			{
				// Lock-free add: retries until no other thread has swapped the delegate between
				// the read and the exchange.
				EventHandler prev;
				EventHandler curr = _valueChanged;
				do
				{
					prev = curr;
					EventHandler next = (EventHandler)Delegate.Combine(prev, value);
					// CompareExchange returns the value that was actually there; if it differs
					// from prev, another thread won and the loop combines again.
					curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._valueChanged, next, prev);
				} while (curr != prev);
			}
			remove
			{
				// Same retry loop as add, so a concurrent add is not lost by a remove.
				EventHandler prev;
				EventHandler curr = _valueChanged;
				do
				{
					prev = curr;
					EventHandler next = (EventHandler)Delegate.Remove(prev, value);
					curr = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._valueChanged, next, prev);
				} while (curr != prev);
			}
		}

		/// <summary>
		/// Calll the <see cref="ValueChanged"/> event.
		/// </summary>
		protected void OnValueChanged()
		{
			// The field is read twice, so a handler removed on another thread between the check
			// and the call could leave it null.
			if (_valueChanged != null)
			{
				_valueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the <see cref="IPAddress"/> from the control.
		/// </summary>
		/// <value>One of the <see cref="IPAddress"/> constants or <see cref="IPAddress.None"/> if there was no valid address recognized.</value>
		[Category("IPv4Control"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPAddress Value
		{
			get
			{
				// Text is read from base because the public Text override always returns an empty
				// string.
				IPAddress ip = IPAddress.None;
				if (!IPAddress.TryParse(base.Text, out ip))
				{
					// TryParse sets the out value to null on failure, so None is restored here.
					ip = IPAddress.None;
				}
				return ip;
			}
			set
			{
				// A null value clears the control instead of throwing.
				string newText = value != null ? value.ToString() : "";
				// The event is raised only on a real change; setting base.Text may also raise it
				// again through OnTextChanged.
				if (base.Text != newText)
				{
					base.Text = newText;
					OnValueChanged();
				}
			}
		}

		/// <summary>
		/// Gets a value whether the control is blank or not.
		/// </summary>
		/// <value><tt>true</tt> if all four fields of the control are empty; otherwise, <tt>false</tt>.</value>
		/// <remarks>
		/// A control is blank if it does not contain any text or only place holders.
		/// </remarks>
		[Category("IPv4Control"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsBlank
		{
			get
			{
				// With no handle yet there is nothing to query, so the control counts as blank.
				return !IsHandleCreated || Win32.SendMessage(Handle, Win32.IPM_ISBLANK, IntPtr.Zero, IntPtr.Zero) != IntPtr.Zero;
			}
		}

		/// <summary>
		/// Clears the address in the control.
		/// </summary>
		/// <remarks>This method clears the address by clearing all fields in the control. A subsequent call to the GetAddress method will return all fields empty.</remarks>
		public void ClearAdress()
		{
			if (IsHandleCreated)
			{
				// Before the handle exists the call does nothing; nothing is queued for later.
				Win32.SendMessage(Handle, Win32.IPM_CLEARADDRESS, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Sets text selection in a specified field in the control.
		/// </summary>
		/// <param name="field">The field that has text selection.</param>
		/// <remarks>
		/// This method highlights the text in the specified field by setting the text selection to include all of the text in that field.
		/// If field is 0, then the text selection is set to the first field.
		/// If field is 3, then the text selection is set to the last field.
		/// The range check is not performed, so you need to be careful not to specify values that are out of range.
		/// </remarks>
		public void SetFieldFocus(byte field)
		{
			if (IsHandleCreated)
			{
				// The field index is passed unchecked as wParam.
				Win32.SendMessage(Handle, Win32.IPM_SETFOCUS, new IntPtr(field), IntPtr.Zero);
			}
		}

		/// <summary>
		/// Sets the range for a specified field in the control.
		/// </summary>
		/// <param name="field">The field for which to set the range.</param>
		/// <param name="lower">The lower limit of the range for the specified field.</param>
		/// <param name="upper">The upper limit of the range for the specified field.</param>
		/// <remarks>
		/// This method sets the range of text that is valid in the specified field.
		/// The lower and upper parameters are byte values that specify a forward (increasing from left to right) range of 0-255.
		/// If the contents of the specified field exceed the lower limit but are below the upper limit,
		/// there are no invalid values and the user input is accepted.
		/// If the user types a value that is below the lower limit of the range or exceeds the upper limit of the range,
		/// the user input is considered invalid. The control changes the text to the nearest limit of the range.
		/// If the specified field is 0, the range applies to the first field.
		/// If the specified field is 1, the range applies to the second field, and so on.
		/// If the specified field does not exist, no action is taken.
		/// </remarks>
		public void SetFieldRange(byte field, byte lower, byte upper)
		{
			if (IsHandleCreated)
			{
				// Packs both limits into one word, e.g. lower 10 and upper 200 give 200 << 8 | 10
				// = 0xC80A.
				int range = MakeIPRange(lower, upper);
				Win32.SendMessage(Handle, Win32.IPM_SETRANGE, new IntPtr(field), new IntPtr(range));
			}
		}

		/// <summary>
		/// Required to create the control by the base class.
		/// </summary>
		/// <value>The initialision parameters.</value>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams ret = base.CreateParams;
				// Swapping the class name makes the TextBox wrapper host the native IP address
				// control.
				ret.ClassName = "SysIPAddress32"; // IPAddress class provided from windows common controls
				// The style is replaced, not ORed, so no edit-control styles from the base remain.
				ret.Style = 0x40000000 | 0x10000000 | 0x00010000; // CHILD | VISIBLE | TABSTOP;
				ret.ExStyle = 0x00000000 | 0x00000200 | 0x00000004; // CLIENTEDGE | NOPARENTNOTIFY;
				return ret;
			}
		}

		/// <summary>
		/// Sets the current state.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Handle is read directly, so a change before the handle exists creates it here.
			Win32.EnableWindow(Handle, Enabled);
		}

		/// <summary>
		/// Checks whether a keyboard key is an input key used by the edit control in the text control.
		/// </summary>
		/// <param name="keyData">One of the System.Windows.Forms.Keys values that represents the keyboard key to evaluate.</param>
		/// <returns>
		/// true if the specified key is an input key; otherwise, false.
		/// </returns>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				// Left and Right are kept as input keys so the arrows move between fields instead
				// of changing focus.
				case Keys.Left:
				case Keys.Right:
					return true;
				default:
					return base.IsInputKey(keyData);
			}
		}

		/// <summary>
		/// Gets the default minimum size of the control.
		/// </summary>
		protected override Size DefaultMinimumSize
		{
			get
			{
				// The minimum is two pixels narrower than the default size.
				return new Size(140, 20);
			}
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(142, 20);
			}
		}

		/// <summary>
		/// Gets or sets the current font.
		/// </summary>
		/// <value>The font.</value>
		/// <remarks>
		/// Here only the font of the edit controls of the <see cref="IPv4Control"/> can be 
		/// changed. Changing the font of the <see cref="IPv4Control"/> itself has no effect.
		/// </remarks>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				// A clone is stored so later changes to the caller's font object do not reach the
				// control; a null value throws.
				base.Font = (Font)value.Clone();
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.TextChanged"/> event.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// Every text change raises ValueChanged, including edits the user types.
			OnValueChanged();
		}

		/// <summary>
		/// @copydoc "Vector.UtilityFunctions.IPv4Control.MaxLength"
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int MaxLength
		{
			get
			{
				return 15;
			}
			set
			{
			}
		}

		/// <summary>
		/// @copydoc "Vector.UtilityFunctions.IPv4Control.Multiline"
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Multiline
		{
			get
			{
				return false;
			}
			set
			{
				// Any assignment forces single line.
				base.Multiline = false;
			}
		}

		/// <summary>
		/// @copydoc "Vector.UtilityFunctions.IPv4Control.ShortcutsEnabled"
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool ShortcutsEnabled
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>Always an empty string, setting the text has no effect.</value>
		/// <remarks>
		/// Setting the text has no effect.
		/// Additionally the text is initially stripped of anything that has accidentally been put
		/// there by derived classes.
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Hiding Text keeps callers on Value; base.Text still holds the real content.
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// @copydoc "Vector.UtilityFunctions.IPv4Control.Lines"
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] Lines
		{
			get
			{
				// Returns null, not an empty array.
				return null;
			}
			set
			{
			}
		}

		/// <summary>Prepare a value containing a lower and upper value for the message content.</summary>
		/// <param name="lower">The lower limit of the range for the specified field.</param>
		/// <param name="upper">The upper limit of the range for the specified field.</param>
		/// <returns>A message resulting from the conversion of the two values.</returns>
		private static short MakeIPRange(byte lower, byte upper)
		{
			// The result is cast to short, so an upper limit of 128 or more gives a negative
			// value, which sign-extends when widened to int.
			return (short)(upper << 8 | lower);
		}

		#region Designer

		/// <summary>
		/// Design time support for the <see cref="IPv4Control"/>.
		/// </summary>
		internal class IPv4ControlDesigner : ControlDesigner
		{
			/// <summary>Ctor.</summary>
			public IPv4ControlDesigner()
			{
			}

			/// <summary>Gets the designer verbs for this control.</summary>
			/// <value>Always an empty collection.</value>
			public override DesignerVerbCollection Verbs
			{
				get
				{
					// A new empty collection each time, so no designer verbs are offered.
					DesignerVerbCollection verbs = new DesignerVerbCollection();
					return verbs;
				}
			}
		}

		#endregion
	}
}
