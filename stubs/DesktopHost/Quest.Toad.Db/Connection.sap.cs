// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>The total cost of the last explained statement.</summary>
        public virtual double TotalCost { get { return 0; } }

        /// <summary>Whether a column of the database type cannot be exported.</summary>
        public virtual bool IsUnsupportedExportType(string type) { return false; }
        public virtual bool IsUnsupportedExportType(Type type) { return false; }

        /// <summary>Whether a column of the type cannot be imported.</summary>
        public virtual bool IsUnsupportedImportType(string type) { return false; }
        public virtual bool IsUnsupportedImportType(Type type) { return false; }

        /// <summary>The column name an import uses for a source column name.</summary>
        public virtual string ImportConvertColumnName(string originalName) { return originalName; }
    }
}
