// Stand-in for DevExpress (DevExpress.Utils and its sub-namespaces, DevExpress.LookAndFeel): only the
// types and members that Vector.UtilityFunctions uses, with plain state-based behaviour and plain
// text-and-rectangle drawing. Not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.ToolTip;
using DevExpress.Utils.ToolTip.ViewInfo;

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Style3D }

	/// <summary>Look-and-feel settings; kept as state, the stand-in draws one plain style.</summary>
	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; }
		public bool UseDefaultLookAndFeel { get; set; } = true;
		public bool UseWindowsXPTheme { get; set; }
	}
}

namespace DevExpress.Utils
{
	public enum DefaultBoolean { Default, True, False }

	public enum HKeyPrefix { None, Show }

	public enum EditorShowMode { Default, MouseDown, MouseUp, MouseDownFocused }

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; }
	}

	public class TextOptions
	{
		public static readonly TextOptions DefaultOptionsMultiLine = new TextOptions();
		public HKeyPrefix HotkeyPrefix { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
	}

	public class AppearanceObject
	{
		private Font mFont;

		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get { return mFont ?? Control.DefaultFont; } set { mFont = value; } }
		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();

		public Brush GetBackBrush(GraphicsCache cache) { return cache.GetSolidBrush(BackColor); }

		public Pen GetBackPen(GraphicsCache cache) { return cache.GetPen(BackColor); }

		/// <summary>A wrapping format that shows or hides hot-key prefixes as TextOptions says.</summary>
		public StringFormat GetStringFormat(TextOptions options)
		{
			return new StringFormat { HotkeyPrefix = TextOptions.HotkeyPrefix == HKeyPrefix.Show ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None };
		}

		public SizeF CalcTextSize(GraphicsCache cache, StringFormat format, string text, int width)
		{
			return cache.Graphics.MeasureString(text, Font, width, format);
		}

		/// <summary>
		/// Only BackColor, ForeColor and the explicitly set font are copied, so Options and
		/// TextOptions start fresh in the copy; DevExpress's Clone copies all appearance settings.
		/// </summary>
		internal AppearanceObject Clone()
		{
			return new AppearanceObject { BackColor = BackColor, ForeColor = ForeColor, Font = mFont };
		}
	}

	public class SerializableAppearanceObject : AppearanceObject { }

	/// <summary>The appearances of a grid view or tree list.</summary>
	public class ViewAppearances
	{
		public AppearanceObject Row { get; } = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
		public AppearanceObject EvenRow { get; } = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
		public AppearanceObject OddRow { get; } = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
		public AppearanceObject SelectedRow { get; } = new AppearanceObject { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText };
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject { BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
		public AppearanceObject HorzLine { get; } = new AppearanceObject { BackColor = SystemColors.ControlDark };
		public AppearanceObject VertLine { get; } = new AppearanceObject { BackColor = SystemColors.ControlDark };
	}

	/// <summary>Column options shared by grid and tree-list columns.</summary>
	public class ColumnOptions
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ShowCaption { get; set; } = true;
	}

	/// <summary>Formats values with its format provider.</summary>
	public class FormatInfo
	{
		public IFormatProvider Format { get; set; }

		internal string GetDisplayText(object value)
		{
			return value == null ? string.Empty : string.Format(Format, "{0}", value);
		}
	}

	public class DXMouseEventArgs : MouseEventArgs
	{
		public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }

		/// <summary>Set by a handler to stop the control's own handling of the mouse event.</summary>
		public bool Handled { get; set; }

		public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
		{
			return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
		}
	}

	/// <summary>Keeps images under string keys.</summary>
	public class ImageCollection : Component
	{
		public IDictionary<string, Image> Images { get; } = new Dictionary<string, Image>();

		public void AddImage(Image image, string key) { Images.Add(key, image); }

		protected override void Dispose(bool disposing)
		{
			Images.Clear();
			base.Dispose(disposing);
		}
	}

	public class SuperToolTip { }

	public enum ToolTipType { Standard, SuperTip }

	public class ToolTipControlInfo
	{
		/// <summary>
		/// The object argument is dropped in this stub, unlike DevExpress, which keeps it in the
		/// info's Object property.
		/// </summary>
		public ToolTipControlInfo(object obj, string text) { Text = text; }
		public string Text { get; }
	}

	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public string ToolTip { get; set; }
		public string Title { get; set; }
		public Image Image { get; set; }
		public SuperToolTip SuperTip { get; set; }
		public DefaultBoolean AllowHtmlText { get; set; }
	}

	public class ToolTipControllerCalcSizeEventArgs : EventArgs
	{
		public ToolTipControllerCalcSizeEventArgs(ToolTipControllerShowEventArgs showInfo, Size size, Point position)
		{
			ShowInfo = showInfo;
			Size = size;
			Position = position;
		}

		public ToolTipControllerShowEventArgs ShowInfo { get; }
		public string Title { get { return ShowInfo.Title; } }
		public string ToolTip { get { return ShowInfo.ToolTip; } }
		public Size Size { get; set; }
		public Point Position { get; set; }
	}

	public class ToolTipControllerCustomDrawEventArgs : EventArgs
	{
		public ToolTipControllerCustomDrawEventArgs(GraphicsCache cache, ToolTipControllerShowEventArgs showInfo, Rectangle bounds)
		{
			Cache = cache;
			ShowInfo = showInfo;
			Bounds = bounds;
		}

		public GraphicsCache Cache { get; }
		public ToolTipControllerShowEventArgs ShowInfo { get; }
		public Rectangle Bounds { get; }
		public bool Handled { get; set; }
	}

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		public ToolTipControllerGetActiveObjectInfoEventArgs(Point position) { ControlMousePosition = position; }

		public Point ControlMousePosition { get; }
		public ToolTipControlInfo Info { get; set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	/// <summary>The image of a tooltip, if its show arguments carry one.</summary>
	public class ToolTipControllerImage
	{
		private readonly Image mImage;

		public ToolTipControllerImage(ToolTipControllerShowEventArgs showArgs) { mImage = showArgs.Image; }

		public bool HasImage { get { return mImage != null; } }

		public void Draw(GraphicsCache cache, int x, int y) { cache.Graphics.DrawImage(mImage, x, y); }
	}

	/// <summary>
	/// Shows tooltips for the controls that ask it: a control passes the mouse position, the
	/// GetActiveObjectInfo handlers say what to show, and the hint is built in these steps:
	/// CreateViewInfo, the view info's text sizes, OnCalcSize, SetToolWindowRegion, ShowHintCore, and
	/// DrawToolWindow when the tool window paints.
	/// </summary>
	public class ToolTipController : Component
	{
		public ToolTipController() { }

		public ToolTipController(IContainer container) { container.Add(this); }

		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
		public bool AllowHtmlText { get; set; }

		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

		protected ToolTipViewInfoBase ViewInfo { get; private set; }
		protected ToolTipWindow ToolWindow { get; private set; }
		protected ToolTipControllerShowEventArgs CurrentShowArgs { get; private set; }
		protected ToolTipType CurrentToolTipType { get { return SuperTooltip != null ? ToolTipType.SuperTip : ToolTipType.Standard; } }
		protected SuperToolTip SuperTooltip { get { return CurrentShowArgs.SuperTip; } }

		/// <summary>Asks the handlers what to show at the position and shows it, or hides the hint.</summary>
		internal void ProcessMouse(Control control, Point position)
		{
			ToolTipControllerGetActiveObjectInfoEventArgs e = new ToolTipControllerGetActiveObjectInfoEventArgs(position);
			GetActiveObjectInfo?.Invoke(this, e);
			HideHint();
			if (e.Info != null)
			{
				// The hint appears at once, 20 pixels below the mouse point, in screen
				// coordinates; a DevExpress ToolTipController waits its InitialDelay before
				// showing a hint.
				ShowHint(new ToolTipControllerShowEventArgs { ToolTip = e.Info.Text }, control.PointToScreen(new Point(position.X, position.Y + 20)));
			}
		}

		internal void HideHint()
		{
			ToolWindow?.Dispose();
			ToolWindow = null;
		}

		private void ShowHint(ToolTipControllerShowEventArgs args, Point position)
		{
			CurrentShowArgs = args;
			ViewInfo = CreateViewInfo();
			ViewInfo.Calculate(this, args);
			ToolTipControllerCalcSizeEventArgs e = new ToolTipControllerCalcSizeEventArgs(args, ViewInfo.Bounds.Size, position);
			OnCalcSize(e);
			ViewInfo.Bounds = new Rectangle(e.Position, e.Size);
			ToolWindow = new ToolTipWindow(DrawToolWindow);
			SetToolWindowRegion(args);
			ShowHintCore(args);
		}

		protected virtual ToolTipViewInfoBase CreateViewInfo() { return new ToolTipViewInfo(); }

		protected virtual void OnCalcSize(ToolTipControllerCalcSizeEventArgs e) { }

		protected virtual void SetToolWindowRegion(ToolTipControllerShowEventArgs e) { ToolWindow.Region = null; }

		protected virtual void ShowHintCore(ToolTipControllerShowEventArgs e)
		{
			ToolWindow.Bounds = ViewInfo.Bounds;
			ToolWindow.Show();
		}

		protected virtual void DrawToolWindow(GraphicsCache cache)
		{
			ToolTipViewInfo viewInfo = (ToolTipViewInfo)ViewInfo;
			ToolWindow.DrawBackground(cache, viewInfo.PaintAppearance);
			DrawString(cache, CurrentShowArgs.ToolTip, viewInfo.PaintAppearance, viewInfo.TextBounds);
			DrawString(cache, CurrentShowArgs.Title, viewInfo.PaintAppearanceTitle, viewInfo.TitleBounds);
		}

		/// <summary>Custom drawing hook; this stand-in has no custom-draw listeners.</summary>
		protected virtual void OnCustomDraw(ToolTipControllerCustomDrawEventArgs e) { }

		protected void DrawString(GraphicsCache cache, string text, AppearanceObject appearance, Rectangle bounds)
		{
			if (!string.IsNullOrEmpty(text))
			{
				cache.Graphics.DrawString(text, appearance.Font, cache.GetSolidBrush(appearance.ForeColor), bounds, appearance.GetStringFormat(TextOptions.DefaultOptionsMultiLine));
			}
		}
	}
}

