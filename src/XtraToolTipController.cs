/*
 * Sizes and paints plain-text tooltips with the Windows visual-style tooltip theme and fonts when
 * that is possible. Otherwise it falls back to the DevExpress drawing. OnCalcSize measures the
 * text with TextRenderer and stores the sizes on the XtraToolTipViewInfo. ShowHintCore moves the
 * view to the remembered position. SetToolWindowRegion shapes the window, and DrawToolWindow
 * paints it using the stored sizes. Measuring and drawing share mFormatFlags, so both wrap text
 * the same way.
 */
namespace Vector.UtilityFunctions {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Text;
    using DevExpress.Utils.ToolTip;
    using DevExpress.Utils.ToolTip.ViewInfo;

    public class XtraToolTipController : ToolTipController {
        /// <summary>
        /// Theme fonts read in Init. They stay null when visual styles are off or when reading them
        /// fails.
        /// </summary>
        private Font mSysTooltipFontVisualStyles;
        private Font mSysTooltipTitleFontVisualStyles;
        /// <summary>
        /// Used for every TextRenderer measure and draw call. ShowPrefix toggles NoPrefix in these
        /// flags.
        /// </summary>
        private TextFormatFlags mFormatFlags;
        /// <summary>
        /// Position left by the base OnCalcSize. ShowHintCore applies it to the view bounds.
        /// </summary>
        private Point mTooltipPosition;
        private bool mShowPrefix = true;

        public XtraToolTipController()
            : base() {
            Init();
        }
        public XtraToolTipController(IContainer container)
            : base(container) {
            Init();
        }

        private void Init() {
            // Starts as true. The catch below turns it off when the theme fonts cannot be read,
            // which disables every native path through CanUseNativeLookAndFeel.
            UseNativeLookAndFeel = true;
            // Maximum width in pixels for every text measurement. Longer text wraps because of
            // WordBreak.
            MaxWidth = 500;
            Appearance.TextOptions.HotkeyPrefix = HKeyPrefix.Show;
            AppearanceTitle.TextOptions.HotkeyPrefix = HKeyPrefix.Show;
            mFormatFlags = TextFormatFlags.PathEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak | TextFormatFlags.NoPadding;
            if(Application.RenderWithVisualStyles) {
                try {
                    mSysTooltipFontVisualStyles = StyleReader.GetTooltipFont();
                    mSysTooltipTitleFontVisualStyles = StyleReader.GetTooltipTitleFont();
                } catch {
                    UseNativeLookAndFeel = false;
                }
            }
            // A temporary standard ToolTip supplies the system tooltip colours for both
            // appearances and is disposed right afterwards.
            using(ToolTip tip = new ToolTip()) {
                Appearance.ForeColor = tip.ForeColor;
                Appearance.BackColor = tip.BackColor;
                AppearanceTitle.ForeColor = tip.ForeColor;
                AppearanceTitle.BackColor = tip.BackColor;
            }
        }

        /// <summary>
        /// Windowsネィティブの見た目を使うかどうかを指定、取得します
        /// </summary>
        public bool UseNativeLookAndFeel { get; set; }

        /// <summary>
        /// Windowsネィティヴの見た目を使えるかを取得します
        /// </summary>
        private bool CanUseNativeLookAndFeel {
            get {
                // Evaluated on every size and paint call, and all three conditions must hold for
                // native drawing.
                return UseNativeLookAndFeel && Application.RenderWithVisualStyles && VisualStyleRenderer.IsElementDefined(VisualStyleElement.ToolTip.Standard.Normal);
            }
        }

        /// <summary>
        /// 最大幅(ピクセル数)を指定、取得します
        /// </summary>
        public int MaxWidth { get; set; }

        public bool ShowPrefix {
            get { return mShowPrefix; }
            set {
                if(mShowPrefix == value) {
                    return;
                }
                mShowPrefix = value;
                Appearance.TextOptions.HotkeyPrefix = value ? HKeyPrefix.Show : HKeyPrefix.None;
                AppearanceTitle.TextOptions.HotkeyPrefix = value ? HKeyPrefix.Show : HKeyPrefix.None;

                // With prefixes shown, an ampersand marks the next character as a hotkey and is
                // not drawn. NoPrefix makes TextRenderer draw it literally, so "A&B" appears as
                // "AB" or as "A&B".
                if(value) {
                    mFormatFlags &= ~TextFormatFlags.NoPrefix;
                } else {
                    mFormatFlags |= TextFormatFlags.NoPrefix;
                }
            }
        }

