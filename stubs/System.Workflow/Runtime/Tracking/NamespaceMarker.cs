// Stand-in for System.Workflow.Runtime.Tracking (WF3, not served): imported by callers without using a type of it.
namespace System.Workflow.Runtime.Tracking
{
	internal static class NamespaceMarker { }
}
