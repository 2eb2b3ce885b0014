// Stand-in for DevExpress XtraBars (not served): the title bar element of a bar manager's form, drawn by its
// painter from its view info.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Objects
{
    public partial class TitleBarEl
    {
        public TitleBarEl()
        {
        }

        public TitleBarEl(BarManager manager)
        {
            Manager = manager;
        }

        public BarManager Manager { get; private set; }
        public string Caption { get; set; }

        protected virtual TitleBarElPainter CreatePainter()
        {
            return new TitleBarElPainter();
        }

        protected virtual TitleBarElViewInfo CreateViewInfoCore()
        {
            return new TitleBarElViewInfo { Caption = Caption };
        }
    }

    /// <summary>What a title bar element shows.</summary>
    public partial class TitleBarElViewInfo
    {
        public string Caption { get; set; }
    }

    /// <summary>Draws a title bar element: its caption over the area given.</summary>
    public partial class TitleBarElPainter
    {
        public virtual void Draw(GraphicsInfoArgs info, TitleBarElViewInfo viewInfo)
        {
            if (info == null || info.Cache == null || info.Cache.Graphics == null)
                return;
            info.Cache.Graphics.FillRectangle(System.Drawing.SystemBrushes.ActiveCaption, info.Bounds);
            if (viewInfo != null && !string.IsNullOrEmpty(viewInfo.Caption))
                info.Cache.Graphics.DrawString(viewInfo.Caption, System.Drawing.SystemFonts.CaptionFont, System.Drawing.SystemBrushes.ActiveCaptionText, info.Bounds.Location);
        }
    }
}
