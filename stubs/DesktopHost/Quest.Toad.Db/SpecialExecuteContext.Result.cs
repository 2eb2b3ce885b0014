// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class SpecialExecuteContext
    {
        /// <summary>What the provider's own execution of the chunk hands back (a message, a list of rows...).</summary>
        public object Result { get; set; }
    }
}
