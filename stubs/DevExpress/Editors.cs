// Stand-in for DevExpress XtraEditors (editors, repository items, view infos, painters and the editor
// registry): only the types and members that Vector.UtilityFunctions uses, with plain state-based
// behaviour and plain text-and-rectangle drawing. Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { MiddleCenter }

	/// <summary>
	/// An editor. Its Properties, view info and painter come from the EditorClassInfo registered
	/// under its EditorTypeName, or from the repository item that made it.
	/// </summary>
	public class BaseEdit : Control
	{
		private RepositoryItem mProperties;
		private BaseEditViewInfo mViewInfo;
		private object mEditValue;

		/// <summary>Set by a grid or tree list hosting the editor: gets the keys no handler took.</summary>
		internal Action<KeyEventArgs> OwnerKeyDown;

		/// <summary>True once the user changed the value.</summary>
		internal bool IsModified;

		public BaseEdit()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
		}

		public virtual string EditorTypeName { get { return null; } }

		public RepositoryItem Properties
		{
			get { return mProperties ?? (mProperties = (RepositoryItem)Activator.CreateInstance(EditorRegistrationInfo.Default.Editors[EditorTypeName].PropertiesType)); }
		}

		internal void SetProperties(RepositoryItem item)
		{
			mProperties = item;
			mViewInfo = null;
			PerformLayout();
		}

		public virtual object EditValue
		{
			get { return mEditValue; }
			set { mEditValue = value; Invalidate(); }
		}

		/// <summary>The view info, calculated for the current bounds and value.</summary>
		protected internal BaseEditViewInfo ViewInfo
		{
			get
			{
				mViewInfo = mViewInfo ?? Properties.CreateViewInfo();
				mViewInfo.Bounds = ClientRectangle;
				mViewInfo.EditValue = EditValue;
				mViewInfo.PaintAppearance = new AppearanceObject { BackColor = BackColor, ForeColor = ForeColor, Font = Font };
				mViewInfo.CalcViewInfo(null);
				return mViewInfo;
			}
		}

		/// <summary>Selects the editor's text; only text editors have any.</summary>
		public virtual void SelectAll() { }

		/// <summary>Makes the typed text the EditValue; only text editors have any.</summary>
		internal virtual void CommitText() { }

		/// <summary>A click at the point (a button press, a check box toggle).</summary>
		internal virtual void ProcessClick(Point point) { }

		/// <summary>The mouse down that opened the editor, at the point in its host's coordinates.</summary>
		internal void ProcessMouseDown(Point point) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, point.X - Left, point.Y - Top, 0)); }

		/// <summary>A key the host forwards to the editor, as if typed into it.</summary>
		internal void ProcessKey(KeyEventArgs e) { OnKeyDown(e); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (GraphicsCache cache = new GraphicsCache(e.Graphics))
			{
				Properties.Painter.Draw(new ControlGraphicsInfoArgs(ViewInfo, cache, ClientRectangle));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ProcessClick(e.Location);
		}

		/// <summary>KeyDown handlers first, then the host, even when a handler closed the editor.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			Action<KeyEventArgs> owner = OwnerKeyDown;
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				owner?.Invoke(e);
			}
		}
	}

	/// <summary>A text editor: the text is typed into a text box laid over MaskBoxRect.</summary>
	public class TextEdit : BaseEdit
	{
		private readonly MaskBox mMaskBox = new MaskBox();
		private bool mTextTyped;
		private bool mShowingValue;

		public TextEdit()
		{
			mMaskBox.BorderStyle = BorderStyle.None;
			Controls.Add(mMaskBox);
			mMaskBox.KeyDown += (sender, e) => OnKeyDown(e);
			mMaskBox.TextChanged += (sender, e) => mTextTyped |= !mShowingValue;
			mMaskBox.Enter += (sender, e) => ShowValue(((RepositoryItemTextEdit)Properties).EditFormat);
			mMaskBox.Validating += (sender, e) => { CommitText(); ShowValue(((RepositoryItemTextEdit)Properties).DisplayFormat); };
		}

		public override string EditorTypeName { get { return "TextEdit"; } }

		public override string Text { get { return mMaskBox.Text; } set { mMaskBox.Text = value; } }

		public int SelectionStart { get { return mMaskBox.SelectionStart; } set { mMaskBox.SelectionStart = value; } }

		public int SelectionLength { get { return mMaskBox.SelectionLength; } set { mMaskBox.SelectionLength = value; } }

		public override void SelectAll() { mMaskBox.SelectAll(); }

		public override object EditValue
		{
			get { return base.EditValue; }
			set
			{
				base.EditValue = value;
				ShowValue(mMaskBox.Focused ? ((RepositoryItemTextEdit)Properties).EditFormat : ((RepositoryItemTextEdit)Properties).DisplayFormat);
			}
		}

		/// <summary>The typed text becomes the EditValue: a ParseEditValue handler's value, else the text.</summary>
		internal override void CommitText()
		{
			if (!mTextTyped)
			{
				return;
			}
			ConvertEditValueEventArgs e = new ConvertEditValueEventArgs(mMaskBox.Text);
			((RepositoryItemTextEdit)Properties).RaiseParseEditValue(this, e);
			base.EditValue = e.Handled ? e.Value : mMaskBox.Text;
			mTextTyped = false;
			IsModified = true;
		}

		/// <summary>Types the character over the selection, as a key press in the text box would.</summary>
		internal void TypeChar(char c)
		{
			if (mMaskBox.Visible && !mMaskBox.ReadOnly)
			{
				mMaskBox.Focus();
				mMaskBox.SelectedText = c.ToString();
			}
		}

		private void ShowValue(FormatInfo format)
		{
			mShowingValue = true;
			mMaskBox.Text = format.GetDisplayText(base.EditValue);
			mShowingValue = false;
			mTextTyped = false;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			TextEditViewInfo viewInfo = (TextEditViewInfo)ViewInfo;
			RepositoryItemButtonEdit buttonItem = Properties as RepositoryItemButtonEdit;
			mMaskBox.Bounds = viewInfo.MaskBoxRect;
			// The text box shows the text, so the painter draws none under it.
			viewInfo.DisplayText = viewInfo.MaskBoxRect.IsEmpty ? null : string.Empty;
			mMaskBox.Visible = !viewInfo.MaskBoxRect.IsEmpty;
			mMaskBox.ReadOnly = Properties.ReadOnly || (buttonItem != null && buttonItem.TextEditStyle == TextEditStyles.DisableTextEditor);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (mMaskBox.Visible)
			{
				mMaskBox.Focus();
			}
		}

		/// <summary>A text box that lets the editor see Tab and Escape too.</summary>
		private class MaskBox : TextBox
		{
			protected override bool IsInputKey(Keys keyData)
			{
				Keys key = keyData & Keys.KeyCode;
				return key == Keys.Tab || key == Keys.Escape || base.IsInputKey(keyData);
			}
		}
	}

	/// <summary>A text editor with buttons laid out from its right edge.</summary>
	public class ButtonEdit : TextEdit
	{
		public override string EditorTypeName { get { return "ButtonEdit"; } }

		/// <summary>Presses an enabled button: the item raises ButtonPressed with this editor as sender.</summary>
		public void PerformClick(EditorButton button)
		{
			if (button.Enabled)
			{
				((RepositoryItemButtonEdit)Properties).RaiseButtonPressed(this, new ButtonPressedEventArgs(button));
			}
		}

		internal override void ProcessClick(Point point)
		{
			EditHitInfo hitInfo = ViewInfo.CalcHitInfo(point);
			if (hitInfo.Button != null)
			{
				PerformClick(hitInfo.Button);
			}
		}
	}

	/// <summary>A button editor with a popup; the stand-in keeps only whether the popup is open.</summary>
	public class PopupBaseEdit : ButtonEdit
	{
		public bool IsPopupOpen { get; private set; }

		public void ShowPopup() { IsPopupOpen = true; }
	}

	public class PopupBaseAutoSearchEdit : PopupBaseEdit
	{
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
	}

	/// <summary>A check box; a click toggles it unless the item is read-only.</summary>
	public class CheckEdit : BaseEdit
	{
		public override string EditorTypeName { get { return "CheckEdit"; } }

		public bool Checked
		{
			get { return EditValue is bool && (bool)EditValue; }
			set
			{
				if (value != Checked)
				{
					EditValue = value;
					IsModified = true;
					((RepositoryItemCheckEdit)Properties).RaiseCheckedChanged(this);
				}
			}
		}

		internal override void ProcessClick(Point point)
		{
			if (!Properties.ReadOnly)
			{
				Checked = !Checked;
			}
		}
	}
	/// <summary>The rows a grid or tree list shows: an IList, followed through ListChanged where it is an IBindingList.</summary>
	internal class BoundList
	{
		private readonly Action mChanged;
		private IBindingList mBindingList;

		internal BoundList(Action changed) { mChanged = changed; }

		internal object Source { get; private set; }
		internal IList List { get { return Source as IList; } }

		internal void Bind(object source)
		{
			if (mBindingList != null)
			{
				mBindingList.ListChanged -= OnListChanged;
			}
			Source = source;
			mBindingList = source as IBindingList;
			if (mBindingList != null)
			{
				mBindingList.ListChanged += OnListChanged;
			}
			mChanged();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e) { mChanged(); }
	}

	/// <summary>What a grid and a tree list share: their in-place editor, its keys and the cell drawing.</summary>
	internal static class InplaceEditor
	{
		/// <summary>Raises ShowingEditor; true when no handler cancelled.</summary>
		internal static bool ShowingEditorAllows(object sender, CancelEventHandler showingEditor)
		{
			CancelEventArgs e = new CancelEventArgs();
			showingEditor?.Invoke(sender, e);
			return !e.Cancel;
		}

		/// <summary>Makes the item's editor, shows it over the cell with the value and focuses it.</summary>
		internal static BaseEdit Show(Control host, RepositoryItem item, Rectangle bounds, object value, Action<KeyEventArgs> keyDown)
		{
			BaseEdit editor = item.CreateEditor();
			editor.EditValue = value;
			editor.Bounds = bounds;
			editor.OwnerKeyDown = keyDown;
			host.Controls.Add(editor);
			editor.Focus();
			return editor;
		}

		/// <summary>Takes the editor away; it is disposed once its own events have returned.</summary>
		internal static void Hide(Control host, BaseEdit editor)
		{
			bool hadFocus = editor.ContainsFocus;
			editor.OwnerKeyDown = null;
			host.Controls.Remove(editor);
			if (hadFocus)
			{
				host.Focus();
			}
			if (host.IsHandleCreated)
			{
				host.BeginInvoke(new Action(editor.Dispose));
			}
			else
			{
				editor.Dispose();
			}
		}

		/// <summary>Enter, with any modifier, closes and commits; Escape drops the edit.</summary>
		internal static void ProcessEditorKey(KeyEventArgs e, Action close, Action hide)
		{
			if (e.KeyCode == Keys.Enter)
			{
				close();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				hide();
			}
		}

		/// <summary>A key that types a character: it opens the editor of a focused cell.</summary>
		internal static bool IsTypingKey(KeyEventArgs e)
		{
			Keys key = e.KeyCode;
			return !e.Control && !e.Alt && ((key >= Keys.D0 && key <= Keys.Z) || (key >= Keys.NumPad0 && key <= Keys.Divide) || key == Keys.Space || (key >= Keys.OemSemicolon && key <= Keys.Oem102));
		}

		internal static void DrawHeader(Graphics graphics, string caption, Rectangle bounds)
		{
			graphics.FillRectangle(SystemBrushes.Control, bounds);
			graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			TextRenderer.DrawText(graphics, caption, Control.DefaultFont, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		/// <summary>Paints the view info with the appearance, its bounds moved by the offset.</summary>
		internal static void DrawCell(GraphicsCache cache, BaseEditViewInfo viewInfo, BaseEditPainter painter, AppearanceObject appearance, Point offset)
		{
			viewInfo.PaintAppearance = appearance;
			System.Drawing.Drawing2D.GraphicsState state = cache.Graphics.Save();
			cache.Graphics.TranslateTransform(offset.X, offset.Y);
			painter.Draw(new ControlGraphicsInfoArgs(viewInfo, cache, viewInfo.Bounds));
			cache.Graphics.Restore(state);
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Ellipsis, Delete, Glyph }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum StyleIndeterminate { Grayed }

	public enum CheckStyles { Style16 }

	public enum ExceptionMode { DisplayError, Ignore }

	public class EditorButton
	{
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
			Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
		{
			Kind = kind;
			Caption = caption;
			Width = width;
			Enabled = enabled;
			Visible = visible;
			Shortcut = shortcut;
		}

		public ButtonPredefines Kind { get; }
		public string Caption { get; }
		public int Width { get; }
		public bool Enabled { get; set; }
		public bool Visible { get; set; }
		public KeyShortcut Shortcut { get; }

		/// <summary>The button's place in its collection.</summary>
		public int Index { get; internal set; }
	}

	public class EditorButtonCollection : Collection<EditorButton>
	{
		public void AddRange(EditorButton[] buttons)
		{
			foreach (EditorButton button in buttons)
			{
				Add(button);
			}
		}

		protected override void InsertItem(int index, EditorButton item)
		{
			base.InsertItem(index, item);
			for (int i = 0; i < Count; i++)
			{
				this[i].Index = i;
			}
		}
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class ConvertEditValueEventArgs : EventArgs
	{
		public ConvertEditValueEventArgs(object value) { Value = value; }
		public object Value { get; set; }
		public bool Handled { get; set; }
	}

	public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

	public class BaseContainerValidateEditorEventArgs : EventArgs
	{
		public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
		public object Value { get; set; }
		public bool Valid { get; set; } = true;
	}

	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	public class InvalidValueExceptionEventArgs : EventArgs
	{
		public ExceptionMode ExceptionMode { get; set; }
	}

	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>The settings of an editor; it makes its editor and view info from the registry.</summary>
	public abstract class RepositoryItem : Component, ISupportInitialize
	{
		public abstract string EditorTypeName { get; }
		public string Name { get; set; }
		public bool ReadOnly { get; set; }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

		internal BaseEditPainter Painter { get { return EditorRegistrationInfo.Default.Editors[EditorTypeName].Painter; } }

		internal BaseEdit CreateEditor()
		{
			BaseEdit editor = (BaseEdit)Activator.CreateInstance(EditorRegistrationInfo.Default.Editors[EditorTypeName].EditorType);
			editor.SetProperties(this);
			return editor;
		}

		internal BaseEditViewInfo CreateViewInfo()
		{
			return (BaseEditViewInfo)Activator.CreateInstance(EditorRegistrationInfo.Default.Editors[EditorTypeName].ViewInfoType, this);
		}

		/// <summary>The value as a cell shows it.</summary>
		internal virtual string GetDisplayText(object value) { return Convert.ToString(value); }

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public override string EditorTypeName { get { return "TextEdit"; } }
		public FormatInfo EditFormat { get; } = new FormatInfo();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();

		internal override string GetDisplayText(object value) { return DisplayFormat.GetDisplayText(value); }

		public event ConvertEditValueEventHandler ParseEditValue;

		internal void RaiseParseEditValue(object sender, ConvertEditValueEventArgs e) { ParseEditValue?.Invoke(sender, e); }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public override string EditorTypeName { get { return "ButtonEdit"; } }
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public TextEditStyles TextEditStyle { get; set; }

		public event ButtonPressedEventHandler ButtonPressed;

		internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) { ButtonPressed?.Invoke(sender, e); }
	}

	public abstract class RepositoryItemPopupBase : RepositoryItemButtonEdit
	{
		public KeyShortcut CloseUpKey { get; set; } = new KeyShortcut(Keys.F4);
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase
	{
		public override string EditorTypeName { get { return "ComboBoxEdit"; } }
		public List<object> Items { get; } = new List<object>();
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		public override string EditorTypeName { get { return "CheckEdit"; } }
		public StyleIndeterminate NullStyle { get; set; }
		public CheckStyles CheckStyle { get; set; }

		public event EventHandler CheckedChanged;

		internal void RaiseCheckedChanged(object sender) { CheckedChanged?.Invoke(sender, EventArgs.Empty); }
	}

	public class RepositoryItemTrackBar : RepositoryItem
	{
		public override string EditorTypeName { get { return "TrackBarControl"; } }
	}

	public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
	{
		public override string EditorTypeName { get { return "HyperLinkEdit"; } }
	}
}

namespace DevExpress.XtraEditors.Registrator
{
	public class EditorClassInfo
	{
		public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible)
		{
			Name = name;
			EditorType = editorType;
			PropertiesType = propertiesType;
			ViewInfoType = viewInfoType;
			Painter = painter;
		}

		public string Name { get; }
		public Type EditorType { get; }
		public Type PropertiesType { get; }
		public Type ViewInfoType { get; }
		public BaseEditPainter Painter { get; }
	}

	public class EditorClassInfoCollection : List<EditorClassInfo>
	{
		/// <summary>The entry registered last under the name.</summary>
		public EditorClassInfo this[string name] { get { return FindLast(info => info.Name == name); } }
	}

	/// <summary>The registry of editors, holding the built-in ones from the start.</summary>
	public class EditorRegistrationInfo
	{
		private EditorRegistrationInfo()
		{
			Editors.Add(new EditorClassInfo("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), true));
			Editors.Add(new EditorClassInfo("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new TextEditPainter(), true));
			Editors.Add(new EditorClassInfo("ComboBoxEdit", typeof(PopupBaseAutoSearchEdit), typeof(RepositoryItemComboBox), typeof(ButtonEditViewInfo), new TextEditPainter(), true));
			Editors.Add(new EditorClassInfo("HyperLinkEdit", typeof(TextEdit), typeof(RepositoryItemHyperLinkEdit), typeof(TextEditViewInfo), new TextEditPainter(), true));
			Editors.Add(new EditorClassInfo("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new BaseEditPainter(), true));
			Editors.Add(new EditorClassInfo("TrackBarControl", typeof(BaseEdit), typeof(RepositoryItemTrackBar), typeof(TrackBarViewInfo), new BaseEditPainter(), true));
		}

		public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

		public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class UserRepositoryItemAttribute : Attribute
	{
		public UserRepositoryItemAttribute(string registerMethodName) { }
	}
}

namespace DevExpress.XtraEditors.ViewInfo
{
	public enum EditHitTest { None, Button, ReadOnlyButton, MinusButton }

	public class EditHitInfo
	{
		public EditHitTest HitTest { get; internal set; }
		internal EditorButton Button;
	}

	/// <summary>What an editor shows and where: calculated for Bounds by CalcViewInfo.</summary>
	public class BaseEditViewInfo
	{
		public BaseEditViewInfo(RepositoryItem item) { Item = item; }

		public RepositoryItem Item { get; }
		public Rectangle Bounds { get; set; }
		public object EditValue { get; set; }
		public AppearanceObject PaintAppearance { get; set; } = new AppearanceObject();
		public ObjectState State { get; set; }
		public bool ShowErrorIcon { get; set; }
		public string ErrorIconText { get; set; }
		public bool FillBackground { get; set; }

		/// <summary>The text shown: the host's display text, else the formatted value.</summary>
		internal string DisplayText;

		public virtual void CalcViewInfo(Graphics g) { }

		public virtual EditHitInfo CalcHitInfo(Point point) { return new EditHitInfo(); }
	}

	public class TextEditViewInfo : BaseEditViewInfo
	{
		public TextEditViewInfo(RepositoryItem item) : base(item) { }

		/// <summary>The text area; empty when no text is shown.</summary>
		public Rectangle MaskBoxRect { get; set; }

		public override void CalcViewInfo(Graphics g)
		{
			MaskBoxRect = Bounds.Width > 0 ? Bounds : Rectangle.Empty;
		}
	}

	public class EditorButtonObjectInfo
	{
		internal EditorButtonObjectInfo(EditorButton button, Rectangle bounds, ObjectState state)
		{
			Button = button;
			Bounds = bounds;
			State = state;
		}

		public EditorButton Button { get; }
		public Rectangle Bounds { get; }
		public ObjectState State { get; set; }
	}

	/// <summary>Lays out the visible buttons in order, ending at the right edge; the text takes the rest.</summary>
	public class ButtonEditViewInfo : TextEditViewInfo
	{
		private const int cDefaultButtonWidth = 18;

		public ButtonEditViewInfo(RepositoryItem item) : base(item) { }

		public List<EditorButtonObjectInfo> RightButtons { get; private set; } = new List<EditorButtonObjectInfo>();

		/// <summary>Whether the buttons are drawn; the grid hides them as the column's ShowButtonMode says.</summary>
		internal bool ShowButtons = true;

		public override void CalcViewInfo(Graphics g)
		{
			RepositoryItemButtonEdit item = (RepositoryItemButtonEdit)Item;
			List<EditorButtonObjectInfo> previous = RightButtons;
			List<EditorButton> buttons = item.Buttons.Where(button => button.Visible).ToList();
			int left = Bounds.Right - buttons.Sum(button => ButtonWidth(button));
			RightButtons = new List<EditorButtonObjectInfo>();
			foreach (EditorButton button in buttons)
			{
				EditorButtonObjectInfo old = previous.Find(info => info.Button == button);
				ObjectState state = old != null ? old.State : (button.Enabled ? ObjectState.Normal : ObjectState.Disabled);
				RightButtons.Add(new EditorButtonObjectInfo(button, new Rectangle(left + RightButtons.Sum(info => info.Bounds.Width), Bounds.Y, ButtonWidth(button), Bounds.Height), state));
			}
			left = Math.Max(left, Bounds.X);
			MaskBoxRect = item.TextEditStyle == TextEditStyles.HideTextEditor || left == Bounds.X ? Rectangle.Empty : new Rectangle(Bounds.X, Bounds.Y, left - Bounds.X, Bounds.Height);
		}

		private static int ButtonWidth(EditorButton button) { return button.Width > 0 ? button.Width : cDefaultButtonWidth; }

		public override EditHitInfo CalcHitInfo(Point point)
		{
			EditorButtonObjectInfo hit = RightButtons.Find(info => info.Bounds.Contains(point));
			return new EditHitInfo
			{
				HitTest = hit == null ? EditHitTest.None : (Item.ReadOnly ? EditHitTest.ReadOnlyButton : EditHitTest.Button),
				Button = hit?.Button
			};
		}
	}

	public class CheckEditViewInfo : BaseEditViewInfo
	{
		public CheckEditViewInfo(RepositoryItem item) : base(item) { }

		public bool AllowOverridedState { get; set; }
		public ObjectState OverridedState { get; set; }

		/// <summary>The 13 x 13 box in the middle of the bounds.</summary>
		internal Rectangle CheckRect;

		public override void CalcViewInfo(Graphics g)
		{
			CheckRect = new Rectangle(Bounds.X + (Bounds.Width - 13) / 2, Bounds.Y + (Bounds.Height - 13) / 2, 13, 13);
		}
	}

	public class TrackBarViewInfo : BaseEditViewInfo
	{
		public TrackBarViewInfo(RepositoryItem item) : base(item) { }
	}
}

namespace DevExpress.XtraEditors.Drawing
{
	/// <summary>Draws a view info: its content, then its buttons and the error mark.</summary>
	public class BaseEditPainter
	{
		public void Draw(ControlGraphicsInfoArgs info)
		{
			DrawContent(info);
			BaseEditViewInfo viewInfo = info.ViewInfo;
			ButtonEditViewInfo buttonInfo = viewInfo as ButtonEditViewInfo;
			if (buttonInfo != null && buttonInfo.ShowButtons)
			{
				foreach (EditorButtonObjectInfo button in buttonInfo.RightButtons)
				{
					info.Graphics.FillRectangle(SystemBrushes.Control, button.Bounds);
					info.Graphics.DrawRectangle(SystemPens.ControlDark, button.Bounds.X, button.Bounds.Y, button.Bounds.Width - 1, button.Bounds.Height - 1);
					DrawText(info, ButtonText(button.Button), button.State == ObjectState.Disabled ? SystemColors.GrayText : SystemColors.ControlText, button.Bounds);
				}
			}
			if (viewInfo.ShowErrorIcon)
			{
				Rectangle mark = new Rectangle(viewInfo.Bounds.X + 2, viewInfo.Bounds.Y + 2, 12, 12);
				info.Graphics.FillRectangle(Brushes.Red, mark);
				DrawText(info, "!", Color.White, mark);
			}
		}

		/// <summary>A check box for check editors, else the text over the back colour.</summary>
		protected virtual void DrawContent(ControlGraphicsInfoArgs info)
		{
			BaseEditViewInfo viewInfo = info.ViewInfo;
			CheckEditViewInfo checkInfo = viewInfo as CheckEditViewInfo;
			if (checkInfo == null)
			{
				info.Cache.FillRectangle(viewInfo.PaintAppearance.GetBackBrush(info.Cache), viewInfo.Bounds);
				DrawDisplayText(info, viewInfo.Bounds);
				return;
			}
			bool disabled = (checkInfo.AllowOverridedState ? checkInfo.OverridedState : checkInfo.State) == ObjectState.Disabled;
			info.Graphics.FillRectangle(disabled ? SystemBrushes.Control : SystemBrushes.Window, checkInfo.CheckRect);
			info.Graphics.DrawRectangle(disabled ? SystemPens.GrayText : SystemPens.WindowText, checkInfo.CheckRect);
			if (true.Equals(checkInfo.EditValue))
			{
				DrawText(info, "X", disabled ? SystemColors.GrayText : SystemColors.WindowText, checkInfo.CheckRect);
			}
		}

		/// <summary>The button's caption, or a sign for its kind.</summary>
		private static string ButtonText(EditorButton button)
		{
			return !string.IsNullOrEmpty(button.Caption) ? button.Caption : button.Kind == ButtonPredefines.Delete ? "X" : "...";
		}

		/// <summary>The display text (the host's, else the item's formatted value) in the bounds, right of the error mark if one is shown.</summary>
		internal static void DrawDisplayText(ControlGraphicsInfoArgs info, Rectangle bounds)
		{
			BaseEditViewInfo viewInfo = info.ViewInfo;
			int left = viewInfo.ShowErrorIcon ? Math.Max(bounds.Left, viewInfo.Bounds.X + 16) : bounds.Left;
			DrawText(info, viewInfo.DisplayText ?? viewInfo.Item.GetDisplayText(viewInfo.EditValue), viewInfo.PaintAppearance.ForeColor, Rectangle.FromLTRB(left, bounds.Top, bounds.Right, bounds.Bottom));
		}

		internal static void DrawText(ControlGraphicsInfoArgs info, string text, Color color, Rectangle bounds)
		{
			TextRenderer.DrawText(info.Graphics, text, info.ViewInfo.PaintAppearance.Font, bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}

	/// <summary>Draws the back colour and the text in MaskBoxRect.</summary>
	public class TextEditPainter : BaseEditPainter
	{
		protected override void DrawContent(ControlGraphicsInfoArgs info)
		{
			TextEditViewInfo viewInfo = (TextEditViewInfo)info.ViewInfo;
			if (!viewInfo.MaskBoxRect.IsEmpty)
			{
				info.Cache.FillRectangle(viewInfo.PaintAppearance.GetBackBrush(info.Cache), viewInfo.MaskBoxRect);
				DrawDisplayText(info, viewInfo.MaskBoxRect);
			}
		}
	}
}