namespace DevExpress.Utils.ToolTip
{
	/// <summary>The borderless window a tooltip is shown in.</summary>
	public class ToolTipWindow : Form
	{
		private readonly Action<GraphicsCache> mPaint;

		internal ToolTipWindow(Action<GraphicsCache> paint)
		{
			mPaint = paint;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
		}

		protected override bool ShowWithoutActivation { get { return true; } }

		/// <summary>A popup window (WS_POPUP, WS_EX_TOOLWINDOW), which window managers leave alone, as they do native tooltips.</summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.Style = unchecked((int)0x80000000);
				createParams.ExStyle |= 0x80;
				return createParams;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (GraphicsCache cache = new GraphicsCache(e.Graphics))
			{
				mPaint(cache);
			}
		}

		public void DrawBackground(GraphicsCache cache, AppearanceObject appearance)
		{
			cache.FillRectangle(appearance.GetBackBrush(cache), ClientRectangle);
			cache.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
		}
	}
}

namespace DevExpress.Utils.ToolTip.ViewInfo
{
	public abstract class ToolTipViewInfoBase
	{
		public Rectangle Bounds { get; set; }

		internal abstract void Calculate(ToolTipController controller, ToolTipControllerShowEventArgs args);
	}

	/// <summary>Lays out title above text, each sized by CalcTextSize or, for HTML text, CalcHtmlText.</summary>
	public class ToolTipViewInfo : ToolTipViewInfoBase
	{
		private const int cPadding = 4;

