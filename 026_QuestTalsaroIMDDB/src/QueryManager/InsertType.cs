/*
 * Three insert modes; Expand, being member zero, is the default value.
 */
namespace Quest.Talsaro.IMDDB.QueryManager
{
    public enum InsertType
    {
        Expand,
        Collapse,
        Add
    }
}
