// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraPrinting
{
    /// <summary>Marks the namespace, which the parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
