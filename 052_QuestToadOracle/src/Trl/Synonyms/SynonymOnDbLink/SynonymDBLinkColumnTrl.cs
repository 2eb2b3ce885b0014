using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;

namespace Quest.Toad.Oracle.Trl.Synonyms.SynonymOnDbLink
{
    /// <summary>
    /// Column node for a synonym over a db link. It keeps the unfixed name instead of the name
    /// computed by the base constructor.
    /// </summary>
    public sealed class SynonymDBLinkColumnTrl : ColumnTrl
    {
        public SynonymDBLinkColumnTrl(string trl, string comment, string datatype, bool nullable, IConnection conn, string description, object defaultValue) : base(trl, comment, datatype, nullable, conn, description, defaultValue)
        {
            Name = unfixedName;
        }

        /// <summary>
        /// Forwards the string default as object so that both overloads share one body.
        /// </summary>
        public SynonymDBLinkColumnTrl(string trl, string comment, string datatype, bool nullable, IConnection conn, string description, string defaultValue) : this(trl, comment, datatype, nullable, conn, description, (object)defaultValue)
        {
        }
    }
}
