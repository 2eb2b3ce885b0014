// Namespaces that files of the hub's parts name in their using directives but that hold no
// types of their own; a namespace only reaches other assemblies through a type declared in it.
namespace RALLEREXService.Common.Utilities
{
    internal static class NamespaceMarker { }
}
namespace RALLEREXService.Common.Enums { internal static class NamespaceMarker { } }
namespace RALLEREXService.Common.Helper { internal static class NamespaceMarker { } }
namespace RALLEREXService.Common.ConfigHelper { internal static class NamespaceMarker { } }
