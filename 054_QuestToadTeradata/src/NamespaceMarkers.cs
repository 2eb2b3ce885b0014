// The plug-in's namespaces that files of this part import but whose classes are not in this part.
namespace Quest.Toad.Teradata.ConnectionStrings { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Function { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Identifier { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Library { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Objects { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Procedure { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Role { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Synonym { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Table { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Type { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.User { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.View { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.VolatileTable { internal static class NamespaceMarker { } }
namespace Quest.Toad.Teradata.Trl.Views.Objects { internal static class NamespaceMarker { } }
