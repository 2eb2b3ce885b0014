// Stand-in for the desktop host's actions: runs the action's handler.
using System;

namespace Quest.Toad.ActionManagement
{
    public partial class ActionInvoker
    {
        private readonly Func<object, object, object> handler;

        public ActionInvoker(Func<object, object, object> handler)
        {
            this.handler = handler;
        }

        public object Invoke()
        {
            return handler(null, null);
        }

        public object Invoke(object sender, object args)
        {
            return handler(sender, args);
        }
    }
}
