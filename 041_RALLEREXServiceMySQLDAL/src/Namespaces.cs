// Namespaces that files of this part name in their using directives but that hold no types.
namespace RALLEREXService.MySQLDAL.Data { internal static class NamespaceMarker { } }
namespace RALLEREXService.DBEntity { internal static class NamespaceMarker { } }
namespace DBEntity { internal static class NamespaceMarker { } }
