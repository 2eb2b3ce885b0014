namespace Quest.Talsaro.IMDDB.Expressions
{
    /// <summary>
    /// What a default-function argument turned out to be once looked at: not yet known, a field of
    /// the row, a constant, or anything else.
    /// </summary>
    public enum DefaultExpressionType
    {
        Unassigned,
        IsAField,
        IsAConstant,
        Other
    }
}
