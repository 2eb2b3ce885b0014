namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of the LUW diagnostic log: its records.</summary>
    public class DiagnosticLogViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {

    }
}
