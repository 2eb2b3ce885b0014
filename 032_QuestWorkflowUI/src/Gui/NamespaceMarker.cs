namespace Quest.WorkflowUI.Gui
{
    /// <summary>Marks the namespace, which files of the workflow plug-in import without using a type of it.</summary>
    internal static class NamespaceMarker { }
}
