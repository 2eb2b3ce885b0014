// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public partial class CustomDrawNodeCellEventArgs
    {
        private AppearanceObject appearance;
        private BaseEditViewInfo editViewInfo;
        /// <summary>Look of the cell (font, colors).</summary>
        public AppearanceObject Appearance { get { return appearance ?? (appearance = new AppearanceObject()); } }
        /// <summary>Layout of the cell's editor; its content area is the cell bounds.</summary>
        public BaseEditViewInfo EditViewInfo { get { return editViewInfo ?? (editViewInfo = new BaseEditViewInfo { ContentRect = Bounds }); } }
    }
}
