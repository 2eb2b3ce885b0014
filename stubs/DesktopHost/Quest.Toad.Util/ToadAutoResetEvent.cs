// Stand-in for the desktop host's auto-reset event wrapper.
using System.Threading;

namespace Quest.Toad.Util
{
    public partial class ToadAutoResetEvent
    {
        private readonly AutoResetEvent ev;
        public ToadAutoResetEvent(bool initialState) { ev = new AutoResetEvent(initialState); }
        public bool Set() { return ev.Set(); }
        public bool Reset() { return ev.Reset(); }
        public bool WaitOne() { return ev.WaitOne(); }
        public bool WaitOne(int millisecondsTimeout) { return ev.WaitOne(millisecondsTimeout); }
    }
}
