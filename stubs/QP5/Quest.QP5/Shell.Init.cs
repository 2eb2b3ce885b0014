// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial class Shell
    {
        /// <summary>Initialises the parser library once per process (flags are ignored here).</summary>
        public static void Init(long flags) { }
    }
}
