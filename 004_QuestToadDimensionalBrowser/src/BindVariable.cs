/*
 * Holds three settable strings: a source column, a database type and a value.
 */
namespace Quest.Toad.DimensionalBrowser
{
    public class BindVariable
    {
        public string SourceColumn { get; set; }
        public string DbType { get; set; }
        public string Value { get; set; }
    }
}
