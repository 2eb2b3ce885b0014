// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    /// <summary>The group of the output window an output message goes to.</summary>
    public enum OutputGroup { General, ExplainPlan }
}
