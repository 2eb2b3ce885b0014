// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        protected virtual string UnquotedName(IConnection connection, string s) { return s; }
        public virtual string GetOwner(ITrl trl) { return trl == null ? null : trl.Parser.Schema; }
        public virtual ITrl OwnerTrl(IConnection connection, string schema) { return null; }
        protected virtual List<IncludeInsight> ProcessInclude(IncludeInsight include) { return new List<IncludeInsight> { include }; }
        public virtual List<IInsightItem> GenerateColumnData(ITrl objectTrl, ITrl columnTrl, int numberRowsForReading) { return new List<IInsightItem>(); }
        protected virtual List<string> GetDefaultOwner(IConnection connection, string schema) { return new List<string>(); }
    }
}
