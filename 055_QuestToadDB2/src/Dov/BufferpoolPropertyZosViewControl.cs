namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of a z/OS buffer pool: the lines of the -DISPLAY BUFFERPOOL command.</summary>
    public class BufferpoolPropertyZosViewControl : SqlTrlViewControl
    {
    }
}