        protected override void OnCalcSize(ToolTipControllerCalcSizeEventArgs e) {
            // HTML tooltips get the base size plus 6 pixels of width, and plain text is measured
            // natively. Without the native look, no adjustment is made before the base call.
            if(CanUseNativeLookAndFeel) {
                // HTML テキストの場合は、Windowsネィティブとして描画しない
                if(e.ShowInfo.AllowHtmlText == DefaultBoolean.True || AllowHtmlText && e.ShowInfo.AllowHtmlText == DefaultBoolean.Default) {
                    // HTML テキストの場合は、幅を+6ピクセル増量
                    e.Size = new Size(e.Size.Width + 6, e.Size.Height);
                } else {
                    CalcSizeNative(e);
                }
            }
            base.OnCalcSize(e);
            // Taken after the base call so ShowHintCore can place the bounds there.
            mTooltipPosition = e.Position;
        }

        /// <summary>
        /// ネィティブ用のツールチップサイズ調整
        /// </summary>
        /// <param name="e">ツールチップのイベンド引数</param>
        private void CalcSizeNative(ToolTipControllerCalcSizeEventArgs e) {
            Font tooltipFont = null;
            Font tooltipTitleFont = null;
            XtraToolTipViewInfo viewInfo = ViewInfo as XtraToolTipViewInfo;
            // The theme fonts are used only for plain text. Otherwise the view info's paint fonts
            // are measured.
            if(CanUseNativeLookAndFeel && !AllowHtmlText && e.ShowInfo.AllowHtmlText != DefaultBoolean.True) {
                tooltipTitleFont = mSysTooltipTitleFontVisualStyles;
                tooltipFont = mSysTooltipFontVisualStyles;
            } else if(viewInfo != null) {
                tooltipTitleFont = viewInfo.PaintAppearanceTitle.Font;
                tooltipFont = viewInfo.PaintAppearance.Font;
            }

            // Nothing is changed when a font is missing or the view info is not an
            // XtraToolTipViewInfo, as with super tips.
            if(tooltipFont == null || tooltipTitleFont == null || viewInfo == null) {
                return;
            }

            // A graphics object for the screen is created only for measuring and is disposed
            // afterwards.
            using(var graphics = Graphics.FromHwnd(IntPtr.Zero)) {
                Size fontSizeTitle = TextRenderer.MeasureText(graphics, e.Title, tooltipTitleFont, new Size(MaxWidth, 0), mFormatFlags);
                Size fontSizeTip = TextRenderer.MeasureText(graphics, e.ToolTip, tooltipFont, new Size(MaxWidth, 0), mFormatFlags);
                // Stored before the image widens them, so DrawToolWindow reuses the text-only
                // sizes.
                viewInfo.SizeTitle = fontSizeTitle;
                viewInfo.SizeTooltip = fontSizeTip;
                // An image widens the title line when there is a title, otherwise the text line.
                // It adds its width plus a 4-pixel gap, and the line becomes at least as tall as
                // the image.
                if(viewInfo.ImageBounds.Width > 0 && viewInfo.ImageBounds.Height > 0) {
                    if(!string.IsNullOrEmpty(e.Title)) {
                        fontSizeTitle.Width += viewInfo.ImageBounds.Width + 4;
                        fontSizeTitle.Height = Math.Max(fontSizeTitle.Height, viewInfo.ImageBounds.Height);
                    } else {
                        fontSizeTip.Width += viewInfo.ImageBounds.Width + 4;
                        fontSizeTip.Height = Math.Max(fontSizeTip.Height, viewInfo.ImageBounds.Height);
                    }
                }

                // Example: a 120x15 title and 200x30 text with no image give 12 + 200 = 212 pixels
                // of width and 30 + 8 + 15 = 53 pixels of height.
                fontSizeTip.Width = 12 + Math.Max(fontSizeTip.Width, fontSizeTitle.Width);
                fontSizeTip.Height += 8 + fontSizeTitle.Height;
                e.Size = fontSizeTip;
            }
        }

        /// <summary>
        /// ネィティブ用のツールチップ表示
        /// </summary>
        /// <param name="eShow">ツールチップのイベント引数</param>
        protected override void ShowHintCore(ToolTipControllerShowEventArgs eShow) {
            // ツール チップに割り当てられた領域の位置を変更する
            ViewInfo.Bounds = new Rectangle(mTooltipPosition, ViewInfo.Bounds.Size);
            base.ShowHintCore(eShow);
        }

        protected override void SetToolWindowRegion(ToolTipControllerShowEventArgs e) {
            if(CanUseNativeLookAndFeel) {
                // The window region follows the theme's tooltip background around ContentBounds,
                // so the window takes the theme's outline.
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.ToolTip.Standard.Normal);
                var viewInfo = ViewInfo as ToolTipViewInfo;
                if(viewInfo != null) {
                    using(Graphics graphics = Graphics.FromHwnd(IntPtr.Zero)) {
                        ToolWindow.Region = renderer.GetBackgroundRegion(graphics, viewInfo.ContentBounds);
                    }
                }
            } else {
                base.SetToolWindowRegion(e);
            }
        }

