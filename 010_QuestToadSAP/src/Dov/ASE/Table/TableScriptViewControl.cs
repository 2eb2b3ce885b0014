/*
 * Shows a read-only script for one table and rebuilds it in the embedded editor whenever data
 * arrives, an option checkbox changes, or the options splitter is toggled. DataUpdated does all
 * the building: it takes the table object wrapped by the show object, queries related tabs for
 * rules, grants, indexes, foreign keys, unique, primary key and check constraints, and appends
 * each section in a fixed order to one StringBuilder before loading it with LoadString.
 * SaveOptions writes the checkbox states to _scriptSettings and LoadOptions reads them back.
 * CreateTrl and CreateControl let the host build this view as a SCRIPT node and reuse a control it
 * already has.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraBars;
using Quest.Toad.Map;
using Quest.FastData;

namespace Quest.Toad.SAP.Dov.ASE.Table
{
    /// <summary>
    /// Script view for a single table; every option checkbox feeds DataUpdated, so adding an option
    /// means adding a checkbox, a settings field in SaveOptions and LoadOptions, and a section in
    /// DataUpdated.
    /// </summary>
    public class TableScriptViewControl : BaseScriptViewControl
    {
        /// <summary>
        /// Designer container disposed in Dispose; stays null unless the designer adds components
        /// to it.
        /// </summary>
        private IContainer components;
        private PanelControl panelControl1;
        /// <summary>
        /// Hides or shows panelControl1, which holds both option groups; its collapsed state is
        /// saved as OptionsExpanded.
        /// </summary>
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        /// <summary>
        /// Read-only editor that receives the finished script; also the source of the text for the
        /// Open in Editor popup item.
        /// </summary>
        private EditorControl _editorControl;
        /// <summary>
        /// Options that change how the create statement is wrapped: header, exists check, drop,
        /// defaults, print, grants and set-user.
        /// </summary>
        private GroupControl scriptOptionsGroup;
        private CheckEdit ceHeader;
        private CheckEdit ceExists;
        private CheckEdit ceDrop;
        private CheckEdit ceDefault;
        private CheckEdit cePrint;
        private CheckEdit ceGrants;
        /// <summary>
        /// Options that append scripts for dependent objects: rules, indexes and foreign keys.
        /// </summary>
        private GroupControl scriptDependsGroup;
        private CheckEdit ceRules;
        private CheckEdit ceIndexes;
        private CheckEdit ceForeignKeys;
        /// <summary>
        /// When checked, the script issues setuser for the table owner and names are written
        /// without the owner prefix.
        /// </summary>
        private CheckEdit ceSetUser;

        protected override EditorControl EditorControl
        {
            get { return _editorControl; }
        }

        /// <summary>
        /// Runs before the first popup menu is shown and adds an Open in Editor item, except in the
        /// freeware edition; the handler then detaches itself.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            if (MapValidation.IsSAPFreeware() == false)
            {
                BarButtonItem btnOpenInNewEditor = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                btnOpenInNewEditor.ItemClick += new ItemClickEventHandler(itemSend_ItemClick);
                btnOpenInNewEditor.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                btnOpenInNewEditor.Category = _editorControl.BarManager.Categories["Edit"];
                btnOpenInNewEditor.Visibility = BarItemVisibility.OnlyInRuntime;

                // The returned link starts a new group, so a separator is drawn above the item.
                BarItemLink bil = _editorControl.PopupMenu.AddItem(btnOpenInNewEditor);
                bil.BeginGroup = true;
            }

            // Unsubscribing makes this run only once per control; if it stayed attached, each
            // right-click would add one more Open in Editor item.
            _editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }

        /// <summary>
        /// Build the script based on the given selections of options
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
        {
            // The base is called first, before any option is read.
            base.DataUpdated(sender, args);

            StringBuilder sb = new StringBuilder();

            // The show object wraps the real table object; its InternalTrl must be a TableTrl or
            // this cast throws.
            TableTrl tableTrl = (TableTrl)((SybaseShowTrl)Trl).InternalTrl;

            if (ceHeader.Checked)
                AppendHeaderScript(sb);

            // Every script starts by switching to the table's database, quoted only where the
            // connection scheme says the name needs it, followed by the batch terminator.
            sb.AppendFormat("use {0}\n{1}\n\n", Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.Schema) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.Schema, true) : Trl.Parser.Schema, Trl.Connection.BatchTerminator);

            if (ceSetUser.Checked)
            {
                // Trl.Parser.Extra[0] holds the owner name, so the script switches to that user
                // before creating anything.
                sb.AppendFormat("/***** setuser {0} *****/\n", Trl.Parser.Extra[0]);
                sb.AppendFormat("setuser '{0}'\n{1}\n\n", Trl.Parser.Extra[0], Trl.Connection.BatchTerminator);
            }

            // Without set-user, names are owner-qualified: owner dbo and table orders give
            // fullName "dbo.orders". With set-user on, only "orders" is used, since setuser has
            // already been issued. fullName goes into comments and OBJECT_ID strings, while
            // fullQuotedName quotes each part on its own for use in statements.
            string fullName = ceSetUser.Checked ? Trl.Parser.DatabaseObject : $"{Trl.Parser.Extra[0]}.{Trl.Parser.DatabaseObject}";
            string fullQuotedName = ceSetUser.Checked ? (Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.DatabaseObject)
                ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.DatabaseObject, true) : Trl.Parser.DatabaseObject)
                : $"{(Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.Extra[0]) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.Extra[0], true) : Trl.Parser.Extra[0])}.{(Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.DatabaseObject) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.DatabaseObject, true) : Trl.Parser.DatabaseObject)}";

            // The drop is guarded by a sysobjects lookup, so it runs only when the object exists;
            // the leading tab on this line plus the one below indents the drop by two tabs.
            if (ceDrop.Checked)
            {
                sb.AppendFormat("/***** drop table {0} if exists *****/\n", fullName);
                sb.AppendFormat("if exists (select * from sysobjects where id = OBJECT_ID('{0}'))\nbegin\n\t", fullName);
                sb.AppendFormat("\tdrop table {0}\n", fullQuotedName);
                sb.AppendFormat("end\n{0}\n\n", Trl.Connection.BatchTerminator);
            }

            // The verify block checks OBJECT_ID after the drop and prints a FAILED or DROPPED
            // message with the parser type and name.
            if (cePrint.Checked)
            {
                sb.AppendFormat("/***** verify drop table {0} *****/\n", fullName);
                sb.AppendFormat("if OBJECT_ID('{0}') is not null \n\t\tprint '*** FAILED DROPPING {1} {0} ***' \n" +
                                "else \n\t\tprint '*** DROPPED {1} {0} ***' \n{2}\n\n", fullName, Trl.Parser.Type, Trl.Connection.BatchTerminator);
            }

            sb.AppendFormat("/***** create table {0} *****/\n", fullName);

            // When the exists check is on, the create runs inside an if not exists ... begin
            // block, and the end is written by the append right after the table source.
            if (ceExists.Checked)
            {
                sb.AppendFormat("if not exists (select * from sysobjects where id = OBJECT_ID('{0}'))\nbegin\n", fullName);
            }

            // The table source is taken from the table object; the flag passed matches the
            // set-user choice, so it agrees with the naming used above.
            sb.Append(ceSetUser.Checked ? tableTrl.GetTrlSource(true) : tableTrl.GetTrlSource(false));
            // Closes the begin block only when one was opened, so the begin/end pairing depends on
            // this line and the exists check above using the same checkbox.
            sb.Append(string.Format(ceExists.Checked ? "\nend\n{0}\n\n" : "\n{0}\n\n", Trl.Connection.BatchTerminator));

            if (cePrint.Checked)
            {
                sb.AppendFormat("/***** verify create table {0} *****/\n",fullName);
                sb.AppendFormat("if OBJECT_ID('{0}') is not null \n\tprint '*** CREATED {1} {0} ***' \n" +
                                "else \n\tprint '*** FAILED CREATING {1} {0} ***' \n{2}\n\n", fullName, Trl.Parser.Type, Trl.Connection.BatchTerminator);
            }

            // Writes one sp_bindefault per column whose default is a binding with a non-null,
            // non-DBNull, non-empty value; the section comment is written once, before the first
            // match.
            if (ceDefault.Checked)
            {
                bool first = true;
                foreach (ColumnTrl column in tableTrl.GetColumnTrls())
                {
                    if (column.DefaultValueForGetScript != null && column.DefaultValueForGetScript != DBNull.Value && !string.IsNullOrEmpty(column.DefaultValueForGetScript.ToString()) && column.DefaultValueType == DefaultValueTypes.Binding)
                    {
                        if (first)
                            sb.AppendFormat("/***** Default bindings for table {0} *****/\n", fullName);
                        // The column is addressed as table.column without the owner, for example
                        // sp_bindefault 'def1', 'orders.status'.
                        sb.AppendLine($"sp_bindefault '{column.BindDefaultName}', '{(Trl.Parser.DatabaseObject + "." + column.Name)}'");
                        sb.Append(Trl.Connection.BatchTerminator).AppendLine();
                        first = false;
                    }
                }
            }

            if (ceRules.Checked)
            {
                // Queries the rule bindings tab for this table. Column 0 gives the rule, column 1
                // gives tableName and column 3 gives the owner.
                SybaseShowTrl ruleBindingsTrl = (SybaseShowTrl)RuleBindingsTab.CreateTrl(tableTrl, tableTrl.Connection);
                FastTable fastTable = (FastTable)ruleBindingsTrl.Data;
                bool first = true;
                string ruleName = null;
                string tableName = null;
                string ownerName = null;
                // The three names are declared outside the loop, so a null or DBNull cell keeps
                // the value from the previous row instead of clearing it.
                foreach (FastRow dr in fastTable.Rows)
                {
                    if (dr[0] != null && dr[0] != DBNull.Value)
                        ruleName = dr[0].ToString();
                    if (dr[1] != null && dr[1] != DBNull.Value)
                        tableName = dr[1].ToString();
                    if (dr[3] != null && dr[3] != DBNull.Value)
                        ownerName = dr[3].ToString();
                    if (first)
                        sb.AppendFormat("/***** Rule bindings for table {0} *****/\n", fullName);
                    sb.AppendLine($"sp_bindrule '{ownerName}.{ruleName}', '{Trl.Parser.DatabaseObject}.{tableName}'");
                    sb.Append(Trl.Connection.BatchTerminator).AppendLine();
                    first = false;
                }
            }

            if (ceGrants.Checked)
            {
                bool first = true;
                // Permission rows come from the table's TablePermissions object; each row is
                // passed through every name and ID pair below.
                SybaseShowTrl tablePermissionsTrl = (SybaseShowTrl) ((TableTrl) ((SybaseShowTrl) Trl).InternalTrl).TablePermissions;
                FastTable grantersTable = tablePermissionsTrl.FastTable;
                foreach (FastRow dr in grantersTable.Rows)
                {                
                    if (first)
                        sb.AppendFormat("/***** grants for table {0} *****/\n", fullName);
                    // Each call returns text only when the row's action equals the given ID, so
                    // one row yields at most the grant for its own action and the other calls add
                    // nothing.
                    sb.Append(GetGrantScript("Select", 193, dr));
                    sb.Append(GetGrantScript("Insert", 195, dr));
                    sb.Append(GetGrantScript("Delete", 196, dr));
                    sb.Append(GetGrantScript("Update", 197, dr));
                    sb.Append(GetGrantScript("References", 151, dr));
                    sb.Append(GetGrantScript("Decrypt", 353, dr));
                    sb.Append(GetGrantScript("Transfer table", 368, dr));
                    sb.Append(GetGrantScript("Delete statistics", 282, dr));
                    sb.Append(GetGrantScript("Truncate table", 320, dr));
                    sb.Append(GetGrantScript("Update statistics", 326, dr));

                    first = false;
                }
            }

            if (ceIndexes.Checked)
            {
                bool first = true;
                // Lists indexes for this table by name and owner; InvalidateCache forces a fresh
                // query each time the script is rebuilt.
                TableTrl tablePermissionsTrl = (TableTrl)((SybaseShowTrl)Trl).InternalTrl;
                IndexListTrl indexTrl = new IndexListTrl(Trl.Parser.Schema, Trl.Connection, InitSql.ListIndexesForTable,
                new object[] { tablePermissionsTrl.Name, tablePermissionsTrl.Parser.Extra[0] });
                indexTrl.InvalidateCache();

                TrlCollection indexes = new TrlCollection();
                // Keeps only the first index seen for each name, compared case-sensitively, and
                // also drops indexes that IsIndexIncluding rejects.
                foreach (IndexTrl index in indexTrl.GetTrls())
                {
                    string ixName = index.Name;
                    bool dup = false;
                    //remove duplicate index name
                    foreach (IndexTrl item in indexes)
                    {
                        string itemName = item.Name;
                        if (ixName.Equals(itemName))
                            dup = true;
                    }
                    if(dup==false)
                      if (IsIndexIncluding(index))
                        indexes.Add(index);
                }

                foreach (IndexTrl index in indexes)
                {
                    // Only indexes whose Extra[2] equals the current table name are scripted;
                    // indexes listed for any other table are skipped.
                    string indexTableName = index.Parser.Extra[2];
                    if (indexTableName.Equals(Trl.Parser.DatabaseObject))
                    {
                        if (first)
                            sb.AppendFormat("/***** indexes for table {0} *****/\n", fullName);
                        // Connections newer than 12.5.4 ask the index for source that includes the
                        // partition clause; 12.5.4 itself and older ones do not.
                        if(Trl.Connection.Version > new DatabaseVersion("12.5.4"))
                        //support partition clause
                            sb.AppendLine(index.GetTrlSource(ceSetUser.Checked, true));
                        else
                            sb.AppendLine(index.GetTrlSource(ceSetUser.Checked, false));
                        sb.Append(Trl.Connection.BatchTerminator).AppendLine();
                        first = false;
                    }
                }
            }

            // Each row that references another table becomes one alter table ... add foreign key
            // statement; the section header is written only once, before the first row.
            if (ceForeignKeys.Checked)
            {
                bool first = true;
                SybaseShowTrl referenceToTrl =
                  (SybaseShowTrl) ForeignKeysTab.CreateReferenceToTrl(tableTrl, tableTrl.Connection);
                if (referenceToTrl.FastTable.Rows.Count>0)
                {
                    foreach (FastRow dr in referenceToTrl.FastTable.Rows)
                    {
                        if (first)
                        {
                            sb.AppendFormat("/***** foreign keys for table {0}.{1} *****/\n",
                                Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                        }
                        sb.Append("alter table ");
                        sb.Append(TrlScheme.ObjectName(tableTrl));
                        sb.Append(" add");
                        // An empty constraint name gives an unnamed foreign key; otherwise the
                        // constraint clause carries the name as read, without quoting.
                        string constraint = dr["name"].ToString();
                        if (string.IsNullOrEmpty(constraint))
                        {
                            sb.Append("  foreign key (");
                        }
                        else
                        {
                            sb.Append("  constraint ");
                            sb.Append(constraint);
                            sb.Append(" foreign key (");
                        }
                        // Column lists arrive separated by spaces; empty pieces are skipped, so "a
                        // b " becomes "a, b".
                        string referencing_columns = dr["referencing_columns"].ToString();
                        string[] referencing_columns_arr = referencing_columns.Split(' ');
                        int count = 1;
                        foreach (string item in referencing_columns_arr)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                if (count > 1)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(item);
                                count++;
                            }
                        }
                        sb.Append(")");

                        sb.Append(" references ");
                        // The referenced table is always written as database.owner.table, even
                        // when it is in the same database.
                        string referenced_database = dr["referenced_database"].ToString();
                        string referenced_owner = dr["referenced_owner"].ToString();
                        string referenced_table = dr["referenced_table"].ToString();                     
                        sb.Append(referenced_database);
                        sb.Append(".");
                        sb.Append(referenced_owner);
                        sb.Append(".");
                        sb.Append(referenced_table);
                        sb.Append(" (");
                        string referenced_columns = dr["referenced_columns"].ToString();
                        string[] referenced_columns_arr = referenced_columns.Split(' ');
                        int count2 = 1;
                        foreach (string item in referenced_columns_arr)
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                if (count2 > 1)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append(item);
                                count2++;
                            }
                        }
                        sb.AppendLine(")");
                        sb.Append(Trl.Connection.BatchTerminator).AppendLine();
                        first = false;
                    }
                }              
            }

            // Unique constraints and the primary key sections below are not tied to any checkbox;
            // they are written whenever their queries return rows.
            SybaseShowTrl uniqueConstraintsTrl = (SybaseShowTrl)UniqueConstraintsTab.CreateUniqueConstraintTrl(tableTrl, tableTrl.Connection);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Rows are grouped by index name and their columns joined with commas: rows (ux1, a)
            // and (ux1, b) give ux1 mapped to "a,b".
            foreach (FastRow dr in uniqueConstraintsTrl.FastTable.Rows)
            {
                if (!dic.ContainsKey(dr["index_name"].ToString()))
                {
                    dic.Add(dr["index_name"].ToString(), dr["columns"].ToString());
                }
                else
                {
                    string value = string.Empty;
                    if (dic.TryGetValue(dr["index_name"].ToString(), out value))
                    {
                        dic[dr["index_name"].ToString()] = value + "," + dr["columns"].ToString();
                    }
                }
            }
            if (dic.Count > 0)
            {
                sb.AppendFormat("/***** Unique constraints for table {0}.{1} *****/\n", Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                foreach (string key in dic.Keys)
                {
                    sb.Append("alter table ");
                    sb.Append(TrlScheme.ObjectName(tableTrl));
                    sb.Append(" add constraint ");
                    string constraintName = key;                 
                    sb.Append(constraintName);
                    sb.AppendLine(string.Format(" unique ({0})", dic[key]));
                    sb.AppendLine(Trl.Connection.BatchTerminator);
                }
            }

            // Primary key rows are grouped the same way, by index_name, with column_name values
            // joined by commas in row order.
            SybaseShowTrl primaryKeysTrl = (SybaseShowTrl)PrimaryKeysTab.CreateTrl(tableTrl, tableTrl.Connection);
            Dictionary<string, string> dic2 = new Dictionary<string, string>();
            foreach (FastRow dr in primaryKeysTrl.FastTable.Rows)
            {
                if (!dic2.ContainsKey(dr["index_name"].ToString()))
                {
                    dic2.Add(dr["index_name"].ToString(), dr["column_name"].ToString());
                }
                else
                {
                    string value = string.Empty;
                    if (dic2.TryGetValue(dr["index_name"].ToString(), out value))
                    {
                        dic2[dr["index_name"].ToString()] = value + "," + dr["column_name"].ToString();
                    }
                }
            }
            if (dic2.Count > 0)
            {
                sb.AppendFormat("/***** Primary key constraints for table {0}.{1} *****/\n", Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                foreach (string key in dic2.Keys)
                {
                    sb.Append("alter table ");
                    sb.Append(TrlScheme.ObjectName(tableTrl));
                    sb.Append(" add constraint ");
                    string constraintName = key;
                    sb.Append(constraintName);
                    sb.AppendLine(string.Format(" primary key ({0})", dic2[key]));
                    sb.AppendLine(Trl.Connection.BatchTerminator);
                }
            }


            // Check constraints are written as alter table ... add constraint name followed by the
            // constraint text.
            SybaseShowTrl checkConstraintsTrl =
            (SybaseShowTrl)CheckConstraintsTab.CreateCheckConstraintTrl(tableTrl, tableTrl.Connection);
            if (checkConstraintsTrl.FastTable.Rows.Count > 0)
            {
                sb.AppendFormat("/***** Check constraints for table {0}.{1} *****/\n", Trl.Parser.Extra[0], Trl.Parser.DatabaseObject);
                foreach (FastRow dr in checkConstraintsTrl.FastTable.Rows)
                {
                    string constraintName = dr["constraint_name"].ToString();
                    sb.Append("alter table ");
                    sb.Append(TrlScheme.ObjectName(tableTrl));
                    sb.Append(string.Format(" add constraint {0}", constraintName));
                    string source = dr["text"].ToString();
                    // The text is cut from the first CHECK, matched case-insensitively, to its
                    // end: "constraint ck check (x > 0)" becomes "check (x > 0)".
                    string checkSource = source.Substring(source.IndexOf("CHECK", StringComparison.InvariantCultureIgnoreCase));
                    sb.AppendLine(string.Format(" {0}", checkSource));
                    sb.AppendLine(Trl.Connection.BatchTerminator);
                }
            }

            // The whole script replaces the editor contents in one call, after every section has
            // been appended.
            _editorControl.LoadString(sb.ToString());
        }

        /// <summary>
        /// Decides whether an index is scripted in the indexes section. It rejects null, and
        /// rejects constraint-backed unique or primary key indexes, which are written as alter
        /// table ... add constraint statements in the sections further down.
        /// </summary>
        private bool IsIndexIncluding(IndexTrl indexTrl)
        {
            if (indexTrl == null)
            {
                return false;
            }

            if (indexTrl.IndexData.Constraint == true &&
                indexTrl.IndexData.UniqueIndex == true)
            {
                return false;
            }
            if (indexTrl.IndexData.Constraint == true &&
                indexTrl.IndexData.OnPrimaryKey == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the column list for a column-level grant. It only queries for Select, Update,
        /// References and Decrypt (Decrypt matched case-insensitively); for any other type, or when
        /// the query returns no rows, it returns an empty string.
        /// </summary>
        public string GetPermission(string type, string user)
        {
            if (type == "Select" || type == "Update" || type == "References" || "Decrypt".Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
                string sql = InitSql.PermissionInfoForUserSql;
                SqlTrl permissions = new SqlTrl(Trl.Location + "/PERMISSIONS", Trl.Connection);
                permissions.Name = "Permissions";
                permissions.Sql = sql;
                // The object is owner-qualified only when Extra has more than one element and the
                // owner is non-empty; otherwise the bare table name is sent with the user.
                if (Trl.Parser.Extra != null && Trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(Trl.Parser.Extra[0]))
                {
                    permissions.Parameters = new object[] {
                    string.Format("{0}.{1}", Trl.Parser.Extra[0], ((SybaseShowTrl)Trl).InternalTrl.Name), user };
                }
                else
                {
                    permissions.Parameters = new object[] {
                    ((SybaseShowTrl)Trl).InternalTrl.Name, user };
                }
                // Cache is invalidated so each call reads current permissions.
                permissions.InvalidateCache();

                StringBuilder df = new StringBuilder();
                FastTable grantersTable = permissions.Data as FastTable;
                if (grantersTable.Rows.Count == 0)
                    return "";
                foreach (FastRow dr in grantersTable.Rows)
                {
                    // Keeps rows whose action text equals the type and whose column is not "All".
                    // Columns id and name for Select give "(id,name ) ", with the last comma
                    // removed.
                    if (!dr["column"].ToString().Equals("All") && dr["action"].ToString().Equals(type))
                    {
                        df.Append(dr["column"].ToString());
                        df.Append(",");
                    }
                }
                string tempdf = df.ToString();
                StringBuilder dfb = new StringBuilder();
                if (!string.IsNullOrEmpty(tempdf))
                {
                    return dfb.Append("(" + tempdf.Substring(0, tempdf.Length - 1) + " ) ").ToString();
                }
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Returns one grant line when the row's numeric action equals permissionID, with grant
        /// option when protecttype is "0", a plain grant when it is "1", and empty text in every
        /// other case.
        /// </summary>
        private string GetGrantScript(string permissionName, int permissionID, FastRow row)
        {
            int action;
            // An action that does not parse leaves 0, which matches none of the IDs passed in by
            // DataUpdated.
            int.TryParse(row["action"].ToString(), out action);
            StringBuilder sb = new StringBuilder();
            // The owner and the table are quoted one by one; this ignores set-user, so grants
            // always use the owner-qualified name.
            string fullQuotedName = $"{(Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.Extra[0]) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.Extra[0], true) : Trl.Parser.Extra[0])}.{(Trl.Connection.Scheme.NeedsQuoteInSql(Trl.Connection, Trl.Parser.DatabaseObject) ? Trl.Connection.Scheme.Quote(Trl.Connection, Trl.Parser.DatabaseObject, true) : Trl.Parser.DatabaseObject)}";

            if (permissionID.Equals(action))
            {
                if (row["protecttype"].ToString().Equals("0"))
                {
                    // The column list from GetPermission goes between the object and "to", so a
                    // column-level Select reads "grant Select on dbo.t (id ) to u".
                    sb.AppendFormat("grant {0} on {1} {3} to {2} with grant option\n{4}\n", permissionName, fullQuotedName, row["name"].ToString().Trim(), GetPermission(permissionName, row["name"].ToString()), Trl.Connection.BatchTerminator);
                }
                else if (row["protecttype"].ToString().Equals("1"))
                {
                    sb.AppendFormat("grant {0} on {1} {3} to {2} \n{4}\n", permissionName, fullQuotedName, row["name"].ToString().Trim(), GetPermission(permissionName, row["name"].ToString()), Trl.Connection.BatchTerminator);
                }

            }

            return sb.ToString();
        }

        /// <summary>
        /// The options are being persisted, so save the current state
        /// </summary>
        protected override void SaveOptions()
        {
            // Saves the inverse of the collapsed state, so OptionsExpanded is true when the
            // options panel is visible.
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
            _scriptSettings.CheckExists = ceExists.Checked;
            _scriptSettings.IncludeDefaults = ceDefault.Checked;
            _scriptSettings.IncludePrintStatements = cePrint.Checked;
            _scriptSettings.IncludeGrants = ceGrants.Checked;
            _scriptSettings.IncludeIndexes = ceIndexes.Checked;
            _scriptSettings.IncludeRules = ceRules.Checked;
            _scriptSettings.IncludeForeignKeys = ceForeignKeys.Checked;
            _scriptSettings.EnableSetUser = ceSetUser.Checked;
        }

        /// <summary>
        /// The options are being loaded, so load the user's state
        /// </summary>
        protected override void LoadOptions()
        {
            // Restores the splitter first, then the checkboxes.
            if (_scriptSettings.OptionsExpanded)
                collapsibleSplitter1.Expand();
            else
                collapsibleSplitter1.Collapse();

            // remove listeners
            ceHeader.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            // Handlers are detached before the restore because setting Checked raises
            // CheckedChanged, and each event would otherwise rebuild the whole script, running its
            // queries again.
            ceDrop.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceExists.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceDefault.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            cePrint.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceGrants.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceIndexes.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceRules.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceForeignKeys.CheckedChanged -= new EventHandler(scriptOptionsUpdate);
            ceSetUser.CheckedChanged -= new EventHandler(scriptOptionsUpdate);

            // Set the state to the loaded values
            ceHeader.Checked = _scriptSettings.IncludeHeader;
            // Values are assigned while no handler is attached, so none of these triggers
            // DataUpdated.
            ceDrop.Checked = _scriptSettings.IncludeDrop;
            ceExists.Checked = _scriptSettings.CheckExists;
            ceDefault.Checked = _scriptSettings.IncludeDefaults;
            cePrint.Checked = _scriptSettings.IncludePrintStatements;
            ceGrants.Checked = _scriptSettings.IncludeGrants;
            ceIndexes.Checked = _scriptSettings.IncludeIndexes;
            ceRules.Checked = _scriptSettings.IncludeRules;
            ceForeignKeys.Checked = _scriptSettings.IncludeForeignKeys;
            ceSetUser.Checked = _scriptSettings.EnableSetUser;

            // Add the listeners back
            ceHeader.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            // Reattached after the restore so later user clicks rebuild the script again; each
            // handler is removed once and added once, so no handler is attached twice.
            ceDrop.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceExists.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceDefault.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            cePrint.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceGrants.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceIndexes.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceRules.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceForeignKeys.CheckedChanged += new EventHandler(scriptOptionsUpdate);
            ceSetUser.CheckedChanged += new EventHandler(scriptOptionsUpdate);
        }

        /// <summary>
        /// Copies the current script text into a new editor document on the same connection and
        /// adds it to the main form.
        /// </summary>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Open in new editor document window
            var editorForm = new EditorForm();
            string sql = _editorControl.Editor.Text;
            editorForm.ReceiveSql(sql);
            editorForm.Connection = _trl.Connection;
            Global.MainForm.AddDocument(editorForm);
        }

        /// <summary>
        /// Factory handed to SybaseShowTrl: reuses oldControl when it is already a
        /// TableScriptViewControl, otherwise creates one, and points it at the given object.
        /// </summary>
        public static System.Windows.Forms.Control CreateControl(ITrl trl, System.Windows.Forms.Control oldControl)
        {
            TableScriptViewControl control = oldControl as TableScriptViewControl ?? new TableScriptViewControl();
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Wraps the table's show object in a SCRIPT node whose control comes from CreateControl,
        /// with the localized caption "Script".
        /// </summary>
        public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
        {
            ITrl trl = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT")
            {
                Name = Global.GetString("Script")
            };
            return trl;
        }

        public TableScriptViewControl()
        {
            InitializeComponent();
            // The document is set read-only here as well as in the designer, so the generated
            // script cannot be edited in place.
            _editorControl.Editor.Document.ReadOnly = true;

            // Hooked once here and removed by the handler itself after the first popup.
            _editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }

        /// <summary>
        /// Shared by all ten checkboxes; any change rebuilds the full script with null sender and
        /// args.
        /// </summary>
        private void scriptOptionsUpdate(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// Toggling the options panel also rebuilds the script.
        /// </summary>
        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableScriptViewControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.scriptDependsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceForeignKeys = new DevExpress.XtraEditors.CheckEdit();
            this.ceRules = new DevExpress.XtraEditors.CheckEdit();
            this.ceIndexes = new DevExpress.XtraEditors.CheckEdit();
            this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceSetUser = new DevExpress.XtraEditors.CheckEdit();
            this.ceGrants = new DevExpress.XtraEditors.CheckEdit();
            this.cePrint = new DevExpress.XtraEditors.CheckEdit();
            this.ceDefault = new DevExpress.XtraEditors.CheckEdit();
            this.ceExists = new DevExpress.XtraEditors.CheckEdit();
            this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this._editorControl = new Quest.Toad.Editor.EditorControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scriptDependsGroup)).BeginInit();
            this.scriptDependsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceForeignKeys.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRules.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIndexes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExists.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Controls.Add(this.scriptDependsGroup);
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // scriptDependsGroup
            // 
            this.scriptDependsGroup.Controls.Add(this.ceForeignKeys);
            this.scriptDependsGroup.Controls.Add(this.ceRules);
            this.scriptDependsGroup.Controls.Add(this.ceIndexes);
            resources.ApplyResources(this.scriptDependsGroup, "scriptDependsGroup");
            this.helpTopicProvider.SetHelpFile(this.scriptDependsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptDependsGroup, "");
            this.scriptDependsGroup.Name = "scriptDependsGroup";
            // 
            // ceForeignKeys
            // 
            this.helpTopicProvider.SetHelpFile(this.ceForeignKeys, "");
            this.helpTopicProvider.SetHelpTopic(this.ceForeignKeys, "");
            resources.ApplyResources(this.ceForeignKeys, "ceForeignKeys");
            this.ceForeignKeys.Name = "ceForeignKeys";
            this.ceForeignKeys.Properties.Caption = resources.GetString("ceForeignKeys.Properties.Caption");
            this.ceForeignKeys.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceRules
            // 
            this.helpTopicProvider.SetHelpFile(this.ceRules, "");
            this.helpTopicProvider.SetHelpTopic(this.ceRules, "");
            resources.ApplyResources(this.ceRules, "ceRules");
            this.ceRules.Name = "ceRules";
            this.ceRules.Properties.Caption = resources.GetString("ceRules.Properties.Caption");
            this.ceRules.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceIndexes
            // 
            this.helpTopicProvider.SetHelpFile(this.ceIndexes, "");
            this.helpTopicProvider.SetHelpTopic(this.ceIndexes, "");
            resources.ApplyResources(this.ceIndexes, "ceIndexes");
            this.ceIndexes.Name = "ceIndexes";
            this.ceIndexes.Properties.Caption = resources.GetString("ceIndexes.Properties.Caption");
            this.ceIndexes.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // scriptOptionsGroup
            // 
            this.scriptOptionsGroup.Controls.Add(this.ceSetUser);
            this.scriptOptionsGroup.Controls.Add(this.ceGrants);
            this.scriptOptionsGroup.Controls.Add(this.cePrint);
            this.scriptOptionsGroup.Controls.Add(this.ceDefault);
            this.scriptOptionsGroup.Controls.Add(this.ceExists);
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            resources.ApplyResources(this.scriptOptionsGroup, "scriptOptionsGroup");
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            // 
            // ceSetUser
            // 
            this.helpTopicProvider.SetHelpFile(this.ceSetUser, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSetUser, "");
            resources.ApplyResources(this.ceSetUser, "ceSetUser");
            this.ceSetUser.Name = "ceSetUser";
            this.ceSetUser.Properties.Caption = resources.GetString("ceSetUser.Properties.Caption");
            this.ceSetUser.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceGrants
            // 
            this.helpTopicProvider.SetHelpFile(this.ceGrants, "");
            this.helpTopicProvider.SetHelpTopic(this.ceGrants, "");
            resources.ApplyResources(this.ceGrants, "ceGrants");
            this.ceGrants.Name = "ceGrants";
            this.ceGrants.Properties.Caption = resources.GetString("ceGrants.Properties.Caption");
            this.ceGrants.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // cePrint
            // 
            this.helpTopicProvider.SetHelpFile(this.cePrint, "");
            this.helpTopicProvider.SetHelpTopic(this.cePrint, "");
            resources.ApplyResources(this.cePrint, "cePrint");
            this.cePrint.Name = "cePrint";
            this.cePrint.Properties.Caption = resources.GetString("cePrint.Properties.Caption");
            this.cePrint.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDefault
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDefault, "");
            resources.ApplyResources(this.ceDefault, "ceDefault");
            this.ceDefault.Name = "ceDefault";
            this.ceDefault.Properties.Caption = resources.GetString("ceDefault.Properties.Caption");
            this.ceDefault.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceExists
            // 
            this.helpTopicProvider.SetHelpFile(this.ceExists, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExists, "");
            resources.ApplyResources(this.ceExists, "ceExists");
            this.ceExists.Name = "ceExists";
            this.ceExists.Properties.Caption = resources.GetString("ceExists.Properties.Caption");
            this.ceExists.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceDrop
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            resources.ApplyResources(this.ceDrop, "ceDrop");
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = resources.GetString("ceDrop.Properties.Caption");
            this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            resources.ApplyResources(this.ceHeader, "ceHeader");
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = resources.GetString("ceHeader.Properties.Caption");
            this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Explorer;
            this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            resources.ApplyResources(this._editorControl, "_editorControl");
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            // 
            // TableScriptViewControl
            // 
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableScriptViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scriptDependsGroup)).EndInit();
            this.scriptDependsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceForeignKeys.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceRules.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIndexes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceSetUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGrants.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExists.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
