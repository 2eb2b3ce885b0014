// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        private string errorText;

        /// <summary>An error shown beside the editor (as its tooltip text here); empty clears it.</summary>
        public string ErrorText
        {
            get { return errorText; }
            set { errorText = value; ToolTip = value; }
        }
    }
}
