/*
 * Exception sink that logs each exception and its direct inner exception, then offers
 * InformationException to the nearest control in the sender's parent chain that can raise the
 * engine's after-exception event.
 */
using System;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;
using Quest.Toad.Notification;

namespace Quest.WorkflowEngine {
    public class WorkflowExceptionLogger : IExceptionEventSink {

        public Type HandledType {
            get { return null; }
        }

        public void HandleException(object sender, ExceptionEventArgs args) {
            WorkflowLogging.LogError(args.Exception);
            if(args.Exception != null && args.Exception.InnerException != null)
                WorkflowLogging.LogError(args.Exception.InnerException);

            // The search walks up from the sender through the Parent links and stops at the first
            // IEngineExecute, which marks the exception as handled. A sender that is not a
            // control, or a chain without one, leaves it unhandled.
            if(args.Exception is InformationException) {
                System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
                while(control != null) {
                    if(control is IEngineExecute) {
                        (control as IEngineExecute).RaiseAfterEngineExceptionEvent(args.Exception);
                        args.Handled = true;
                        return;
                    }
                    control = control.Parent;
                }
            }
        }
    }
}
