// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>The value of a watched variable.</summary>
    public partial interface IWatchValue
    {
        object Value { get; set; }
        bool ReadOnly { get; }
        string DatatypeDescription { get; }
        ContextType Context { get; }
        bool Valid { get; }
    }
}
