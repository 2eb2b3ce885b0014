/*
 * Message carried over the pipe as JSON: an action, a loose parameter map for keys such as
 * callbackkey and __retrycount, and the time it was created or last sent.
 */
using System;
using System.Collections.Generic;

namespace Quest.Analytics.Utils.Web {
    public class PipeCommand {
        public PipeAction Action;      
        public Dictionary<string, object> Params = new Dictionary<string, object>();
        public DateTime SendTime = DateTime.Now;
        public PipeCommand() { }
        public PipeCommand(PipeAction Action) {
            this.Action = Action;
        }
        public override string ToString()
        {
            return this.Action.ToString();
        }
    }
}
