/*
 * Access modes. Append, ForWrite, CreateOrChange and WriteAll all equal Write (2).
 */
namespace Quest.Analytics.Model.Enums
{
    public enum OpenMode
    {
        Read,
        ReadWrite,
        Write,
        Append = Write,
        ForWrite = Write,
        CreateOrChange = Write,
        WriteAll = Write
    }
}
