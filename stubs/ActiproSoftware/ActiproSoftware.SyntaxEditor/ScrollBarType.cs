// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public enum ScrollBarType { None, Horizontal, Vertical, Both, /* SAP ASE/SA part (010): */ Automatic, VerticalOnly }
}