		public AppearanceObject PaintAppearance { get; private set; }
		public AppearanceObject PaintAppearanceTitle { get; private set; }
		public bool AllowHtmlText { get; private set; }
		public StringInfo HtmlTextInfo { get; private set; }
		public StringInfo HtmlTitleInfo { get; private set; }
		public Rectangle ContentBounds { get; private set; }
		public Rectangle TitleBounds { get; private set; }
		public Rectangle TextBounds { get; private set; }
		public Rectangle ImageBounds { get; private set; }

		protected virtual Size CalcTextSize(string text, AppearanceObject appearance)
		{
			return TextRenderer.MeasureText(text ?? string.Empty, appearance.Font);
		}

		protected virtual StringInfo CalcHtmlText(string text, AppearanceObject appearance)
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				return StringPainter.Default.Calculate(graphics, appearance, TextOptions.DefaultOptionsMultiLine, text ?? string.Empty, Rectangle.Empty);
			}
		}

		internal override void Calculate(ToolTipController controller, ToolTipControllerShowEventArgs args)
		{
			PaintAppearance = controller.Appearance;
			PaintAppearanceTitle = controller.AppearanceTitle;
			AllowHtmlText = args.AllowHtmlText == DefaultBoolean.True || (args.AllowHtmlText == DefaultBoolean.Default && controller.AllowHtmlText);
			Size title, text;
			if (AllowHtmlText)
			{
				HtmlTitleInfo = CalcHtmlText(args.Title, PaintAppearanceTitle);
				HtmlTextInfo = CalcHtmlText(args.ToolTip, PaintAppearance);
				title = HtmlTitleInfo.Bounds.Size;
				text = HtmlTextInfo.Bounds.Size;
			}
			else
			{
				title = CalcTextSize(args.Title, PaintAppearanceTitle);
				text = CalcTextSize(args.ToolTip, PaintAppearance);
			}
			TitleBounds = new Rectangle(cPadding, cPadding, title.Width, title.Height);
			TextBounds = new Rectangle(cPadding, TitleBounds.Bottom + (title.Height > 0 ? cPadding : 0), text.Width, text.Height);
			if (AllowHtmlText)
			{
				HtmlTitleInfo.Offset(TitleBounds.X - HtmlTitleInfo.Bounds.X, TitleBounds.Y - HtmlTitleInfo.Bounds.Y);
				HtmlTextInfo.Offset(TextBounds.X - HtmlTextInfo.Bounds.X, TextBounds.Y - HtmlTextInfo.Bounds.Y);
			}
			ContentBounds = new Rectangle(0, 0, Math.Max(title.Width, text.Width) + 2 * cPadding, TextBounds.Bottom + cPadding);
			Bounds = ContentBounds;
		}
	}
}

