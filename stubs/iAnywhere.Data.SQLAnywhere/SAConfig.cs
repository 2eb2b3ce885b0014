// Stand-in for the SAP SQL Anywhere / IQ ADO.NET client (iAnywhere.Data.SQLAnywhere, not served): its configuration namespace.
namespace iAnywhere.Data.SQLAnywhere.Config
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
