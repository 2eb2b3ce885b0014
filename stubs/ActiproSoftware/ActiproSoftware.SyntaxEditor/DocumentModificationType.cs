// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>What kind of change a document edit is.</summary>
    public enum DocumentModificationType { Typing, Paste, Delete, Replace, ReplaceAllContent, AutoFormat, Custom, /* SAP ASE/SA part (010): */ Insert }
}
