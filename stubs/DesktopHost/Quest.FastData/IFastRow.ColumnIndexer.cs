// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    public partial interface IFastRow
    {
        object this[FastColumn column] { get; set; }
    }
}
