// The part's namespaces that files of this part import but whose classes are not in this part.
namespace Quest.Toad.Automation.Services.Menu { internal static class NamespaceMarker { } }
namespace Quest.Toad.Automation.WorkflowHost { internal static class NamespaceMarker { } }
namespace Quest.Toad.Automation.Scheduler { internal static class NamespaceMarker { } }
namespace Quest.Toad.Workflow.Activities.Base { internal static class NamespaceMarker { } }
namespace Quest.Toad.Workflow.Activities.FileSystem { internal static class NamespaceMarker { } }
namespace Quest.Toad.Workflow.Activities.ProcessActivity { internal static class NamespaceMarker { } }
namespace Quest.Toad.Workflow.Activities.SharePoint { internal static class NamespaceMarker { } }
namespace Quest.Toad.Workflow.UI.Designers.Accessibility { internal static class NamespaceMarker { } }
// The hub plug-in (019) namespace the automation document imports; none of its classes is used here.
namespace Quest.Toad.CloudDB.Project { internal static class NamespaceMarker { } }
