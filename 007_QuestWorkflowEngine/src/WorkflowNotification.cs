/*
 * Immutable notification that holds a message, a header, optional details, a severity and a type.
 * Severity defaults to Information and type defaults to Process.
 */
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class WorkflowNotification : IWorkflowNotification
    {
        private readonly string message;
        private readonly string header;
        private readonly object details;
        private readonly NotificationSeverityEnum severity;
        private readonly NotificationTypeEnum type;

        public string Message => message;

        public string Header => header;

        public object Details => details;

        public NotificationSeverityEnum Severity => severity;

        public NotificationTypeEnum Type => type;

        public WorkflowNotification(string message, string header, object details = null, NotificationSeverityEnum severity = NotificationSeverityEnum.Information, NotificationTypeEnum type = NotificationTypeEnum.Process)
        {
            this.header = header;
            this.message = message;
            this.details = details;
            this.severity = severity;
            this.type = type;
        }

        /// <summary>
        /// Equality looks only at Type, Severity and Message, so two notifications that differ only
        /// in Header or Details compare equal. Null or any object of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is WorkflowNotification)
            {
                var other = obj as WorkflowNotification;

                return this.Type == other.Type && this.Severity == other.Severity && this.Message == other.Message;
            }

            return false;
        }
    }
}
