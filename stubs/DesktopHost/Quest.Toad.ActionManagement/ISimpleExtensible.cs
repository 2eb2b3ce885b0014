// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;
using Quest.Toad.Trl;

namespace Quest.Toad.ActionManagement
{
    /// <summary>A control whose toolbar and context menu take the actions registered for its place.</summary>
    public partial interface ISimpleExtensible
    {
        Bar Toolbar { get; }
        PopupMenu PopupMenu { get; }
        BarManager BarManager { get; }
        string InvocationPoint { get; }
        string ModuleName { get; }
        int GetSelCount();
        ITrl[] GetDataTrls();
    }
}
