// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Data;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    public partial class Connection
    {
        /// <summary>Whether an imported column holds numbers (its values are then written unquoted).</summary>
        protected virtual bool IsNumericColumn(FastColumn column)
        {
            Type t = column == null ? null : column.DataType;
            return t == typeof(byte) || t == typeof(short) || t == typeof(int) || t == typeof(long) || t == typeof(decimal)
                || t == typeof(float) || t == typeof(double) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint) || t == typeof(ulong);
        }

        /// <summary>Called with a newly opened foreground session so the plug-in can set it up.</summary>
        protected virtual void SetupForegroundConnection(IDbConnection connection) { }

        /// <summary>The data type a true/false column gets in this database.</summary>
        public virtual string GetBooleanDatatype() { return "boolean"; }

        /// <summary>The node listing the owners (schemas) of a database; none by default.</summary>
        public virtual ITrl GetOwnerList(string strDatabase) { return null; }

        /// <summary>The owner new objects get in the database of the node; none by default.</summary>
        public virtual string GetDefaultOwner(ITrl trl) { return null; }

        /// <summary>Lets the plug-in replace a database error before it is shown; unchanged by default.</summary>
        public virtual Exception PreProcessException(Exception exc) { return exc; }

        /// <summary>Splits the name an import creates into database, owner and table ([database.][owner.]table).</summary>
        public virtual void GetImportTableInfo(string newTableName, out string database, out string owner, out string tableName)
        {
            database = null; owner = null; tableName = newTableName;
            if (string.IsNullOrEmpty(newTableName)) return;
            string[] parts = newTableName.Split('.');
            tableName = parts[parts.Length - 1];
            if (parts.Length > 1) owner = parts[parts.Length - 2];
            if (parts.Length > 2) database = parts[parts.Length - 3];
        }
    }
}
