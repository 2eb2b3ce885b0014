// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Marks the namespace, which parts import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
