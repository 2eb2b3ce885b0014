//------------------------------------------------------------------------------
// Summary:
// TitleBarElH provide own definition of DevExpress.XtraBars.Objects.TitleBarEl.
// Check comparation form for theirs using.
//------------------------------------------------------------------------------

namespace DorleRia.General.UI
{
    using System.Windows.Forms;
    using DevExpress.Utils.Design;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraBars.Objects;
    using DevExpress.XtraBars.Painters;
    using DevExpress.Utils.Serializing;
    using DevExpress.Utils.Serializing.Helpers;
    using DevExpress.Skins;
    using DevExpress.XtraBars;

    /// <summary>
    /// TitleBar of TextCompareForm.
    /// </summary>
    public class TitleBarElH: TitleBarEl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="manager"></param>
        public TitleBarElH(BarManager manager): base(manager) 
        {
        }
        #region Methods
        /// <summary>
        /// Paints the title bar on request from a PaintEventArgs, building a new painter and view
        /// info on every call rather than reusing cached ones.
        /// </summary>
        public void Draw(System.Windows.Forms.PaintEventArgs e)
        {
            // Wraps the event's graphics in a GraphicsCache and passes the clip rectangle as the
            // drawing bounds.
            GraphicsInfoArgs gcache= new GraphicsInfoArgs(new GraphicsCache(e), e.ClipRectangle);
            // CreatePainter and CreateViewInfoCore come from the base TitleBarEl; because the view
            // info is created here each time, the drawing reflects the element's current state.
            CreatePainter().Draw(gcache, this.CreateViewInfoCore());
        }

        #endregion
    }
}
