/*
 * Models a DB2 constraint: its name, owning table, referenced parent table, key and parent
 * columns, delete and update rules, check text, and flags such as enforced, trusted and query
 * optimization. The name is stored as the base class's object name, and most other members are
 * plain properties. A static helper rewrites the key and reference column names of a
 * scripting-model constraint into their quoted form. Two warning routines report a constraint or
 * table that cannot be found, invalidate the matching cached lists under the connection's type
 * locator, and mark the object invalid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Constraint;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.Pl;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Summary description for DBConstraint.
    /// </summary>
    [XmlRoot(ElementName = "Constraint")]
    public sealed class DBConstraint : DBObject
    {
        #region Constructors

        public DBConstraint()
            : base()
        {
        }

        public DBConstraint(IConnection connection)
            : base()
        {
            this.Connection = connection;
        }

        /// <summary>
        /// Only trailing spaces are trimmed from the name, schema and table; leading spaces are
        /// kept, and a null argument throws on TrimEnd.
        /// </summary>
        public DBConstraint(String constraintName, String tableSchema, string tableName, Connection connection)
            : base()
        {
            this.ConstraintName = constraintName.TrimEnd();
            this.m_tableName = tableName.TrimEnd();
            this.m_tableSchema = tableSchema.TrimEnd();
            this.Connection = connection;
        }

        #endregion

        #region private members

        private String m_tableName;
        private String m_tableSchema;
        private String m_parentConstraint;
        private String m_parentIndex;
        private String m_parentSchema;
        private String m_parentTable;

        /// <summary>
        /// Both column lists start empty, not null, so callers can add to them without a check; the
        /// setters can still replace them with null.
        /// </summary>
        private List<string> m_columns = new List<string>();
        private List<string> m_parentColumns = new List<string>();

        private DeleteAction m_deleteRule;
        private UpdateAction m_updateRule;
        /// <summary>
        /// Enforced, Trusted and EnableQueryOpt are false until set.
        /// </summary>
        private Boolean m_enforced = false;
        private Boolean m_trusted = false;
        private Boolean m_enableQueryOpt = false;
        private string m_checkStatement;
        private string m_comment;

        #endregion
        #region Public properties

        public string OriginalName { get; set; }
        public SQLObject ConstraintType { get; set; }

        public String ConstraintName { get { return ObjectName; } set { ObjectName = value; } }
        public String TableName { get { return m_tableName; } set { m_tableName = value; } }
        public String TableSchema { get { return m_tableSchema; } set { m_tableSchema = value; } }
        public String ParentConstraint { get { return m_parentConstraint; } set { m_parentConstraint = value; } }
        public String ParentIndex { get { return m_parentIndex; } set { m_parentIndex = value; } }
        public String ParentTable { get { return m_parentTable; } set { m_parentTable = value; } }
        public String ParentSchema { get { return m_parentSchema; } set { m_parentSchema = value; } }
        public List<string> Columns { get { return m_columns; } set { m_columns = value; } }
        public List<string> ParentColumns { get { return m_parentColumns; } set { m_parentColumns = value; } }

        public Boolean BusinessTimeWithoutOverlaps { get; set; }
    
        public String CheckStatement { get { return m_checkStatement; } set { m_checkStatement = value; } }
        public DeleteAction DeleteRule { get { return m_deleteRule; } set { m_deleteRule = value; } }
        public UpdateAction UpdateRule { get { return m_updateRule; } set { m_updateRule = value; } }
        public Boolean Enforced { get { return m_enforced; } set { m_enforced = value; } }

        public Boolean Trusted { get { return m_trusted; } set { m_trusted = value; } }
        public Boolean EnableQueryOpt { get { return m_enableQueryOpt; } set { m_enableQueryOpt = value; } }
        public Boolean CreateIndex { get; set; }
        public String Comment { get { return m_comment; } set { m_comment = value; } }
        
        #endregion
       
        #region Other functions

        /// <summary>
        /// Runs the SQL through the connection's adapter with the given parameters and returns
        /// every row in a new table; adapter exceptions reach the caller.
        /// </summary>
        private FastTable ExecuteSql(String sql, object[] parameters)
        {
            FastTable result = new FastTable();
            IFastDataAdapter ad = Connection.Adapter(sql, parameters);
            ad.Fill(result);
            return result;
        }

        /// <summary>
        /// Rewrites the key and reference column lists in place, replacing each name with DBUtil's
        /// double-quoted form when it is not a standard identifier. A null list is skipped. Each
        /// element must be a string or null, or the cast throws.
        /// </summary>
        internal static void PrepareConstraintForCreate_QuoteColumns(CNS2Constraint oConstraint)
        {
            if (oConstraint.KeyColumns != null)
            {
                for (int nCount = 0; nCount < oConstraint.KeyColumns.Count; nCount++)
                    oConstraint.KeyColumns[nCount] = DBUtil.DoubleQuoteIfNotStandard((string)oConstraint.KeyColumns[nCount]);
            }
            if (oConstraint.RefColumns != null)
            {
                for (int nCount = 0; nCount < oConstraint.RefColumns.Count; nCount++)
                    oConstraint.RefColumns[nCount] = DBUtil.DoubleQuoteIfNotStandard((string)oConstraint.RefColumns[nCount]);
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Reports the constraint as missing for its table, quoting each part only where the scheme
        /// requires it. It then invalidates the constraint list at the type level and for the
        /// table's schema, and sets IsValid to false.
        /// </summary>
        private void WarnInvalid()
        {
            String constraintName = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.ConstraintName) ? DB2TrlParser.DoubleQuote(this.ConstraintName) : this.ConstraintName;
            String tableSchema = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.TableSchema) ? DB2TrlParser.DoubleQuote(this.TableSchema) : this.TableSchema;
            String tableName = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.TableName) ? DB2TrlParser.DoubleQuote(this.TableName) : this.TableName;
            String message = String.Format(Global.GetString("Unable to locate Constraint {0} for Table {1}.{2}."), constraintName, tableSchema, tableName) +
                        Environment.NewLine;
            ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations._WarnInvalid, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
                            Global.ApplicationTitle, message, null, null);
            ConstraintListTrl trl = new ConstraintListTrl(this.Connection.TypeTrl.Location + "CONSTRAINT", this.Connection);
            trl.InvalidateCache();
            trl = new ConstraintListTrl(this.Connection.TypeTrl.Location + "CONSTRAINT/" + TrlParser.Encode(this.TableSchema), this.Connection);
            trl.InvalidateCache();
            IsValid = false;
        }

        /// <summary>
        /// Follows the same pattern as WarnInvalid, but for a missing owning table: the message
        /// names only the table.
        /// </summary>
        private void WarnInvalidTable()
        {
            String tableSchema = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.TableSchema) ? DB2TrlParser.DoubleQuote(this.TableSchema) : this.TableSchema;
            String tableName = this.Connection.Scheme.NeedsQuoteInSql(this.Connection, this.TableName) ? DB2TrlParser.DoubleQuote(this.TableName) : this.TableName;
            String message = String.Format(Global.GetString("Unable to locate Table {0}.{1}."), tableSchema, tableName) +
                        Environment.NewLine;
            ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations._WarnInvalid, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
                            Global.ApplicationTitle, message, null, null);
            // Invalidation goes through list objects built on the TABLE locator paths, first at
            // the type level and then for the table's schema.
            ConstraintListTrl trl = new ConstraintListTrl(this.Connection.TypeTrl.Location + "TABLE", this.Connection);
            trl.InvalidateCache();
            trl = new ConstraintListTrl(this.Connection.TypeTrl.Location + "TABLE/" + TrlParser.Encode(this.TableSchema), this.Connection);
            trl.InvalidateCache();
            IsValid = false;
        }

        #endregion
    }
}
