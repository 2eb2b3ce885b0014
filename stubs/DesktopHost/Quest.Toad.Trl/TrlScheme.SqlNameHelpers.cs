// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>Whether a name needs quotes; userText says the user typed it (so its case is meant).</summary>
        public virtual bool NeedsQuoteInSql(IConnection conn, string name, bool userText)
        {
            return NeedsQuoteInSql(conn, name);
        }

        /// <summary>A select of the given list that returns no row (to learn the columns).</summary>
        public virtual string EmptySelect(string selectList)
        {
            return "SELECT " + selectList + " WHERE 1 = 0";
        }

        /// <summary>The node's object name without quotes.</summary>
        public virtual string GetObjectNameUnquoted(ITrl trl)
        {
            return trl == null ? null : trl.Name;
        }
    }
}