namespace DevExpress.Utils.ViewInfo
{
	/// <summary>View info of a super tip; laid out like a plain tooltip.</summary>
	public class ToolTipViewInfoSuperTip : DevExpress.Utils.ToolTip.ViewInfo.ToolTipViewInfo
	{
		public ToolTipViewInfoSuperTip(SuperToolTip superTip) { }
	}
}

namespace DevExpress.Utils.Drawing
{
	public enum ObjectState { Normal, Disabled }

	/// <summary>A graphics with the brushes and pens made for it, disposed together.</summary>
	public class GraphicsCache : IDisposable
	{
		private readonly List<IDisposable> mResources = new List<IDisposable>();

		public GraphicsCache(Graphics graphics) { Graphics = graphics; }

		public Graphics Graphics { get; }
		public GraphicsPaint Paint { get; } = new GraphicsPaint();

		/// <summary>
		/// Each call makes a new brush, which is kept until the cache is disposed, so painting many
		/// cells creates many brushes within one paint; DevExpress's GraphicsCache hands back a
		/// cached brush for a color it has already seen.
		/// </summary>
		public Brush GetSolidBrush(Color color) { return Keep(new SolidBrush(color)); }

		internal Pen GetPen(Color color) { return Keep(new Pen(color)); }

		public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }

		private T Keep<T>(T resource) where T : IDisposable
		{
			mResources.Add(resource);
			return resource;
		}

