// Stand-in for the desktop application host framework (not in the repository): the option the schema-compare engine reads.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Whether executed commands are traced to the output window.</summary>
        public bool EnabledExecutionTraceOutput { get; set; }
    }
}
