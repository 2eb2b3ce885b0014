// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class SpecialExecuteContext
    {
        /// <summary>Whether the provider may process the statement.</summary>
        public bool AllowProcessing { get; set; } = true;
    }
}
