// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class CommandResultCollection
    {
        /// <summary>The results in the order the statements ran.</summary>
        public static implicit operator CommandResult[](CommandResultCollection results)
        {
            return results == null ? null : results.ToArray();
        }
    }
}
