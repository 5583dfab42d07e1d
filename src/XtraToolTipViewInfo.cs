/*
 * Measures tooltip text with a fixed maximum width and the controller's TextRenderer flags. It
 * carries SizeTitle and SizeTooltip, which XtraToolTipController's native sizing stores and its
 * drawing reads. Plain text is measured through the appearance and wrapped at mMaxWidth. HTML text
 * is laid out twice, first at the width TextRenderer reports and then within the smallest
 * rectangle enclosing the first layout's blocks. A temporary graphics is registered with
 * GraphicsInfo.Default for each measurement and released in finally.
 */
namespace Vector.UtilityFunctions {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Text;
    using DevExpress.Utils.ToolTip.ViewInfo;

    public class XtraToolTipViewInfo : ToolTipViewInfo {
        private readonly int mMaxWidth;
        private readonly TextFormatFlags mFormatFlags;

        public XtraToolTipViewInfo(int maxWidth, TextFormatFlags formatFlags) : base() {
            mMaxWidth = maxWidth;
            mFormatFlags = formatFlags;
            // An empty size means not measured yet, and DrawToolWindow then measures the text
            // itself.
            SizeTitle = Size.Empty;
            SizeTooltip = Size.Empty;
        }

        public Size SizeTitle { get; set; }
        public Size SizeTooltip { get; set; }

        protected override Size CalcTextSize(string text, AppearanceObject appearance) {
            // Null or empty text returns an empty size without registering any graphics.
            if(string.IsNullOrEmpty(text)) {
                return Size.Empty;
            }

            // AddGraphics(null) gives the shared cache a graphics to measure with, and the finally
            // releases it even when measuring throws.
            GraphicsInfo.Default.AddGraphics(null);
            try {
                SizeF size = appearance.CalcTextSize(GraphicsInfo.Default.Cache, appearance.GetStringFormat(TextOptions.DefaultOptionsMultiLine), text, mMaxWidth);
                return size.ToSize();
            } finally {
                GraphicsInfo.Default.ReleaseGraphics();
            }
        }

        protected override StringInfo CalcHtmlText(string text, AppearanceObject appearance) {
            if(string.IsNullOrEmpty(text)) {
                return new StringInfo();
            }
            // 異様に遅い... とグラフィック情報を一時的に追加したらましになった。
            GraphicsInfo.Default.AddGraphics(null);

            try {
                using(Graphics graphics = Graphics.FromHwnd(IntPtr.Zero)) {
                    // The TextRenderer width plus 2 pixels becomes the width of the first layout.
                    // Only the width bounds that layout.
                    Size size = TextRenderer.MeasureText(graphics, text, appearance.Font, new Size(mMaxWidth, 0), mFormatFlags);
                    StringInfo result = StringPainter.Default.Calculate(GraphicsInfo.Default.Graphics, appearance,
                        TextOptions.DefaultOptionsMultiLine, text, new Rectangle(0, 0, size.Width + 2, 0));
                    // 以下の動作は、StringInfo.Bounds プロパティの挙動がおかしいので修正を行う。
                    // 行の間隔が異様に大きい
                    int blockMinX = int.MaxValue;
                    // The minimums start at int.MaxValue and the maximums at 0, so the first block
                    // sets all four.
                    int blockMaxX = 0;
                    int blockMinY = int.MaxValue;
                    int blockMaxY = 0;

                    // Line, LinkLine の隣り合っている矩形情報の取得
                    FieldInfo blockBoundsField = typeof(StringInfo).GetField("blockBounds", BindingFlags.Instance | BindingFlags.NonPublic);
                    var blockBounds = blockBoundsField.GetValue(result) as List<Rectangle>;
                    if(blockBounds != null && blockBounds.Count > 0) {
                        foreach(Rectangle block in blockBounds) {
                            blockMinY = Math.Min(blockMinY, block.Y);
                            blockMaxY = Math.Max(blockMaxY, block.Bottom);
                            blockMaxX = Math.Max(block.Right, blockMaxX);
                            blockMinX = Math.Min(block.X, blockMinX);
                        }
                        // Example: blocks spanning X 2 to 150, one at Y 0 to 14 and one at Y 20 to
                        // 34, give a 149 by 35 rectangle (150 - 2 + 1 wide, 34 - 0 + 1 high) for
                        // the second layout.
                        return StringPainter.Default.Calculate(GraphicsInfo.Default.Graphics, appearance, TextOptions.DefaultOptionsMultiLine, text,
                            new Rectangle(Point.Empty, new Size(blockMaxX - blockMinX + 1, blockMaxY - blockMinY + 1)));
                    }

                    return result;
                }
            } finally {
                GraphicsInfo.Default.ReleaseGraphics();
            }
        }
    }
}
