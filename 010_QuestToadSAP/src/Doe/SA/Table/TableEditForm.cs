/*
 * Provides the table editor for create, create-like and alter modes. It loads a table, or the
 * table a foreign key belongs to, into a name/owner control, a columns page and a constraints
 * page, and turns their contents into SQL script text. GetScript first checks the name, then
 * either builds one create table statement through CreateTableScriptGenerator or, in TableAltered,
 * compares the edited columns and constraints with the originals and writes alter statements
 * grouped by kind. Both paths rebuild a TrlParser from the name control and split an
 * owner-qualified name on the dot. Initialize hands the Trl and the mode flags to the child
 * controls and creates the script generators that the script methods use; the alter generator
 * exists only in alter mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using System.Text;
using Quest.FastData;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.SAP.Trl.SA.ForeignKey;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Doe.SA.Controls;
using Quest.Toad.SAP.Trl;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;

namespace Quest.Toad.SAP.Doe.SA.Table
{
   /// <summary>
   /// Editor form for a single table. The column and constraint controls hold the edited state, and
   /// the form reads that state back when a script is requested.
   /// </summary>
   public sealed class TableEditForm : SybaseBaseDoeForm
   {
      #region Fields (5) 

      /// <summary>
      /// Set when the Trl setter was handed a foreign key and resolved it to its table; Initialize
      /// then opens the constraints page first.
      /// </summary>
      private bool _isForeignKey;
      /// <summary>
      /// Built in Initialize for every mode and used by GetCreateScript.
      /// </summary>
      private CreateTableScriptGenerator createTableScriptGenerator;
      /// <summary>
      /// Built in Initialize only when IsAlter is true. TableAltered calls it for new columns,
      /// primary key changes and constraints, so the alter path depends on that mode.
      /// </summary>
      private AlterTableScriptGenerator alterTableScriptGenerator;
      private IContainer components;
      private DoePageControl doePageControlColumns;
      private Panel panelTop;
      private Panel panelColumns;
      private TableColumnsControl tableColumnsControl;
      private ErrorProvider errorProvider;
      private DoePageControl doePageControlTable;
      private TableConstraintsControl tableConstraintsControl;
      private NameDatabaseOwnerControl nameDatabaseControl;
      #endregion Fields 

      #region Constructors (1) 

      /// <summary>
      /// Marks the editor's object type as Table after the designer controls are built.
      /// </summary>
      public TableEditForm()
      {
         InitializeComponent();
         DatabaseType = ToadObjectType.Table.ToString();
      }

      #endregion Constructors 

      #region Properties (1) 

      /// <summary>
      /// Accepts either a table Trl or a foreign key Trl. For a foreign key, the owning table is
      /// found by listing the tables of the key's schema on the same connection and matching each
      /// table name against Parser.Extra[1], the slot HandleType requires to exist. If no table
      /// matches, base.Trl and _isForeignKey keep their earlier values.
      /// </summary>
      public override ITrl Trl
      {
         get { return base.Trl; }
         set
         {
            if (value is ForeignKeyTrl)
            {
               var t = new TableListTrl(value.Parser.Schema, value.Connection);
               foreach (var trl in t.GetTrls())
               {
                  if (trl.Name.Equals(value.Parser.Extra[1]))
                  {
                     base.Trl = trl;
                     _isForeignKey = true;
                     break;
                  }
               }
            }
            else
            {
               base.Trl = value;
               _isForeignKey = false;
            }
            // Reads through the getter, so it takes the resolved table's object name rather than
            // the foreign key's.
            DatabaseObject = Trl.Parser.DatabaseObject;
         }
      }

      #endregion Properties 

      #region Methods (24) 

      // Protected Methods (4) 

      protected override void Dispose(bool disposing)
      {
         // Releases the designer container, which owns the ErrorProvider, before the base form
         // disposes itself.
         if (disposing && (components != null))
         {
             components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Geting info and set properties on controls on form
      /// </summary>
      protected override void Initialize()
      {
         base.Initialize();
         // For an object-list Trl, the current value is written back through base.Trl directly,
         // which skips this class's foreign-key resolution.
         if (Trl.Parser.Type.Equals("OBJECTLIST", StringComparison.InvariantCultureIgnoreCase))
         {
            base.Trl = Trl;
         }
         nameDatabaseControl.Trl = Trl;
         tableColumnsControl.IsAlter = IsAlter;
         tableColumnsControl.IsCreateLike = IsCreateLike;
         tableConstraintsControl.IsAlter = IsAlter;
         // Create-like starts from an existing table's columns but clears the name, so
         // CheckForErrors rejects the script until a new name is typed.
         if (IsCreateLike)
         {
            nameDatabaseControl.ObjectName = string.Empty;
         }
         // In alter mode the name, owner and database fields cannot be edited, so the names
         // rebuilt in GetAlterScript come from the loaded table.
         if (IsAlter)
         {
            nameDatabaseControl.Enabled = false;
         }

         tableColumnsControl.Trl = Trl;
         tableConstraintsControl.Trl = Trl;
         // A foreign key opened the editor, so the constraints page is shown first.
         if (_isForeignKey)
         {
            ActivePage = doePageControlTable;
         }
         // The generators take the same control instances the user edits, so they read the live
         // columns and constraints when a script is built.
         createTableScriptGenerator = new CreateTableScriptGenerator(Connection, tableColumnsControl, Pages, tableConstraintsControl);
         if (IsAlter)
            alterTableScriptGenerator = new AlterTableScriptGenerator(Connection, tableColumnsControl, Pages, tableConstraintsControl, (TableTrl)Trl);
      }

      /// <summary>
      /// Claims a Trl only when it is on this form's connection, compared by reference. It must be
      /// a table with a non-empty object name, or a foreign key whose Extra holds at least two
      /// entries so the Trl setter can read the table name from Extra[1].
      /// </summary>
      protected override bool HandleType(ITrl trl)
      {
         if (trl.Connection == Connection)
         {
            if (trl.Parser.Type == "TABLE" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
            {
               return true;
            }
            if (trl.Parser.Type == "FOREIGNKEY" && trl.Parser.Extra.Length >= 2)
            {
               return true;
            }
         }
         return false;
      }
      /// <summary>
      /// In create mode the cursor starts in the name field, the only input CheckForErrors
      /// requires.
      /// </summary>
      private void TableEditForm_Load(object sender, EventArgs e)
      {
         if (IsCreate)
         {
            Focus();
            nameDatabaseControl.Focus();
            ActiveControl = nameDatabaseControl;

         }
      }

      #endregion Methods 

      #region Methods

      /// <summary>
      /// Builds the script for the current mode. Validation runs first; when it fails, the result
      /// carries the error list and one notification of comment lines instead of SQL. Any mode
      /// other than create is scripted as an alter.
      /// </summary>
      public override ScriptInfo GetScript()
      {
         // Clears icons left by an earlier attempt so that only the current errors are shown.
         errorProvider.Clear();
         var scriptInfo = new ScriptInfo();
         CheckForErrors(scriptInfo);
         if (scriptInfo.Errors.Count > 0)
         {
            var notificationInfo = new NotificationInfo(ObjectActivity.Create, Trl);
            notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
            notificationInfo.Append("\n");
            notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
            scriptInfo.NotificationInfo.Add(notificationInfo);
            return scriptInfo;
         }

         if (IsCreate)
         {
            GetCreateScript(scriptInfo);
         }
         else
         {
            GetAlterScript(scriptInfo);
         }
         return scriptInfo;
      }

      /// <summary>
      /// Produces one create table statement: column definitions from the generator, then table
      /// constraints after a comma when there are any, then the closing parenthesis. The generator
      /// reports constraint problems through si.
      /// </summary>
      private void GetCreateScript(ScriptInfo si)
      {
         TrlParser parser = new TrlParser(Connection.TypeTrl);
         parser.Type = "TABLE";
         parser.Schema = nameDatabaseControl.ObjectSchema;
         // A new TrlParser's Extra may be null; either way, slot 0 receives the owner.
         if (parser.Extra == null)
            parser.Extra = new string[1] { nameDatabaseControl.ObjectOwner };
         else
            parser.Extra[0] = nameDatabaseControl.ObjectOwner;

         // A dotted name overrides the owner field: "dbo.orders" splits into ["dbo", "orders"],
         // giving owner dbo and object orders. A name with no dot keeps the owner from the owner
         // field.
         var objectName = nameDatabaseControl.ObjectName;
         var tmp = objectName.Split('.');
         if (tmp.Length > 1)
         {
            parser.Extra = new string[] { tmp[0] };
            parser.DatabaseObject = tmp[1];
         }
         else
         {
            parser.DatabaseObject = nameDatabaseControl.ObjectName;
         }
         // The statement names the table through this Trl, which is built from the form fields
         // rather than taken from the loaded Trl.
         ITrl newTrl = TrlScheme.CreateTrl(parser.Trl, Connection);
         var trlScheme = Connection.Scheme;
         NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Create, newTrl);
         notificationInfo.Append("create table ");
         notificationInfo.Append(TrlScheme.ObjectName(newTrl));
         notificationInfo.Append(" (\n");
         createTableScriptGenerator.CreateColumns(notificationInfo);
         var constraintsBuilder = new StringBuilder();
         createTableScriptGenerator.CreateTableConstraints(constraintsBuilder, tableConstraintsControl.Constraints, si);
         // The comma is written only when constraint text exists, so a table with no constraints
         // ends after its last column.
         if (constraintsBuilder.Length > 0)
         {
            notificationInfo.Append(",");
            notificationInfo.Append(constraintsBuilder.ToString());
         }
         notificationInfo.Append(" \n) ");

         si.NotificationInfo.Add(notificationInfo);
      }

      /// <summary>
      /// Rebuilds the table Trl from the form fields the same way GetCreateScript does, then asks
      /// TableAltered for the statements. When TableAltered returns false, either nothing changed
      /// or it stopped on an unsupported change. In both cases the notification says no changes
      /// were detected, and any error is in si.Errors.
      /// </summary>
      private void GetAlterScript(ScriptInfo si)
      {
         //build trl from form data
         TrlParser parser = new TrlParser(Connection.TypeTrl);
         parser.Type = "TABLE";
         parser.Schema = nameDatabaseControl.ObjectSchema;
         if (parser.Extra == null)
            parser.Extra = new string[1] { nameDatabaseControl.ObjectOwner };
         else
            parser.Extra[0] = nameDatabaseControl.ObjectOwner;

         var objectName = nameDatabaseControl.ObjectName;
         var tmp = objectName.Split('.');
         if (tmp.Length > 1)
         {
            parser.Extra = new string[] { tmp[0] };
            parser.DatabaseObject = tmp[1];
         }
         else
         {
            parser.DatabaseObject = nameDatabaseControl.ObjectName;
         }
         ITrl newTrl = TrlScheme.CreateTrl(parser.Trl, Connection);

         NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Update, newTrl);

         //generate the script
         var alterBuilder = new StringBuilder();
         // TableAltered receives the rebuilt Trl, but its statements name the table through the
         // loaded Trl.
         if (TableAltered(alterBuilder, (TableTrl)newTrl, si))
         {
            notificationInfo.Append(alterBuilder.ToString());
         }
         else
         {
            notificationInfo.Append(Global.GetString("-- No changes detected"));
         }
         si.NotificationInfo.Add(notificationInfo);
      }

      /// <summary>
      /// Reports whether the database holding the table has select-into/bulk-copy enabled, read
      /// from the BulkCopy column of the first row of the database info query. An empty result or a
      /// null value gives false.
      /// </summary>
      private bool CheckSelectIntoBulkCopyDBOption(TableTrl table)
      {
         var databaseTrl = new DatabaseTrl(table.Connection, table.Parser.Schema, null, null);
         // Boolean.Parse accepts only True or False text, ignoring case and surrounding
         // whitespace; any other text throws FormatException.
         var sybaseTrl = (SybaseShowTrl)DatabaseInfoTab.CreateTrl(databaseTrl, databaseTrl.Connection);

         //selToBc=TRUE: Select Into and Bulk-copy on
         return sybaseTrl.FastTable.Rows.Count > 0 && sybaseTrl.FastTable.Rows[0]["BulkCopy"] != null && Boolean.Parse(sybaseTrl.FastTable.Rows[0]["BulkCopy"].ToString());
      }

      /// <summary>
      /// Compares the edited columns, primary key and constraints with the originals held by the
      /// controls and appends alter statements to ninfo, each section under its own comment header.
      /// Returns true when any section was written. A data type, length or identity change adds an
      /// error to si and returns false at once, which discards every statement built so far.
      /// </summary>
      private bool TableAltered(StringBuilder ninfo, TableTrl tableTrl, ScriptInfo si)
      {
         var modified = false;

         var columnModifyBuilder = new StringBuilder();
         var columnAddBuilder = new StringBuilder();
         var columnDeleteBuilder = new StringBuilder();
         var columnRenameBuilder = new StringBuilder();
         var columnDefaultBuilder = new StringBuilder();
         var trlScheme = Connection.Scheme;

         //Columns
         //detect deleted columns
         var primaryKeyModified = false;
         // Working copies of the original columns. Each original matched in the loop below is
         // removed, so the ones left at the end are the columns to drop. The PK list keeps the
         // original primary key members for the key comparison further down.
         var originalColumnsMinusNewColumns = new List<ColumnProperties>();
         var originalColumnsMinusNewColumnsPK = new List<ColumnProperties>();
         foreach (ColumnProperties c in tableColumnsControl.OriginalColumns)
         {
            originalColumnsMinusNewColumns.Add((ColumnProperties)c.Clone());
            if (c.PrimaryKey > 0)
            {
               originalColumnsMinusNewColumnsPK.Add((ColumnProperties)c.Clone());
            }
         }
         //Columns
         foreach (ColumnProperties modifiedColumn in tableColumnsControl.Columns)
         {
            // Matches the edited column to an original by exact, case-sensitive name.
            ColumnProperties originalColumn = null;
            if (tableColumnsControl.OriginalColumns != null)
            {
               foreach (ColumnProperties oc in tableColumnsControl.OriginalColumns)
               {
                  if (modifiedColumn.ColumnName.Equals(oc.ColumnName))
                  {
                     originalColumn = oc;
                     break;
                  }
               }

               // An existing column with no original under its current name has been renamed. The
               // rename statement qualifies the table with the loaded owner from Extra[0].
               if (originalColumn == null && modifiedColumn.Existing)
               {
                  // This flag holds for the current column only and is reset by the next matched
                  // column. While it is set, the modify branch runs only when a scripted setting changed.
                  primaryKeyModified = true;
                  columnRenameBuilder.AppendLine(
                     String.Format(
                        "alter table {0}.{1} RENAME \"{2}\" TO \"{3}\" ",
                        Trl.Parser.Extra[0],
                        TrlScheme.ObjectName(Trl),
                        modifiedColumn.OriginalColumnName,
                        modifiedColumn.ColumnName
                     )
                  );
                  columnRenameBuilder.AppendLine(Connection.BatchTerminator);
                  // The clone is replaced by the original column of the old name when one is found,
                  // so the comparisons below see the settings as they were before the edit.
                  originalColumn = modifiedColumn.Clone() as ColumnProperties;
                  originalColumn.ColumnName = modifiedColumn.OriginalColumnName;
                  foreach (ColumnProperties oc in tableColumnsControl.OriginalColumns)
                  {
                     if (oc.ColumnName.Equals(modifiedColumn.OriginalColumnName))
                     {
                        originalColumn = oc;
                        break;
                     }
                  }
               }
               else
               {
                  primaryKeyModified = false;
               }
            }

            // A column that is neither matched nor existing is new. The generator scripts it, and
            // it takes no part in the default, modify or drop logic.
            if (originalColumn == null && !modifiedColumn.Existing)
            {
               alterTableScriptGenerator.NewColumn(columnAddBuilder, modifiedColumn);
               continue;
            }
            // A null counts as a change only against a non-null value. Null versus "0" is a
            // change. "" versus null is also a change, but it emits nothing, because both branches
            // below need a non-empty value. Equal strings are not a change.
            var defaultChanged = modifiedColumn.DefaultValue == null ^ originalColumn.DefaultValue == null ||
               modifiedColumn.DefaultValue != null && originalColumn.DefaultValue != null &&
               !modifiedColumn.DefaultValue.Equals(originalColumn.DefaultValue);
            if (defaultChanged)
            {
               if (!string.IsNullOrEmpty(modifiedColumn.DefaultValue))
               {
                  var column = trlScheme.NeedsQuoteInSql(Connection, modifiedColumn.ColumnName)
                     ? trlScheme.Quote(Connection, modifiedColumn.ColumnName, true)
                     : modifiedColumn.ColumnName;
                  // Timestamp defaults are written unquoted. Every other type's default becomes a
                  // string literal with embedded quotes doubled, so O'Brien becomes 'O''Brien'.
                  if (modifiedColumn.DataType.Name.ToLower().Equals("timestamp"))
                  {
                     columnDefaultBuilder.AppendLine(string.Format("alter table {0} alter {1} default {2}", TrlScheme.ObjectName(Trl), column, modifiedColumn.DefaultValue));
                  }
                  else
                  {
                     columnDefaultBuilder.AppendLine(string.Format("alter table {0} alter {1} default '{2}'", TrlScheme.ObjectName(Trl), column, modifiedColumn.DefaultValue.Replace("'", "''")));
                  }
                  columnDefaultBuilder.AppendLine(Connection.BatchTerminator);
               }
               else if (!string.IsNullOrEmpty(originalColumn.DefaultValue))
               {
                  // Clearing a default that was set drops it instead of assigning an empty string.
                  var column = trlScheme.NeedsQuoteInSql(Connection, modifiedColumn.ColumnName)
                     ? trlScheme.Quote(Connection, modifiedColumn.ColumnName, true)
                     : modifiedColumn.ColumnName;
                  columnDefaultBuilder.AppendLine(string.Format("alter table {0} alter {1} drop default", TrlScheme.ObjectName(Trl), column));
                  columnDefaultBuilder.AppendLine(Connection.BatchTerminator);
               }
            }

            // Columns equal to their original are skipped. If the column was renamed or its
            // default changed, those parts are already scripted above, so it enters here only when
            // NotNull, encryption, data type, length or identity also differ. Otherwise any
            // difference enters.
            if (!modifiedColumn.Equals(originalColumn) &&
               (!primaryKeyModified && !defaultChanged || ScriptedSettingsDiffer(modifiedColumn, originalColumn)))
            {
               columnModifyBuilder.AppendLine(string.Format("alter table {0} modify", TrlScheme.ObjectName(Trl)));
               if (trlScheme.NeedsQuoteInSql(Connection, modifiedColumn.ColumnName))
               {
                  columnModifyBuilder.Append((trlScheme.Quote(Connection, modifiedColumn.ColumnName, true)));
               }
               else
               {
                  columnModifyBuilder.Append(modifiedColumn.ColumnName);
               }
               columnModifyBuilder.Append(" ");

               //Check things we don't support - data type, identity - and error out
               if (!modifiedColumn.DataType.Equals(originalColumn.DataType) ||
                  (modifiedColumn.DataType.Equals(originalColumn.DataType) && modifiedColumn.Length != originalColumn.Length))
               {
                  // Data type and length changes cannot be scripted. The error points at Pages[0],
                  // the columns page, and the method returns false without adding further
                  // statements.
                  si.Errors.Add(new ScriptError("Data Type Changes Not Supported", "Alter table column data type not supported in ANYWHERE/IQ.", Pages[0], tableColumnsControl));
                  return false;
               }

               if (!modifiedColumn.Identity.Equals(originalColumn.Identity))
               {
                  string error = Global.GetString("Identity cannot be modified.");
                  si.Errors.Add(new ScriptError("Identity Error", error, Pages[0], tableColumnsControl));
                  return false;
               }


               // Nullability is written only when it changed; with no change, the statement
               // carries just the column name.
               if (!modifiedColumn.NotNull.Equals(originalColumn.NotNull))
               {
                  columnModifyBuilder.Append(" ");
                  if (modifiedColumn.NotNull)
                  {
                     columnModifyBuilder.Append("not null");
                  }
                  else
                  {
                     columnModifyBuilder.Append("null");
                  }
               }
               // Encryption is appended whenever the column is encrypted, whether or not that
               // setting changed.
               if (modifiedColumn.EncryptColumn)
               {
                  columnModifyBuilder.AppendFormat(" encrypt with {0}", modifiedColumn.EncryptionKey.Name);
               }

               columnModifyBuilder.AppendLine("");
               columnModifyBuilder.AppendLine(Connection.BatchTerminator);

               // Both branches remove the matched original from the drop list. The list holds
               // clones, so List.Remove depends on ColumnProperties.Equals to find them.
               originalColumnsMinusNewColumns.Remove(originalColumn);
            }
            else
            {
               originalColumnsMinusNewColumns.Remove(originalColumn);
            }
         }

         // Originals that were never matched, by name or by old name, are dropped.
         if (originalColumnsMinusNewColumns.Count > 0)
         {
            columnDeleteBuilder.AppendLine("--Drop Columns");
            foreach (ColumnProperties c in originalColumnsMinusNewColumns)
            {
               columnDeleteBuilder.Append(string.Format("alter table {0} drop ", TrlScheme.ObjectName(Trl)));
               string cn = c.ColumnName;
               if (trlScheme.NeedsQuoteInSql(Connection, cn))
               {
                  cn = trlScheme.Quote(Connection, cn, true);
               }
               columnDeleteBuilder.AppendLine(cn);
               columnDeleteBuilder.AppendLine(Connection.BatchTerminator);
            }
         }
         //Detect pk modification
         //next detect new pk
         var pkNew = new List<ColumnProperties>();
         // Members of the new primary key are the edited columns with PrimaryKey above zero, the
         // same test used for the original key.
         foreach (ColumnProperties c in tableColumnsControl.Columns)
         {
            if (c.PrimaryKey > 0)
            {
               pkNew.Add(c);
            }
         }
         var columnPKModifyBuilder = new StringBuilder();
         var columnPKAddBuilder = new StringBuilder();
         // The primary key is classified by member counts and names. No key before and some key now
         // means an add. Some key before and none now means a drop. Both present with a different
         // count or different members means drop then re-add. Otherwise nothing is emitted.
         if (originalColumnsMinusNewColumnsPK.Count > 0 && pkNew.Count == 0)
         {//dropped
          //drop primary key
            alterTableScriptGenerator.DropPK(columnPKModifyBuilder);
         }
         else if (originalColumnsMinusNewColumnsPK.Count == 0 && pkNew.Count > 0)
         {//added 
          //add primary key
            alterTableScriptGenerator.AddPK(columnPKAddBuilder, pkNew);
         }
         else if (originalColumnsMinusNewColumnsPK.Count > 0 && pkNew.Count > 0
            && (originalColumnsMinusNewColumnsPK.Count != pkNew.Count || !SamePrimaryKeyColumns(originalColumnsMinusNewColumnsPK, pkNew)))
         {//modified
          //need to drop existing pk and recreate
            alterTableScriptGenerator.DropPK(columnPKModifyBuilder);
            alterTableScriptGenerator.AddPK(columnPKAddBuilder, pkNew);
         }




         // Constraints
         var newConstraints = new List<ConstraintProperties>();
         // Starts from clones of every original constraint and removes each one still present in
         // the edited list; the leftovers are the constraints the user deleted. Contains and
         // Remove depend on ConstraintProperties.Equals to match an edited constraint to its
         // clone.
         foreach (ConstraintProperties c in tableConstraintsControl.OriginalConstraints)
         {
            newConstraints.Add((ConstraintProperties)c.Clone());
         }
         var modifiedConstraints = new List<ConstraintProperties>();
         foreach (ConstraintProperties c in tableConstraintsControl.Constraints)
         {
            if (newConstraints.Contains(c))
            {
               newConstraints.Remove(c);
            }
            // Only constraints that are not read-only are passed to the generator, which fills the
            // five builders handed to it.
            if (!c.ReadOnly)
            {
               modifiedConstraints.Add(c);
            }
         }

         var createTableConstraintsBuilder = new StringBuilder();
         var createCheckConstraintsBuilder = new StringBuilder();
         var createUniqueConstraintsBuilder = new StringBuilder();
         var alterForeignKeyConstraintsBuilder = new StringBuilder();
         var createDeferrableConstraintsBuilder = new StringBuilder();
         alterTableScriptGenerator.CreateTableConstraints(createTableConstraintsBuilder, createUniqueConstraintsBuilder, createCheckConstraintsBuilder, alterForeignKeyConstraintsBuilder, createDeferrableConstraintsBuilder, modifiedConstraints, si);

         var dropConstraintsBuilder = new StringBuilder();
         foreach (ConstraintProperties c in newConstraints)
         {
            string cname = c.ConstraintName;
            if (trlScheme.NeedsQuoteInSql(Connection, cname))
            {
               cname = trlScheme.Quote(Connection, cname, true);
            }
            dropConstraintsBuilder.AppendLine(string.Format("alter table {0} drop constraint {1}", TrlScheme.ObjectName(Trl), cname));
            dropConstraintsBuilder.AppendLine(Connection.BatchTerminator);
         }

         // Sections are written in a fixed order: column drops, renames, modifies, adds, defaults,
         // primary key drop and add, the generator's constraint sections, constraint drops, and
         // finally foreign keys. Renames come before modifies and defaults, which name columns by
         // their new names.
         if (columnDeleteBuilder.Length > 0)
         {
            ninfo.AppendLine("--Drop Columns");
            ninfo.AppendLine(columnDeleteBuilder.ToString());
            modified = true;
         }
         if (columnRenameBuilder.Length > 0)
         {
            ninfo.AppendLine("--Rename Columns");
            ninfo.AppendLine(columnRenameBuilder.ToString());
            modified = true;
         }
         if (columnModifyBuilder.Length > 0 && !columnModifyBuilder.ToString().EndsWith("modify "))
         {
            ninfo.AppendLine("--Modify Columns");
            ninfo.AppendLine(columnModifyBuilder.ToString());
            modified = true;
         }
         if (columnAddBuilder.Length > 0)
         {
            ninfo.AppendLine("--Add Columns");
            ninfo.AppendLine(columnAddBuilder.ToString());
            modified = true;
         }
         if (columnDefaultBuilder.Length > 0)
         {
            ninfo.AppendLine("--Modify Default Value");
            ninfo.AppendLine(columnDefaultBuilder.ToString());
            modified = true;
         }
         if (columnPKModifyBuilder.Length > 0)
         {
            ninfo.AppendLine("--Drop Primary key");
            ninfo.AppendLine(columnPKModifyBuilder.ToString());
            modified = true;
         }
         if (columnPKAddBuilder.Length > 0)
         {
            ninfo.AppendLine("--Add Primary Key");
            ninfo.AppendLine(columnPKAddBuilder.ToString());
            modified = true;
         }
         if (createTableConstraintsBuilder.Length > 0)
         {
            ninfo.AppendLine("--Primary key");
            ninfo.AppendLine(createTableConstraintsBuilder.ToString());
            modified = true;
         }
         if (createCheckConstraintsBuilder.Length > 0)
         {
            ninfo.AppendLine("--Check constraint");
            ninfo.AppendLine(createCheckConstraintsBuilder.ToString());
            modified = true;
         }
         if (createUniqueConstraintsBuilder.Length > 0)
         {
            ninfo.AppendLine("--Unique constraint");
            ninfo.AppendLine(createUniqueConstraintsBuilder.ToString());
            modified = true;
         }
         if (createDeferrableConstraintsBuilder.Length > 0)
         {
            ninfo.AppendLine("--Defferable constraint");
            ninfo.AppendLine(createDeferrableConstraintsBuilder.ToString());
            modified = true;
         }
         if (dropConstraintsBuilder.Length > 0)
         {
            ninfo.AppendLine("--Drop constraint");
            ninfo.AppendLine(dropConstraintsBuilder.ToString());
            modified = true;
         }

         // Foreign key text is checked after trimming, so whitespace alone does not count.
         if (!string.IsNullOrEmpty(alterForeignKeyConstraintsBuilder.ToString().Trim()))
         {
            // Foreign key changes are refused when any column modify text was built. The error is
            // added, but modified keeps the value set by the earlier sections.
            if (columnModifyBuilder.Length > 0)
            {
               //wrong get notified that fk cannot be modified
               //error instead
               string error = Global.GetString("The foreign key cannot be added or removed when making changes to columns, please drop or add foreign key first.");
               si.Errors.Add(new ScriptError("Foreign Key Error", error, Pages[0], tableColumnsControl));
            }
            else
            {
               ninfo.AppendLine("-- Alter foreign key");
               ninfo.Append(alterForeignKeyConstraintsBuilder.ToString());
               modified = true;
            }
         }
         return modified;
      }

      /// <summary>
      /// Lists the column settings that the modify path either scripts or rejects. Default value
      /// and name are left out because they have their own statements.
      /// </summary>
      private static bool ScriptedSettingsDiffer(ColumnProperties modifiedColumn, ColumnProperties originalColumn)
      {
         return !modifiedColumn.NotNull.Equals(originalColumn.NotNull) ||
            !modifiedColumn.EncryptColumn.Equals(originalColumn.EncryptColumn) ||
            !modifiedColumn.DataType.Equals(originalColumn.DataType) ||
            modifiedColumn.Length != originalColumn.Length ||
            !modifiedColumn.Identity.Equals(originalColumn.Identity);
      }

      /// <summary>
      /// Returns true when every new key member matches an original member by name or, for an
      /// existing column, by its name before a rename. The caller compares counts first, so with
      /// equal counts this means the same set. For example, original (id) and new (id, code) differ
      /// in count, so the key is dropped and re-added without this check running.
      /// </summary>
      private static bool SamePrimaryKeyColumns(List<ColumnProperties> originalPK, List<ColumnProperties> newPK)
      {
         foreach (ColumnProperties p in newPK)
         {
            var found = false;
            foreach (ColumnProperties o in originalPK)
            {
               if (o.ColumnName.Equals(p.ColumnName) || p.Existing && o.ColumnName.Equals(p.OriginalColumnName))
               {
                  found = true;
                  break;
               }
            }
            if (!found)
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// The only validation is a non-empty name. Its error points at the columns page and the name
      /// editor, and it also shows an icon beside that editor.
      /// </summary>
      private void CheckForErrors(ScriptInfo script)
      {
         if (string.IsNullOrEmpty(nameDatabaseControl.ObjectName))
         {
            ScriptError scriptError = new ScriptError(Global.GetString("Missing Name"), Global.GetString("You need to enter a name"), doePageControlColumns, nameDatabaseControl,nameDatabaseControl.NameControl);
            script.Errors.Add(scriptError);
            errorProvider.SetError(nameDatabaseControl.NameControl, scriptError.Description);
         }
      }

      /// <summary>
      /// When the user picks an error in the list, a Control carried as extra context gets the
      /// error icon and the input focus.
      /// </summary>
      private void TableEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args)
      {
         if (args.Context.ExtraContext != null)
         {
            var control = args.Context.ExtraContext as Control;
            if (control != null)
            {
               errorProvider.SetError(control, args.ScriptError.Description);
               control.Select();
            }
         }
      }
      #endregion


      /// <summary>
      /// Passes the current column list to the constraints page on every column change.
      /// </summary>
      private void tableColumnsControl_ColumnChanged(object sender, ColumnChangedEventArgs e)
      {
         tableConstraintsControl.Columns = tableColumnsControl.Columns;
      }

      /// <summary>
      /// Keeps DatabaseObject in step with the name being typed; an empty name shows the localized
      /// &lt;Untitled&gt; text.
      /// </summary>
      private void nameDatabaseControl_DatabaseObjectChanged(object sender, ChangingEventArgs e)
      {
         if (!string.IsNullOrEmpty((string)e.NewValue))
         {
            DatabaseObject = (string)e.NewValue;
         }
         else
         {
            DatabaseObject = Global.GetString("<Untitled>");
         }
      }

      /// <summary>
      /// Designer-built layout. The order in Pages.AddRange makes the columns page Pages[0], which
      /// the error entries in TableAltered point to. The Load and SelectErrorContext handlers are
      /// wired here as well.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm));
         this.doePageControlColumns = new Quest.Toad.Doe.Base.DoePageControl();
         this.panelColumns = new System.Windows.Forms.Panel();
         this.tableColumnsControl = new TableColumnsControl();
         this.panelTop = new System.Windows.Forms.Panel();
         this.nameDatabaseControl = new Quest.Toad.SAP.Doe.SA.Controls.NameDatabaseOwnerControl();
         this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
         this.doePageControlTable = new Quest.Toad.Doe.Base.DoePageControl();
         this.tableConstraintsControl = new TableConstraintsControl();
         this.doePageControlColumns.SuspendLayout();
         this.panelColumns.SuspendLayout();
         this.panelTop.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
         this.doePageControlTable.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // globalImageListManager
         // 
         this.globalImageListManager.SetGlobalImages(this.toolTip, null);
         // 
         // doePageControlColumns
         // 
         this.doePageControlColumns.Controls.Add(this.panelColumns);
         this.doePageControlColumns.Controls.Add(this.panelTop);
         this.doePageControlColumns.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageControlColumns, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageControlColumns, "");
         this.doePageControlColumns.ImageIndex = 44;
         resources.ApplyResources(this.doePageControlColumns, "doePageControlColumns");
         this.doePageControlColumns.Name = "doePageControlColumns";
         this.doePageControlColumns.ShowLabel = false;
         this.doePageControlColumns.ShowPage = true;
         // 
         // panelColumns
         // 
         this.panelColumns.Controls.Add(this.tableColumnsControl);
         resources.ApplyResources(this.panelColumns, "panelColumns");
         this.helpTopicProvider.SetHelpFile(this.panelColumns, "");
         this.helpTopicProvider.SetHelpTopic(this.panelColumns, "");
         this.panelColumns.Name = "panelColumns";
         this.panelColumns.TabStop = true;
         // 
         // tableColumnsControl
         // 
         resources.ApplyResources(this.tableColumnsControl, "tableColumnsControl");
         this.helpTopicProvider.SetHelpFile(this.tableColumnsControl, "");
         this.helpTopicProvider.SetHelpTopic(this.tableColumnsControl, "");
         this.tableColumnsControl.IsAlter = false;
         this.tableColumnsControl.IsCreateLike = false;
         this.tableColumnsControl.Name = "tableColumnsControl";
         this.tableColumnsControl.Trl = null;
         this.tableColumnsControl.ColumnChanged += new System.EventHandler<ColumnChangedEventArgs>(this.tableColumnsControl_ColumnChanged);
         // 
         // panelTop
         // 
         this.panelTop.Controls.Add(this.nameDatabaseControl);
         resources.ApplyResources(this.panelTop, "panelTop");
         this.helpTopicProvider.SetHelpFile(this.panelTop, "");
         this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
         this.panelTop.Name = "panelTop";
         this.panelTop.TabStop = true;
         // 
         // nameDatabaseControl
         // 
         resources.ApplyResources(this.nameDatabaseControl, "nameDatabaseControl");
         this.helpTopicProvider.SetHelpFile(this.nameDatabaseControl, "");
         this.helpTopicProvider.SetHelpTopic(this.nameDatabaseControl, "");
         this.nameDatabaseControl.Name = "nameDatabaseControl";
         this.nameDatabaseControl.NameLabel = "Name:";
         this.nameDatabaseControl.ObjectName = "";
         this.nameDatabaseControl.ObjectOwner = "";
         this.nameDatabaseControl.ObjectSchema = "";
         this.nameDatabaseControl.OwnerLabel = "Owner:";
         this.nameDatabaseControl.SchemaLabel = "Database:";
         this.nameDatabaseControl.ShowDatabase = true;
         this.nameDatabaseControl.ShowName = true;
         this.nameDatabaseControl.ShowOwner = true;
         this.nameDatabaseControl.DatabaseObjectChanged += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.nameDatabaseControl_DatabaseObjectChanged);
         // 
         // errorProvider
         // 
         this.errorProvider.ContainerControl = this;
         // 
         // doePageControlTable
         // 
         this.doePageControlTable.Controls.Add(this.tableConstraintsControl);
         this.doePageControlTable.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageControlTable, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageControlTable, "");
         this.doePageControlTable.ImageIndex = 44;
         resources.ApplyResources(this.doePageControlTable, "doePageControlTable");
         this.doePageControlTable.Name = "doePageControlTable";
         this.doePageControlTable.ShowLabel = false;
         this.doePageControlTable.ShowPage = true;
         // 
         // tableConstraintsControl
         // 
         this.tableConstraintsControl.Columns = null;
         resources.ApplyResources(this.tableConstraintsControl, "tableConstraintsControl");
         this.helpTopicProvider.SetHelpFile(this.tableConstraintsControl, "");
         this.helpTopicProvider.SetHelpTopic(this.tableConstraintsControl, "");
         this.tableConstraintsControl.IsAlter = false;
         this.tableConstraintsControl.Name = "tableConstraintsControl";
         this.tableConstraintsControl.TabStop = false;
         this.tableConstraintsControl.Trl = null;
         // 
         // TableEditForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.doePageControlColumns);
         this.Controls.Add(this.doePageControlTable);
         this.helpTopicProvider.SetHelpFile(this, "toad.chm");
         this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
         this.Name = "TableEditForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlColumns,
            this.doePageControlTable});
         this.ShowRefresh = false;
         this.ShowSqlPage = true;
         this.TopPanel = this.panelTop;
         this.Load += new System.EventHandler(this.TableEditForm_Load);
         this.SelectErrorContext += new Quest.Toad.Doe.SelectErrorContextHandler(this.TableEditForm_SelectErrorContext);
         this.Controls.SetChildIndex(this.doePageControlTable, 0);
         this.Controls.SetChildIndex(this.doePageControlColumns, 0);
         this.doePageControlColumns.ResumeLayout(false);
         this.panelColumns.ResumeLayout(false);
         this.panelTop.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
         this.doePageControlTable.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }
   }
}
