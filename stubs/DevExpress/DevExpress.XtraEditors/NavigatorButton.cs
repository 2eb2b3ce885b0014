// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    /// <summary>A button of a data navigator, by what it does.</summary>
    public class NavigatorButton
    {
        public NavigatorButton(NavigatorButtonType buttonType) { ButtonType = buttonType; }

        public NavigatorButtonType ButtonType { get; private set; }
    }
}
