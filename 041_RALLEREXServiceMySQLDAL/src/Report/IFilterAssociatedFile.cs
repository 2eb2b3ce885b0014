namespace RALLEREXService.MySQLDAL.Report
{
    /// <summary>
    /// Marks a report query that can leave out the objects associated with a file
    /// (ExtendFilterAssociatedFile.FilterAssociatedFile adds that filter to its SQL).
    /// </summary>
    public interface IFilterAssociatedFile
    {
    }
}
