/*
 * Represents one SAP HANA foreign key node and produces its DDL text. The constructor encodes
 * schema, key name, owner and table into the location string, and later members read owner and
 * table back as Parser.Extra[0] and Parser.Extra[1]. GetTrls puts the foreign-keys tab first among
 * the child nodes. Source loads that tab's rows and writes one alter table statement per row, with
 * "go" lines between statements. Drop support also names the owning table as an extra node.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey
{
    public sealed class ForeignKeyTrl : BaseSchemaObjectTrl, ITrlDrop, ITrlRename, ITrlSource
    {
        /// <summary>
        /// indexName receives the constraint name when the node is built by ForeignKeyListTrl.
        /// </summary>
        public ForeignKeyTrl(string schema, string indexName, string owner, string tableName, object foreignKeyData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ForeignKeyTrl), schema, indexName, owner, tableName, null, foreignKeyData, conn), conn)
        {
        }

        #region Overridden BaseSAPHanaSqlTrl Members

        public override string Description
        {
            // Appends Parser.DatabaseObject to the localized "Foreign Key - " prefix.
            get { return Global.GetString("Foreign Key - ") + Parser.DatabaseObject; }
        }

        public override TrlCollection GetTrls()
        {
            var parentTrls = base.GetTrls();

            // Inserting at index 0 makes the foreign-keys tab the first child, ahead of the base
            // class's nodes.
            parentTrls.Insert(0, ForeignKeysTab.CreateTrl(this, Connection));

            return parentTrls;
        }
        #endregion
        #region ITrlImages Members

        public override int ImageIndex
        {
            get { return 490; }
        }
        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            SAPHanaSqlBuilder bld = new SAPHanaSqlBuilder(Connection);
            bld.Batch = false;

            return bld.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Passes Extra[1] (table) and then Extra[0] (owner) to TableTrl, together with this
            // key's schema.
            ITrl[] trls = new TableTrl[]
            {
                new TableTrl(Parser.Schema, Parser.Extra[1], Parser.Extra[0], null, Connection)
            };
            return trls;
        }

        #endregion

        #region ITrlRename Members

        public string GetRenameSQL(string newName)
        {
            SAPHanaSqlBuilder bld = new SAPHanaSqlBuilder(Connection);
            bld.Batch = true;

            return bld.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        {
            // Keeps schema, owner and table; only the key name changes.
            return new ForeignKeyTrl(Parser.Schema, newName, Parser.Extra[0], Parser.Extra[1], null, Connection);
        }

        #endregion

        #region ITrlSource Members

        public string Source
        {
            get
            {
                // The cast throws InvalidCastException if the connection's scheme is not a
                // SAPHanaScheme.
                SAPHanaScheme scheme = (SAPHanaScheme)Connection.Scheme;
                StringBuilder sbSource = new StringBuilder();
                // A fresh tab node is created here, and its FastTable must supply every column
                // read below.
                SAPHanaShowTrl trl = (SAPHanaShowTrl)ForeignKeysTab.CreateTrl(this, Connection);

                // With no rows the result is an empty string.
                if (trl.FastTable.Rows.Count > 0)
                {
                    var i = 0;
                    foreach (FastRow row in trl.FastTable.Rows)
                    {
                        sbSource.Append("-- Alter foreign key");
                        sbSource.Append("\n");
                        var referencingTable = row["referencing_table"].ToString();
                        var referencingOwner = row["referencing_owner"].ToString();

                        // Referencing owner and table are written as stored, while the columns and
                        // referenced names go through GetQuotedObjectName.
                        sbSource.Append(string.Format("alter table {0}.{1} ", referencingOwner, referencingTable));
                        sbSource.Append("add");
                        var constraintName = row["name"].ToString();

                        // An empty constraint name produces an unnamed "foreign key (" clause.
                        if (string.IsNullOrEmpty(constraintName))
                        {
                            sbSource.Append("  foreign key (");
                        }
                        else
                        {
                            sbSource.Append("  constraint ");
                            sbSource.Append(constraintName);
                            sbSource.Append(" foreign key (");
                        }
                        var referencingColumns = row["referencing_columns"].ToString();

                        // Column lists are space-separated, so repeated spaces produce empty
                        // pieces, which are skipped. The counter adds ", " before each column
                        // after the first; for example, "A  B" splits into "A", "" and "B" and
                        // yields two quoted names joined by ", ".
                        var cols = referencingColumns.Split(new char[] { ' ' });
                        
                        var z = 1;
                        foreach (var s in cols)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (z > 1)
                                {
                                    sbSource.Append(", ");
                                }
                                sbSource.Append(scheme.GetQuotedObjectName(Connection, s));
                                z++;
                            }
                        }

                        sbSource.Append(")");
                        sbSource.Append(" references ");

                        var referencedDatabase = row["referenced_database"].ToString();
                        var referencedOwner = row["referenced_owner"].ToString();
                        var referencedTable = row["referenced_table"].ToString();
                        // The referenced object is written as database.owner.table, with each part
                        // quoted separately.
                        sbSource.Append(scheme.GetQuotedObjectName(Connection, referencedDatabase));
                        sbSource.Append(".");
                        sbSource.Append(scheme.GetQuotedObjectName(Connection, referencedOwner));
                        sbSource.Append(".");
                        sbSource.Append(scheme.GetQuotedObjectName(Connection, referencedTable));

                        sbSource.Append(" (");
                        var referencedColumns = row["referenced_columns"].ToString();

                        var cols2 = referencedColumns.Split(new char[] { ' ' });

                        var c = 1;
                        foreach (var s2 in cols2)
                        {
                            if (!string.IsNullOrEmpty(s2))
                            {
                                if (c > 1)
                                {
                                    sbSource.Append(", ");
                                }
                                sbSource.Append(scheme.GetQuotedObjectName(Connection, s2));
                                c++;
                            }
                        }

                        sbSource.Append(")");

                        // The separator goes after every statement except the last; three rows
                        // give two "go" lines and no trailing one.
                        if (i != trl.FastTable.Rows.Count - 1)
                        {
                            sbSource.Append("\n");
                            sbSource.Append("go\n");
                        }
                        i++;
                    }
                }

                return sbSource.ToString();
            }
        }

        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion
    }
}
