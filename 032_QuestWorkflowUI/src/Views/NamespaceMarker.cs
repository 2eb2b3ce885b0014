namespace Quest.WorkflowUI.Views
{
    /// <summary>Marks the namespace, which files of the part import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
