namespace Quest.DataCompare.PL.Actions
{
    /// <summary>Marks the namespace of the compare actions, which back ends import.</summary>
    internal static class NamespaceMarker { }
}