        protected override void DrawToolWindow(GraphicsCache cache) {
            var viewInfo = ViewInfo as XtraToolTipViewInfo;
            if(viewInfo == null) {
                return;
            }

            var graphics = cache.Graphics;
            VisualStyleRenderer renderer = null;
            VisualStyleRenderer rendererTitle = null;
            if(CanUseNativeLookAndFeel) {
                renderer = new VisualStyleRenderer(VisualStyleElement.ToolTip.Standard.Normal);
                rendererTitle = new VisualStyleRenderer(VisualStyleElement.ToolTip.StandardTitle.Normal);
            }
            if(renderer != null) {
                // Dark grey fills the whole window region first, and then the theme background is
                // drawn over the content bounds.
                graphics.FillRegion(Brushes.DarkGray, ToolWindow.Region);
                renderer.DrawBackground(graphics, viewInfo.ContentBounds);
            } else {
                ToolWindow.DrawBackground(cache, viewInfo.PaintAppearance);
            }

            ToolTipControllerCustomDrawEventArgs e = new ToolTipControllerCustomDrawEventArgs(cache, CurrentShowArgs, viewInfo.ContentBounds);
            // A CustomDraw handler that sets Handled takes over after the background, and the
            // image and text are then not drawn.
            OnCustomDraw(e);
            if(e.Handled) {
                return;
            }

            ToolTipControllerImage image = new ToolTipControllerImage(CurrentShowArgs);
            if(image.HasImage) {
                // The image is drawn 2 pixels to the right of its computed bounds.
                image.Draw(cache, viewInfo.ImageBounds.X + 2, viewInfo.ImageBounds.Y);
            }

            if(viewInfo.AllowHtmlText) {
                if(CanUseNativeLookAndFeel) {
                    // In native mode, HTML text is shifted 3 pixels right, which matches the
                    // 3-pixel indent of plain text below.
                    viewInfo.HtmlTextInfo.Offset(3, 0);
                    viewInfo.HtmlTitleInfo.Offset(3, 0);
                }
                StringPainter.Default.DrawString(cache, viewInfo.HtmlTextInfo);
                StringPainter.Default.DrawString(cache, viewInfo.HtmlTitleInfo);
            } else if(renderer != null && rendererTitle != null) {
                var titleFont = mSysTooltipTitleFontVisualStyles;
                var tipFont = mSysTooltipFontVisualStyles;
                Size titleTextSize;
                // The sizes stored by CalcSizeNative are used when present. An empty size means
                // they were not measured, so the text is measured here with the same fonts and
                // flags.
                if(!Size.Empty.Equals(viewInfo.SizeTitle)) {
                    titleTextSize = viewInfo.SizeTitle;
                } else {
                    titleTextSize = TextRenderer.MeasureText(graphics, e.ShowInfo.Title, titleFont, new Size(MaxWidth, 0), mFormatFlags);
                }
                // カーソルへの重なり防止
                Rectangle descriptionRectangle = new Rectangle(viewInfo.TitleBounds.X + 3, viewInfo.TitleBounds.Y, titleTextSize.Width, titleTextSize.Height);
                Size tipTextSize;
                if(!Size.Empty.Equals(viewInfo.SizeTooltip)) {
                    tipTextSize = viewInfo.SizeTooltip;
                } else {
                    tipTextSize = TextRenderer.MeasureText(graphics, e.ShowInfo.ToolTip, tipFont, new Size(MaxWidth, 0), mFormatFlags);
                }
                // Without a title, the text starts 4 pixels from the top. With a title, it starts
                // right under the title rectangle.
                int tipTop = string.IsNullOrEmpty(e.ShowInfo.Title) ? 4 : descriptionRectangle.Bottom;
                Rectangle tipRectangle = new Rectangle(viewInfo.TextBounds.X + 3, tipTop, tipTextSize.Width, tipTextSize.Height);
                renderer.DrawText(graphics, tipRectangle, e.ShowInfo.ToolTip, false, mFormatFlags);
                rendererTitle.DrawText(graphics, descriptionRectangle, e.ShowInfo.Title, false, mFormatFlags);
            } else {
                // Without native rendering, plain text is drawn with the DevExpress appearances
                // and bounds.
                DrawString(cache, e.ShowInfo.ToolTip, viewInfo.PaintAppearance, viewInfo.TextBounds);
                DrawString(cache, e.ShowInfo.Title, viewInfo.PaintAppearanceTitle, viewInfo.TitleBounds);
            }
        }

        protected override ToolTipViewInfoBase CreateViewInfo() {
            // Super tips keep the DevExpress view info, so CalcSizeNative and DrawToolWindow,
            // which look for XtraToolTipViewInfo, return without doing any work for them.
            if(CurrentToolTipType == ToolTipType.SuperTip) {
                return new DevExpress.Utils.ViewInfo.ToolTipViewInfoSuperTip(SuperTooltip);
            }
            // The view info receives copies of MaxWidth and the flags as they are at creation.
            return new XtraToolTipViewInfo(MaxWidth, mFormatFlags);
        }
    }

}
