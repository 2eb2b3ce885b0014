// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.Notification
{
    /// <summary>Tells the rest of the application that an editor created, changed or dropped an object.</summary>
    public static partial class NotificationManager
    {
        public static event EventHandler<DBObjectEventArgs> ObjectChanged;
        /// <summary>Errors reported to the user (the start program shows them).</summary>
        public static event EventHandler<Quest.Toad.Exceptions.ExceptionEventArgs> ExceptionRaised;
        /// <summary>Messages for the Output window.</summary>
        public static event EventHandler<OutputEventArgs> Output;

        private static readonly List<object> _subscribers = new List<object>();

        public static void AddSubscriber(object subscriber) { lock (_subscribers) if (!_subscribers.Contains(subscriber)) _subscribers.Add(subscriber); }
        public static void RemoveSubscriber(object subscriber) { lock (_subscribers) _subscribers.Remove(subscriber); }

        /// <summary>Lets the registered exception sinks reword an error before it is shown.</summary>
        public static Exception PreProcessException(Exception exception)
        {
            var args = new Quest.Toad.Exceptions.ExceptionEventArgs(exception);
            List<object> subscribers;
            lock (_subscribers) subscribers = new List<object>(_subscribers);
            foreach (var s in subscribers)
            {
                var sink = s as Quest.Toad.Exceptions.IExceptionEventSink;
                if (sink != null) sink.HandleException(null, args);
            }
            return args.Exception ?? exception;
        }

        /// <summary>Reports an error to the user.</summary>
        public static void Exception(object sender, Exception exception)
        {
            Exception e = PreProcessException(exception);
            var handler = ExceptionRaised;
            if (handler != null) handler(sender, new Quest.Toad.Exceptions.ExceptionEventArgs(e));
            else System.Diagnostics.Trace.WriteLine("Error: " + e.Message);
        }

        public static void SendOutput(object sender, OutputEventArgs.OutputCategory category, string message)
        {
            Output?.Invoke(sender, new OutputEventArgs(category, message));
        }

        public static void ADOCommandCancelled(object sender, Quest.Toad.Db.Connection connection, IDbCommand command)
        {
            SendOutput(sender, new OutputEventArgs.OutputCategory("Connection", connection, null), "Command cancelled.");
        }

        public static void DBObjectAlert(object sender, ITrl trl, ObjectActivity activity, string createStatement, string alterStatement, object data)
        {
            ObjectChanged?.Invoke(sender, new DBObjectEventArgs(trl) { Activity = activity, CreateStatement = createStatement, AlterStatement = alterStatement, Data = data });
        }
    }
}
