namespace Quest.Toad.Workflow.UI.Designers.VS2005
{
	/// <summary>Marks the namespace (the designer theme of the script editor), which the automation window imports without using a type of it.</summary>
	internal static class NamespaceMarker { }
}
