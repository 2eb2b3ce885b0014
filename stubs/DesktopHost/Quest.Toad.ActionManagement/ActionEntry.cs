// Stand-in for the desktop host's actions: a name and what runs it.
namespace Quest.Toad.ActionManagement
{
    public partial class ActionEntry
    {
        public ActionEntry(string name, ActionInvoker invoker)
        {
            Name = name;
            Invoker = invoker;
        }

        public string Name { get; private set; }
        public ActionInvoker Invoker { get; private set; }
    }
}
