// Namespaces that files of the hub parts name in their using directives but that hold no types.
namespace RALLEREXService.IDAL.Report { internal static class NamespaceMarker { } }
