/*
 * Paints a text editor's content and then an icon inside it. After the base text is drawn, the
 * whole bounds are filled with the back brush when the mask box rectangle is empty. DrawIcon then
 * raises the item's icon selection with the view info's image list and index, and draws whatever
 * image the args hold afterwards, or a white rectangle when there is none.
 */
namespace Vector.UtilityFunctions.XtraEditors {
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors.Drawing;

    public class ImageTextEditPainter : TextEditPainter {
        
        public ImageTextEditPainter() {
        }

        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent(info);
            ImageTextEditViewInfo viewInfo = info.ViewInfo as ImageTextEditViewInfo;
            System.Drawing.Rectangle rect = viewInfo.MaskBoxRect;
            if(rect.IsEmpty) 
                info.Cache.FillRectangle(viewInfo.PaintAppearance.GetBackBrush(info.Cache), info.Bounds);

            DrawIcon(info);
        }

        protected virtual void DrawIcon(ControlGraphicsInfoArgs info) {
            ImageTextEditViewInfo viewInfo = info.ViewInfo as ImageTextEditViewInfo;
            OnIconSelectionEventArgs args = new OnIconSelectionEventArgs(viewInfo.ImageList, viewInfo.ImageIndex);
            viewInfo.Item.RaiseOnIconSelection(args);

            // Offsets the icon by half the height difference so it sits vertically centered; e.g.
            // bounds 20 high and an icon 16 high give 10 - 8 = 2 pixels down.
            int iDelta = info.Bounds.Height / 2 - viewInfo.IconRect.Height / 2;
            System.Drawing.Rectangle rectImage = viewInfo.IconRect;
            rectImage.Y += iDelta;
            if(args.ImageList != null && args.ImageIndex != -1) 
                info.Cache.Paint.DrawImage(info.Cache, args.ImageList, args.ImageIndex, rectImage, true);
            else
                info.Graphics.FillRectangle(info.Cache.GetSolidBrush(System.Drawing.Color.White), rectImage);
        }

    }
}
