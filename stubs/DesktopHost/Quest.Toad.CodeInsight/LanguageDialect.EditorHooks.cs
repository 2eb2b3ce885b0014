// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>The node of an object named in the editor (none found by default).</summary>
        protected virtual ITrl FindDatabaseObject(String type, IConnection connection, string schema, string owner, string name, Hashtable extraContext) { return null; }

        /// <summary>The name a routine is called by in the editor.</summary>
        protected virtual string MethodName(IConnection connection, ITrl trl) { return trl == null ? null : trl.Name; }

        /// <summary>Extra insight entries offered after a data type (none by default).</summary>
        protected virtual List<string> GetInsigtsForDatatype(string datatype) { return new List<string>(); }

        /// <summary>Keywords offered in an INSERT besides the columns (none by default).</summary>
        protected virtual string[] GetAdditionalKeywordsForInsert() { return new string[0]; }

        /// <summary>Sample rows of an object or column for the insight list (none by default).</summary>
        protected virtual FastTable FetchObjectData(ITrl objectTrl, ITrl columnTrl, int fetchRows) { return null; }
    }
}
