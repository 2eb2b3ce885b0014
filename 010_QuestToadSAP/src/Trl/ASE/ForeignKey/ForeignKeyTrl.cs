/*
 * Represents one foreign key in an ASE database and supports dropping, renaming and regenerating
 * its definition. The constructor's database, owner and table are read back as Parser.Schema,
 * Parser.Extra[0] and Parser.Extra[1] by the drop, rename and renamed-object methods. Source runs
 * the ForeignKeysTab query and writes one alter table statement per returned row, and
 * RecreateSource returns that same text.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.ForeignKey
{
    public sealed class ForeignKeyTrl : BaseDatabaseObjectTrl, ITrlDrop, ITrlRename, ITrlSource
    {
        public ForeignKeyTrl(string database, string indexName, string owner, string tableName, object foreignKeyData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof (ForeignKeyTrl), database, indexName, owner, tableName, null, foreignKeyData, conn), conn)
        {
        }

        public override string Description
        {
            // Appends the key's name from Parser.DatabaseObject after a localized prefix.
            get { return Global.GetString("Foreign Key - ") + Parser.DatabaseObject; }
        }


        public override TrlCollection GetTrls()
        {
            TrlCollection trls = base.GetTrls();

            // Both inserts go to index 0, so the final order is the foreign keys tab, then the
            // source tab, then the base tabs.
            trls.Insert(0, SourceTab.CreateTrl(this, Connection));
            trls.Insert(0, ForeignKeysTab.CreateTrl(this, Connection));

            return trls;
        }

        public override int ImageIndex
        {
            get { return (int) ForeignKeyImageEnum.NormalForeignKey; }
        }

        ///<summary>
        /// Return a string with the sql to drop the foreign key.
        ///</summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection) {Batch = false};
            sb.DropForeignKey(this);
            return sb.ToString();
        }

        ///<summary>
        /// Additional objects that needs to be dropped along with the foreign key.
        ///</summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            // Returns the owning table as an extra object, constructed from the database and the
            // stored table name and owner.
            ITrl[] trls = new ITrl[]
                              {
                                  new TableTrl(Parser.Schema, Parser.Extra[1], Parser.Extra[0], null, Connection)
                              };

            return trls;
        }

        ///<summary>
        /// Return a string with the sql to rename an object.
        ///</summary>
        public string GetRenameSQL(string newName)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection) {Batch = true};
            // The script first switches to the key's database, then renames the key within its
            // table (Extra[1]).
            sb.Use(Parser.Schema).RenameTableObject(Name, newName,
                                                    Parser.Extra[1]
                                                    );
            return sb.ToString();
        }

        ///<summary>
        /// Return a ITrl for the renamed object.
        ///</summary>
        public ITrl GetRenamedTrl(string newName)
        {
            // Keeps the same database, owner and table; only the name changes, and no data object
            // is passed.
            ForeignKeyTrl newTrl = new ForeignKeyTrl(Parser.Schema, newName, Parser.Extra[0],
                                                     Parser.Extra[1], null, Connection);
            return newTrl;
        }

        public string Source
        {
            get
            {
                // Throws InvalidCastException unless the connection's scheme is a SybaseScheme.
                SybaseScheme currentSymmetricScheme = (SybaseScheme) Connection.Scheme;
                StringBuilder sb = new StringBuilder();
                SybaseShowTrl foreignKeysTrl =
                    (SybaseShowTrl)
                    ForeignKeysTab.CreateTrl(this, Connection);


                // With no rows the result is an empty string.
                if (foreignKeysTrl.FastTable.Rows.Count > 0)
                {
                    int i = 0;
                    foreach (FastRow foreignKeyRow in foreignKeysTrl.FastTable.Rows)
                    {
                        sb.Append("-- Alter foreign key");
                        sb.Append("\n");
                        string referencingTable = foreignKeyRow["referencing_table"].ToString();
                        string referencingOwner = foreignKeyRow["referencing_owner"].ToString();

                        // The referencing owner and table are inserted unquoted, while all other
                        // identifiers go through GetQuotedObjectName.
                        sb.Append(string.Format("alter table {0}.{1} ", referencingOwner, referencingTable));
                        sb.Append("add");

                        string constraintName = foreignKeyRow["name"].ToString();

                        // An empty constraint name leaves out the constraint clause, giving "add
                        // foreign key (".
                        if (string.IsNullOrEmpty(constraintName))
                        {
                            sb.Append("  foreign key (");
                        }
                        else
                        {
                            sb.Append("  constraint ");
                            sb.Append(constraintName);
                            sb.Append(" foreign key (");
                        }


                        string referencingColumns = foreignKeyRow["referencing_columns"].ToString();
                        // Column lists are space separated and empty pieces are skipped. So "a  b"
                        // splits into "a", "" and "b" and is written as quoted a, then ", ", then
                        // quoted b.
                        string[] referencingColumnsList = referencingColumns.Split(' ');

                        // c counts only written columns, so a comma precedes each column after the
                        // first even when empty pieces came earlier.
                        int c = 1;
                        foreach (string rColName in referencingColumnsList)
                        {
                            if (!string.IsNullOrEmpty(rColName))
                            {
                                if (c > 1)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(currentSymmetricScheme.GetQuotedObjectName(Connection, rColName));
                                c++;
                            }
                        }
                        sb.Append(")");

                        sb.Append(" references ");

                        string referencedDatabase = foreignKeyRow["referenced_database"].ToString();
                        string referencedOwner = foreignKeyRow["referenced_owner"].ToString();
                        string referencedTable = foreignKeyRow["referenced_table"].ToString();

                        // The referenced table is written as database.owner.table, with each part
                        // quoted separately.
                        sb.Append(
                            currentSymmetricScheme.GetQuotedObjectName(Connection, referencedDatabase));
                        sb.Append(".");
                        sb.Append(
                            currentSymmetricScheme.GetQuotedObjectName(Connection, referencedOwner));
                        sb.Append(".");
                        sb.Append(
                            currentSymmetricScheme.GetQuotedObjectName(Connection, referencedTable)
                            );

                        sb.Append(" (");
                        string referencedColumns = foreignKeyRow["referenced_columns"].ToString();
                        string[] referencedColumnsList = referencedColumns.Split(' ');
                        int j = 1;
                        foreach (string rColName in referencedColumnsList)
                        {
                            if (!string.IsNullOrEmpty(rColName))
                            {
                                if (j > 1)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(currentSymmetricScheme.GetQuotedObjectName(Connection, rColName));
                                j++;
                            }
                        }
                        sb.Append(")");

                        // The batch terminator separates statements and is left off after the last
                        // one, so two rows give statement, newline, terminator, statement.
                        if (i != foreignKeysTrl.FastTable.Rows.Count - 1)
                        {
                            sb.Append("\n");
                            sb.Append(Connection.BatchTerminator + "\n");
                        }

                        i++;
                    }
                }

                return sb.ToString();
            }
        }

        public string RecreateSource
        {
            // Same text as Source, regenerated from a new ForeignKeysTab trl on each read.
            get { return Source; }
        }
    }
}
