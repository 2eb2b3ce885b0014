// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        private static int suspended;
        /// <summary>Holds back connection and document events (while the current connection and document change).</summary>
        public static void SuspendConnectionDocumentEvents() { suspended++; }
        public static void ResumeConnectionDocumentEvents() { if (suspended > 0) suspended--; }
        public static bool ConnectionDocumentEventsSuspended { get { return suspended > 0; } }
    }
}
