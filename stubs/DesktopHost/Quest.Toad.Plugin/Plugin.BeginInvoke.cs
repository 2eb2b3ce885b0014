// Stand-in for the desktop program's plug-in services (Quest.Toad.Plugin, not here): a call run later on the UI thread.
namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        public static void BeginInvoke(System.Threading.ThreadStart start)
        {
            BeginInvoke(new System.Action(start));
        }
    }
}
