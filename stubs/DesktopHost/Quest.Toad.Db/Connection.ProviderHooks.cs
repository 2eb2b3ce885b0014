// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.VersionControl;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        /// <summary>Adds the execution plan the server used to a statement's result; checkOnly asks whether it can.</summary>
        public virtual bool AddActualExecutionPlan(CommandResult result, bool checkOnly) { return false; }

        /// <summary>The statement changed so that running it also records its plan.</summary>
        public virtual string IncludeActualExecutionPlan(string sql) { return sql; }

        /// <summary>Reads a result into a FastTable.</summary>
        public virtual FastTable CreateTable(IDataReader reader, FastReadOptions options)
        {
            FastTable table = new FastTable();
            DataTable schema = reader.GetSchemaTable();
            for (int i = 0; i < reader.FieldCount; i++)
                table.Columns.Add(new FastColumn(reader.GetName(i), reader.GetFieldType(i)));
            int max = options == null || options.MaxRows <= 0 ? int.MaxValue : options.MaxRows;
            while (table.Rows.Count < max && reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                table.AddRowAccepted(values);
            }
            return table;
        }

        protected virtual IVersionControlExtension CreateVersionControlExtension() { return null; }

        /// <summary>Lets the provider adjust a grid editor for its own data types.</summary>
        public virtual void CustomRepositoryItem(RepositoryItem item) { }

        /// <summary>A friendlier message for a database error, and a help link when there is one.</summary>
        public virtual string EnhanceDbErrorMessage(Exception exception, out string link)
        {
            link = null;
            return exception.Message;
        }

        /// <summary>The external tool that runs scripts for this database (caption, program, arguments).</summary>
        public virtual string ExternalExecutionCaption { get { return null; } }
        public virtual string ExternalExecutionCommand { get { return null; } }
        public virtual string ExternalExecutionCommandParameters { get { return null; } }

        public virtual IScriptResultControl[] GetExtraScriptResultControls() { return new IScriptResultControl[0]; }

        /// <summary>The precision and scale text of a numeric column; outOfRange when they exceed the database's.</summary>
        protected virtual string GetPrecisionAndScale(FastColumn column, out bool outOfRange)
        {
            outOfRange = false;
            return null;
        }

        /// <summary>The provider sessions the connection has open now (the one shared session here).</summary>
        public virtual IDbConnection[] GetOpenConnections()
        {
            IDbConnection db = _db;
            return db == null ? new IDbConnection[0] : new[] { db };
        }

        public virtual RunParameterInfo[] GetRunParameters(ITrl procedure) { return new RunParameterInfo[0]; }

        /// <summary>The anonymous block that runs a stored program with the given arguments.</summary>
        public virtual string GetRunBlock(ITrl procedure, IDataParameter[] parameters) { return null; }

        /// <summary>The type of the object a (possibly qualified) name stands for; null when unknown.</summary>
        public virtual string GetDbObjectType(string[] names, string defaultSchema) { return null; }

        /// <summary>The server and database names the hub publishes this connection under.</summary>
        public virtual string GetServerAndDatabaseNameForRALLEREX(ref string databaseName) { return null; }

        public virtual ITrl GetTablespaceListTrl(string strDatabase) { return null; }

        /// <summary>Whether the session has changes not yet committed.</summary>
        public virtual bool HasExistingTransaction(IDbConnection connection) { return false; }

        /// <summary>Whether an import can write rejected rows to a discard file.</summary>
        public virtual bool ImportSupportDiscardFile { get { return false; } }

        public virtual bool Is64Bit() { return Environment.Is64BitProcess; }

        public virtual bool IsDateTime(object variable) { return variable is DateTime; }

        protected virtual bool IsNumericType(Type type)
        {
            return type == typeof(decimal) || type == typeof(double) || type == typeof(float) || IsExactNumericType(type);
        }

        protected virtual bool IsExactNumericType(Type type)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(decimal);
        }

        protected virtual bool IsIntegerColumn(FastColumn column)
        {
            Type t = column.DataType;
            return t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
        }

        protected virtual bool IsOracleInteger(FastColumn column) { return false; }

        /// <summary>Whether saving grid edits writes only the changed columns.</summary>
        protected virtual bool OnlyUpdateChangedValues { get { return false; } }

        /// <summary>Turns text typed into a grid cell into the column's value; false when it does not parse.</summary>
        public virtual bool ParseColumnValue(FastColumn dataColumn, ITrlDatatype columnTrl, string inputText, string inputMask, bool useRegionalSettings, out object value)
        {
            value = inputText;
            return true;
        }

        /// <summary>Whether a column's values are read with the rows (large values may be left for later).</summary>
        protected virtual bool ReadDataColumn(FastColumn column, FastReadOptions options)
        {
            return options == null || options.ReadLobs || column.DataType != typeof(byte[]);
        }
    }
}
