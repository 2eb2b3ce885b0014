/*
 * Places an expression can belong to, such as calculated fields, filters, global variables or
 * conditional formatting. None are aliases, so the 26 names hold values 0 to 25 in declaration
 * order.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ExpressionContext
    {
        CalculatedField,
        DomainField,
        CrossDSCalculations,
        FilterCondition,
        Internal,
        GlobalVariable,
        UnboundGridColumn,
        ValueMapping,
        CDC,
        Column,
        DataProfile,
        DataSet,
        DataSetFactRecord,
        ExpressionLine,
        IMDDB,
        None,
        PREVIEWDATA,
        DomainColumn,
        // Used by the dimensional viewer (004).
        ANALYTICS,
        CalculatedColumn,
        ConditionalFormatting,
        ConditionalFormattingForColumn,
        Grid,
        Query,
        USER_JOIN,
        UnboundExpression
    }
}
