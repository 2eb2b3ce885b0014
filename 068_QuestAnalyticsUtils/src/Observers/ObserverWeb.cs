/*
 * Process-wide static events relay web events and session start and end to any subscriber. Each
 * event starts with an empty handler, so the On methods can call Invoke with no subscribers and no
 * null check. Handlers run synchronously on the caller's thread.
 */
using System;
using Newtonsoft.Json;
namespace Quest.Analytics.Utils.Observers
{
    public static class ObserverWeb
    {
        public delegate void WebObserverEvents(object sender,WebEventArgs args);
        public static event WebObserverEvents FireWebEventObserver =(e,f)=> { };

        public delegate void WebSessionEvents(object sender, EventArgs args);
        public static event WebSessionEvents SessionStart = (e, f) => { };

        public static event WebSessionEvents SessionEnd = (e, f) => { };

        public static void OnFireWebEvent(object sender,WebEventArgs args)
        {
            FireWebEventObserver.Invoke(sender, args);
        }
        public static void OnSessionStart(object sender, EventArgs args)
        {
            SessionStart.Invoke(sender, args);
        }
        public static void OnSessionEnd(object sender, EventArgs args)
        {
            SessionEnd.Invoke(sender, args);
        }
    }
}
