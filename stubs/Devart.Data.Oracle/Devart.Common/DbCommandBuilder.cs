// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
namespace Devart.Common
{
    /// <summary>The provider-neutral command builder base with Devart's extra switches.</summary>
    public abstract class DbCommandBuilder : System.Data.Common.DbCommandBuilder
    {
        /// <summary>Quote every identifier in generated statements.</summary>
        public bool Quoted { get; set; }

        /// <summary>UPDATE sets every column, not only the changed ones.</summary>
        public bool SetAllValues { get; set; }

        /// <summary>Comma-separated columns that UPDATE and INSERT write; empty means all.</summary>
        public string UpdatingFields { get; set; }

        public string UpdatingTable { get; set; }

        public string[] KeyFields { get; set; }
    }
}
