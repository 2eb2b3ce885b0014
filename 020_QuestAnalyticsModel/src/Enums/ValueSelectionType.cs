namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Whether a filter uses a listed set of values, all values, or excludes them all.
    /// </summary>
    public enum ValueSelectionType
    {
        valueList,
        allValues,
        excludeAllValues,
        includeSelectedValues,
        ALL_VALUES = allValues,
        AllValues = allValues,
        BlankValues = excludeAllValues,
        EXPRESSION,
        GridSelection,
        // The in-memory database's filters (026) name the selection of all rows and that of none so, a pair for each data type.
        Exclude = allValues,
        Excluding = excludeAllValues,
        IncludeAll = allValues,
        NoValues = excludeAllValues,
        SelectiveExclude = excludeAllValues,
        SelectiveInclude = allValues,
        Summary = excludeAllValues,
        VALUE_LIST = valueList,
        // Used by the dimensional viewer (004): a filter that keeps all rows, none, or the rows of a value list.
        AllOtherValues = allValues,
        AllSelected = allValues,
        AllTheValues = BlankValues,
        NoneOfTheValues = valueList,
        NoneSelected = BlankValues,
        Selected = valueList
    }
}
