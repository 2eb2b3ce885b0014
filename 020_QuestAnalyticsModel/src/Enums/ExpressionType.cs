namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// What an expression slot holds: a plain value, a global, or an expression.
    /// </summary>
    public enum ExpressionType
    {
        Value,
        Global,
        Expression,
        GlobalVariable = Global,
        // Used by the dimensional viewer (004).
        NoExpression,
        NotSet
    }
}
