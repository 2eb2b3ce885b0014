namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Whether an expression uses one dataset or several.
    /// </summary>
    public enum ExpressionMode
    {
        SingleDS = 0,
        MultipleDS = 1,
        Different,
        MultiDataset,
        // Used by the dimensional viewer (004).
        Basic,
        PArameterized
    }
}
