/*
 * Builds the SQL for the SAP ASE table editor. In create mode it writes one create table
 * statement. In alter mode it compares the edited columns, constraints, primary key and table
 * options with the originals and writes alter statements grouped by kind. The Trl setter picks the
 * table, turning a foreign-key entry into its owning table. Initialize then passes that table and
 * the mode flags to the child controls and creates the script generator for the mode. GetScript
 * checks the name before taking the create or alter path. The server version gates partitions
 * (15.0.0), options (15.5) and index compression with erase residual data (16.0).
 */
using System.Text;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Quest.FastData;
    using Quest.Toad.ActionManagement;
    using Quest.Toad.Db;
    using Quest.Toad.Doe;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.Extensions;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Notification;
    using Quest.Toad.SAP.Doe.ASE.Controls;
    using Quest.Toad.SAP.Doe.Base.Controls;
    using Quest.Toad.SAP.Trl.ASE.Alias;
    using Quest.Toad.SAP.Trl.ASE.Datatype;
    using Quest.Toad.SAP.Trl.ASE.ForeignKey;
    using Quest.Toad.SAP.Trl.ASE.Segment;
    using Quest.Toad.SAP.Trl.ASE.Table;
    using Quest.Toad.SAP.Trl.ASE.Tabs;
    using Quest.Toad.SAP.Trl.ASE.User;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed partial class TableEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Set when the editor was opened from a foreign-key entry and the owning table was found;
        /// Initialize then opens the constraints page first.
        /// </summary>
        private bool _isForeignKey;
        /// <summary>
        /// Created in Initialize only in create or create-like mode; GetCreateScript uses it for
        /// the column list and table constraints.
        /// </summary>
        private CreateTableScriptGenerator createTableScriptGenerator;
        /// <summary>
        /// Created in Initialize only in alter mode; TableAltered uses it for new columns, primary
        /// key changes and constraint scripting.
        /// </summary>
        private AlterTableScriptGenerator alterTableScriptGenerator;
        /// <summary>
        /// Backs the options page grid and is shared with the columns control; in alter mode it is
        /// seeded from the table so that TableAltered can compare each option with the table's
        /// stored value.
        /// </summary>
        private OptionProperties optionProperties;

        /// <summary>
        /// Page positions passed as PageIndexInitial by the static bar-item handlers; the first
        /// five follow the order in which the designer adds pages to Pages, and Script is the next
        /// index.
        /// </summary>
        private enum TableEditFormPages
        {
            Columns = 0,
            Constraints = 1,
            Usage = 2,
            Partitions = 3,
            Options = 4,
            Script = 5
        }

        /// <summary>
        /// Index compression loaded from the table in alter mode, kept apart from optionProperties
        /// so TableAltered can tell whether the user changed it.
        /// </summary>
        private Quest.Toad.SAP.Doe.ASE.Index.IndexCompressionEnum _indexCompressionOriginal;

        /// <summary>
        /// Builds the designer layout first, then marks the editor as editing tables.
        /// </summary>
        public TableEditForm()
        {
            this.InitializeComponent();
            this.DatabaseType = ToadObjectType.Table.ToString();
        }

        /// <summary>
        /// Pass-through to the columns control so outside callers can add a column without touching
        /// the child controls.
        /// </summary>
        public ColumnProperties AddColumn()
        {
            return this.tableColumnsControl.AddColumn();
        }

        /// <summary>
        /// Removes a column by name through the columns control.
        /// </summary>
        public void RemoveColumn(string columnName)
        {
            this.tableColumnsControl.RemoveColumn(columnName);
        }

        /// <summary>
        /// Looks up a column by name through the columns control.
        /// </summary>
        public ColumnProperties GetColumn(string columnName)
        {
            return this.tableColumnsControl.GetColumn(columnName);
        }

        /// <summary>
        /// Adds a constraint over the given column names through the constraints control.
        /// </summary>
        public ConstraintProperties AddConstarint(string constraintName, List<string> columns)
        {
            return this.tableConstraintsControl.AddConstraint(constraintName, columns);
        }

        /// <summary>
        /// Removes a constraint by name through the constraints control.
        /// </summary>
        public void RemoveConstaint(string constraintName)
        {
            this.tableConstraintsControl.RemoveConstraint(constraintName);
        }

        #region Dispose
        /// <summary>
        /// Releases the designer container (error provider and other components) before the base
        /// form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// On assignment, a foreign-key entry is replaced by its owning table; any other value is
        /// stored as given.
        /// </summary>
        public override Quest.Toad.Trl.ITrl Trl
        {
            get
            {
                return base.Trl;
            }
            set
            {
                // A foreign-key entry is not itself editable here, so the matching table from the
                // same schema is looked up instead.
                if (value is ForeignKeyTrl)
                {
                    // Lists every table in the foreign key's schema on the same connection, so the
                    // owning table can be found by name and owner.
                    var tableTrls = new TableListTrl((value as ForeignKeyTrl).Parser.Schema, (value as ForeignKeyTrl).Connection);
                    foreach (var table in tableTrls.GetTrls())
                    {
                        // Matches on table name (the key's Extra[2]) and owner (Extra[0] on both
                        // sides). If no table matches, base.Trl keeps its previous value and
                        // _isForeignKey is not changed.
                        if ((table.Name.Equals((value as ForeignKeyTrl).Parser.Extra[2])) && ((table as TableTrl).Parser.Extra[0].Equals((value as ForeignKeyTrl).Parser.Extra[0])))
                        {
                            // The first match wins and the loop stops.
                            base.Trl = table;
                            this._isForeignKey = true;
                            break;
                        }
                    }
                }
                else
                {
                    // A non-foreign-key value clears the flag, so a later assignment does not
                    // reopen the constraints page.
                    base.Trl = value;
                    this._isForeignKey = false;
                }

                // The caption object name comes from the assigned value's parser, even when a
                // foreign-key entry was swapped for its table.
                if (value != null)
                {
                    this.DatabaseObject = value.Parser.DatabaseObject;
                }
            }
        }

        #region Initialize
        /// <summary>
        /// Wires the table and mode into every child page. It does nothing in design mode, so the
        /// designer never touches a connection.
        /// </summary>
        protected override void Initialize()
        {
            if (!Global.InDesignMode)
            {
                // The base initialisation runs first, because the rest reads IsCreate, IsAlter,
                // Connection and Trl.
                base.Initialize();

                // Option properties are created before the generators, because the create
                // generator takes them as an argument.
                this.optionProperties = new OptionProperties(this.Trl);

                // Create and create-like share one generator; the name field is blanked further
                // down, so a create-like edit starts from the copied columns without a name.
                if ((this.IsCreate) || (this.IsCreateLike))
                {
                    this.createTableScriptGenerator = new CreateTableScriptGenerator(this.Connection, this.tableColumnsControl, this.Pages, this.tableConstraintsControl, optionProperties);
                }
                if (this.IsAlter)
                {
                    // The alter generator gets the original table so it can script changes against
                    // it.
                    this.alterTableScriptGenerator = new AlterTableScriptGenerator(this.Connection, this.tableColumnsControl, this.Pages, this.tableConstraintsControl, this.Trl as TableTrl);
                }

                // For an object-list entry the current value is passed again through the base
                // setter, skipping this class's foreign-key lookup.
                if (this.Trl.Parser.Type.Equals("OBJECTLIST", StringComparison.InvariantCultureIgnoreCase))
                {
                    base.Trl = this.Trl;
                }

                this.nameDatabaseControl.Trl = this.Trl;
                // The segment combo lists the segments of the table's database on the same
                // connection.
                this.trlListComboBoxSegment.Trl = new SegmentListTrl(this.Trl.Parser.Schema, this.Trl.Connection);

                this.propertyOptions.SelectedObject = optionProperties;
                // The options page is shown only on servers at 15.5.0 or later; the create and
                // alter scripts read the same options only from 15.5.
                this.pageOptions.ShowPage = this.Trl.Connection.Version >= new DatabaseVersion("15.5.0");

                // Mode flags go to the child controls before they receive the Trl further down.
                this.tableColumnsControl.IsAlter = this.IsAlter;
                this.tableColumnsControl.IsCreateLike = this.IsCreateLike;
                this.tableConstraintsControl.IsAlter = this.IsAlter;
                // Partitions exist only from 15.0.0. On older servers the page is hidden and the
                // partition control never gets a Trl; the ColumnChanged handler and both script
                // paths skip it under the same version check.
                if (this.Trl.Connection.Version >= new DatabaseVersion("15.0.0"))
                {
                    this.dataPartitionControl1.IsCreate = this.IsCreate;
                    this.dataPartitionControl1.IsAlter = this.IsAlter;
                    this.dataPartitionControl1.Trl = this.Trl;
                }
                else
                {
                    this.pagePartition.ShowPage = false;
                }

                // New tables start without a name and on the segment named default;
                // GetCreateScript adds no on clause for that segment.
                if (this.IsCreateLike || this.IsCreate)
                {
                    nameDatabaseControl.ObjectName = string.Empty;
                    this.trlListComboBoxSegment.SelectItemByName("default");
                }

                // In alter mode the name and segment are fixed, and the options are loaded from
                // the table so later edits can be compared with them.
                if (this.IsAlter)
                {
                    var table = this.Trl as TableTrl;
                    nameDatabaseControl.Enabled = false;
                    string segmentName = string.Empty;

                    // Reads the table's segment information as a result table; the segment name is
                    // taken from its first row.
                    FastTable tableFt = ((Quest.Toad.Trl.ShowTrl)TableSegmentInfoTab.CreateTrl(table, this.Trl.Connection)).FastTable;

                    // If the column is missing or there are no rows, segmentName stays empty, so
                    // no combo item is named after it.
                    if (tableFt.Columns.Contains("Data_located_on_segment"))
                    {
                        if (tableFt.Rows.Count > 0)
                        {
                            segmentName = tableFt.Rows[0]["Data_located_on_segment"].ToString();
                        }
                    }
                    this.trlListComboBoxSegment.SelectItemByName(segmentName);
                    this.trlListComboBoxSegment.Enabled = false;
                     // The loaded index compression is also stored in _indexCompressionOriginal,
                     // because TableAltered compares the edited value with this copy rather than
                     // with the table.
                     this.optionProperties.IndexCompression = _indexCompressionOriginal = table.IndexCompression;
                    this.optionProperties.IsAlter = this.IsAlter;
                    this.optionProperties.EraseResidualData = table.EraseResidualData;
                    this.optionProperties.TableCompression = table.TableCompression;
                    this.optionProperties.LOBCompressionLevel = table.LOBCompressionLevel;
                }

                // The columns control receives the shared option properties and then the Trl,
                // after the mode flags and option values above are already in place.
                this.tableColumnsControl.OptionsTabProperties = this.optionProperties;
                this.tableColumnsControl.Trl = this.Trl;
                this.tableConstraintsControl.Trl = this.Trl;
                // When opened from a foreign key, the constraints page is shown first instead of
                // the columns page.
                if (this._isForeignKey)
                {
                    this.ActivePage = this.doePageControlTable;
                }
            }
        }
        #endregion

        /// <summary>
        /// Decides whether this editor can open a given entry, and only for entries on this form's
        /// connection.
        /// </summary>
        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            if (trl.Connection == this.Connection)
            {
                // Table
                if ((trl.Parser.Type == "TABLE") && (!string.IsNullOrEmpty(trl.Parser.DatabaseObject)))
                {
                    // A named table is accepted.
                    return true;
                }

                // Add FK
                if (trl.Parser.Type == "FOREIGNKEY" && trl.Parser.Extra.Length >= 2)
                {
                    // A foreign-key entry is accepted when its Extra array has at least two items;
                    // the Trl setter then turns it into the owning table.
                    return true;
                }
            }


            return false;
        }

        #region Form Properties

        /// <summary>
        /// Produces the script shown on the SQL page. Validation runs first, and on errors only
        /// explanatory comment lines are returned instead of SQL.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            // Error markers from the previous run are cleared, so only problems found in this run
            // are marked.
            this.errorProvider.Clear();

            ScriptInfo si = new ScriptInfo();
            // Only the missing-name check runs here. GetAlterScript can add a partition error of
            // its own afterwards, and its SQL is still generated.
            this.CheckForErrors(si);

            if (si.Errors.Count > 0)
            {
                NotificationInfo ni = new NotificationInfo(ObjectActivity.Create, this.Trl);
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                si.NotificationInfo.Add(ni);
            }
            else
            {
                // Create-like uses the create path; every other mode goes to the alter path.
                if (this.IsCreate || this.IsCreateLike)
                {
                    this.GetCreateScript(si);
                }
                else
                {
                    this.GetAlterScript(si);
                }
            }

            return si;
        }

        /// <summary>
        /// Owner as currently entered in the name control, not necessarily the owner of the loaded
        /// table.
        /// </summary>
        public string TableOwner
        {
            get
            {
                return this.nameDatabaseControl.ObjectOwner;
            }
        }
        #endregion

        #region Scripting
        /// <summary>
        /// Writes the create table statement from the name, owner and database fields, the columns
        /// and constraints, the version-gated with options and the segment, plus the partition SQL
        /// as a second notification.
        /// </summary>
        private void GetCreateScript(ScriptInfo si)
        {
            // A fresh parser of type TABLE for the chosen database, used only to build the quoted
            // object name of the new table.
            TrlParser parser = new TrlParser(this.Connection.TypeTrl)
            {
                Type = "TABLE",Schema= this.nameDatabaseControl.ObjectSchema
            };
            // The owner goes into Extra[0], creating the array if the parser has none.
            if (parser.Extra == null)
            {
                parser.Extra = new string[] {this.nameDatabaseControl.ObjectOwner    };
            }
            else
            {
                parser.Extra[0] = this.nameDatabaseControl.ObjectOwner;
            }

            // A dotted name sets both owner and table. For example "dbo.orders" gives Extra
            // {"dbo"} and object "orders", replacing the owner typed in the owner field.
            string objectName = this.nameDatabaseControl.ObjectName;
            string[] split = objectName.Split('.');
            if (split.Length > 1)
            {
                parser.Extra = new string[] { split[0] };
                parser.DatabaseObject = split[1];
            }
            else
            {
                parser.DatabaseObject = this.nameDatabaseControl.ObjectName;
            }
            // The parser is turned into a Trl on this connection so TrlScheme.ObjectName can give
            // the quoted owner.table name for the statement.
            ITrl masterTrl = TrlScheme.CreateTrl(parser.Trl, this.Connection);
            ITrlScheme scheme = this.Connection.Scheme;
            var ni = new NotificationInfo(ObjectActivity.Create, masterTrl);
            // The statement starts as "create table <name> (" followed by a line break; columns
            // and constraints are written inside the parentheses.
            ni.Append("create table ");
            ni.Append(TrlScheme.ObjectName(masterTrl));
            ni.Append(" (\n");

            this.createTableScriptGenerator.CreateColumns(ni);
            StringBuilder sbConstraints = new StringBuilder();
            // Constraints are built into a separate buffer so a separating comma is written only
            // when at least one exists.
            this.createTableScriptGenerator.CreateTableConstraints(sbConstraints, si);
            if (sbConstraints.Length > 0)
            {
                ni.Append(",");
            }
            ni.Append(sbConstraints.ToString());
            // Closes the column list; any with clause and segment follow on the same statement.
            ni.Append(" \n) ");

            // Table options exist only from 15.5. The variable first records whether "with " has
            // been written yet, so each later option is joined with ", ". For example, row
            // compression with erase residual data on (16.0) gives "with erase residual data on,
            // compression = row".
            if (this.Trl.Connection.Version >= new DatabaseVersion("15.5"))
            {
                bool first = true;
                // Index compression and erase residual data are written only on 16.0 and later
                // servers.
                if (this.Trl.Connection.Version >= new DatabaseVersion("16.0"))
                {
                    if (this.optionProperties.IndexCompression != Quest.Toad.SAP.Doe.ASE.Index.IndexCompressionEnum.None)
                    {
                        // The enum name goes into the SQL as it is.
                        ni.Append(string.Format("with index_compression = {0}", this.optionProperties.IndexCompression.ToString()));
                        first = false;
                    }

                    if (this.optionProperties.EraseResidualData != EraseResidualEnum.Off)
                    {
                        if (first)
                        {
                            ni.Append("with ");
                        }
                        else
                        {
                            ni.Append(", ");
                        }

                        // Only On writes "on"; any other value besides Off writes "off".
                        ni.Append("erase residual data ");
                        if (this.optionProperties.EraseResidualData == EraseResidualEnum.On)
                        {
                            ni.Append("on");
                        }
                        else
                        {
                            ni.Append("off");
                        }

                        first = false;
                    }
                }

                // Table compression is written in lowercase: Row gives "row" and any other value
                // except None gives "page".
                if (this.optionProperties.TableCompression != TableCompressionEnum.None)
                {
                    if (first)
                    {
                        ni.Append("with ");
                    }
                    else
                    {
                        ni.Append(", ");
                    }

                    ni.Append("compression = ");
                    if (this.optionProperties.TableCompression == TableCompressionEnum.Row)
                    {
                        ni.Append("row");
                    }
                    else
                    {
                        ni.Append("page");
                    }

                    first = false;
                }
                // LOB compression is written as the enum's integer value, for example
                // "lob_compression = 5" for a level whose numeric value is 5.
                if (this.optionProperties.LOBCompressionLevel != Quest.Toad.SAP.Doe.ASE.Table.LOBCompressionTableEnum.Off)
                { 
                   if (first)
                    {
                        ni.Append("with ");
                    }
                    else
                    {
                        ni.Append(", ");
                    }

                    ni.Append(string.Format("lob_compression = {0}", ((int)this.optionProperties.LOBCompressionLevel).ToString()));

                    first = false;
                }

                // A line break ends the with clause only if at least one option was written.
                if (!first)
                {
                    ni.Append("\n");
                }
            }


            // The segment named default needs no clause; any other selection adds " on <segment>".
            if (this.trlListComboBoxSegment.Text != "default")
            {
                ni.Append(string.Format(" on {0}", this.trlListComboBoxSegment.Text));
            }


            si.NotificationInfo.Add(ni);
            // Partition SQL goes into a second notification tied to the editor's Trl, so it
            // follows the create statement.
            if (this.Trl.Connection.Version >= new DatabaseVersion("15.0.0"))
            {
                var ni2 = new NotificationInfo(ObjectActivity.Create, this.Trl);
                ni2.Append(this.dataPartitionControl1.ReturnSql());
                si.NotificationInfo.Add(ni2);
            }
        }

        /// <summary>
        /// Writes the alter script. The table changes from TableAltered and the partition SQL are
        /// wrapped in set-up statements (database option switching or a change of database and
        /// user) and closing statements.
        /// </summary>
        private void GetAlterScript(ScriptInfo si)
        {
            // The owner and object name are worked out the same way as in GetCreateScript,
            // including the dotted owner.table form.
            TrlParser parser = new TrlParser(this.Connection.TypeTrl)
            {
                Type = "TABLE",
                Schema = this.nameDatabaseControl.ObjectSchema
            };
            if (parser.Extra == null)
            {
                parser.Extra = new string[] { this.nameDatabaseControl.ObjectOwner };
            }
            else
            {
                parser.Extra[0] = this.nameDatabaseControl.ObjectOwner;
            }

            string objectName = this.nameDatabaseControl.ObjectName;
            string[] split = objectName.Split('.');
            if (split.Length > 1)
            {
                parser.Extra = new string[] { split[0] };
                parser.DatabaseObject = split[1];
            }
            else
            {
                parser.DatabaseObject = this.nameDatabaseControl.ObjectName;
            }
            ITrl masterTrl = TrlScheme.CreateTrl(parser.Trl, this.Connection);
            ITrlScheme scheme = this.Connection.Scheme;
            var ni = new NotificationInfo(ObjectActivity.Alter, masterTrl);

            // A data copy is assumed only on the Sybase provider, when the column changes need a
            // copy (see AlterPerformsDataCopy) and the database's select into/bulkcopy option is
            // not already on.
            bool performsDataCopy = this.Connection.Provider is SybaseProvider && this.AlterPerformsDataCopy(this.tableColumnsControl.OriginalColumns, this.tableColumnsControl.Columns) && !this.CheckSelectIntoBulkCopyDBOption(masterTrl as TableTrl);


            StringBuilder bulkcopyPrependBuilder = new StringBuilder();

            // When a copy is needed, the script first switches select into/bulkcopy on from
            // master, returns to the table's database and checkpoints; the closing block switches
            // the option off again in the same way.
            if (performsDataCopy)
            {
                bulkcopyPrependBuilder.AppendLine("use master");
                bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);

                bulkcopyPrependBuilder.Append("exec sp_dboption '");
                // Brackets are removed and single quotes doubled, because the database name is
                // written as a string literal; for example "[sales]" becomes 'sales'.
                bulkcopyPrependBuilder.Append(masterTrl.Parser.Schema.Replace("[", "").Replace("]", "").Replace("'", "''"));
                bulkcopyPrependBuilder.AppendLine("', 'select into/bulkcopy', true");
                bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);

                bulkcopyPrependBuilder.Append("use ");
                bulkcopyPrependBuilder.AppendLine(masterTrl.Parser.Schema);
                bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);

                bulkcopyPrependBuilder.AppendLine("checkpoint");
                bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);
            }
            else if (this.IsAlter && this.Connection.Provider is SybaseProvider)
            {
                //set to scehma of the table
                bulkcopyPrependBuilder.AppendLine(string.Format("use {0}", Trl.Parser.Schema));
                // Without a copy, the alter still runs in the table's database. What follows
                // decides whether the script has to act as the table owner.
                bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);

                // Finds the user whose name equals the table owner (Extra[0]) in the table's
                // database; its login name is compared with the connected login below.
                var userList = new UserListTrl(Trl.Parser.Schema, Trl.Connection);
                UserTrl tableOwner = null;
                foreach (var user in userList.GetTrls())
                {
                    if (user.Name == Trl.Parser.Extra[0])
                    {
                        tableOwner = user as UserTrl;
                        break;
                    }
                }
                //get alias for this one as well
                var aliasTrl = new AliasListTrl(Trl.Parser.Schema, Trl.Connection);
                // Also finds an alias whose aliased user is the table owner, so a login reaching
                // the owner through an alias can skip setuser.
                AliasTrl alias = null;
                foreach (var al in aliasTrl.GetTrls())
                {
                    var candidate = al as AliasTrl;
                    if (candidate.AliasData.AliasUser == Trl.Parser.Extra[0])
                    {
                        alias = candidate;
                        break;
                    }
                }
                //if we are logged in as the owner of the table then we do not need to setuser.
                // in the odd case where a user has permission under more than one login we should setuser.
                if (!Trl.Parser.Extra[0].Equals(this.Trl.Connection.ConnectOptions.UserName) && !tableOwner.LoginName.Equals(this.Trl.Connection.ConnectOptions.UserName))
                {
                    // setuser is written only when the connected login is neither the owner name
                    // nor the owner's login, and no owner alias has the connected login's name. A
                    // null alias name is compared as an empty string.
                    if (alias == null || !this.Trl.Connection.ConnectOptions.UserName.Equals(alias.Name == null ? "" : alias.Name))
                    {
                        // The owner name is written inside single quotes, with embedded quotes
                        // doubled.
                        bulkcopyPrependBuilder.AppendLine(string.Format("setuser '{0}' ", Trl.Parser.Extra[0].Replace("'", "''")));
                        bulkcopyPrependBuilder.AppendLine(this.Connection.BatchTerminator);
                    }
                }
            }
            // All column, constraint, primary key and option changes are collected first; an empty
            // result together with empty partition SQL means nothing changed.
            var tableAltered = this.TableAltered(si);




            var tableOptionScriptNi = new NotificationInfo(ObjectActivity.Alter, this.Trl);

            if (this.Trl.Connection.Version >= new DatabaseVersion("15.0.0"))
            {
                // Dropping every partition is reported as a script error tied to the partition
                // page and its remove control, so selecting the error leads the user there.
                if (dataPartitionControl1.IsRemoveAllPartition)
                {
                    var scriptError = new ScriptError(
                        Global.GetString("You cannot drop all partitions of a table."),
                        Global.GetString("You cannot drop all partitions of a table."),
                        pagePartition,
                        dataPartitionControl1,
                        dataPartitionControl1.RemoveControl);
                    si.Errors.Add(scriptError);
                }

                // Partition SQL is collected in its own notification so it can be checked for
                // emptiness and appended after the table changes.
                tableOptionScriptNi.Append(this.dataPartitionControl1.ReturnSql());
            }



            StringBuilder bulkcopyAppendBuilder1 = new StringBuilder();

            if (performsDataCopy)
            {
                bulkcopyAppendBuilder1.AppendLine("use master");
                bulkcopyAppendBuilder1.AppendLine(this.Connection.BatchTerminator);

                bulkcopyAppendBuilder1.Append("exec sp_dboption '");
                bulkcopyAppendBuilder1.Append(masterTrl.Parser.Schema.Replace("[", "").Replace("]", "").Replace("'", "''"));
                bulkcopyAppendBuilder1.AppendLine("', 'select into/bulkcopy', false");
                bulkcopyAppendBuilder1.AppendLine(this.Connection.BatchTerminator);

                bulkcopyAppendBuilder1.Append("use ");
                bulkcopyAppendBuilder1.AppendLine(masterTrl.Parser.Schema);
                bulkcopyAppendBuilder1.AppendLine(this.Connection.BatchTerminator);

                bulkcopyAppendBuilder1.AppendLine("checkpoint");
                bulkcopyAppendBuilder1.AppendLine(this.Connection.BatchTerminator);
            }
            // When neither table changes nor partition SQL exist, only a comment is returned; the
            // set-up and closing blocks built above are left out.
            if (string.IsNullOrEmpty(tableAltered.ToString()) && (string.IsNullOrEmpty(tableOptionScriptNi.Statement.ToString())))
            {
                ni.Append(Global.GetString("-- No changes detected"));
                si.NotificationInfo.Add(ni);
                return;
            }
            // Order: set-up (option on or use and setuser), table changes, partition SQL, then the
            // closing block that switches the option off again.
            ni.Append(bulkcopyPrependBuilder.ToString());
            ni.Append(tableAltered.ToString());
            ni.Append(tableOptionScriptNi.Statement.ToString());
            ni.Append(bulkcopyAppendBuilder1.ToString());

            si.NotificationInfo.Add(ni);
        }

        /// <summary>
        /// Reads the database's select into/bulkcopy setting from the database info tab for the
        /// table's database.
        /// </summary>
        private bool CheckSelectIntoBulkCopyDBOption(TableTrl table)
        {

            var dbTrl = new Quest.Toad.SAP.Trl.ASE.Database.DatabaseTrl(table.Connection, table.Parser.Schema, null, null);
            var showTrl = (Quest.Toad.SAP.Trl.SybaseShowTrl)DatabaseInfoTab.CreateTrl(dbTrl, dbTrl.Connection);

            // True only if a row exists, its BulkCopy value is not null and its text parses as
            // true; bool.Parse throws on text other than true or false.
            return (showTrl.FastTable.Rows.Count > 0) && showTrl.FastTable.Rows[0]["BulkCopy"] != null && bool.Parse(showTrl.FastTable.Rows[0]["BulkCopy"].ToString());
        }
        /// <summary>
        /// Predicts whether the column changes make the server copy the table's data: type,
        /// nullability, shrinking or most widenings, precision or scale changes, new not null
        /// columns, or any dropped column. For example varchar(20) to varchar(40) gives false,
        /// char(10) not null to char(20) gives true, and a nullable char(10) to char(20) gives
        /// false.
        /// </summary>
        private bool AlterPerformsDataCopy(List<ColumnProperties> originalColumns, List<ColumnProperties> newColumns)
        {
            var originalColumnsDict = new Dictionary<string, ColumnProperties>();
            // Originals are keyed by name; with duplicate names the later entry overwrites the
            // earlier one.
            originalColumns.ForEach(x => originalColumnsDict[x.ColumnName] = x);
            // Each current column is matched to an original by its current name or, for an
            // existing column, by its original name. Matched originals are removed, so whatever is
            // left at the end was dropped.
            foreach (var newColumn in newColumns)
            {
                ColumnProperties foundColumn = null;
                // A failed TryGetValue leaves foundColumn null, so a column matched by neither
                // name counts as added.
                if (originalColumnsDict.TryGetValue(newColumn.ColumnName, out foundColumn))
                {
                    //pull it out so that we can check what is left over after comparing columns
                    originalColumnsDict.Remove(newColumn.ColumnName);
                }
                else if (newColumn.Existing && originalColumnsDict.TryGetValue(newColumn.OriginalColumnName, out foundColumn))
                {
                    //pull it out so that we can check what is left over after comparing columns
                    originalColumnsDict.Remove(newColumn.OriginalColumnName);
                }
                if (foundColumn != null)
                {
                    // User-defined columns are compared by the user-defined type name, so two user
                    // types over the same base type still count as a type change.
                    string foundColumnType = foundColumn.IsUserDefindedtype ? foundColumn.UserDefindedDatatype : foundColumn.DataType.Name;
                    string newColumnType = newColumn.IsUserDefindedtype ? newColumn.UserDefindedDatatype : newColumn.DataType.Name;
                    //If data types are different it will result in a copy
                    if (foundColumnType != newColumnType)
                        return true;


                    //If nullability is changed it will result in a copy
                    if (foundColumn.NotNull != newColumn.NotNull)
                        return true;

                    //If length is decreased it will result in a copy
                    if (newColumn.Length < foundColumn.Length)
                        return true;

                    //if the length is increased a copy is performed, except for variable length and nullable char/binary columns
                    if (newColumn.Length > foundColumn.Length && !newColumn.DataType.Name.Equals("varchar", StringComparison.InvariantCultureIgnoreCase)
                        && !newColumn.DataType.Name.Equals("varbinary", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Widening without a copy is allowed only for varchar, varbinary, and
                        // nullable char or binary; any other widened column, or a not null char or
                        // binary, returns true.
                        if (!newColumn.DataType.Name.Equals("char") || (newColumn.NotNull))
                            if (!newColumn.DataType.Name.Equals("binary") || (newColumn.NotNull))
                                return true;
                    }

                    //If precision or scale is changed
                    if ((foundColumn.Precision != newColumn.Precision) || (foundColumn.Scale != newColumn.Scale))
                        return true;
                }
                else
                {
                    //If adding a new not null column it will copy the data out, truncate and insert
                    if (newColumn.NotNull)
                    {
                        // A new nullable column does not force a copy; a new not null column does.
                        return true;

                    }

                }
            }

            //deleted columns
            if (originalColumnsDict.Count > 0)
            {
                // Any original left unmatched was deleted, and deleting a column forces a copy.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the current columns, primary key, constraints and options with the originals
        /// and returns the alter statements, each group preceded by a comment header and written
        /// only if it has content.
        /// </summary>
        private StringBuilder TableAltered(ScriptInfo si)
        {
            StringBuilder sb = new StringBuilder();
            ITrlScheme scheme = this.Connection.Scheme;

            StringBuilder modifiedColumnBuilder = new StringBuilder();

            // Originals are cloned so matched entries can be removed from the list without
            // changing the columns control; the ones left at the end are the dropped columns.
            List<ColumnProperties> colOriginalCopy = new List<ColumnProperties>();
            // Clones of the original primary key columns, kept for the membership comparison
            // further down.
            List<ColumnProperties> primaryKeyColumns = new List<ColumnProperties>();
            foreach (ColumnProperties cp in this.tableColumnsControl.OriginalColumns)
            {
                colOriginalCopy.Add((ColumnProperties)cp.Clone());

                if (cp.PrimaryKey > 0)
                {
                    primaryKeyColumns.Add((ColumnProperties)cp.Clone());
                }
            }

            StringBuilder sbColumAddTrl = new StringBuilder();
            StringBuilder sbRename = new StringBuilder();
            StringBuilder sbAlter = new StringBuilder();
            // Set per column: true only when the current column was matched by its original name
            // rather than its current name.
            bool renameOccured = false;
            foreach (ColumnProperties newColumnProps in this.tableColumnsControl.Columns)
            {
                // A current column is first matched to an original with the same name.
                var existingProp = colOriginalCopy != null ? colOriginalCopy.FirstOrDefault(existingColumn => newColumnProps.ColumnName.Equals(existingColumn.ColumnName)) : null;

                // An existing column with no original of its name was renamed. sp_rename is
                // written using the table name and the old and new names, each with quotes
                // doubled.
                if (existingProp == null && newColumnProps.Existing)
                {
                    renameOccured = true;
                    sbRename.AppendLine(string.Format("sp_rename '{0}.{1}', '{2}', 'column'", (this.Trl as TableTrl).Name.Replace("'", "''"), newColumnProps.OriginalColumnName.Replace("'", "''"), newColumnProps.ColumnName.Replace("'", "''")));
                    sbRename.AppendLine(this.Connection.BatchTerminator);
                    // After a rename the original is found by its old name, so it is still removed
                    // from the drop list.
                    existingProp = colOriginalCopy.Where(x => x.ColumnName == newColumnProps.OriginalColumnName).FirstOrDefault();
                }
                else
                {
                    renameOccured = false;
                }

                // A column that was neither found nor marked existing is new, and the alter
                // generator writes its add statement.
                if ((existingProp == null) && !newColumnProps.Existing)
                {
                    //New column
                    this.alterTableScriptGenerator.NewColumn(sbColumAddTrl, newColumnProps);
                }
                else if (!newColumnProps.Equals(existingProp) && !renameOccured)
                {
                    // A modify statement is built only when one of the listed properties differs.
                    // Defaults are handled apart below, and renamed columns skip this whole
                    // branch, only leaving the drop list.
                    if (!newColumnProps.PropertiesEqual(existingProp, ColumnProperties.EqualityPropertyFlags.DataType | ColumnProperties.EqualityPropertyFlags.NotNull |
                    ColumnProperties.EqualityPropertyFlags.Identity | ColumnProperties.EqualityPropertyFlags.Unique | ColumnProperties.EqualityPropertyFlags.Length | ColumnProperties.EqualityPropertyFlags.Precision |
                    ColumnProperties.EqualityPropertyFlags.Scale | ColumnProperties.EqualityPropertyFlags.EncryptColumn | ColumnProperties.EqualityPropertyFlags.EncryptionKey | ColumnProperties.EqualityPropertyFlags.Compressed | ColumnProperties.EqualityPropertyFlags.LobCompressionLevel | ColumnProperties.EqualityPropertyFlags.EncryptionPassword))
                    {
                        // compressionSb collects the type, null, encryption and compression
                        // clauses that follow the column name; if nothing is added and identity is
                        // unchanged, no modify statement is written.
                        StringBuilder compressionSb = new StringBuilder();
                        StringBuilder columnNameSb = new StringBuilder($"alter table {TrlScheme.ObjectName((this.Trl as TableTrl))} modify");
                        // Holds an optional SET ENCRYPTION PASSWD statement that is put in front
                        // of the modify statement.
                        string encrypt = String.Empty;

                        // The column name goes on a new line, quoted only if the scheme requires
                        // it.
                        columnNameSb.AppendLine("");
                        if(scheme.NeedsQuoteInSql(this.Connection, newColumnProps.ColumnName))
                        {
                            columnNameSb.Append(scheme.Quote(this.Connection, newColumnProps.ColumnName, true));
                        }
                        else
                        {
                            columnNameSb.Append(newColumnProps.ColumnName);
                        }

                        columnNameSb.Append(" ");

                        var dtTrl = newColumnProps.DataType as DataTypeTrl;
                        // The type clause is written only when the type name, precision, scale or
                        // length changed. Before writing, the new values are copied into the
                        // current column's own data type object.
                        var dtExistingTrl = existingProp.DataType as DataTypeTrl;
                        //The whole data type with plength and precision
                        if (!dtTrl.Name.Equals(dtExistingTrl.Name) || (newColumnProps.Precision != existingProp.Precision) || (newColumnProps.Scale != existingProp.Scale) || (newColumnProps.Length != existingProp.Length))
                        {
                            //we will always set the length so we know what is there already on the get
                            if (dtTrl.VariableLength)
                            {
                                dtTrl.Length = newColumnProps.Length;
                            }

                            if (dtTrl.Precision.HasValue)
                            {
                                dtTrl.Precision = newColumnProps.Precision;
                            }

                            if (dtTrl.Scale.HasValue)
                            {
                                dtTrl.Scale = newColumnProps.Scale;
                            }

                            // The unsigned types are stored as uint, usmallint and ubigint but
                            // written in SQL as "unsigned int", "unsigned smallint" and "unsigned
                            // bigint".
                            if (dtTrl.Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
                            {
                                compressionSb.Append("unsigned int");
                            }
                            else if (dtTrl.Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
                            {
                                compressionSb.Append("unsigned smallint");
                            }
                            else if (dtTrl.Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
                            {
                                compressionSb.Append("unsigned bigint");
                            }
                            else
                            {
                                compressionSb.Append(dtTrl.Name);
                            }

                            // Types with both precision and scale get "(p, s)", for example
                            // numeric(10, 2). Otherwise a variable-length type gets "(length)",
                            // for example varchar(40). Any other type gets no suffix.
                            if (dtTrl.Precision.HasValue && dtTrl.Scale.HasValue)
                            {
                                compressionSb.Append("(" + dtTrl.Precision.ToString() + ", " + dtTrl.Scale.ToString() + ")");
                            }
                            else if (dtTrl.VariableLength)
                            {
                                compressionSb.Append("(" + dtTrl.Length + ")");
                            }
                        }

                        //Not Null
                        if (!newColumnProps.NotNull.Equals(existingProp.NotNull))
                        {
                            // Nullability is written only when it changed.
                            if (newColumnProps.NotNull)
                            {
                                compressionSb.Append(" not null");
                            }
                            else
                            {
                                compressionSb.Append(" null");
                            }
                        }
                        //encryption
                        if (!newColumnProps.EncryptColumn.Equals(existingProp.EncryptColumn))
                        {
                            // A password statement is put in front only when a key and a non-empty
                            // password are both set.
                            if (newColumnProps.EncryptionKey != null && !string.IsNullOrEmpty(newColumnProps.EncryptionPassword))
                            {
                                encrypt = String.Format("SET ENCRYPTION PASSWD '{0}' FOR KEY {1}.{2}.{3}\n\n", newColumnProps.EncryptionPassword.Replace("'", "''"), newColumnProps.EncryptionDatabase.Name,
                                    newColumnProps.EncryptionKey.Parser.Extra[0], newColumnProps.EncryptionKey.Name);
                            }

                            // Turning encryption on names the key as database.owner.key; turning
                            // it off, or turning it on without a key, writes " decrypt ".
                            if (newColumnProps.EncryptColumn && newColumnProps.EncryptionKey != null)
                            {
                                compressionSb.AppendFormat(" encrypt with {0}.{1}.{2}", newColumnProps.EncryptionDatabase.Name, newColumnProps.EncryptionKey.Parser.Extra[0], newColumnProps.EncryptionKey.Name);
                            }
                            else
                            {
                                compressionSb.Append(" decrypt ");
                            }
                        }
                        else if (newColumnProps.EncryptColumn && existingProp.EncryptionKey != null && newColumnProps.EncryptionKey != null && !newColumnProps.EncryptionKey.Equals(existingProp.EncryptionKey))
                        {
                            //key was changed
                            if (!string.IsNullOrEmpty(newColumnProps.EncryptionPassword))
                            {
                                // If encryption stays on but the key changed, the column is
                                // re-encrypted with the new key, with a password statement in
                                // front when a password is given.
                                encrypt = String.Format("SET ENCRYPTION PASSWD '{0}' FOR KEY {1}.{2}.{3}\n\n", newColumnProps.EncryptionPassword.Replace("'", "''"), newColumnProps.EncryptionDatabase.Name,
                                    newColumnProps.EncryptionKey.Parser.Extra[0], newColumnProps.EncryptionKey.Name);
                            }
                            compressionSb.AppendFormat(" encrypt with {0}.{1}.{2}", newColumnProps.EncryptionDatabase.Name, newColumnProps.EncryptionKey.Parser.Extra[0], newColumnProps.EncryptionKey.Name);
                        }

                        //Compression for char and varchar
                        bool compressionChanged = false;
                        // Character compression is considered only when Compressed has a value; a
                        // change writes " compressed" or " not compressed".
                        if (newColumnProps.Compressed.HasValue)
                        {
                            if (newColumnProps.Compressed != existingProp.Compressed)
                            {
                                if (!newColumnProps.Compressed.Value)
                                {
                                    compressionSb.Append(" not");
                                }

                                compressionSb.Append(" compressed");
                                compressionChanged = true;
                            }
                        }
                        //Compression for LOB
                        if (!compressionChanged && newColumnProps.LobCompLvl != LOBCompressionColumnEnum.Default)
                        {
                            // LOB compression is written only if character compression did not
                            // change, the new level is not Default and differs from the original;
                            // Off writes " not compressed", and other levels write their integer
                            // value.
                            if (newColumnProps.LobCompLvl != existingProp.LobCompLvl)
                            {
                                if (newColumnProps.LobCompLvl == LOBCompressionColumnEnum.Off)
                                {
                                    compressionSb.Append(" not compressed");
                                }
                                else
                                {
                                    compressionSb.AppendFormat(" compressed = {0}", (int)newColumnProps.LobCompLvl);
                                }
                            }
                        }
                        // A change of identity alone writes the modify statement even if
                        // compressionSb is empty; this branch does not put the encrypt prefix in
                        // front.
                        if (!newColumnProps.Identity.Equals(existingProp.Identity))
                        {
                            compressionSb.AppendLine("");
                            compressionSb.AppendLine(this.Connection.BatchTerminator);
                            modifiedColumnBuilder.Append(columnNameSb.ToString() + compressionSb.ToString());
                        }
                        else if (!String.IsNullOrEmpty(compressionSb.ToString()))
                        {
                            // Otherwise the statement is written only when some clause was
                            // collected, with any password statement placed directly in front of
                            // it.
                            compressionSb.AppendLine("");
                            compressionSb.AppendLine(this.Connection.BatchTerminator);
                            encrypt = encrypt + columnNameSb.ToString() + compressionSb.ToString();
                            modifiedColumnBuilder.Append(encrypt);
                        }
                    }

                    //Defaults
                    if (!newColumnProps.PropertiesEqual(existingProp, ColumnProperties.EqualityPropertyFlags.DefaultValue))
                    {
                        // A changed default writes a replace statement; an empty default becomes
                        // "null".
                        string dv = string.Empty;
                        if (!string.IsNullOrEmpty(newColumnProps.DefaultValue))
                        {
                            bool udDataTypeNeedsQuotes = false;
                            // For user-defined columns, a base name among the character and
                            // date/time types means the default is a literal that needs quotes.
                            if (newColumnProps.IsUserDefindedtype)
                            {
                                udDataTypeNeedsQuotes = newColumnProps.UserDefindedDatatype.Equals("varchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("unichar", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) ||
                                  newColumnProps.UserDefindedDatatype.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) ||
                                                newColumnProps.UserDefindedDatatype.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase) || newColumnProps.UserDefindedDatatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
                                  newColumnProps.UserDefindedDatatype.Equals("time", StringComparison.InvariantCultureIgnoreCase);
                            }
                            // Literals get quotes for character types, smalldatetime and time (and
                            // the user-defined cases above) unless the default is the keyword user
                            // or null. For date, datetime, bigdatetime and bigtime they get quotes
                            // only if there are no parentheses, so getdate() stays a call.
                            if ((newColumnProps.DataType.Name.Equals("varchar", StringComparison.InvariantCultureIgnoreCase) || newColumnProps.DataType.Name.Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
                                 newColumnProps.DataType.Name.Equals("unichar", StringComparison.InvariantCultureIgnoreCase) ||
                                             newColumnProps.DataType.Name.Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                                             newColumnProps.DataType.Name.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
                                             newColumnProps.DataType.Name.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) || newColumnProps.DataType.Name.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
                                 newColumnProps.DataType.Name.Equals("time", StringComparison.InvariantCultureIgnoreCase) || udDataTypeNeedsQuotes)
                                 && !newColumnProps.DefaultValue.Equals("user", StringComparison.InvariantCultureIgnoreCase) && (!newColumnProps.DefaultValue.Equals("null", StringComparison.InvariantCultureIgnoreCase)) || ((newColumnProps.DataType.Name.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
                                 newColumnProps.DataType.Name.Equals("datetime", StringComparison.InvariantCultureIgnoreCase) || newColumnProps.DataType.Name.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) || newColumnProps.DataType.Name.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)) && (!newColumnProps.DefaultValue.Contains("(") && !newColumnProps.DefaultValue.Contains(")"))))
                            {
                                // Both quote styles are removed first and then one string quote is
                                // added, so abc and 'abc' both end up as a single quoted literal.
                                dv = scheme.Unquote(this.Connection, newColumnProps.DefaultValue, false);
                                dv = scheme.Unquote(this.Connection, dv, true);
                                dv = scheme.Quote(this.Connection, dv, false);
                            }
                            else
                                dv = newColumnProps.DefaultValue;
                        }
                        else
                            dv = "null";

                        sbAlter.AppendLine(string.Format("alter table {0}", TrlScheme.ObjectName(this.Trl as TableTrl)));
                        sbAlter.AppendLine(string.Format("replace {0} default {1}", newColumnProps.ColumnName, dv));
                        sbAlter.AppendLine(this.Connection.BatchTerminator);
                    }

                    //Don't need anyonr else
                    colOriginalCopy.Remove(existingProp);
                }
                else
                {
                    // Unchanged columns, and columns that were renamed, are removed from the drop
                    // list without writing further statements.
                    colOriginalCopy.Remove(existingProp);
                }
            }

            StringBuilder sbDropColumns = new StringBuilder();
            // Originals still in the copy matched no current column and are dropped one statement
            // each, with the name quoted if needed.
            if (colOriginalCopy.Count > 0)
            {
                foreach (ColumnProperties cp in colOriginalCopy)
                {
                    sbDropColumns.Append(string.Format("alter table {0} drop ", TrlScheme.ObjectName(this.Trl as TableTrl)));
                    string columnName = cp.ColumnName;
                    if (scheme.NeedsQuoteInSql(Connection, columnName))
                    {
                        columnName = scheme.Quote(Connection, columnName, true);
                    }
                    sbDropColumns.AppendLine(columnName);
                    sbDropColumns.AppendLine(this.Connection.BatchTerminator);
                }
            }

            // The current primary key columns, compared with the original set to decide the
            // primary key statements.
            var trimmedColumns = new List<ColumnProperties>();

            foreach (ColumnProperties col in tableColumnsControl.Columns)
            {
                if (col.PrimaryKey > 0)
                {
                    trimmedColumns.Add(col);
                }
            }

            StringBuilder sbDropPrimary = new StringBuilder();
            StringBuilder sbAddPrimary = new StringBuilder();


            // No key now but one before: drop. Different counts: drop and add, for example {id} to
            // {id, code}. Same count: drop and add only if a current key column is not among the
            // old ones. No key before: add only. The same members in a new order give no
            // statement.
            if (primaryKeyColumns.Count > 0 && trimmedColumns.Count == 0)
            {
                alterTableScriptGenerator.DropPK(sbDropPrimary);
            }
            else if (primaryKeyColumns.Count > 0 && trimmedColumns.Count > 0 && primaryKeyColumns.Count != trimmedColumns.Count)
            {
                alterTableScriptGenerator.DropPK(sbDropPrimary);
                alterTableScriptGenerator.AddPK(sbAddPrimary, trimmedColumns);
            }
            else if (primaryKeyColumns.Count > 0 && trimmedColumns.Count > 0)
            {
                foreach (ColumnProperties currentColumn in trimmedColumns)
                {
                    bool foundColumn = false;
                    foreach (ColumnProperties oldColumn in primaryKeyColumns)
                    {
                        if (currentColumn.ColumnName.Equals(oldColumn.ColumnName))
                        {
                            foundColumn = true;
                            break;
                        }
                    }

                    if (!foundColumn)
                    {
                        alterTableScriptGenerator.DropPK(sbDropPrimary);
                        alterTableScriptGenerator.AddPK(sbAddPrimary, trimmedColumns);
                        break;
                    }
                }
            }
            else if (primaryKeyColumns.Count == 0 && trimmedColumns.Count > 0)
            {
                alterTableScriptGenerator.AddPK(sbAddPrimary, trimmedColumns);
            }
            //PKs done

            //Constraints
            List<ConstraintProperties> trimmedConstraints = new List<ConstraintProperties>();
            // Clones of the original constraints; those still in the list after matching by name
            // are the ones to drop.
            foreach (ConstraintProperties cp in tableConstraintsControl.OriginalConstraints)
            {
                trimmedConstraints.Add((ConstraintProperties)cp.Clone());
            }

            //Remove new/modified from this list
            List<ConstraintProperties> alterConstTrimmed = new List<ConstraintProperties>();
            ConstraintProperties tmpConstr = null;
            // Each current constraint removes its namesake from the drop list, and every
            // constraint that is not read-only is handed to the generator, new or existing.
            foreach (ConstraintProperties constraint in tableConstraintsControl.Constraints)
            {
                tmpConstr = trimmedConstraints.Find(param =>
                {
                    return param.ConstraintName == constraint.ConstraintName;
                });
                if (tmpConstr != null)
                {
                    trimmedConstraints.Remove(tmpConstr);
                }

                if (!constraint.ReadOnly)
                {
                    alterConstTrimmed.Add(constraint);
                }
            }

            StringBuilder sbCreatePrimaryKeys = new StringBuilder();
            StringBuilder sbCreateUniqueConstraints = new StringBuilder();
            StringBuilder sbCreateForeignKeys = new StringBuilder();
            StringBuilder sbCreateCheckConstraints = new StringBuilder();

            // The alter generator fills one buffer per constraint kind from the editable
            // constraints; these are written later in a fixed order.
            this.alterTableScriptGenerator.CreateTableConstraints(sbCreatePrimaryKeys, sbCreateUniqueConstraints, sbCreateCheckConstraints, sbCreateForeignKeys, alterConstTrimmed, si);

            StringBuilder sbDeleteConstraints = new StringBuilder();
            // Each original constraint with no current namesake is dropped by name, quoted if
            // needed.
            foreach (ConstraintProperties cp in trimmedConstraints)
            {
                sbDeleteConstraints.Append(string.Format("alter table {0} ", TrlScheme.ObjectName(this.Trl as TableTrl)));
                string columnName = cp.ConstraintName;
                if (scheme.NeedsQuoteInSql(Connection, columnName))
                {
                    columnName = scheme.Quote(Connection, columnName, true);
                }
                sbDeleteConstraints.AppendLine(string.Format("drop constraint {0}", columnName));
                sbDeleteConstraints.AppendLine(this.Connection.BatchTerminator);
            }

            StringBuilder sbTableOptions = new StringBuilder();

            // Option changes on 15.5 and later are combined into one "alter table <name> set ..."
            // statement. For example, changed compression and LOB level give "set compression =
            // ..., lob_compression = ...".
            if (this.Trl.Connection.Version >= new DatabaseVersion("15.5"))
            {

                bool first = true;


                // The original option values are read from the table itself, apart from index
                // compression, which uses the copy saved in Initialize.
                TableTrl originalTableTrl = this.Trl as TableTrl;
                // Index compression and erase residual data are compared only on 16.0 and later,
                // as in the create path.
                if (this.Trl.Connection.Version >= new DatabaseVersion("16.0"))
                { 
                    if (this.optionProperties.IndexCompression != _indexCompressionOriginal)
                    {
                        sbTableOptions.Append(string.Format("alter table {0} ", TrlScheme.ObjectName((this.Trl as TableTrl))));
                        sbTableOptions.Append(string.Format("set index_compression = {0}", this.optionProperties.IndexCompression.ToString()));
                        first = false;
                    }

                    if (this.optionProperties.EraseResidualData != originalTableTrl.EraseResidualData)
                    {
                        if (first)
                        {
                            sbTableOptions.Append(string.Format("alter table {0} ", TrlScheme.ObjectName((this.Trl as TableTrl))));
                            sbTableOptions.Append("set ");
                        }
                        else
                        {
                            sbTableOptions.Append(", ");
                        }

                        sbTableOptions.Append("erase residual data ");
                        if (this.optionProperties.EraseResidualData == EraseResidualEnum.On)
                        {
                            sbTableOptions.Append("on");
                        }
                        else
                        {
                            sbTableOptions.Append("off");
                        }

                        first = false;
                    }
                }

                if (this.optionProperties.TableCompression != originalTableTrl.TableCompression)
                {
                    if (first)
                    {
                        sbTableOptions.Append(string.Format("alter table {0} ", TrlScheme.ObjectName((this.Trl as TableTrl))));
                        sbTableOptions.Append("set ");
                    }
                    else
                    {
                        sbTableOptions.Append(", ");
                    }

                    // Here compression is written as the enum name as it is, not in lowercase as
                    // in the create path.
                    sbTableOptions.Append(string.Format("compression = {0}", this.optionProperties.TableCompression.ToString()));

                    first = false;
                }

                if (this.optionProperties.LOBCompressionLevel != originalTableTrl.LOBCompressionLevel)
                {
                    if (first)
                    {
                        sbTableOptions.Append(string.Format("alter table {0} ", TrlScheme.ObjectName((this.Trl as TableTrl))));
                        sbTableOptions.Append("set ");
                    }
                    else
                    {
                        sbTableOptions.Append(", ");
                    }

                    
                    // Turning LOB compression off writes the word off; any other level writes its
                    // integer value.
                    if (this.optionProperties.LOBCompressionLevel == Quest.Toad.SAP.Doe.ASE.Table.LOBCompressionTableEnum.Off)
                    {
                        sbTableOptions.Append("lob_compression = off");
                    }
                    else
                    {
                        sbTableOptions.Append(string.Format("lob_compression = {0}", ((int)this.optionProperties.LOBCompressionLevel)).ToString());
                    }

                    first = false;
                }

                // A line and the batch terminator close the set statement only if something was
                // written.
                if (!first)
                {
                    sbTableOptions.AppendLine();
                    sbTableOptions.AppendLine(this.Connection.BatchTerminator);
                }
            }

            // The groups are put together in a fixed order: options, added columns, renames,
            // defaults, dropped columns, modified columns, dropped constraints, then added
            // constraints by kind. Primary key drop and add come last.
            if (sbTableOptions.Length > 0)
            {
                sb.AppendLine("-- General Options");
                sb.Append(sbTableOptions.ToString());
            }

            if (sbColumAddTrl.Length > 0)
            {
                sb.AppendLine("-- Add Columns");
                sb.Append(sbColumAddTrl.ToString());
            }

            if (sbRename.Length > 0)
            {
                sb.AppendLine("-- Rename Columns");
                sb.Append(sbRename.ToString());
            }

            if (sbAlter.Length > 0)
            {
                sb.AppendLine("-- Modify Default Value");
                sb.Append(sbAlter.ToString());
            }

            if (sbDropColumns.Length > 0)
            {
                sb.AppendLine("-- Drop columns");
                sb.Append(sbDropColumns.ToString());
            }

            if (modifiedColumnBuilder.Length > 0)
            {
                sb.AppendLine("-- Modify");
                sb.Append(modifiedColumnBuilder.ToString());
            }
            if (sbDeleteConstraints.Length > 0)
            {
                sb.AppendLine("-- Drop constraints");
                sb.Append(sbDeleteConstraints.ToString());
            }

            if (sbCreatePrimaryKeys.Length > 0)
            {
                sb.AppendLine("-- Add primary key constraint");
                sb.Append(sbCreatePrimaryKeys.ToString());
            }

            if (sbCreateUniqueConstraints.Length > 0)
            {
                sb.AppendLine("-- Add unique constraint");
                sb.AppendLine(sbCreateUniqueConstraints.ToString());
            }

            if (sbCreateForeignKeys.Length > 0)
            {
                sb.AppendLine("-- Add Foreign Key constraint");
                sb.Append(sbCreateForeignKeys.ToString());
            }

            if (sbCreateCheckConstraints.Length > 0)
            {
                sb.AppendLine("-- Add check constraint");
                sb.Append(sbCreateCheckConstraints.ToString());
            }

            // Primary key changes worked out from the column flags come after all constraint
            // groups.
            if (sbDropPrimary.Length > 0)
            {
                sb.AppendLine("-- Drop Primary Key");
                sb.Append(sbDropPrimary.ToString());
            }

            if (sbAddPrimary.Length > 0)
            {
                sb.AppendLine("-- Add Primary Key");
                sb.Append(sbAddPrimary.ToString());
            }


            return sb;
        }



        private string GetPrimaryKeyColumnList()
        {
            CommaDelimitedStringCollection cols = new CommaDelimitedStringCollection();
            var scheme = this.Connection.Scheme;
            foreach (ColumnProperties column in tableColumnsControl.Columns)
            {
                if (column.PrimaryKey == 1)
                {
                    if (scheme.NeedsQuoteInSql(this.Connection, column.ColumnName))
                    {
                        cols.Add(scheme.Quote(this.Connection, column.ColumnName, true));
                    }
                    else
                    {
                        cols.Add(column.ColumnName);
                    }
                }
            }
            return cols.ToString();
        }
        #endregion

        #region Check For Errors
        /// <summary>
        /// Requires only an object name. A missing name is listed as a script error pointing at the
        /// columns page and the name box, and is also marked on the box.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.nameDatabaseControl.ObjectName))
            {
                var scriptErrorItem = new ScriptError(
                    Global.GetString("Missing Name"),
                    Global.GetString("You need to enter a name"),
                    this.doePageControlColumns,
                    this.nameDatabaseControl,
                    this.nameDatabaseControl.NameControl
                );

                script.Errors.Add(scriptErrorItem);
                this.errorProvider.SetError(this.nameDatabaseControl.NameControl, scriptErrorItem.Description);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// When the user picks an error in the list, its extra context control (if it is a Control)
        /// is marked with the error text and focused.
        /// </summary>
        private void TableEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args)
        {
            if (args.Context.ExtraContext != null)
            {
                var control = args.Context.ExtraContext as Control;
                if (control != null)
                {
                    this.errorProvider.SetError(control, args.ScriptError.Description);
                    control.Select();
                }
            }
        }

        /// <summary>
        /// In create mode the name field gets focus first; other modes keep the default focus.
        /// </summary>
        private void TableEditForm_Load(object sender, EventArgs e)
        {
            if (this.IsCreate)
            {
                this.Focus();
                this.nameDatabaseControl.Focus();
                this.ActiveControl = this.nameDatabaseControl;
            }
        }

        /// <summary>
        /// Every column edit passes the current column list to the constraints control and, from
        /// 15.0.0, to the partition control, so they can use the new columns.
        /// </summary>
        private void tableColumnsControl_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            this.tableConstraintsControl.Columns = this.tableColumnsControl.Columns;

            if (this.Trl.Connection.Version >= new DatabaseVersion("15.0.0"))
            {
                this.dataPartitionControl1.Columns = this.tableColumnsControl.Columns;
            }
        }

        /// <summary>
        /// Updates the editor's object caption while the name is typed, using the localized
        /// "&lt;Untitled&gt;" placeholder when the name is empty.
        /// </summary>
        private void nameDatabaseControl_DatabaseObjectChanged(object sender, ChangingEventArgs e)
        {
            if (!string.IsNullOrEmpty((string)e.NewValue))
            {
                this.DatabaseObject = (string)e.NewValue;
            }
            else
            {
                this.DatabaseObject = Global.GetString("<Untitled>");
            }
        }

        #endregion

        /// <summary>
        /// The partition control receives the current name and owner each time the partitions page
        /// is opened, so it uses the latest typed values.
        /// </summary>
        private void TableEditForm_ActivePageChanged(object sender, EventArgs e)
        {
            if (ActivePage == pagePartition)
            {
                this.dataPartitionControl1.TableName = this.nameDatabaseControl.ObjectName;
                this.dataPartitionControl1.TableOwner = this.nameDatabaseControl.ObjectOwner;
            }
        }

        #region Bar Items

        /// <summary>
        /// Shared by the add-constraint bar items. For a table in the context it opens the editor
        /// in alter mode on the constraints page and adds a blank constraint of the given type once
        /// the form is shown; any other context does nothing.
        /// </summary>
        private static void AddConstraint(object sender, ItemClickEventArgs e, ConstraintTypeEnum constraintType)
        {
            UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

            if (uiActionEntry != null)
            {
                var trl = UIActionEntry.GetContextTrl(uiActionEntry);
                if (trl is TableTrl)
                {
                    var args = new SybaseDoeCustomTagArgs();
                    // The initial page is given by position, so the enum must follow the page
                    // order.
                    args.PageIndexInitial = (int)TableEditFormPages.Constraints;
                    // The action runs after the form is shown, when the constraints control has
                    // already been initialised with the table.
                    args.OnShownAction = (form) =>
                    {
                        ((TableEditForm)form).tableConstraintsControl.AddNewConstraint(constraintType);
                    };

                    BaseDoeForm.Alter(sender, uiActionEntry, new[] { trl }, args);
                }
            }
        }

        /// <summary>
        /// Bar item handler that opens the table in alter mode with a new primary key constraint.
        /// </summary>
        public static void AddPrimaryKey(object sender, ItemClickEventArgs e)
        {
            AddConstraint(sender, e, ConstraintTypeEnum.PRIMARYKEY);
        }

        /// <summary>
        /// Bar item handler that opens the table in alter mode with a new foreign key constraint.
        /// </summary>
        public static void AddForeignKey(object sender, ItemClickEventArgs e)
        {
            AddConstraint(sender, e, ConstraintTypeEnum.FOREIGNKEY);
        }

        /// <summary>
        /// Bar item handler that opens the table in alter mode with a new check constraint.
        /// </summary>
        public static void AddCheckConstraint(object sender, ItemClickEventArgs e)
        {
            AddConstraint(sender, e, ConstraintTypeEnum.CHECK);
        }

        /// <summary>
        /// Bar item handler that opens the table in alter mode with a new unique constraint.
        /// </summary>
        public static void AddUniqueConstraint(object sender, ItemClickEventArgs e)
        {
            AddConstraint(sender, e, ConstraintTypeEnum.UNIQUE);
        }

        /// <summary>
        /// Opens the table's editor in alter mode on the script page and removes the constraints
        /// selected where the action was invoked, so the drop statements appear straight away.
        /// </summary>
        public static void DropConstraints(object sender, ItemClickEventArgs e)
        {
            UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

            if (uiActionEntry != null)
            {
                var trl = UIActionEntry.GetContextTrl(uiActionEntry);
                if (trl is TableTrl)
                {
                    // The selected constraint entries are captured here and used by the action
                    // once the form is shown.
                    var constraints = uiActionEntry.UIInvocationPoint.GetDataTrls();
                    var args = new SybaseDoeCustomTagArgs();
                    args.PageIndexInitial = (int)TableEditFormPages.Script;
                    args.OnShownAction = (form) =>
                    {
                        ((TableEditForm)form).tableConstraintsControl.DropConstraints(constraints);
                    };

                    BaseDoeForm.Alter(sender, uiActionEntry, new[] { trl }, args);
                }
            }
        }

        #endregion



    }
}
