using Toad.Scheduler.Helpers;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// Started by the scheduler plug-in as: Scheduler.TdpStarter.exe "&lt;serialized Script&gt;" [true] &lt;pipe handle&gt;
    /// ("true": write the detailed log). The exit code is ExecuteUnderUser's result.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            LogExecution.IsLoggingEnabled = args.Length > 2 && args[1] == "true";
            Script script = Toad.Scheduler.Utils.Deserialize(args[0]);
            return Executer.ExecuteUnderUser(script, args[args.Length - 1]);
        }
    }
}
