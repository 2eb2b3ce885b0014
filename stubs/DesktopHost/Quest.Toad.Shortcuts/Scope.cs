// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Shortcuts
{
    /// <summary>Where a keyboard shortcut applies.</summary>
    public enum Scope
    {
        Global,
        FormLevel,
        DOE,
        EditorForm,
        None
    }
}
