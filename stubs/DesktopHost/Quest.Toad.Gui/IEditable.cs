// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    /// <summary>An object or form that can be switched between editable and read-only.</summary>
    public partial interface IEditable
    {
        bool Editable { get; set; }
    }
}
