// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);
}
