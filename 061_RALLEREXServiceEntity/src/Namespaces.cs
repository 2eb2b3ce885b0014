// Namespaces that files of the hub's parts name in their using directives but that hold no
// types of their own; a namespace only reaches other assemblies through a type declared in it.
namespace RALLEREXService.Entity.Marketplace { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Users { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Artifact.Logging { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Artifact.Logging.HubStreaming { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Artifact.Schemas { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Exceptions { internal static class NamespaceMarker { } }
namespace RALLEREXService.Entity.Tag { internal static class NamespaceMarker { } }
