// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections;
using System.Collections.Generic;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>Lets the dialect collect extra context (variables, temp tables) from a parsed piece of script.</summary>
        protected virtual void ParseExtraContext(IConnection connection, IParsable piece, int offset, string defaultSchema, Hashtable context) { }

        /// <summary>The items of a list the dialect makes up itself (not read from the catalog); none by default.</summary>
        protected virtual List<IInsightItem> ReadVirtualList(IConnection connection, Insight insight, IncludeInsight include, bool filtering, string defaultSchema, bool refresh)
        {
            return new List<IInsightItem>();
        }

        /// <summary>The users and roles offered for a schema; none by default.</summary>
        protected virtual TrlCollection GetUserTrlCollection(IConnection connection, string schema) { return new TrlCollection(); }
        protected virtual TrlCollection GetRoleTrlCollection(IConnection connection, string schema) { return new TrlCollection(); }

        /// <summary>Whether an owner is left out of the lists offered; none by default.</summary>
        protected virtual bool IsHiddenOwner(string owner) { return false; }
    }
}
