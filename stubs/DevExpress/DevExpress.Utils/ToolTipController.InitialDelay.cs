// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ToolTipController
    {
        /// <summary>Milliseconds before a hint shows.</summary>
        public int InitialDelay { get; set; } = 500;
    }
}
