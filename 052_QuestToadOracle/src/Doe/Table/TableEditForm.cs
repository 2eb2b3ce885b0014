/*
 * Implements the table create/alter editor: a form whose pages (columns, physical and overflow
 * attributes, additional attributes, constraints, partitions, subpartition template, queue,
 * external, data) all edit one shared TableAttributes model held in _tableAttrs. The overridden
 * Initialize builds that model from the form's TRL and action flags and creates the first page.
 * CheckAndCreateAdvancedPagesOnDemand builds the remaining pages when the advanced check item is
 * turned on or a constraint error needs them, and InitAdditinalControls then binds them to the
 * model. Model changes flow through _tableAttrs_AttributesChanged into tableTypeChangedProc, which
 * rebuilds the Pages list for the current table type while refreshBan mutes the page-change
 * handler. GetScript validates the model in a fixed order and, when no error is found, returns
 * create or alter SQL wrapped in notification entries; two static menu handlers check the selected
 * table's type before an alter editor is opened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Table
{
	/// <summary>
	/// TableEditForm.
	/// </summary>
	public sealed class TableEditForm : Quest.Toad.Oracle.Doe.OracleDoeForm
	{
        /// <summary>
        /// The form starts fully transparent, and Initialize raises Opacity once the model and
        /// first page exist. InitializeComponent creates only the error provider and form
        /// resources, so no page exists yet. In the analyst app the advanced bar item is made
        /// visible and its current checked state is applied at once through SetAdvancedPages, which
        /// creates the advanced pages only if the item is already checked.
        /// </summary>
        public TableEditForm()
            : base()
        {
            this.Opacity = 0;
            InitializeComponent();

            if (isAnalyst)
            {
                this.CkAdvanced.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                SetAdvancedPages(this.CkAdvanced.Checked);
            }
        }

        /// <summary>
        /// Evaluated once when the type is first used and shared by every instance. It decides
        /// which pages get created: in the analyst app the queue, external, partitions and
        /// subpartition template pages are not created, and ShowPagesByTableType fills the Standard
        /// and GlobalTemporary cases only when it is true.
        /// </summary>
        static bool isAnalyst = Quest.Toad.Map.MapValidation.IsAnalystsApp();

        /// <summary>
        /// Last table type seen by _tableAttrs_AttributesChanged. It is seeded in Initialize, so
        /// the first attribute event rebuilds pages only if the type really differs.
        /// </summary>
        Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType _prevTableType;
        /// <summary>
        /// Last overflow flag seen for an index-organized table. It starts false and is updated
        /// together with _prevTableType whenever a rebuild runs.
        /// </summary>
        bool _prevOverflowValue;
        /// <summary>
        /// Shared model the page controls are bound to. It is null until Initialize creates it, so
        /// the page creators, InitAdditinalControls and GetScript must run after Initialize.
        /// </summary>
        Quest.Toad.Oracle.Doe.Table.Common.TableAttributes _tableAttrs;

        /// <summary>
        /// Runs on each AttributesChanged event from the model. The form's DatabaseObject is synced
        /// to the table name on every event, while the heavier page rebuild runs only when the type
        /// or the overflow setting changes.
        /// </summary>
        private void _tableAttrs_AttributesChanged(object source, EventArgs arg)
        {
            DatabaseObject = _tableAttrs.TableName;

            // && binds tighter than ||, so the overflow comparison applies only to IndexOrganized
            // tables. Example: Standard to IndexOrganized rebuilds; while IndexOrganized, Overflow
            // going from false to true rebuilds; toggling Overflow on a Standard table does not.
            if (_prevTableType != _tableAttrs.TableType ||
                _tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized && _tableAttrs.TableAttrAdditional.Overflow != _prevOverflowValue)
            {
                // The remembered values are updated before the rebuild, so the next event compares
                // against the new state and does not repeat the rebuild.
                _prevTableType = _tableAttrs.TableType;
                _prevOverflowValue = _tableAttrs.TableAttrAdditional.Overflow;
                // Page layout is rebuilt first; the attribute groups are notified afterwards, once
                // the new page list is in place.
                tableTypeChangedProc();
                refreshAllLpGrids();
            }
        }

        /// <summary>
        /// Calls OnPropertiesUpdated on seven attribute groups of the model, passing the form as
        /// sender and null arguments, then asks the model to refresh its primary key constraint. It
        /// runs after a type or overflow change so the bound grids and controls are notified of the
        /// new state.
        /// </summary>
        private void refreshAllLpGrids()
        {
            _tableAttrs.TableAttrAdditional.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrExternal.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrPartition.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrPhysical.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrPhysicalOverflow.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrQueue.OnPropertiesUpdated(this, null);
            _tableAttrs.TableAttrSubpartition.OnPropertiesUpdated(this, null);
            _tableAttrs.RefreshPrKeyConstraint();
        }

        /// <summary>
        /// Set while tableTypeChangedProc clears and refills Pages. TableEditForm_ActivePageChanged
        /// returns at once while it is true, so the intermediate page switches of a rebuild do not
        /// trigger constraint or column refreshes.
        /// </summary>
        bool refreshBan;
        /// <summary>
        /// Rebuilds the visible page list for the current table type and keeps the user on the same
        /// page when that page survives the rebuild. The form's window gets StopRefresh before the
        /// rebuild and AllowRefresh after it, followed by an explicit Refresh.
        /// </summary>
        private void tableTypeChangedProc()
        {
            // Suppress Refresh form when tableTypeChangeProc processed
            ExtActions.StopRefresh(Handle);
            // The title panel with the name, owner and type control is moved to the queue page for
            // advanced queuing tables and back to the columns page otherwise, because
            // ShowPagesByTableType leaves the columns page out for queue tables. The move is
            // skipped when GlobalTopPane is set.
            if (!GlobalTopPane)
            {
                if (_tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                {
                    if (doePageColumns.Controls.Contains(panelTitle))
                        doePageColumns.Controls.Remove(panelTitle);

                    // doePageQueue is created only outside the analyst app and only once the
                    // advanced pages exist, hence the null checks.
                    if (doePageQueue != null && !doePageQueue.Controls.Contains(panelTitle))
                        doePageQueue.Controls.Add(panelTitle);
                }
                else
                {
                    if (doePageQueue != null && doePageQueue.Controls.Contains(panelTitle))
                        doePageQueue.Controls.Remove(panelTitle);

                    if (doePageColumns != null && !doePageColumns.Controls.Contains(panelTitle))
                        doePageColumns.Controls.Add(panelTitle);
                }
            }
            refreshBan = true;
            bool bPageNull = false;
            // The active page object is captured before ShowPagesByTableType clears Pages. A
            // PageIndex at or past the end of Pages means there is no page to restore.
            Quest.Toad.Doe.Base.DoePageControl tmpActivePage;
            if (PageIndex >= Pages.Count)
            {
                bPageNull = true;
                tmpActivePage = null;
            }
            else
                tmpActivePage = Pages[PageIndex];
            ShowPagesByTableType();
            // Pages that are in the rebuilt list are made visible; pages dropped from it keep
            // whatever visibility they had.
            foreach (Quest.Toad.Doe.Base.DoePageControl page in Pages)
            {
                page.Visible = true;
            }
            if (!bPageNull)
            {
                // Finds where the previously active page landed. Example: Constraints active at
                // index 3 of the Standard advanced list, type switched to GlobalTemporary: the new
                // list is Columns, Additional, Constraints, so foundPage is 2 and PageIndex
                // becomes 2. If the page is gone, such as Physical Attributes after that switch,
                // PageIndex is not touched.
                int foundPage = -1;
                for (int i = 0; i < Pages.Count; i++)
                {
                    if (Pages[i] == tmpActivePage)
                        foundPage = i;
                }

                if (foundPage >= 0)
                    PageIndex = foundPage;
            }

            // Allow refresh form
            ExtActions.AllowRefresh(Handle);

            // The ban is lifted before focus moves, so page changes from here on trigger the
            // normal refreshes. Focus then goes to the table type selector of the title control.
            refreshBan = false;

            tableNameOwnerType.Focus();
            tableNameOwnerType.TableTypeFocus();
            Refresh();
        }

        /// <summary>
        /// Simple-mode page list with a single page: the columns page normally, or the constraints
        /// page when the form was opened through AlterTableConstraint. That page is also brought to
        /// child index 0 of the form's controls. It is called from ShowPagesByTableType after Pages
        /// was cleared.
        /// </summary>
        private void showDefaultAnalystPage()
        {
            Quest.Toad.Doe.Base.DoePageControl[] pages;
            if (!alterConstraint)
            {
                pages = new[] { doePageColumns };
                Controls.SetChildIndex(doePageColumns, 0);
            }
            else
            {
                pages = new[] {doePageConstraints};
                Controls.SetChildIndex(doePageConstraints, 0);
            }
            Pages.AddRange(pages);
        }
        #region Special DBA pages
        /// <summary>
        /// Show pages required by dba users
        /// </summary>
        private void ShowPagesByTableType()
        {
            // Pages is emptied first and the switch cases refill it for the current type. The
            // switch has no default, so other types end with an empty list. The repeated
            // SetChildIndex(…, 0) calls push their controls to the front in turn, so the last
            // call, on doePageColumns where present, leaves it at index 0.
            Pages.Clear();
            Quest.Toad.Doe.Base.DoePageControl[] pages;

            switch (_tableAttrs.TableType)
            {
                // Standard is handled only in the analyst app; outside it nothing is added here.
                // With advanced on, CreateLike also gets the data page, which the Create and Alter
                // lists lack.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.Standard:
                    if (isAnalyst)
                    {
                        if (CkAdvanced.Checked)
                        {
                            if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike)
                            {
                                // Trace of the calls below: afterwards the child order starts
                                // Columns, Physical, Data, Constraints, Additional, because each
                                // call moves its control to position 0 ahead of the ones moved
                                // before it.
                                pages = new[] { doePageColumns, doePagePhysicalAttributes, doePageAdditionalAttributes, doePageConstraints, doePageData };
                                Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                                Controls.SetChildIndex(doePageConstraints, 0);
                                Controls.SetChildIndex(doePageData, 0);
                                Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                                Controls.SetChildIndex(doePageColumns, 0);
                            }
                            else
                            {
                                pages = new[] { doePageColumns, doePagePhysicalAttributes, doePageAdditionalAttributes, doePageConstraints};
                                Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                                Controls.SetChildIndex(doePageConstraints, 0);
                                Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                                Controls.SetChildIndex(doePageColumns, 0);
                            }
                            Pages.AddRange(pages);
                        }
                        else
                            showDefaultAnalystPage();
                    }
                    break;
                // GlobalTemporary uses the same lists as Standard without the physical attributes
                // page.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.GlobalTemporary:
                    if (isAnalyst)
                    {
                        if(CkAdvanced.Checked)
                        {
                            if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike)
                            {
                                pages = new[] { doePageColumns, doePageAdditionalAttributes, doePageConstraints, doePageData };
                                Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                                Controls.SetChildIndex(doePageConstraints, 0);
                                Controls.SetChildIndex(doePageData, 0);
                                Controls.SetChildIndex(doePageColumns, 0);
                            }
                            else
                            {
                                pages = new[] { doePageColumns, doePageAdditionalAttributes, doePageConstraints};
                                Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                                Controls.SetChildIndex(doePageConstraints, 0);
                                Controls.SetChildIndex(doePageColumns, 0);
                            }
                            Pages.AddRange(pages);
                        } else
                            showDefaultAnalystPage();
                    }
                    break;
                // IndexOrganized is handled in both apps. The overflow physical attributes page
                // follows the physical page, and its Enabled state follows the model's Overflow
                // flag; this is why _tableAttrs_AttributesChanged rebuilds when that flag flips on
                // an index-organized table.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized:
                    if(CkAdvanced.Checked)
                    {
                        if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike)
                        {
                            pages = new[] { doePageColumns, doePagePhysicalAttributes, doePageOverflowPhAttrs, doePageAdditionalAttributes, doePageConstraints, doePageData};
                            Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                            Controls.SetChildIndex(doePageConstraints, 0);
                            Controls.SetChildIndex(doePageData, 0);
                            Controls.SetChildIndex(doePageOverflowPhAttrs, 0);
                            Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                            Controls.SetChildIndex(doePageColumns, 0);
                        }
                        else
                        {
                            pages = new[] { doePageColumns, doePagePhysicalAttributes, doePageOverflowPhAttrs, doePageAdditionalAttributes, doePageConstraints };
                            Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                            Controls.SetChildIndex(doePageConstraints, 0);
                            Controls.SetChildIndex(doePageOverflowPhAttrs, 0);
                            Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                            Controls.SetChildIndex(doePageColumns, 0);
                        }
                        doePageOverflowPhAttrs.Enabled = _tableAttrs.TableAttrAdditional.Overflow;
                        Pages.AddRange(pages);
                    }
                    else
                        showDefaultAnalystPage();
                    break;
                // The Clustered, AdvancedQueuing and External lists use pages built by
                // CheckAndCreateAdvancedPagesOnDemand, so each is guarded by a null check and
                // yields an empty list before those pages exist. Clustered shows no columns page,
                // and the data page is added for CreateLike only.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.Clustered:
                    if(doePageAdditionalAttributes != null)
                    {
                        Pages.Add(doePageAdditionalAttributes);
                        Pages.Add(doePageConstraints);
                        if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike)
                            Pages.Add(doePageData);
                    }
                    break;
                // Queue tables list the queue page, then physical attributes; tableTypeChangedProc
                // moves the title panel to the queue page to match.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing:
                    if (doePageQueue != null)
                    {
                        Pages.Add(doePageQueue);
                        Pages.Add(doePagePhysicalAttributes);
                    }

                    // Remove Columns, because all fabric is on Queue table
                    Pages.Remove(doePageColumns);
                    break;
                // External tables show additional attributes, then the external definition page.
                case Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.External:
                    if (doePageAdditionalAttributes != null)
                    {
                        Pages.Add(doePageAdditionalAttributes);
                        Pages.Add(doePageExternal);
                    }
                    break;
            }
        }
        #endregion
        #region Sub-Partition MetaData support
        /// <summary>
        /// AddPartitionAndSubPartitionTemplate
        /// </summary>
        private void AddPartitionAndSubPartitionTemplate()
        {
            //For 'Create', the 'Partitions' and 'Subpartition Template' pages will be added on demand only when a partitioned table is created
            if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter &&
                _tableAttrs.TableAttrPartition.PartitionsList != null)
            {
                // For Alter with a loaded partition list, the partitions page is added when at
                // least one partition exists, and the subpartition template page when the parent's
                // template has records. A null PartitionsList on Alter matches neither branch, so
                // nothing is added.
                if (_tableAttrs.TableAttrPartition.PartitionsList.Count > 0)
                    Pages.Add(doePagePartitions);

                var attrSubPartitionTemplate = _tableAttrs.TableAttrPartition.ParentAttributes.AttrSubPartitionTemplate;
                if (attrSubPartitionTemplate != null && attrSubPartitionTemplate.SubpartitionRecordList.Count > 0)
                    Pages.Add(doePageSubPartitionTemplate);
            }
            else if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create ||
                _tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike)
            {
                // Create and CreateLike add both pages regardless of their content.
                Pages.Add(doePagePartitions);
                Pages.Add(doePageSubPartitionTemplate);
            }
        }
        #endregion

        /// <summary>
        /// Refreshes the page being switched to: constraint data, the columns grid, or focus on the
        /// SQL page. Pages are matched by the Name the Create methods set and are null-checked
        /// because they are created lazily. Initialize calls this once directly with null arguments
        /// before subscribing it, so the first page gets the same treatment.
        /// </summary>
        private void TableEditForm_ActivePageChanged(object sender, EventArgs e)
        {
            // Skipped during tableTypeChangedProc, where Pages is rebuilt and the active page
            // passes through intermediate states.
            if (refreshBan)
                return;

            if (doePageConstraints != null && ActivePage.Name == doePageConstraints.Name)
                constraintsControl.RefreshData();
            else if (doePageColumns != null && ActivePage.Name == doePageColumns.Name)
                tableColumnsControl.RefreshGrid();
            else if (SqlPageControl != null && ActivePage.Name == SqlPageControl.Name)
                SqlPageControl.Focus();
        }

        /// <summary>
        /// Static menu handler that opens a new editor in constraint mode for the first selected
        /// table. It returns silently when no action entry or no data TRL is found, and after
        /// SupportedType's message when the table type is not Standard, IndexOrganized or
        /// GlobalTemporary.
        /// </summary>
        public static void AlterTableConstraint(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            #region Find tableName and SchemaName
            Quest.Toad.ActionManagement.UIActionEntry entry = Quest.Toad.ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);
            if (entry == null)
                return;
            Quest.Toad.Trl.ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
            if (trls == null || trls.Length == 0)
                return;
            // A new TableTrl is built from the parsed base, type, schema and object parts joined
            // by '/', and is bound to the first TRL's connection.
            Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(trls[0]);
            string tempTrl = parser.BaseTrl + "/" + parser.Type + "/" + parser.Schema + "/" + parser.DatabaseObject;
            Quest.Toad.Oracle.Trl.Tables.TableTrl trl = new Quest.Toad.Oracle.Trl.Tables.TableTrl(tempTrl.ToString(), trls[0].Connection, string.Empty);

            string schemaName;
            // GetTableType also returns the schema through schemaName, which this handler does not
            // use further.
            Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType tableType =
                Quest.Toad.Oracle.Doe.Table.Common.TableAttributes.GetTableType(trl, out schemaName);
            if (!SupportedType(tableType))
                return;

            System.Drawing.Icon icon = null;
            // The window icon is composed from two image list entries; when the lookup yields no
            // image, the form keeps its default icon.
            System.Drawing.Image img = Quest.Toad.Util.Global.ImageList.Images[Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(
                new int[] { 62, 83 })];
            if (img != null)
            {
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(img);
                icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
            }
            #endregion
            // The new form is switched to constraint mode and bound to the TRL and its connection,
            // with both create flags cleared. Initialize reads alterConstraint to start on the
            // constraints page, and SetAdvancedPages uses it to show constraints and hide columns
            // in simple mode.
            TableEditForm ted = new TableEditForm();
            ted.alterConstraint = true;
            ted.Trl = trl;
            ted.Connection = (Quest.Toad.Db.Connection)ted.Trl.Connection;
            ted.IsCreate = false;
            ted.IsCreateLike = false;
            ted.Show();
            if (icon != null)
                ted.Icon = icon;
        }

        /// <summary>
        /// Claims a TRL only when it is a TableTrl on this form's own connection.
        /// </summary>
        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            return (trl.Connection == Connection) && (trl is Quest.Toad.Oracle.Trl.Tables.TableTrl);
        }

        /// <summary>
        /// Set once CheckAndCreateAdvancedPagesOnDemand has built and bound the advanced pages;
        /// later calls to it return early, and SetAdvancedPages touches those pages only while it
        /// is true.
        /// </summary>
        bool advancedPagesHaveBeenCreated;
        /// <summary>
        /// Constraint mode, set by AlterTableConstraint on a new form. It swaps the first page from
        /// columns to constraints and changes which pages SetAdvancedPages shows in simple mode.
        /// </summary>
        bool alterConstraint;

        /// <summary>
        /// Builds the model and the first page from the form's TRL and action flags, then wires
        /// events. It must run before the lazy page creators and GetScript, which all read
        /// _tableAttrs.
        /// </summary>
        protected override void Initialize()
        {
            // Schema starts as DefaultSchema; CreateLike and Alter take it from the source TRL
            // instead.
            string schemaName = DefaultSchema;

            if (IsCreateLike || IsAlter)
            {
                Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(this.Trl);
                schemaName = parser.Schema;
            }
            // For a plain create, this.Trl is replaced by a table TRL derived from the
            // connection's schema TRL, with type TABLE and the default schema.
            if (IsCreate)
            {
                Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(this.Connection.SchemaTrl);
                parser.Type = "TABLE";
                parser.Schema = DefaultSchema;
                this.Trl = new Quest.Toad.Oracle.Trl.Tables.TableTrl(parser.ToString(), this.Connection, string.Empty);
            }

            // Alter takes precedence over CreateLike, and Create is the fallback. Example: IsAlter
            // and IsCreateLike both true give Alter; neither gives Create.
            Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType at = Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
            if (IsAlter)
                at = Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter;
            else if (IsCreateLike)
                at = Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.CreateLike;

            _tableAttrs = new Quest.Toad.Oracle.Doe.Table.Common.TableAttributes(Trl, at);
            _tableAttrs.SchemaName = schemaName;
            // Normal mode starts with the columns page only, its grid collapsed and focus in the
            // table name box.
            if (!alterConstraint)
            {
                //Create Columns Page
                CreateDoePageColumns(new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm)));
                Pages.AddRange(new[] { doePageColumns });
                Controls.SetChildIndex(doePageColumns, 0);
                tableColumnsControl.Collapse();
                ActiveControl = tableNameOwnerType;
                tableNameOwnerType.textBoxTableName.Focus();
            }
            else if (_tableAttrs.TableType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.External &&
                     _tableAttrs.TableType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
            {
                //Constraint Page
                CreateDoePageConstraints(new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm)));
                // Constraint mode for tables other than External and AdvancedQueuing lists just
                // the constraints page. The columns page is still created afterwards, without
                // being added to Pages, because tableColumnsControl and tableNameOwnerType are
                // used later in this method and by validation. The index is read first so
                // PageIndex points at the constraints page.
                Pages.AddRange(new[] { doePageConstraints });
                Controls.SetChildIndex(doePageConstraints, 0);
                constraintsControl.ActivateControl(_tableAttrs);
                int indx = Pages.IndexOf(doePageConstraints);
                //Create Columns Page
                CreateDoePageColumns(new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm)));
                PageIndex = indx;
                doePageConstraints.Select();
                ActiveControl = doePageConstraints;
            }

            // The SQL page is requested in both modes.
            ShowSqlPage = true;

            // Subscribed once the model exists; Dispose removes the same handler.
            _tableAttrs.AttributesChanged += new Quest.Toad.Oracle.Doe.Table.Common.AttributesChangedEventHandler(_tableAttrs_AttributesChanged);

            // Seeds the type memory so the first AttributesChanged event rebuilds pages only on a
            // real type change; the overflow memory keeps its default false.
            _prevTableType = _tableAttrs.TableType;

            // Reverses the zero opacity set in the constructor now that the first page is in
            // place.
            Opacity = 100;
            // The page-change handler is run once by hand for the current page and only then
            // attached, so later page switches reach it through the event.
            TableEditForm_ActivePageChanged(null, null);
            ActivePageChanged += new EventHandler(TableEditForm_ActivePageChanged);

            // The columns control receives from the model whether the table already has a primary
            // key.
            tableColumnsControl.TableAlreadyHasPrimaryKey = _tableAttrs.HasPK;
        }

        /// <summary>
        /// In create modes, a primary key whose name is exactly the quoted string _PK gets the
        /// table name put in front: the table name is unquoted, _PK is appended and the result is
        /// re-quoted with SmartQuoteStr. Example: table name EMP gives EMP_PK before quoting. Alter
        /// leaves names untouched.
        /// </summary>
        private void FixErrorWithPrimaryKeyName()
        {
            if (IsCreate || IsCreateLike)
            {
                foreach (Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint ac in _tableAttrs.TableConstraintList)
                    if (ac.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.PrimaryKey &&
                        ac.ConstraintName == "\"_PK\"")
                        ac.ConstraintName = 
                            Quest.Toad.Oracle.Doe.Table.Common.TableAttributes.SmartQuoteStr(
                            Quest.Toad.Oracle.Doe.Utils.DoeUtils.UnquoteSql(_tableAttrs.TableName) + "_PK");
            }
      }

        #region GetScript

        /// <summary>
        /// Gets script.
        /// </summary>
        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            // Runs before validation so constraint names are final when their length is checked
            // below.
            FixErrorWithPrimaryKeyName();

            // The external attributes editor is asked to push its text into the model first; that
            // control exists only outside the analyst app and after the advanced pages were built.
            if (externalAttributesControl != null)
                externalAttributesControl.ActProToTextToObject();

            Quest.Toad.Doe.ScriptInfo scriptInfo = new Quest.Toad.Doe.ScriptInfo();

            // Markers from an earlier run are cleared before this run sets new ones.
            errorProvider.Clear();

            // The 30-character limit applies to both the table name and the constraint names
            // checked below.
            int tableNameMaxLen = 30;

            // An empty table name is reported against the queue page for queue tables, matching
            // the page list ShowPagesByTableType builds for them, and against the columns page
            // otherwise; the name box also gets an error marker.
            if (String.IsNullOrEmpty(_tableAttrs.TableName))
            {
                string title = Quest.Toad.Util.Global.GetString("Missing Table Name");
                string description = Quest.Toad.Util.Global.GetString("You must specify table name");
                Quest.Toad.Doe.ScriptError scriptError;
                if (_tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                    scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePageQueue, tableNameOwnerType, tableNameOwnerType.NameControl);
                else
                    scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePageColumns, tableNameOwnerType, tableNameOwnerType.NameControl);
                scriptInfo.Errors.Add(scriptError);
                errorProvider.SetError(tableNameOwnerType.NameControl, scriptError.Description);
            }
            else if (_tableAttrs.TableName.Length > tableNameMaxLen)
            {
                string title = Quest.Toad.Util.Global.GetString("Table Name Is Too Long");
                string description = Quest.Toad.Util.Global.GetString("Table name can not exceed 30 characters in length");
                Quest.Toad.Doe.ScriptError scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePageColumns, tableNameOwnerType, tableNameOwnerType.NameControl);
                scriptInfo.Errors.Add(scriptError);
                errorProvider.SetError(tableNameOwnerType.NameControl, scriptError.Description);
            }
            

            // Constraint column consistency is checked before name quoting and may create the
            // advanced pages so the error has a target page.
            Quest.Toad.Doe.ScriptError constraintError = CheckConstraintError();
            if (constraintError != null)
                scriptInfo.Errors.Add(constraintError);
            
            // Quoting problems end validation early: the errors collected so far plus the quoting
            // errors are returned, and column, constraint and partition checks and SQL generation
            // are skipped.
            List<Quest.Toad.Doe.ScriptError> nameErrors = checkNames();
            if (nameErrors != null && nameErrors.Count > 0)
            {
                foreach (Quest.Toad.Doe.ScriptError e in nameErrors)
                {
                    scriptInfo.Errors.Add(e);
                }
                return scriptInfo;
            }

            // Column and per-constraint checks are skipped for queue tables.
            if(_tableAttrs.TableType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
            {
                Quest.Toad.Doe.ScriptError columnsError = CheckForColumnsErrors();
                if (columnsError != null)
                    scriptInfo.Errors.Add(columnsError);

                // Constraints are checked in list order, and the first failing rule adds one error
                // and stops the loop, so at most one constraint error comes from here. Rule order:
                // name over 30 characters, empty check text, then for new tables an empty column
                // list and, for foreign keys, an empty reference column list.
                for (int n = 0; n < _tableAttrs.TableConstraintList.Count; n++)
                {
                    Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint attr =
                        _tableAttrs.TableConstraintList[n] as Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint;
                    if (attr != null)
                    {
                        //Here validation 
                        if (attr.ConstraintName.Length > tableNameMaxLen)
                        {
                            // When the constraints control does not exist yet, this branch creates
                            // the page and binds it so the offending row can be selected.
                            if (constraintsControl == null)
                            {
                                CreateDoePageConstraints(new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm)));
                                constraintsControl.ActivateControl(_tableAttrs);
                            }
                            constraintsControl.SelectRow(attr);
                            string title = Quest.Toad.Util.Global.GetString("Constraint Name Is Too Long");
                            string description = Quest.Toad.Util.Global.GetString("Constraint name can not exceed 30 characters in length");
                            Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(title, description, doePageConstraints, constraintsControl, constraintsControl.ConstraintsGridControl);
                            scriptInfo.Errors.Add(ee);
                            break;
                        }

                        if (attr.TableConstraintType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.Check)
                        {
                            // A check constraint with text passes and moves on to the next
                            // constraint without reaching the column-list rules.
                            if (!string.IsNullOrEmpty(attr.CheckConstraintText) ||
                                _tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                                continue;
                            constraintsControl.SelectRow(attr);
                            string title = Quest.Toad.Util.Global.GetString("Empty Constraint Text");
                            string description = Quest.Toad.Util.Global.GetString("You must specify constraint text");
                            Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(title, description, doePageConstraints, constraintsControl, constraintsControl.ConstraintsGridControl);
                            scriptInfo.Errors.Add(ee);
                            break;
                        }

                        // Column-list rules apply only to new tables and to constraints whose type
                        // is not None.
                        if (attr.TableConstraintType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.None && _tableAttrs.NewTable)
                        {
                            if (string.IsNullOrEmpty(attr.DestinationColumnsList) &&
                                _tableAttrs.TableType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                            {
                                constraintsControl.SelectRow(attr);
                                string title = Quest.Toad.Util.Global.GetString("Empty Constraint Columns List");
                                string description = Quest.Toad.Util.Global.GetString("You must specify constraint columns list");
                                Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(title, description, doePageConstraints, constraintsControl, constraintsControl.ConstraintsGridControl);
                                scriptInfo.Errors.Add(ee);
                                break;
                            }

                            if (string.IsNullOrEmpty(attr.DestinationForeignColumnsList) &&
                                attr.TableConstraintType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.ForeignKey &&
                                _tableAttrs.TableType != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                            {
                                constraintsControl.SelectRow(attr);
                                string title = Quest.Toad.Util.Global.GetString("Empty Reference Columns List");
                                string description = Quest.Toad.Util.Global.GetString("You must specify reference columns list");
                                Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(title, description, doePageConstraints, constraintsControl, constraintsControl.ConstraintsGridControl);
                                scriptInfo.Errors.Add(ee);
                                break;
                            }
                        }
                    }
                }
            }

            // Index-organized tables need a primary key; the scan stops at the first one found,
            // and a missing key adds an error pointing at the constraints page.
            if(_tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized)
            {
                bool foundPK = false;
                for (int indx = 0; indx < _tableAttrs.TableConstraintList.Count; indx++)
                {
                    Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint attr =
                        _tableAttrs.TableConstraintList[indx] as Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint;
                    if (attr.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.PrimaryKey)
                    {
                        foundPK = true;
                        break;
                    }
                }
                if (!foundPK)
                {
                    Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("PK constraint not found"),
                    Quest.Toad.Util.Global.GetString("You must add a primary key constraint on an Index-Organized table."), doePageConstraints, constraintsControl, "");
                    scriptInfo.Errors.Add(ee);
                }
            }

            // Clustered tables need a cluster name and cluster columns; blank or whitespace-only
            // values produce separate errors, each pointing at its property in the additional
            // attributes grid.
            if (_tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.Clustered)
            {
                if (String.IsNullOrEmpty(_tableAttrs.TableAttrAdditional.ClusterName.Trim()))
                {
                    Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Cluster"),
                    Quest.Toad.Util.Global.GetString("You must select a cluster."), doePageAdditionalAttributes, AdditionalAttributesControl.AdditionalAttributesGrid, "ClusterName");
                    scriptInfo.Errors.Add(ee);
                }
                if (String.IsNullOrEmpty(_tableAttrs.TableAttrAdditional.ClusterColumnsList.Trim()))
                {
                    Quest.Toad.Doe.ScriptError ee = new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Cluster Columns"),
                    Quest.Toad.Util.Global.GetString("You must select any cluster columns."), doePageAdditionalAttributes, AdditionalAttributesControl.AdditionalAttributesGrid, "ClusterColumnsListEdit");
                    scriptInfo.Errors.Add(ee);
                }
            }
            // Partition and subpartition template checks run for Standard and IndexOrganized
            // tables; each adds at most one error.
            if (_tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.Standard ||
                _tableAttrs.TableType == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized)
            {
                Quest.Toad.Doe.ScriptError partitionsError = CheckForPartitionsErrors();
                if (partitionsError != null)
                    scriptInfo.Errors.Add(partitionsError);
                partitionsError = CheckForSubpartitionsErrors();
                if (partitionsError != null)
                    scriptInfo.Errors.Add(partitionsError);
            }

            // SQL is generated only when no error was recorded.
            if(scriptInfo.Errors.Count == 0)
            {
                // For a new table the TRL is built from the connection's type TRL with type TABLE
                // and the model's schema and table name, and a Create notification carries the
                // create SQL.
                if (_tableAttrs.NewTable)
                {
                    Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(Connection.TypeTrl);
                    parser.Type = "TABLE";
                    parser.Schema = _tableAttrs.SchemaName;
                    parser.DatabaseObject = _tableAttrs.TableName;
                    Quest.Toad.Oracle.Trl.Tables.TableTrl trl = new Quest.Toad.Oracle.Trl.Tables.TableTrl(parser.ToString(), Connection, string.Empty);
                    Quest.Toad.Notification.ObjectActivity type = Quest.Toad.Notification.ObjectActivity.Create;
                    Quest.Toad.Doe.NotificationInfo ntInfo = new Quest.Toad.Doe.NotificationInfo(type, trl);
                    ntInfo.Statement.Append(_tableAttrs.GetCreateSQL());

                    // Each primary key or unique constraint also adds a Create notification for an
                    // index TRL named after the constraint under the table's TRL. These are added
                    // before the table notification, so the table entry ends up last.
                    foreach (Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint attrConstraint in _tableAttrs.TableConstraintList)
                    {
                        if (attrConstraint.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.PrimaryKey ||
                            attrConstraint.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.Unique)
                        {
                            Quest.Toad.Trl.TrlParser parser1 = new Quest.Toad.Trl.TrlParser(trl);
                            parser1.DatabaseObject = attrConstraint.ConstraintName;
                            Quest.Toad.Oracle.Trl.Indexes.IndexTrl indexTrl = new Quest.Toad.Oracle.Trl.Indexes.IndexTrl(parser1.ToString(), trl.Connection);
                            scriptInfo.NotificationInfo.Add(new Quest.Toad.Doe.NotificationInfo(type, indexTrl));
                        }
                    }
                    scriptInfo.NotificationInfo.Add(ntInfo);
                }
                else
                {
                    // For an existing table the model's own TRL is reused, and the notifications
                    // carry Alter with the alter SQL; index entries follow the same rule as for
                    // new tables.
                    Quest.Toad.Oracle.Trl.Tables.TableTrl trl = (Quest.Toad.Oracle.Trl.Tables.TableTrl)_tableAttrs.ITrl;
                    Quest.Toad.Notification.ObjectActivity type = Quest.Toad.Notification.ObjectActivity.Alter;
                    Quest.Toad.Doe.NotificationInfo ntInfo = new Quest.Toad.Doe.NotificationInfo(type, trl);
                    ntInfo.Statement.Append(_tableAttrs.GetAlterSQL());

                    foreach (Quest.Toad.Oracle.Doe.Table.Constraint.AttrConstraint attrConstraint in _tableAttrs.TableConstraintList)
                    {
                        if (attrConstraint.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.PrimaryKey ||
                            attrConstraint.ConstraintTypeEnum == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumConstraintType.Unique)
                        {
                            Quest.Toad.Trl.TrlParser parser1 = new Quest.Toad.Trl.TrlParser(trl);
                            parser1.DatabaseObject = attrConstraint.ConstraintName;
                            Quest.Toad.Oracle.Trl.Indexes.IndexTrl indexTrl = new Quest.Toad.Oracle.Trl.Indexes.IndexTrl(parser1.ToString(), trl.Connection);
                            scriptInfo.NotificationInfo.Add(new Quest.Toad.Doe.NotificationInfo(type, indexTrl));
                        }
                    }
                    scriptInfo.NotificationInfo.Add(ntInfo);
                }
            }
            
            return scriptInfo;
        }

        /// <summary>
        /// Collects quoting errors. For Create and CreateLike the table name and every column name
        /// are checked; for Alter only renamed columns are. A name that cannot be used unquoted is
        /// passed to WarnUserAboutQuoting, and an error is added only when that returns
        /// DialogResult.Yes; any other result lets the name through.
        /// </summary>
        private List<Quest.Toad.Doe.ScriptError> checkNames()
        {
            List<Quest.Toad.Doe.ScriptError> l = new List<Quest.Toad.Doe.ScriptError>();
            if (IsCreate || IsCreateLike)
            {
                if (!OracleScheme.MayNameBeUsedWithoutQuoting(_tableAttrs.TableName) &&
                    OracleScheme.WarnUserAboutQuoting(_tableAttrs.TableName) == System.Windows.Forms.DialogResult.Yes)
                    l.Add(new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Table Name {0} needs qouting", new object[] { _tableAttrs.TableName }),
                        Quest.Toad.Util.Global.GetString("Table name can not be used in SQL statement without qouting"),
                        doePageColumns,
                        tableNameOwnerType,
                        tableNameOwnerType.NameControl));

                foreach (Quest.Toad.Oracle.Doe.Table.Columns.AttrColumn col in _tableAttrs.TableColumnsList)
                    if (!OracleScheme.MayNameBeUsedWithoutQuoting(col.ColumnName) &&
                        OracleScheme.WarnUserAboutQuoting(col.ColumnName) == System.Windows.Forms.DialogResult.Yes)
                        l.Add(new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Column {0} needs qouting", new object[] { col.ColumnName }),
                            Quest.Toad.Util.Global.GetString("The column name can not be used in SQL statement without qouting"),
                            doePageColumns,
                            tableColumnsControl,
                            tableColumnsControl.ColumnsGridControl));
            }
            else if (IsAlter)
            {
                foreach (string s in _tableAttrs.GetRenamedColumns())
                    if (!OracleScheme.MayNameBeUsedWithoutQuoting(s) &&
                        OracleScheme.WarnUserAboutQuoting(s) == System.Windows.Forms.DialogResult.Yes)
                        l.Add(new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Column {0} needs qouting", new object[] { s }),
                            Quest.Toad.Util.Global.GetString("The column name can not be used in SQL statement without qouting"),
                            doePageColumns,
                            tableColumnsControl,
                            tableColumnsControl.ColumnsGridControl));
            }
            return l;
        }


        /// <summary>
        /// Returns an error when the model reports a constraint whose column names don't match the
        /// column list, else null. Advanced pages are created first so doePageConstraints and
        /// constraintsControl exist to receive focus and the error.
        /// </summary>
        Quest.Toad.Doe.ScriptError CheckConstraintError()
        {
            if (!_tableAttrs.CheckAllConstraint())
            {
                CheckAndCreateAdvancedPagesOnDemand(true);
                this.ActiveControl = doePageConstraints;

                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Constraint error"),
                    Quest.Toad.Util.Global.GetString("Column name in constraint does not match the name in column list."), doePageConstraints, constraintsControl, "ColumnName");
            }
            return null;
        }

        /// <summary>
        /// Returns the first column problem found, or null. Order: empty name, duplicate name,
        /// invalid type, missing type length, then too few real columns; the matching row is
        /// selected before returning. The columns page is created here when missing, as can happen
        /// in constraint mode for External tables.
        /// </summary>
        Quest.Toad.Doe.ScriptError CheckForColumnsErrors()
        {
            Quest.Toad.Oracle.Doe.Table.Columns.AttrColumn attr = null;

            if (tableColumnsControl == null)
                CreateDoePageColumns(new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm)));

            if ((attr = _tableAttrs.EmptyColumnNameFound()) != null)
            {
                tableColumnsControl.SelectRow(attr);
                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Column Name"),
                Quest.Toad.Util.Global.GetString("You must enter valid column name"), doePageColumns, tableColumnsControl.ColumnPropertyGrid, "ColumnName");
            }
            if ((attr = _tableAttrs.DuplColumnName()) != null)
            {
                tableColumnsControl.SelectRow(attr);
                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Duplicate Columns"),
                    Quest.Toad.Util.Global.GetString("You must enter unique columns list"), doePageColumns, tableColumnsControl.ColumnPropertyGrid, "ColumnName");
            }
            if ((attr = _tableAttrs.InvalidDataTypeFound()) != null)
            {
                tableColumnsControl.SelectRow(attr);
                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Invalid Type Found"),
                    Quest.Toad.Util.Global.GetString("You must enter valid column type"), doePageColumns, tableColumnsControl.ColumnPropertyGrid, "Type");
            }
            if ((attr = _tableAttrs.InvalidDataTypeLengthFound()) != null)
            {
                tableColumnsControl.SelectRow(attr);
                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Missing Type Size "),
                    Quest.Toad.Util.Global.GetString("You must specify column type size"), doePageColumns, tableColumnsControl.ColumnPropertyGrid, "Length");
            }

            // This last check has no single row to select, so the error targets the columns
            // control as a whole.
            if (_tableAttrs.CountColumnsReal() < 1)
                return new Quest.Toad.Doe.ScriptError(Quest.Toad.Util.Global.GetString("Incorrect columns list"), Quest.Toad.Util.Global.GetString("The list of columns contains errors"), doePageColumns, tableColumnsControl, string.Empty);
            return null;
        }

        /// <summary>
        /// FindPartitionWithError returns a negative index when it reports no partition. Create and
        /// CreateLike point at the create grid, Alter at the alter list box; an index with neither
        /// mode set leaves the result null.
        /// </summary>
        Quest.Toad.Doe.ScriptError CheckForPartitionsErrors()
        {
            string title, description;
            Quest.Toad.Doe.ScriptError scriptError = null;
            int index = _tableAttrs.TableAttrPartition.FindPartitionWithError(out title, out description);
            if (index >= 0 && (IsCreate || IsCreateLike))
            {
                partitionsControl.CreatePartitionControl.SelectRecord(index);
                scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePagePartitions, partitionsControl.CreatePartitionControl, partitionsControl.CreatePartitionControl.PartitionsGrid);
            }
            else if (index >= 0 && IsAlter)
            {
                partitionsControl.AlterPartitionsControl.SelectRecord(index);
                scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePagePartitions, partitionsControl.AlterPartitionsControl, partitionsControl.AlterPartitionsControl.PartitionsListBox);
            }
            return scriptError;
        }

        /// <summary>
        /// Same pattern for the subpartition template of the partition's parent attributes: a
        /// negative index means no error is reported.
        /// </summary>
        Quest.Toad.Doe.ScriptError CheckForSubpartitionsErrors()
        {
            string title, description;
            Quest.Toad.Doe.ScriptError scriptError = null;
            int index = _tableAttrs.TableAttrPartition.ParentAttributes.AttrSubPartitionTemplate.FindSubPartitionWithError(out title, out description);
            if (index >= 0)
            {
                subPartitionTemplateControl.SelectRecord(index);
                scriptError = new Quest.Toad.Doe.ScriptError(title, description, doePageSubPartitionTemplate, subPartitionTemplateControl, subPartitionTemplateControl.SubPartitionsTemplateGrid);
            }

            return scriptError;
        }

        #endregion

        /// <summary>
        /// Sets the base DatabaseType to the Table enum name. When the columns page exists, focus
        /// goes to the table name box, and in the analyst app the columns grid is collapsed.
        /// </summary>
        private void TableEditForm_Load(object sender, EventArgs e)
        {
            base.DatabaseType = Quest.Toad.Db.ToadObjectType.Table.ToString();
            if (doePageColumns != null)
            {
                tableNameOwnerType.Focus();
                tableNameOwnerType.textBoxTableName.Focus();
                if (isAnalyst)
                tableColumnsControl.Collapse();
            }
        }

        /// <summary>
        /// Applies the advanced check state. Turning it on creates the advanced pages if needed;
        /// once they exist, ShowPage flags are set and tableTypeChangedProc rebuilds the page list.
        /// Before they exist, turning it off only collapses the columns grid. The wait cursor is
        /// reset in finally, including when an exception is thrown.
        /// </summary>
        private void SetAdvancedPages(bool bAdvanced)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                if (bAdvanced)
                    CheckAndCreateAdvancedPagesOnDemand(bAdvanced);

                if (advancedPagesHaveBeenCreated)
                {
                    // In simple mode, constraint mode shows constraints instead of columns.
                    // Example: alterConstraint true and bAdvanced false give columns hidden and
                    // constraints shown; alterConstraint false and bAdvanced false give the
                    // reverse.
                    doePageColumns.ShowPage = bAdvanced || !alterConstraint;
                    doePagePhysicalAttributes.ShowPage = bAdvanced;
                    doePageOverflowPhAttrs.ShowPage = bAdvanced;
                    doePageAdditionalAttributes.ShowPage = bAdvanced;
                    doePageConstraints.ShowPage = bAdvanced || alterConstraint;

                    // These four pages are created only outside the analyst app, so their flags
                    // are set only there.
                    if (!isAnalyst)
                    {
                        doePageQueue.ShowPage = bAdvanced;
                        doePageExternal.ShowPage = bAdvanced;
                        doePagePartitions.ShowPage = bAdvanced;
                        doePageSubPartitionTemplate.ShowPage = bAdvanced;
                    }

                    doePageData.ShowPage = bAdvanced;
                    tableTypeChangedProc();
                }
                if (tableColumnsControl != null)
                {
                    // The columns grid is expanded only for the analyst app in advanced mode;
                    // every other case collapses it.
                    if (bAdvanced && isAnalyst)
                        tableColumnsControl.Expand();
                    else tableColumnsControl.Collapse();
                }
                // In simple constraint mode the constraints page is selected again after the
                // rebuild.
                if (alterConstraint && !bAdvanced)
                    doePageConstraints.Select();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the remaining pages once, fills Pages with them and binds them to the model.
        /// BeginInit and SuspendLayout run before the guard so the finally block's EndInit and
        /// ResumeLayout stay balanced when it returns early.
        /// </summary>
        private void CheckAndCreateAdvancedPagesOnDemand(bool show)
        {
            BeginInit();
            SuspendLayout();

            try
            {
                if (advancedPagesHaveBeenCreated)
                    return;

                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm));
                // CreateDoePageColumns does nothing if the columns page already exists, so the
                // page built in Initialize is kept.
                CreateDoePageColumns(resources);
                CreateDoePagePhysicalAttributes(resources);
                CreateDoePageAdditionalAttributes(resources);
                CreateDoePageConstraints(resources);
                CreareDoePageData(resources);
                CreateDoePageOverflowPhAttrs(resources);
                // Queue, external, partitions and subpartition template pages are built only
                // outside the analyst app.
                if (!isAnalyst)
                {
                    CreateDoePageQueue(resources);
                    CreateDoePageExternal(resources);

                    CreateDoePagePartitions(resources);
                    CreateDoePageSubPartitionTemplate(resources);
                }

                // Pages is replaced by the full list: six pages in the analyst app, ten outside
                // it. SetAdvancedPages then calls tableTypeChangedProc, which rebuilds the list
                // for the table type.
                Pages.Clear();

                Quest.Toad.Doe.Base.DoePageControl[] pages;
                if (isAnalyst)
                {
                    pages = new[]
                                       {
                                           doePageColumns, doePagePhysicalAttributes, doePageOverflowPhAttrs,
                                           doePageAdditionalAttributes, doePageConstraints, doePageData
                                       };
                    Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                    Controls.SetChildIndex(doePageConstraints, 0);
                    Controls.SetChildIndex(doePageData, 0);
                    Controls.SetChildIndex(doePageOverflowPhAttrs, 0);
                    Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                    Controls.SetChildIndex(doePageColumns, 0);
                }
                else
                {
                    pages = new[]
                                       {
                                           doePageColumns, doePagePhysicalAttributes, doePageOverflowPhAttrs,
                                           doePageAdditionalAttributes, doePageConstraints, doePagePartitions,
                                           doePageSubPartitionTemplate, doePageQueue, doePageExternal, doePageData
                                       };
                    Controls.SetChildIndex(doePageAdditionalAttributes, 0);
                    Controls.SetChildIndex(doePageConstraints, 0);
                    Controls.SetChildIndex(doePageSubPartitionTemplate, 0);
                    Controls.SetChildIndex(doePagePartitions, 0);
                    Controls.SetChildIndex(doePageExternal, 0);
                    Controls.SetChildIndex(doePageData, 0);
                    Controls.SetChildIndex(doePageQueue, 0);
                    Controls.SetChildIndex(doePageOverflowPhAttrs, 0);
                    Controls.SetChildIndex(doePagePhysicalAttributes, 0);
                    Controls.SetChildIndex(doePageColumns, 0);
                }
                Pages.AddRange(pages);
                
                // Binding happens after the pages are listed; the flag is set only when creation
                // and binding finish, so an exception leaves it false.
                InitAdditinalControls();

                advancedPagesHaveBeenCreated = true;
                ShowSqlPage = true;
            }
            finally
            {
                EndInit();
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Creates the columns page with its columns grid and the title panel holding the name,
        /// owner and type control, unless the page already exists. It binds both controls to
        /// _tableAttrs, so it must run after Initialize has built the model, and it makes the title
        /// panel the form's TopPanel.
        /// </summary>
        void CreateDoePageColumns(System.ComponentModel.ComponentResourceManager resources)
        {
            if (doePageColumns == null)
            {
                SuspendLayout();
                this.doePageColumns = new Quest.Toad.Doe.Base.DoePageControl();
                this.tableColumnsControl = new Quest.Toad.Oracle.Doe.Table.Columns.TableColumnsControl();
                this.panelTitle = new System.Windows.Forms.Panel();
                this.tableNameOwnerType = new Quest.Toad.Oracle.Doe.Table.Common.TableNameOwnerTypeControl();
                this.doePageColumns.SuspendLayout();
                this.panelTitle.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
                // 
                // doePageColumns
                // 
                this.doePageColumns.Controls.Add(this.tableColumnsControl);
                this.doePageColumns.Controls.Add(this.panelTitle);
                this.doePageColumns.Description = null;
                this.helpTopicProvider.SetHelpFile(this.doePageColumns, "");
                this.helpTopicProvider.SetHelpTopic(this.doePageColumns, "");
                // Image index and resources are applied by key; the Name set here is what
                // TableEditForm_ActivePageChanged compares.
                this.doePageColumns.ImageIndex = 44;
                resources.ApplyResources(this.doePageColumns, "doePageColumns");
                this.doePageColumns.Name = "doePageColumns";
                this.doePageColumns.ShowLabel = false;
                this.doePageColumns.ShowPage = true;
                // 
                // tableColumnsControl
                // 
                resources.ApplyResources(this.tableColumnsControl, "tableColumnsControl");
                this.helpTopicProvider.SetHelpFile(this.tableColumnsControl, "");
                this.helpTopicProvider.SetHelpTopic(this.tableColumnsControl, "");
                this.tableColumnsControl.Name = "tableColumnsControl";
                // 
                // panelTitle
                // 
                this.panelTitle.Controls.Add(this.tableNameOwnerType);
                resources.ApplyResources(this.panelTitle, "panelTitle");
                this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
                this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
                this.panelTitle.Name = "panelTitle";
                this.panelTitle.TabStop = true;
                // 
                // tableNameOwnerType
                // 
                resources.ApplyResources(this.tableNameOwnerType, "tableNameOwnerType");
                this.helpTopicProvider.SetHelpFile(this.tableNameOwnerType, "");
                this.helpTopicProvider.SetHelpTopic(this.tableNameOwnerType, "");
                this.tableNameOwnerType.Name = "tableNameOwnerType";
                this.doePageColumns.ResumeLayout(false);
                this.panelTitle.ResumeLayout(false);
                this.Controls.Add(this.doePageColumns);

                // Columns
                tableNameOwnerType.Activate(_tableAttrs);
                tableColumnsControl.ActivateControl(_tableAttrs);
                // panelTitle is taken out of the page's controls and given the same page as
                // Parent, which adds it back at the end of the page's control collection.
                doePageColumns.Controls.Remove(panelTitle);
                panelTitle.Parent = doePageColumns;
                // The title panel registered as TopPanel is the one tableTypeChangedProc moves
                // between the columns and queue pages.
                TopPanel = panelTitle;
                ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
                ResumeLayout(false);
            }
        }

        /// <summary>
        /// Creates a new constraints page and control and adds them to the form's controls. Unlike
        /// CreateDoePageColumns it has no existing-page check, so each call replaces the fields
        /// with new instances. It does not bind the control; callers call ActivateControl with the
        /// model afterwards.
        /// </summary>
        void CreateDoePageConstraints(System.ComponentModel.ComponentResourceManager resources)
        {
            BeginInit();
            try
            {
                this.constraintsControl = new Quest.Toad.Oracle.Doe.Table.Constraint.ConstraintsControl();
                this.doePageConstraints = new Quest.Toad.Doe.Base.DoePageControl();
                this.doePageConstraints.SuspendLayout();

                // 
                // doePageConstraints
                // 
                this.doePageConstraints.Controls.Add(this.constraintsControl);
                this.doePageConstraints.Description = null;
                this.helpTopicProvider.SetHelpFile(this.doePageConstraints, "");
                this.helpTopicProvider.SetHelpTopic(this.doePageConstraints, "");
                this.doePageConstraints.ImageIndex = 44;
                resources.ApplyResources(this.doePageConstraints, "doePageConstraints");
                // This Name is what TableEditForm_ActivePageChanged compares to detect the
                // constraints page.
                this.doePageConstraints.Name = "doePageConstraints";
                this.doePageConstraints.ShowLabel = false;
                this.doePageConstraints.ShowPage = true;
                // 
                // constraintsControl
                // 
                resources.ApplyResources(this.constraintsControl, "constraintsControl");
                this.helpTopicProvider.SetHelpFile(this.constraintsControl, "");
                this.helpTopicProvider.SetHelpTopic(this.constraintsControl, "");
                this.constraintsControl.Name = "constraintsControl";
                this.constraintsControl.TabStop = false;
                this.doePageConstraints.ResumeLayout(false);
                this.Controls.Add(this.doePageConstraints);
            }
            finally
            {
                EndInit();
            }
        }

        /// <summary>
        /// Builds the data transfer options page; like the other lazy creators below, it adds the
        /// page to the form's controls but not to Pages, and binding happens in
        /// InitAdditinalControls.
        /// </summary>
        void CreareDoePageData(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePageData = new Quest.Toad.Doe.Base.DoePageControl();
            this.dataTransferOptionsControl = new Quest.Toad.Oracle.Doe.Table.Data.DataTransferOptionsControl();
            this.doePageData.SuspendLayout();

            // 
            // doePageData
            // 
            this.doePageData.Controls.Add(this.dataTransferOptionsControl);
            this.doePageData.Description = null;
            resources.ApplyResources(this.doePageData, "doePageData");
            this.helpTopicProvider.SetHelpFile(this.doePageData, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageData, "");
            this.doePageData.ImageIndex = 44;
            this.doePageData.Name = "doePageData";
            this.doePageData.ShowLabel = false;
            this.doePageData.ShowPage = true;
            // 
            // dataTransferOptionsControl
            // 
            resources.ApplyResources(this.dataTransferOptionsControl, "dataTransferOptionsControl");
            this.helpTopicProvider.SetHelpFile(this.dataTransferOptionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dataTransferOptionsControl, "");
            this.dataTransferOptionsControl.Name = "dataTransferOptionsControl";
            this.dataTransferOptionsControl.TabStop = false;
            this.doePageData.ResumeLayout(false);
            this.Controls.Add(this.doePageData);
        }

        /// <summary>
        /// Overflow physical attributes page: a property grid without toolbar or sorting, bound in
        /// InitAdditinalControls to the model's overflow physical attributes.
        /// </summary>
        void CreateDoePageOverflowPhAttrs(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePageOverflowPhAttrs = new Quest.Toad.Doe.Base.DoePageControl();
            this.OverflowPhysicalAttrGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageOverflowPhAttrs.SuspendLayout();
            // 
            // doePageOverflowPhAttrs
            // 
            this.doePageOverflowPhAttrs.Controls.Add(this.OverflowPhysicalAttrGrid);
            this.doePageOverflowPhAttrs.Description = null;
            resources.ApplyResources(this.doePageOverflowPhAttrs, "doePageOverflowPhAttrs");
            this.helpTopicProvider.SetHelpFile(this.doePageOverflowPhAttrs, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageOverflowPhAttrs, "");
            this.doePageOverflowPhAttrs.ImageIndex = 44;
            this.doePageOverflowPhAttrs.Name = "doePageOverflowPhAttrs";
            this.doePageOverflowPhAttrs.ShowLabel = false;
            this.doePageOverflowPhAttrs.ShowPage = true;
            // 
            // OverflowPhysicalAttrGrid
            // 
            resources.ApplyResources(this.OverflowPhysicalAttrGrid, "OverflowPhysicalAttrGrid");
            this.helpTopicProvider.SetHelpFile(this.OverflowPhysicalAttrGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.OverflowPhysicalAttrGrid, "");
            this.OverflowPhysicalAttrGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.OverflowPhysicalAttrGrid.Name = "OverflowPhysicalAttrGrid";
            this.OverflowPhysicalAttrGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.OverflowPhysicalAttrGrid.TabStop = false;
            this.OverflowPhysicalAttrGrid.ToolbarVisible = false;
            this.doePageOverflowPhAttrs.ResumeLayout(false);
            this.Controls.Add(this.doePageOverflowPhAttrs);
        }
        /// <summary>
        /// Subpartition template page, built only outside the analyst app and bound in
        /// InitAdditinalControls to the partition parent attributes and the table name.
        /// </summary>
        void CreateDoePageSubPartitionTemplate(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePageSubPartitionTemplate = new Quest.Toad.Doe.Base.DoePageControl();
            this.subPartitionTemplateControl = new Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl();
            this.doePageSubPartitionTemplate.SuspendLayout();
            // 
            // doePageSubPartitionTemplate
            // 
            this.doePageSubPartitionTemplate.Controls.Add(this.subPartitionTemplateControl);
            this.doePageSubPartitionTemplate.Description = null;
            resources.ApplyResources(this.doePageSubPartitionTemplate, "doePageSubPartitionTemplate");
            this.helpTopicProvider.SetHelpFile(this.doePageSubPartitionTemplate, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageSubPartitionTemplate, "");
            this.doePageSubPartitionTemplate.ImageIndex = 44;
            this.doePageSubPartitionTemplate.Name = "doePageSubPartitionTemplate";
            this.doePageSubPartitionTemplate.ShowLabel = false;
            this.doePageSubPartitionTemplate.ShowPage = true;
            // 
            // subPartitionTemplateControl
            // 
            resources.ApplyResources(this.subPartitionTemplateControl, "subPartitionTemplateControl");
            this.helpTopicProvider.SetHelpFile(this.subPartitionTemplateControl, "");
            this.helpTopicProvider.SetHelpTopic(this.subPartitionTemplateControl, "");
            this.subPartitionTemplateControl.Name = "subPartitionTemplateControl";
            this.subPartitionTemplateControl.TabStop = false;
            this.doePageSubPartitionTemplate.ResumeLayout(false);
            this.Controls.Add(this.doePageSubPartitionTemplate);
        }

        /// <summary>
        /// Partitions page hosting the create/alter partitions control, whose two inner controls
        /// CheckForPartitionsErrors addresses.
        /// </summary>
        void CreateDoePagePartitions(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePagePartitions = new Quest.Toad.Doe.Base.DoePageControl();
            this.partitionsControl = new Quest.Toad.Oracle.Doe.Partitions.PartitionsCreateAlterControl();
            this.doePagePartitions.SuspendLayout();

            // 
            // doePagePartitions
            // 
            this.doePagePartitions.Controls.Add(this.partitionsControl);
            this.doePagePartitions.Description = null;
            resources.ApplyResources(this.doePagePartitions, "doePagePartitions");
            this.helpTopicProvider.SetHelpFile(this.doePagePartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.doePagePartitions, "");
            this.doePagePartitions.ImageIndex = 44;
            this.doePagePartitions.Name = "doePagePartitions";
            this.doePagePartitions.ShowLabel = false;
            this.doePagePartitions.ShowPage = true;
            // 
            // partitionsControl
            // 
            resources.ApplyResources(this.partitionsControl, "partitionsControl");
            this.helpTopicProvider.SetHelpFile(this.partitionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.partitionsControl, "");
            this.partitionsControl.Name = "partitionsControl";
            this.partitionsControl.TabStop = false;
            this.doePagePartitions.ResumeLayout(false);
            this.Controls.Add(this.doePagePartitions);

        }



        /// <summary>
        /// External table definition page; GetScript asks its control to push text into the model
        /// before validating.
        /// </summary>
        private void CreateDoePageExternal(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePageExternal = new Quest.Toad.Doe.Base.DoePageControl();
            this.externalAttributesControl = new Quest.Toad.Oracle.Doe.Table.External.ExternalAttributesControl();
            this.doePageExternal.SuspendLayout();

            // 
            // doePageExternal
            // 
            this.doePageExternal.Controls.Add(this.externalAttributesControl);
            this.doePageExternal.Description = null;
            resources.ApplyResources(this.doePageExternal, "doePageExternal");
            this.helpTopicProvider.SetHelpFile(this.doePageExternal, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageExternal, "");
            this.doePageExternal.ImageIndex = 44;
            this.doePageExternal.Name = "doePageExternal";
            this.doePageExternal.ShowLabel = false;
            this.doePageExternal.ShowPage = true;
            // 
            // externalAttributesControl
            // 
            resources.ApplyResources(this.externalAttributesControl, "externalAttributesControl");
            this.helpTopicProvider.SetHelpFile(this.externalAttributesControl, "");
            this.helpTopicProvider.SetHelpTopic(this.externalAttributesControl, "");
            this.externalAttributesControl.Name = "externalAttributesControl";
            this.externalAttributesControl.TabStop = false;
            this.doePageExternal.ResumeLayout(false);
            this.Controls.Add(this.doePageExternal);

        }

        /// <summary>
        /// Queue page with a property grid, bound to the model's queue attributes in
        /// InitAdditinalControls.
        /// </summary>
        void CreateDoePageQueue(System.ComponentModel.ComponentResourceManager resources)
        {
            this.QueueGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageQueue = new Quest.Toad.Doe.Base.DoePageControl();
            this.doePageQueue.SuspendLayout();

            // 
            // doePageQueue
            // 
            this.doePageQueue.Controls.Add(this.QueueGrid);
            this.doePageQueue.Description = null;
            resources.ApplyResources(this.doePageQueue, "doePageQueue");
            this.helpTopicProvider.SetHelpFile(this.doePageQueue, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageQueue, "");
            this.doePageQueue.ImageIndex = 44;
            this.doePageQueue.Name = "doePageQueue";
            this.doePageQueue.ShowLabel = false;
            this.doePageQueue.ShowPage = true;
            // 
            // QueueGrid
            // 
            resources.ApplyResources(this.QueueGrid, "QueueGrid");
            this.helpTopicProvider.SetHelpFile(this.QueueGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.QueueGrid, "");
            this.QueueGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.QueueGrid.Name = "QueueGrid";
            this.QueueGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.QueueGrid.TabStop = false;
            this.QueueGrid.ToolbarVisible = false;
            this.doePageQueue.ResumeLayout(false);
            this.Controls.Add(this.doePageQueue);

        }

        /// <summary>
        /// Additional attributes page; Clustered validation errors point at the ClusterName and
        /// ClusterColumnsListEdit properties of its grid.
        /// </summary>
        void CreateDoePageAdditionalAttributes(System.ComponentModel.ComponentResourceManager resources)
        {
            this.AdditionalAttributesControl = new Quest.Toad.Oracle.Doe.Table.Additional.AdditionalAttributesControl();
            this.doePageAdditionalAttributes = new Quest.Toad.Doe.Base.DoePageControl();
            this.doePageAdditionalAttributes.SuspendLayout();

            // 
            // doePageAdditionalAttributes
            // 
            this.doePageAdditionalAttributes.Controls.Add(this.AdditionalAttributesControl);
            this.doePageAdditionalAttributes.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageAdditionalAttributes, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageAdditionalAttributes, "");
            this.doePageAdditionalAttributes.ImageIndex = 44;
            resources.ApplyResources(this.doePageAdditionalAttributes, "doePageAdditionalAttributes");
            this.doePageAdditionalAttributes.Name = "doePageAdditionalAttributes";
            this.doePageAdditionalAttributes.ShowLabel = false;
            this.doePageAdditionalAttributes.ShowPage = true;
            // 
            // AdditionalAttributesControl
            // 
            resources.ApplyResources(this.AdditionalAttributesControl, "AdditionalAttributesControl");
            this.helpTopicProvider.SetHelpFile(this.AdditionalAttributesControl, "");
            this.helpTopicProvider.SetHelpTopic(this.AdditionalAttributesControl, "");
            this.AdditionalAttributesControl.Name = "AdditionalAttributesControl";
            this.AdditionalAttributesControl.TabStop = false;
            this.doePageAdditionalAttributes.ResumeLayout(false);
            this.Controls.Add(this.doePageAdditionalAttributes);

        }

        /// <summary>
        /// Physical attributes page with a property grid bound to the model's physical attributes
        /// in InitAdditinalControls.
        /// </summary>
        void CreateDoePagePhysicalAttributes(System.ComponentModel.ComponentResourceManager resources)
        {
            this.doePagePhysicalAttributes = new Quest.Toad.Doe.Base.DoePageControl();
            this.PhysicalAttrGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePagePhysicalAttributes.SuspendLayout();

            // 
            // doePagePhysicalAttributes
            // 
            this.doePagePhysicalAttributes.Controls.Add(this.PhysicalAttrGrid);
            this.doePagePhysicalAttributes.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePagePhysicalAttributes, "");
            this.helpTopicProvider.SetHelpTopic(this.doePagePhysicalAttributes, "");
            this.doePagePhysicalAttributes.ImageIndex = 44;
            resources.ApplyResources(this.doePagePhysicalAttributes, "doePagePhysicalAttributes");
            this.doePagePhysicalAttributes.Name = "doePagePhysicalAttributes";
            this.doePagePhysicalAttributes.ShowLabel = false;
            this.doePagePhysicalAttributes.ShowPage = true;
            // 
            // PhysicalAttrGrid
            // 
            resources.ApplyResources(this.PhysicalAttrGrid, "PhysicalAttrGrid");
            this.helpTopicProvider.SetHelpFile(this.PhysicalAttrGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.PhysicalAttrGrid, "");
            this.PhysicalAttrGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PhysicalAttrGrid.Name = "PhysicalAttrGrid";
            this.PhysicalAttrGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.PhysicalAttrGrid.TabStop = false;
            this.PhysicalAttrGrid.ToolbarVisible = false;
            this.doePagePhysicalAttributes.ResumeLayout(false);
            this.Controls.Add(this.doePagePhysicalAttributes);

        }


        /// <summary>
        /// Binds the lazily built controls to the model. The four controls created only outside the
        /// analyst app are bound only there; the others are bound in both. Partitions and the
        /// subpartition template get the partition parent attributes, and the grids get their
        /// attribute groups.
        /// </summary>
        void InitAdditinalControls()
        {
            AdditionalAttributesControl.ActivateControl(_tableAttrs);
            PhysicalAttrGrid.SelectedObject = _tableAttrs.TableAttrPhysical;
            OverflowPhysicalAttrGrid.SelectedObject = _tableAttrs.TableAttrPhysicalOverflow;

            constraintsControl.ActivateControl(_tableAttrs);
            if (!isAnalyst)
            {
                partitionsControl.ActivateControl(_tableAttrs.TableAttrPartition.ParentAttributes);
                subPartitionTemplateControl.ActivateControl(_tableAttrs.TableAttrPartition.ParentAttributes, _tableAttrs.TableName);
                QueueGrid.SelectedObject = _tableAttrs.TableAttrQueue;
                externalAttributesControl.ActivateControl(_tableAttrs);
            }
            dataTransferOptionsControl.ActivateControl(_tableAttrs);
        }

        /// <summary>
        /// Re-applies the advanced check item's current state through SetAdvancedPages.
        /// </summary>
        public override void SetAdvancedVisibility()
        {
            SetAdvancedPages(CkAdvanced.Checked);
        }


        /// <summary>
        /// Static menu handler that checks the selected table's type before delegating to the
        /// shared Alter action. With no data TRL it returns; with an unsupported type it returns
        /// after SupportedType's message. When no action entry is found, the check is skipped and
        /// Alter is still called.
        /// </summary>
        public static void AlterTable(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            #region Check table type
            Quest.Toad.ActionManagement.UIActionEntry entry = Quest.Toad.ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                Quest.Toad.Trl.ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
                if (trls == null || trls.Length == 0)
                    return;

                // The first data TRL is cast directly to TableTrl; the null test covers a null
                // element.
                Quest.Toad.Oracle.Trl.Tables.TableTrl trl = (Quest.Toad.Oracle.Trl.Tables.TableTrl)trls[0];
                if (trl != null)
                {
                    string schemaName;
                    Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType tableType =
                        Quest.Toad.Oracle.Doe.Table.Common.TableAttributes.GetTableType(trl, out schemaName);
                    if (!SupportedType(tableType))
                        return;
                }

            }
            #endregion
            Quest.Toad.Doe.BaseDoeForm.Alter(sender, e);
        }

        /// <summary>
        /// Accepts Standard, IndexOrganized and GlobalTemporary. For other types it shows an
        /// OK-only information dialog before returning false, so callers just return.
        /// </summary>
        private static bool SupportedType(Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType type)
        {
            if (type != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.Standard &&
                type != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized &&
                type != Quest.Toad.Oracle.Doe.Table.Enums.TableEnumTableType.GlobalTemporary)
            {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.ConfirmationButtons.Ok,
                                                                   Quest.Toad.Util.Global.GetString("Information"),
                                                                   Quest.Toad.Util.Global.GetString(
                                                                       "Unsupported table's type."));
                return false;
            }
            return true;
        }
      
    /// <summary>
    /// Detaches the attribute handler so the model no longer references this form. Removing through
    /// a new delegate works because delegates compare equal when their target and method match.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if (_tableAttrs != null)
              _tableAttrs.AttributesChanged -= new Quest.Toad.Oracle.Doe.Table.Common.AttributesChangedEventHandler(_tableAttrs_AttributesChanged);

            // components holds the error provider created in InitializeComponent.
            if (components != null)
            {
              components.Dispose();
            }
        }
        base.Dispose( disposing );
    }


        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The page and control fields below are null until their Create method runs; the queue,
        /// external, partitions and subpartition template ones stay null in the analyst app.
        /// </summary>
        private Quest.Toad.Doe.Base.DoePageControl doePageColumns;
        private Quest.Toad.Doe.Base.DoePageControl doePagePhysicalAttributes;
        private Quest.Toad.Doe.Base.DoePageControl doePageAdditionalAttributes;
        private Quest.Toad.Doe.Base.DoePageControl doePageConstraints;
        private Quest.Toad.Oracle.Doe.Table.Common.TableNameOwnerTypeControl tableNameOwnerType;
        private Quest.Toad.Oracle.Doe.Table.Columns.TableColumnsControl tableColumnsControl;
        private System.Windows.Forms.Panel panelTitle;
        private Quest.Toad.Oracle.Doe.Table.Additional.AdditionalAttributesControl AdditionalAttributesControl;
        private Quest.Toad.Oracle.Doe.Table.Constraint.ConstraintsControl constraintsControl;
        private Quest.Toad.Doe.Base.DoePageControl doePageQueue;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid QueueGrid;
        private Quest.Toad.Doe.Base.DoePageControl doePageExternal;
        private Quest.Toad.Oracle.Doe.Table.External.ExternalAttributesControl externalAttributesControl;
        private Quest.Toad.Doe.Base.DoePageControl doePagePartitions;
        private Quest.Toad.Doe.Base.DoePageControl doePageSubPartitionTemplate;
        private Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate.SubPartitionTemplateControl subPartitionTemplateControl;
        private Quest.Toad.Doe.Base.DoePageControl doePageOverflowPhAttrs;
        private Quest.Toad.Oracle.Doe.Partitions.PartitionsCreateAlterControl partitionsControl;
        private Quest.Toad.Doe.Base.DoePageControl doePageData;
        private Quest.Toad.Oracle.Doe.Table.Data.DataTransferOptionsControl dataTransferOptionsControl;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid PhysicalAttrGrid;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid OverflowPhysicalAttrGrid;
        private System.Windows.Forms.ErrorProvider errorProvider;

        #region StopRefresh/AllowRefresh
        /// <summary>
        /// Wraps the user32 SendMessage call that tableTypeChangedProc uses around its page
        /// rebuild.
        /// </summary>
        sealed class ExtActions
        {
            [System.Runtime.InteropServices.DllImport("User32", EntryPoint = "SendMessage")]
            static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

            /// <summary>
            /// Sends message 11 with wParam 0 to the given window, and AllowRefresh sends the same
            /// message with wParam 1. Passing the form's Handle creates the window handle if it
            /// does not exist yet.
            /// </summary>
            public static void StopRefresh(IntPtr handle)
            {
                SendMessage(handle, 11, 0, 0);
            }

            public static void AllowRefresh(IntPtr handle)
            {
                SendMessage(handle, 11, 1, 0);
            }
        }
        #endregion
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditForm));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.SuspendLayout();
            this.errorProvider.ContainerControl = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableEditForm";
            this.Load += new System.EventHandler(this.TableEditForm_Load);
            this.ResumeLayout(false);
		}
    }
}
