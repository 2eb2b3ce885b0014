// Stand-in for the desktop application host framework (not in the repository): the row hook the analytics parts call.
namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>Called for each row an adapter reads; the handler may take or clear e.Data.</summary>
        public delegate void PrePostProcessHandler(object sender, PrePostProcessEventArgs e);
    }

    /// <summary>One row read by an adapter: its values as an object array.</summary>
    public class PrePostProcessEventArgs : System.EventArgs
    {
        public PrePostProcessEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; set; }
    }
}
