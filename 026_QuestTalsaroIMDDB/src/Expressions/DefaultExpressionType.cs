namespace Quest.Talsaro.IMDDB.Expressions
{
    /// <summary>
    /// How a default expression was classified; NotDefined is the zero value.
    /// </summary>
    public enum DefaultExpressionType
    {
        NotDefined,
        IsAField,
        IsAConstant,
        Other
    }
}