		public void Dispose()
		{
			mResources.ForEach(r => r.Dispose());
			mResources.Clear();
		}
	}

	public class GraphicsPaint
	{
		/// <summary>Draws the image at the index of an ImageList into the bounds.</summary>
		public void DrawImage(GraphicsCache cache, object images, int index, Rectangle bounds, bool enabled)
		{
			ImageList list = images as ImageList;
			if (list != null && index >= 0 && index < list.Images.Count)
			{
				cache.Graphics.DrawImage(list.Images[index], bounds);
			}
		}
	}

	/// <summary>A shared measuring graphics; AddGraphics(null) makes one, nested calls share it.</summary>
	public class GraphicsInfo
	{
		private Bitmap mBitmap;
		private int mUsers;

		public static GraphicsInfo Default { get; } = new GraphicsInfo();

		public Graphics Graphics { get; private set; }
		public GraphicsCache Cache { get; private set; }

		public void AddGraphics(Graphics graphics)
		{
			if (mUsers++ > 0)
			{
				return;
			}
			if (graphics == null)
			{
				mBitmap = new Bitmap(1, 1);
				graphics = Graphics.FromImage(mBitmap);
			}
			Graphics = graphics;
			Cache = new GraphicsCache(graphics);
		}

		public void ReleaseGraphics()
		{
			if (--mUsers > 0)
			{
				return;
			}
			Cache.Dispose();
			if (mBitmap != null)
			{
				Graphics.Dispose();
				mBitmap.Dispose();
				mBitmap = null;
			}
			Graphics = null;
			Cache = null;
		}
	}

	public class ControlGraphicsInfoArgs
	{
		public ControlGraphicsInfoArgs(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
		{
			ViewInfo = viewInfo;
			Cache = cache;
			Bounds = bounds;
		}

		public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; }
		public GraphicsCache Cache { get; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; }
	}
}

namespace DevExpress.Utils.Text
{
	/// <summary>Laid-out text: its bounds and one block per line.</summary>
	public class StringInfo
	{
		// The line blocks; XtraToolTipViewInfo reads this field by name through reflection.
		private List<Rectangle> blockBounds = new List<Rectangle>();

		internal string Text;
		internal AppearanceObject Appearance;

		public Rectangle Bounds { get; internal set; }

		internal List<Rectangle> Blocks { get { return blockBounds; } }

		public void Offset(int x, int y)
		{
			Bounds = new Rectangle(Bounds.X + x, Bounds.Y + y, Bounds.Width, Bounds.Height);
			blockBounds = blockBounds.ConvertAll(b => new Rectangle(b.X + x, b.Y + y, b.Width, b.Height));
		}
	}

	/// <summary>Lays out and draws text line by line; HTML tags are not interpreted by this stand-in.</summary>
	public class StringPainter
	{
		public static StringPainter Default { get; } = new StringPainter();

		public StringInfo Calculate(Graphics graphics, AppearanceObject appearance, TextOptions options, string text, Rectangle bounds)
		{
			StringInfo info = new StringInfo { Text = text, Appearance = appearance };
			int width = bounds.Width > 0 ? bounds.Width : int.MaxValue;
			int y = bounds.Y;
			int right = bounds.X;
			foreach (string line in text.Split('\n'))
			{
				Size size = Size.Ceiling(graphics.MeasureString(line, appearance.Font, width));
				info.Blocks.Add(new Rectangle(bounds.X, y, size.Width, size.Height));
				y += size.Height;
				right = Math.Max(right, bounds.X + size.Width);
			}
			info.Bounds = new Rectangle(bounds.X, bounds.Y, right - bounds.X, y - bounds.Y);
			return info;
		}

		public void DrawString(GraphicsCache cache, StringInfo info)
		{
			if (!string.IsNullOrEmpty(info.Text))
			{
				cache.Graphics.DrawString(info.Text, info.Appearance.Font, cache.GetSolidBrush(info.Appearance.ForeColor), info.Bounds);
			}
		}
	}
}

namespace DevExpress.Utils.Menu
{
	public class DXMenuItem
	{
		public object Tag { get; set; }
		public bool BeginGroup { get; set; }
	}

	public class DXSubMenuItem : DXMenuItem
	{
		public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
	}

	public class DXPopupMenu : DXSubMenuItem { }
}
