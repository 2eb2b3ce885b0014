/*
 * Edits a materialized view. Initialize makes sure Trl is a MaterializedViewTrl, building one in
 * create mode, and then sets up the form in a fixed order: a properties object and a script engine
 * chosen by the action, then the grids and custom controls bound to those properties, then event
 * handlers, and finally which pages are visible. While the user edits, the handlers copy query and
 * column changes into the basic properties and recompute page visibility when the basic properties
 * ask for it. GetScript validates the query, gathers name, query, partition and
 * subpartition-template errors, and builds a create or alter notification from the script engine
 * only when no error was found.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Attributes;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraBars;
using Quest.Toad.Gui.Confirmations;


namespace Quest.Toad.Oracle.Doe.MaterializedView
{
   /// <summary>
   /// Основная форма редактора для объекта Materialized View
   /// </summary>
   public sealed partial class MaterializedViewEditForm : OracleDoeForm
   {
      /// <summary>
      /// Аттрибуты данного Materialized View
      /// </summary>
      private MaterializedViewProperties _mviewProperties;

      /// <summary>
      /// Chosen in IntializeFormObjects: a MaterializedViewCreateEngine for Create and CreateLike,
      /// a MaterializedViewAlterEngine for Alter; GetScript appends its GetScript output to the
      /// notification statement.
      /// </summary>
      private BaseScriptEngine _scriptEngine;
      /// <summary>
      /// Форма редактора объекта Materialized View
      /// </summary>
      public MaterializedViewEditForm()
      {
         // Only builds the pages and controls; nothing is bound to properties here, because that
         // needs Trl and happens later in Initialize.
         InitializeComponent();
      }

      /// <summary>
      /// Выполняет действия при закрытии формы.
      /// </summary>
      /// <param name="disposing"><u>true</u> - управляемые ресурсы будут изменены; в противном случае <u>false</u></param>
      protected override void Dispose(bool disposing)
      {
         // The components container owns errorProvider, so disposing it releases the provider;
         // this is done only on an explicit Dispose, not from a finalizer.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Accepts a trl only when it is on this form's connection and is a MaterializedViewTrl; any
      /// other type or connection gives false.
      /// </summary>
      protected override bool HandleType(ITrl trl)
      {
         return trl.Connection == Connection &&
                trl as MaterializedViewTrl != null;
      }

      protected override void Initialize()
      {
         // A trl of another type is accepted only when creating: it is re-typed to
         // MATERIALIZEDVIEW through TrlParser and replaced; in any other mode the form cannot
         // continue and throws.
         MaterializedViewTrl mviewTrl = Trl as MaterializedViewTrl;
         if (null == mviewTrl)
         {
            if (IsCreate)
            {
               TrlParser p = new TrlParser(Trl);
               p.Type = "MATERIALIZEDVIEW";
               p.Schema = p.Schema;
               Trl = new MaterializedViewTrl(p.ToString(), Connection);
            }
            else
            {
               throw new Exception(Global.GetString("Not Materialized view trl"));
            }
         }

         // The order is required: InitializeControls, AdjustEventHandlers and ShowPages all read
         // _mviewProperties, which exists only after IntializeFormObjects has run.
         IntializeFormObjects(GetAction());
         InitializeControls();
         AdjustEventHandlers();
         ShowPages();
      }

      /// <summary>
      /// Worked cases: Create uses NewMaterializedViewPropertyBuilder with the create engine;
      /// CreateLike loads through AlterMaterializedViewPropertyBuilder but still scripts with the
      /// create engine; Alter uses the alter builder with the alter engine.
      /// </summary>
      private void IntializeFormObjects(EnumActionType action)
      {
         if (EnumActionType.Create == action)
         {
            NewMaterializedViewPropertyBuilder builder = new NewMaterializedViewPropertyBuilder((MaterializedViewTrl)Trl);
            this._mviewProperties = (MaterializedViewProperties)builder.GetObjectProperty();
            _scriptEngine = new MaterializedViewCreateEngine(_mviewProperties);
         }
         else
         {
            AlterMaterializedViewPropertyBuilder alterBuider = new AlterMaterializedViewPropertyBuilder((MaterializedViewTrl)Trl, action);
            this._mviewProperties = (MaterializedViewProperties)alterBuider.GetObjectProperty();
            if (EnumActionType.CreateLike == action)
            {
               _scriptEngine = new MaterializedViewCreateEngine(_mviewProperties);
            }
            else
            {
               _scriptEngine = new MaterializedViewAlterEngine(_mviewProperties);
            }
         }
      }

      /// <summary>
      /// Subscribes to the objects that IntializeFormObjects produced, so it must run after that; a
      /// handler attached here reacts only to the property instances that exist at this point.
      /// </summary>
      private void AdjustEventHandlers()
      {
         this.mviewNameSchemaTypeControl.NameChanged += new EventHandler<DbObjectNameChangedEventArgs>(mviewNameSchemaTypeControl_NameChanged);
         MaterializedViewBasicProperties basicProperties = _mviewProperties.CurrentBasicProperties;
         basicProperties.ChangePages += new EventHandler<UsingIndexChangedEventArgs>(this.BasicPropsChangePagesHandler);
         basicProperties.PropertiesUpdated += new EventHandler(currBasicPropertiesUpdated);

         MaterializedViewRefreshProperties refreshProperties = _mviewProperties.CurrentRefreshProperties;
         refreshProperties.PropertyChanged += new EventHandler<BoolPropertyChangedEventArgs>(refreshPropertyChanged);

         AttrPhysical commonPhysProps = _mviewProperties.PhysicalProperties;
         commonPhysProps.PropertiesUpdated += new EventHandler(commonPhysPropertiesUpdated);

         queryControl.QueryChanged += new QueryChangedEventDelegate(queryControlQueryChanged);
         queryControl.ColumnsListChanged += new ColumnsListChangedEventDelegate(queryControlColumnsListChanged);
         queryControl.QueryTextChanged += new EventHandler(queryControlQueryTextChanged);
      }

      /// <summary>
      /// Detaches the title panel and reattaches it to the query page, then makes it the form's
      /// TopPanel; after that, every grid and control is bound to the current property objects.
      /// </summary>
      private void InitializeControls()
      {
         // сперва перемещаем панель с заголовком формы наверх  
         this.doePageQuery.Controls.Remove(this.panelTitle);
         this.panelTitle.Parent = this.doePageQuery;
         TopPanel = panelTitle;

         // теперь активируем все контролы

         this.mviewNameSchemaTypeControl.Activate(_mviewProperties.CurrentBasicProperties);
         this.mviewBasicPropertiesControl.SelectedObject = _mviewProperties.CurrentBasicProperties;
         this.mviewPhysicalPropertiesControl.SelectedObject = _mviewProperties.PhysicalProperties;
         this.mviewRefreshPropertiesControl.SelectedObject = _mviewProperties.CurrentRefreshProperties;

         // The index and overflow grids are bound only when those property sets exist; when they
         // are null the grids keep no selected object.
         if (_mviewProperties.IndexPhysicalProperties != null)
         {
            this.mviewIndexPhysicalPropertiesControl.SelectedObject = _mviewProperties.IndexPhysicalProperties;
         }
         // The partitions and subpartition-template controls share the same
         // CurrentPartitionsProperties, so edits on one page are seen by the other and by the
         // error checks.
         this.mviewPartitionsControl.ActivateControl(_mviewProperties.CurrentPartitionsProperties);
         this.mviewSubPartitionTemplateControl.ActivateControl(_mviewProperties.CurrentPartitionsProperties, "");

         if (_mviewProperties.OverflowPhysicalProperties != null)
         {
            this.mviewOverflowPhysicalPropertiesControl.SelectedObject = _mviewProperties.OverflowPhysicalProperties;
         }
         // настраиваем страницу запроса
         // --------------кнопки------------------------------------
         BarButtonItem validateButton = new BarButtonItem();
         // Validate uses Alt+V and Format uses Alt+F; both start disabled, and
         // queryControlQueryTextChanged enables them once the editor holds any text.
         validateButton.ImageIndex = 197;
         validateButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
         validateButton.Hint = Global.GetString("Parses query in database to check syntax. Query is not executed.");
         validateButton.ItemShortcut = new BarShortcut(System.Windows.Forms.Keys.Alt, System.Windows.Forms.Keys.V);
         validateButton.ItemClick += new ItemClickEventHandler(validateButton_ItemClick);

         BarButtonItem formatButton = new BarButtonItem();
         formatButton.ImageIndex = 200;
         formatButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
         formatButton.Hint = Global.GetString("Format code");
         formatButton.ItemShortcut = new BarShortcut(System.Windows.Forms.Keys.Alt, System.Windows.Forms.Keys.F);
         formatButton.ItemClick += new ItemClickEventHandler(formatButton_ItemClick);

         validateButton.Enabled = formatButton.Enabled = false; //Initially

         // Pages[0] is doePageQuery, the first page in the designer's Pages.AddRange;
         // queryControlQueryTextChanged depends on validate being BarItems[0] and format being
         // BarItems[1].
         this.Pages[0].BarItems = new BarItem[] { validateButton, formatButton };

         // The saved query and the editor text start from the same value.
         queryControl.Query = _mviewProperties.CurrentBasicProperties.Query;
         queryControl.QueryInEditor = _mviewProperties.CurrentBasicProperties.Query;

         // When altering, the query cannot be edited.
         if (IsAlter)
         {
            queryControl.ReadOnly = IsAlter;
         }
      }
      /// <summary>
      /// Index page shows only for UsingIndex and the overflow page only when Overflow is true.
      /// When not creating, the partition pages follow the existing partitions: with 3 Range
      /// partitions both pages show, with 0 partitions both are hidden. When creating, both show
      /// unless the organization is Cluster or the build mode is Prebuilt. In the analysts app,
      /// SetAdvancedPages then overrides all of these from the Advanced checkbox.
      /// </summary>
      public void ShowPages()
      {
         this.doePageIndexPhysAttributes.ShowPage = (MaterializedViewUsingIndexEnum.UsingIndex == _mviewProperties.CurrentBasicProperties.UsingIndex);

         this.doePageOverflowPhysAttributes.ShowPage = _mviewProperties.CurrentBasicProperties.Overflow;


         if (!IsCreate)
         {
            int partCount = _mviewProperties.CurrentPartitionsProperties.AttrPartition.PartitionsList.Count;
            this.doePagePartitions.ShowPage = (partCount > 0);
            this.doePageSubPartitionTemplate.ShowPage = (partCount > 0 && _mviewProperties.CurrentPartitionsProperties.AttrPartition.PartitionsType == EnumPartitionType.Range);
         }
         else
         {
            this.doePagePartitions.ShowPage = this.doePageSubPartitionTemplate.ShowPage = _mviewProperties.CurrentBasicProperties.MaterializedViewType != MaterializedViewOrganizationEnum.Cluster && _mviewProperties.CurrentBasicProperties.BuildMode != MaterializedViewBuildModeEnum.Prebuilt;
         }

         if (MapValidation.IsAnalystsApp())
         {
            this.CkAdvanced.Visibility = BarItemVisibility.Always;
            SetAdvancedPages(this.CkAdvanced.Checked);
         }
      }

      /// <summary>
      /// Clears earlier error icons first, then adds one entry per failed check; the result is true
      /// only when scriptInfo holds no errors at all, which in GetScript means that none of these
      /// checks failed.
      /// </summary>
      private bool CheckForErrors(ScriptInfo scriptInfo)
      {
         ScriptError err = null;

         errorProvider.Clear();

         if (String.IsNullOrEmpty(_mviewProperties.CurrentBasicProperties.Name))
         {
            // A missing name gets both a ScriptError and an error icon on the name box; a missing
            // query below gets only the ScriptError.
            err = new ScriptError(Global.GetString("Missing Name"), Global.GetString("You must specify Materialized view name"), doePageQuery, mviewNameSchemaTypeControl, mviewNameSchemaTypeControl.MateriaizedViewName);
            this.errorProvider.SetError(this.mviewNameSchemaTypeControl.MateriaizedViewName, err.Description);
            scriptInfo.Errors.Add(err);
         }

         if (String.IsNullOrEmpty(_mviewProperties.CurrentBasicProperties.Query))
         {
            err = new ScriptError(Global.GetString("Missing Query"), Global.GetString("You must enter a query for the Materialized view name"), doePageQuery, queryControl, queryControl.QueryEditor);
            scriptInfo.Errors.Add(err);
         }
         err = CheckForPartitionsErrors();
         if (null != err)
         {
            scriptInfo.Errors.Add(err);
         }
         
         // Check for sub partitions errors
         err = CheckForSubpartitionsErrors();
         if (err != null)
         {
            scriptInfo.Errors.Add(err);
         }

         return (scriptInfo.Errors.Count <= 0);
      }

      /// <summary>
      /// FindPartitionWithError gives a non-negative index when a partition is invalid. That row is
      /// selected in the create grid for Create or CreateLike, or in the alter list for Alter, and
      /// the error points at that control. Null means no partition error.
      /// </summary>
      private ScriptError CheckForPartitionsErrors()
      {
         String errorTitle;
         String errorDescription; ;
         ScriptError err = null;

         int errorPartitionIndex = this._mviewProperties.CurrentPartitionsProperties.AttrPartition.FindPartitionWithError(out errorTitle, out errorDescription);
         if (errorPartitionIndex >= 0 && (IsCreate || IsCreateLike))
         {
            this.mviewPartitionsControl.CreatePartitionControl.SelectRecord(errorPartitionIndex);
            err = new ScriptError(errorTitle, errorDescription, doePagePartitions, mviewPartitionsControl.CreatePartitionControl, mviewPartitionsControl.CreatePartitionControl.PartitionsGrid);
         }
         else if (errorPartitionIndex >= 0 && IsAlter)
         {
            this.mviewPartitionsControl.AlterPartitionsControl.SelectRecord(errorPartitionIndex);
            err = new ScriptError(errorTitle, errorDescription, doePagePartitions, mviewPartitionsControl.AlterPartitionsControl, mviewPartitionsControl.AlterPartitionsControl.PartitionsListBox);
         }
         return err;
      }

      /// <summary>
      /// Same pattern as the partition check, but against the template grid only, whatever the
      /// action.
      /// </summary>
      private ScriptError CheckForSubpartitionsErrors()
      {
         String errorTitle;
         String errorDescription; ;
         ScriptError err = null;

         int errorSubPartitionIndex = this._mviewProperties.CurrentPartitionsProperties.AttrSubPartitionTemplate.FindSubPartitionWithError(out errorTitle, out errorDescription);
         if (errorSubPartitionIndex >= 0)
         {
             this.mviewSubPartitionTemplateControl.SelectRecord(errorSubPartitionIndex);
             err = new ScriptError(errorTitle, errorDescription, doePageSubPartitionTemplate, mviewSubPartitionTemplateControl, mviewSubPartitionTemplateControl.SubPartitionsTemplateGrid);
         }
         return err;
      }

      /// <summary>
      /// Вычисляет скрипт, отражающий введенную информацию об объекте Materialized View
      /// </summary>
      /// <returns>Скрипт, выполняющий создание объекта Materialized View</returns>
      public override ScriptInfo GetScript()
      {
         ScriptInfo scriptInfo = new ScriptInfo();
         // Need to make sure WHERE clause is applied to the query if it has been set but not applied - If this is not done
         // then the type changed event will fire if/when the query control loses it's focus later, potentially messing up the
         // properties grid as the underlying object will show as changed when it really hs not been.
         queryControl.ValidateQuery();
         // On any error, scriptInfo carries only the errors and no notification, so no statement
         // is produced.
         if (!CheckForErrors(scriptInfo))
         {
            return scriptInfo;
         }
         else
         {
            MaterializedViewTrl mviewTrl = null;
            ObjectActivity activityAction;
            // For Create and CreateLike, a new trl is built from the connection's type trl with
            // the schema and name the user entered; Alter reuses the trl already held by the basic
            // properties.
            if (IsCreate || IsCreateLike)
            {
               TrlParser p = new TrlParser(Connection.TypeTrl);
               p.Type = "MATERIALIZEDVIEW";
               p.Schema = _mviewProperties.CurrentBasicProperties.SchemaName;
               p.DatabaseObject = _mviewProperties.CurrentBasicProperties.Name;
               mviewTrl = new MaterializedViewTrl(p.ToString(), Connection);
               activityAction = ObjectActivity.Create;
            }
            else
            {
                mviewTrl = _mviewProperties.CurrentBasicProperties.Trl;
                activityAction = ObjectActivity.Alter;
            }

            NotificationInfo notificInfo = new NotificationInfo(activityAction, mviewTrl);
            notificInfo.Statement.Append(_scriptEngine.GetScript());

            scriptInfo.NotificationInfo.Add(notificInfo);
         }
         return scriptInfo;
      }

      /// <summary>
      /// Fired by the basic properties, for example when the using-index setting changes, so the
      /// page visibility is recomputed.
      /// </summary>
      private void BasicPropsChangePagesHandler(object sender, UsingIndexChangedEventArgs e)
      {
         this.ShowPages();
      }

      private void mviewNameSchemaTypeControl_NameChanged(object sender, DbObjectNameChangedEventArgs e)
      {
         // Keeps the form's object name in step with the name being typed.
         DatabaseObject = e.Name;
      }

      void formatButton_ItemClick(object sender, ItemClickEventArgs e)
      {
         queryControl.FormatQuery();
      }

      void validateButton_ItemClick(object sender, ItemClickEventArgs e)
      {
         queryControl.ValidateQueryWithConfirmation();
      }

      private void MaterializedViewEditForm_Load(object sender, EventArgs e)
      {
         // Focuses the name field except when altering.
         if (!IsAlter)
         {
            this.mviewNameSchemaTypeControl.Select();
         }

         DatabaseType = Global.GetString("Materialized View");
         DatabaseObject = _mviewProperties.CurrentBasicProperties.Name;
      }

      private void MaterializedViewEditForm_ActivePageChanged(object sender, EventArgs e)
      {
         // Leaving the query for the partitions page checks the query first and may send the user
         // back; see CheckBeforePartitionPageSelected.
         if ((this.ActivePage).Name == doePagePartitions.Name)
         {
            CheckBeforePartitionPageSelected();
         }
         if (this.ActivePage.Name == doePageBasicInfo.Name)
         {
            // queryText may have been changed. We need to force validation
            this.queryControl.ValidateQuery();
         }
      }

      #region Advanced View Handling
      /// <summary>
      /// Copies the physical Logging flag into the basic properties: true becomes
      /// EnumLogging.Logging, false becomes NoLogging.
      /// </summary>
      private void commonPhysPropertiesUpdated(object sender, EventArgs e)
      {
         AttrPhysical aphysical = (AttrPhysical)sender;
         if (aphysical.Logging)
            _mviewProperties.CurrentBasicProperties.Logging = EnumLogging.Logging;
         else
            _mviewProperties.CurrentBasicProperties.Logging = EnumLogging.NoLogging;

      }

      private void currBasicPropertiesUpdated(object sender, EventArgs e)
      {
         MaterializedViewBasicProperties basicProperties = (MaterializedViewBasicProperties)sender;
         // A prebuilt materialized view disables the physical attributes page; any other build
         // mode enables it again.
         doePagePhysAttributes.Enabled = (basicProperties.BuildMode != MaterializedViewBuildModeEnum.Prebuilt);
      }

      private void refreshPropertyChanged(object sender, BoolPropertyChangedEventArgs e)
      {
         MaterializedViewBasicProperties basicProperties = _mviewProperties.CurrentBasicProperties;
         // Only the RefreshType change is used; its boolean value becomes ShowForUpdate on the
         // basic properties.
         if (e.PropertyName.Equals("RefreshType"))
         {
            basicProperties.ShowForUpdate = e.Value;
         }
      }

      private void queryControlColumnsListChanged(object sender, EventArgs e)
      {

         // The local variable hides the queryControl field; the column names and columns come from
         // the sender.
         MaterializedViewQueryControl queryControl = (MaterializedViewQueryControl)sender;
         MaterializedViewBasicProperties basicProperties = _mviewProperties.CurrentBasicProperties;
         basicProperties.ChangeColumnList(queryControl.ColumnsNamesList, queryControl.ColumnsList);
      }

      private void queryControlQueryChanged(object sender, EventArgs e)
      {
         MaterializedViewBasicProperties basicProperties = _mviewProperties.CurrentBasicProperties;
         // Copies the query from the control into the basic properties, which GetScript then
         // checks for emptiness.
         basicProperties.Query = ((MaterializedViewQueryControl)sender).Query;
      }

      private void queryControlQueryTextChanged(object sender, EventArgs e)

      {
         // Empty editor text disables both buttons and any text enables them, whether the query is
         // valid or not.
         bool bQueryText = (queryControl.QueryInEditor.Length > 0);
         this.Pages[0].BarItems[1].Enabled = this.Pages[0].BarItems[0].Enabled = bQueryText;
      }
      #endregion

      #region Controls checks before allow select page
      private void CheckBeforePartitionPageSelected()
      {
         // Only a failed validation of a changed query sends the user back to the query page, with
         // the last error in the message; an unchanged query that fails still lets the partitions
         // page open.
         bool querySucceeded = this.queryControl.ValidateQuery();
         if (!querySucceeded && this.queryControl.IsQueryChanged)
         {
            String message = "To set up partitions you must first enter a valid query" + Environment.NewLine +
               "The query you entered returned the following error:" + Environment.NewLine +
               queryControl.LastError + Environment.NewLine +
               "Correct the query and then return to partitions";
            ShowMessage(message);
            this.ActivePage = doePageQuery;
         }
      }
      #endregion

      private void ShowMessage(String message)
      {
         // OK-only dialog with a localized title; the message itself is shown as passed.
         ConfirmationForm.Show(ConfirmationButtons.OkOnly, Global.GetString("Information"), message);
      }

      private EnumActionType GetAction()
      {
         // IsCreate takes precedence; otherwise IsCreateLike gives CreateLike, and everything else
         // is Alter.
         if (!this.IsCreate)
         {
            if (!IsCreateLike)
            {
               return EnumActionType.Alter;
            }
            return EnumActionType.CreateLike;
         }
         return EnumActionType.Create;
      }

      private void SetAdvancedPages(bool bAdvanced)
      {
         // Sets every page except the query page to the same visibility, so with the box unchecked
         // only the query page is left, whatever ShowPages decided.
         this.doePageBasicInfo.ShowPage = bAdvanced;
         this.doePageIndexPhysAttributes.ShowPage = bAdvanced;
         this.doePageOverflowPhysAttributes.ShowPage = bAdvanced;
         this.doePagePartitions.ShowPage = bAdvanced;
         this.doePagePhysAttributes.ShowPage = bAdvanced;
         this.doePageRefreshInfo.ShowPage = bAdvanced;
         this.doePageSubPartitionTemplate.ShowPage = bAdvanced;
      }

      public override void SetAdvancedVisibility()
      {
         // Reapplies the advanced page visibility from the current state of the checkbox.
         SetAdvancedPages(CkAdvanced.Checked);
      }
   }
}
