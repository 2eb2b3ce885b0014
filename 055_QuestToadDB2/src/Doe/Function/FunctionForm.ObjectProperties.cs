/*
 * Drives the function editor form. Initialize registers the qualifier controls and chooses between
 * create, create-like and alter mode. SetObjectProperties loads a FunctionProperties object into
 * the grids and property grids, registering each child object and subscribing to its update event;
 * GetObjectProperties copies edits back into that same object. GetScript validates the properties,
 * builds a schema-model node for the function and asks the scripter factory for CREATE or ALTER
 * text wrapped in a notification. The parameter and state-variable handlers keep ordinals 1-based
 * and contiguous, so that after each Sort the row handle equals ordinal minus one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.DB2.Doe.Function;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Function
{
   public sealed partial class FunctionForm : DB2BaseDoeForm
   {
      #region Methods
      protected override void Initialize()
      {
         AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
         AddQualifierControl(QualifierTypeEnum.ModuleName, moduleTextEdit);
         AddQualifierControl(QualifierTypeEnum.ObjectName, textName);

         base.Initialize();
         isV97 = (Connection.Version >= Constants.Versions.V97);

         isInit = true;

         DatabaseType = "Function";

         schemaListControl.Connection = Connection;
         schemaListControl.ShowSystemSchemas = false;

         InitializeFunction();

         // Alter and create-like both start from an existing function's properties. If those are
         // missing, the user is warned with the TRL, the form is cancelled and the rest of setup
         // is skipped.
         if (IsAlter || IsCreateLike)
         {
            if (properties == null)
            {
               WarnInvalid(Trl);
               buttonPanelControl_CancelButtonClick(null, null);
               return;
            }
         }

         // Create-like keeps the copied properties but blanks the object name and the name box, so
         // the copy must be given a new name. Plain create loads the default template. Alter
         // disables the type combo, so the function's kind cannot change.
         if (IsCreateLike)
         {
            DatabaseObject = String.Empty;
            textName.Text = String.Empty;
         }
         else if (IsCreate)
         {
            LoadDefaultTemplate();
         }
         else
            cbxSpecificType.Enabled = false;

         CheckShowDirection();

         // The main form's find, find-next and print shortcuts are copied here, and key presses in
         // the body editor go to BodyEditor_KeyDown.
         findShortcut = Global.MainForm.FindShortcut;
         findNextShortcut = Global.MainForm.FindNextShortcut;
         printShortcut = Global.MainForm.PrintShortcut;

         memoEdit1.Connection = Connection;
         memoEdit1.Editor.KeyDown += BodyEditor_KeyDown;

         isInit = false;
      }

      protected override Type TrlType { get { return typeof(Trl.Subroutine.SubroutineTrl); } }

      /// <summary>
      /// Accepts only subroutine TRLs on this form's connection. FunctionTrl receives the cast
      /// result even when the connection check fails.
      /// </summary>
      protected override bool HandleType(ITrl trl)
      {
         FunctionTrl = trl as Trl.Subroutine.SubroutineTrl;

         return (FunctionTrl != null && trl.Connection == Connection);
      }

      /// <summary>
      /// Runs every property check first. Any error returns the ScriptInfo with its errors and no
      /// script or notification. Otherwise it builds a model node for the function and scripts
      /// either the whole object (create, create-like) or the difference from the original (alter).
      /// </summary>
      public override ScriptInfo GetScript()
      {
         ScriptInfo scriptInfo = new ScriptInfo();

         checkAllProperties(scriptInfo);

         if (scriptInfo.Errors.Count == 0)
         {
            // The scripter factory is created on first use and reused by later calls on this form.
            if (factory == null) factory = new DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory();
            NotificationInfo nrec;
            string script;

            // A connection without a transaction is taken and rolled back before the factory uses
            // it. The finally block releases it even if scripting throws.
            var dbc = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(dbc);

            try
            {
               var opt = CreateConnectionOption(Connection);
               factory.SetConnection(opt, false);

               // Node ids nest: schema, then an optional module, then the function keyed by its
               // specific name. For example, schema S, module M and specific name F1 give S > M >
               // F1; with an empty or whitespace module box, S > F1.
               var fnid = DorleRia.Schema.Common.PlInterfaces.NodeId
                  .Create(
                     NameToModel(schemaListControl.SchemaName),
                     DorleRia.Schema.Common.PlInterfaces.SQLObject.Schema);

               if (!string.IsNullOrWhiteSpace(moduleTextEdit.Text))
               {
                  fnid = DorleRia.Schema.Common.PlInterfaces.NodeId.Create(fnid,
                     moduleTextEdit.Text,
                     DorleRia.Schema.Common.PlInterfaces.SQLObject.Module);
               }

               string fakeNamePart;

               // The specific-name part of the node id has three sources. A new function with no
               // specific name gets one from GenerateFakeName. Alter uses the original routine's
               // specific name, so the ALTER targets the existing object. Otherwise the user's
               // specific name is used, converted with NameToModel.
               if (IsCreate && string.IsNullOrEmpty(properties.SpecificName))
               {
                  fakeNamePart = DorleRia.Schema.DB2.DBModel.CNS2Node.GenerateFakeName();
               }
               else if (IsAlter)
               {
                  fakeNamePart = ((DorleRia.Schema.DB2.DBModel.CNS2Routine)m_origcnsFunction).SpecificName;
               }
               else
               {
                  fakeNamePart = NameToModel(properties.SpecificName);
               }

               var ndid = DorleRia.Schema.Common.PlInterfaces.NodeId
                  .Create(fnid,
                              fakeNamePart,
                              DorleRia.Schema.Common.PlInterfaces.SQLObject.DB2Function);

               // The factory is configured differently for create-style scripting and for alter
               // scripting.
               if (IsCreate || IsCreateLike)
               {
                  Toad.DB2.ScriptGeneration.DDLScriptAdapter
                     .setFactorySettings(factory, Connection);
               }
               else
               {
                  Toad.DB2.ScriptGeneration.DDLScriptAdapter
                     .setFactorySettingsForAlter(factory, Connection);
               }


               // For alter, the new node starts as a full copy of the original model, so
               // ScriptAlter can compare the two. For create, only the true name and specific name
               // are set from the form before GenerateScript receives the node.
               var newFunctionNode = (DorleRia.Schema.DB2.DBModel.CNS2Function_UDB)factory.CreateAddNode(ndid);
               if (IsAlter)
               {
                  m_origcnsFunction.CopyTo(newFunctionNode);
               }
               else
               {
                  newFunctionNode.TrueName = NameToModel(textName.Text);
                  newFunctionNode.SpecificName = NameToModel(properties.SpecificName);
               }

               GenerateScript(newFunctionNode);

               // Joins each parameter's BuildExtra result with commas and no trailing comma; three
               // parameters give "a,b,c".
               string extra = "";

               var fComma = true;

               foreach (ParameterProperties pp in properties.Parameters)
               {
                  if (!fComma)
                     extra += ",";

                  fComma = false;

                  extra += pp.BuildExtra();
               }

               // Builds the TRL location of the function from its schema and specific name. That
               // TRL identifies the object in the Created notification.
               TrlParser trlParser =
                  new TrlParser(DB2.Trl.Subroutine.SubroutineTrl.
                                   GetTrlLocation(Connection, "FUNCTION",
                                                  DB2.Trl.TrlUtil.RealObjectName(NameToModel(schemaListControl.SchemaName)),
                                                  DB2.Trl.TrlUtil.RealObjectName(properties.SpecificName),
                                                  null, null));

               // Alter produces an Altered notification for the current TRL and a diff script. The
               // execute button's text is then set from the factory state after scripting. Create
               // builds a new subroutine TRL from the parser and scripts the node as a whole.
               if (IsAlter)
               {
                  nrec = new NotificationInfo(Notification.ObjectActivity.Altered, Trl);

                  script = factory.ScriptAlter(m_origcnsFunction,
                     newFunctionNode, true);

                  SetExecuteButtonText(factory);
               }
               else
               {
                  nrec = new NotificationInfo(Notification.ObjectActivity.Created,
                     new DB2.Trl.Subroutine.SubroutineTrl(trlParser.Trl, Connection));

                  script = factory.ScriptCreate(newFunctionNode);
               }

               // A commit statement is appended to both the create and the alter script.
               script = Toad.DB2.ScriptGeneration.DDLScriptAdapter
                           .AppendCommitStatement(script);
            }
            finally
            {
               Connection.Release(dbc);
            }

            // The script is attached only after the connection is released. nrec and script are
            // set on every path that reaches here without an exception.
            nrec.Append(script);

            scriptInfo.NotificationInfo.Add(nrec);
         }

         return scriptInfo;
      }


      /// <summary>
      /// Pushes pending edits from each parameter, return column and the scalar return into their
      /// objects; Columns and ScalarReturn may be null. The body is read only while the body page
      /// is shown; otherwise the previous Body stays. The transform group's location is saved as
      /// text, and SetObjectProperties rebuilds the TRL from it.
      /// </summary>
      protected override object GetObjectProperties()
      {
         properties.Connection = Connection;

         foreach (var pp in properties.Parameters)
            pp.GetObjectProperties();

         if (properties.Columns != null)
         {
            foreach (var cp in properties.Columns)
               cp.GetObjectProperties();
         }

         if (properties.ScalarReturn != null)
            properties.ScalarReturn.GetObjectProperties();

         if (pgctlBody.ShowPage)
            properties.Body = memoEdit1.Editor.Text;


         if (properties.TransformGroup != null)
         {
            properties.TransformGroupLocation = properties.TransformGroup.Location;
         }
         return properties;
      }

      /// <summary>
      /// Input that is not a FunctionProperties is ignored. PL/SQL and federated template types are
      /// refused with a message when the connection lacks support, and the current properties stay
      /// loaded. Otherwise the old object graph is torn down before the new one is bound.
      /// </summary>
      protected override void SetObjectProperties(object properties)
      {
         FunctionProperties fp = properties as FunctionProperties;

         if (fp == null)
            return;

         if (fp.FunctionType == FunctionProperties.FunctionTypeEnum.PLSQL &&
             !IsPLSQLSupported())
         {
            TemplateNotSupported(Global.GetString("PL/SQL Function templates are not supported on the current database."));
            return;
         }

         if (fp.FunctionType == FunctionProperties.FunctionTypeEnum.Template &&
             !IsFederatedSupported())
         {
            TemplateNotSupported(Global.GetString("Federated Function templates are not supported on the current database."));
            return;
         }

         // Grids are detached from their data first. Each old child is then unsubscribed and
         // unregistered, so it no longer refreshes the grids, and the old collections are emptied.
         if (this.properties != null)
         {
            propertyGrid.SelectedObject = null;

            gridParameter.DataSource = null;
            foreach (ParameterProperties parameterProp in this.properties.Parameters)
            {
               parameterProp.CommonUpdated -= ParameterPropertiesUpdated;
               UnregisterObject(parameterProp);
            }
            foreach(StateVariableProperties stateVariableProp in this.properties.StateVariables)
            {
               stateVariableProp.CommonUpdated -= StateVariablePropertiesUpdated;
               UnregisterObject(stateVariableProp);
            }
            this.properties.Parameters.Clear();
            this.properties.StateVariables.Clear();

            gridReturn.DataSource = null;
            if (this.properties.Columns != null)
            {
               foreach (ColumnProperties colProp in this.properties.Columns)
               {
                  colProp.CommonUpdated -= ReturnColumnPropertiesUpdated;
                  UnregisterObject(colProp);
               }
               this.properties.Columns.Clear();
            }

            propertyGridScalar.SelectedObject = null;
            propertyGridAuthorization.SelectedObject = null;

            UnregisterObject(scalarProperties);
            UnregisterObject(authorizationProperties);
            UnregisterObject(this.properties);
         }

         this.properties = fp;

         if (this.properties != null)
         {
            DB2Scheme scheme = Connection.Scheme as DB2Scheme;
            // SchemaChanged is unhooked while the schema name is set from the template, so loading
            // does not run the schema-change handler. It is hooked again further down.
            schemaListControl.SchemaChanged -= schemaListControl_SchemaChanged;
            schemaListControl.SchemaName = this.properties.Schema;
            // When the template schema appears in the schema list, the control is marked as a
            // pre-existing selection. Otherwise, for a schema name that needs quoting, the name is
            // assigned again.
            if (FindTemplateSchema(this.properties.Schema))
               schemaListControl.SchemaControl.IsPreExistedSelect = true;
            else if ((scheme != null) && scheme.NeedsQuoteInSql(Connection, this.properties.Schema))
               schemaListControl.SchemaName = this.properties.Schema;

            schemaListControl.SchemaChanged += schemaListControl_SchemaChanged;
            var name = this.properties.Name;
            textName.Text = NameToUI(name);
            this.properties.Owner = this;

            RegisterObject(this.properties);
            propertyGrid.SelectedObject = this.properties;
            // Rebuilds the transform group TRL from the saved location: the type TRL location,
            // then the encoded schema, then the encoded object, joined by "/". With location L,
            // schema S and object T this gives "L/S/T" after each part is encoded. A location
            // without an object name leaves TransformGroup as it is.
            if (!String.IsNullOrEmpty(this.properties.TransformGroupLocation))
            {
               TrlParser transformTrlParser = new TrlParser(this.properties.TransformGroupLocation);
               if (!String.IsNullOrEmpty(transformTrlParser.DatabaseObject))
               {
                  this.properties.TransformGroup = new BaseTrl(Connection.TypeTrl.Location + "/" +
                     TrlParser.Encode(transformTrlParser.Schema) + "/" +
                     TrlParser.Encode(transformTrlParser.DatabaseObject),Connection);
               }
            }

            // Each parameter is linked back to the function properties, subscribed and registered.
            // The first parameter is shown in the detail grid. The same pattern repeats below for
            // state variables and return columns.
            if (this.properties.Parameters.Count > 0)
            {
               foreach (ParameterProperties param in this.properties.Parameters)
               {
                  param.FunctionProperties = this.properties;
                  param.CommonUpdated += ParameterPropertiesUpdated;
                  RegisterObject(param);
               }
               propertyGridParam.SelectedObject = gridParameter.DataSource = this.properties.Parameters[0];
            }
            gridParameter.DataSource = this.properties.Parameters;

            if (this.properties.StateVariables.Count > 0)
            {
               foreach (StateVariableProperties stateVar in this.properties.StateVariables)
               {
                  stateVar.FunctionProperties = this.properties;
                  stateVar.CommonUpdated += StateVariablePropertiesUpdated;
                  RegisterObject(stateVar);
               }
               propertyGridStateVar.SelectedObject = gridStateVar.DataSource = this.properties.StateVariables[0];
            }
            gridStateVar.DataSource = this.properties.StateVariables;

            if (this.properties.Columns != null && this.properties.Columns.Count > 0)
            {
               foreach (ColumnProperties col in this.properties.Columns)
               {
                  col.FunctionProperties = this.properties;
                  col.CommonUpdated += ReturnColumnPropertiesUpdated;
                  RegisterObject(col);
               }
               propertyGridReturn.SelectedObject = gridReturn.DataSource = this.properties.Columns[0];
            }
            gridReturn.DataSource = this.properties.Columns;

            // After this step a scalar return and an authorization object always exist. Each is
            // either created for the function or, if loaded, linked back to it, and is then
            // registered and shown.
            scalarProperties = Properties.ScalarReturn;
            if (scalarProperties == null)
               scalarProperties = Properties.ScalarReturn = new ScalarProperties(this.properties, true);
            else
               this.properties.ScalarReturn.FunctionProperties = this.properties;
            RegisterObject(scalarProperties);
            propertyGridScalar.SelectedObject = scalarProperties;

            authorizationProperties = Properties.AuthorizationReturn;
            if (authorizationProperties == null)
               authorizationProperties = Properties.AuthorizationReturn = new AuthorizationProperties(Properties, true);
            else
               this.properties.AuthorizationReturn.FunctionProperties = this.properties;
            RegisterObject(authorizationProperties);
            propertyGridAuthorization.SelectedObject = authorizationProperties;

            // An empty or null Body leaves the editor text unchanged.
            if (!String.IsNullOrEmpty(this.properties.Body))
               memoEdit1.Editor.Text = this.properties.Body;

            SetSpecificType();
         }
      }
      /// <summary>
      /// Shows an error confirmation with a load-error caption and the default buttons. The caller
      /// then abandons the load.
      /// </summary>
      private void TemplateNotSupported(string msg)
      {
         ConfirmationForm.Show(msg,
                               new ConfIcon(System.Drawing.SystemIcons.Error),
                               new ConfButtons(),
                               new ConfCaption(Global.GetString("Function Template load error")),
                               new ConfIdentifier(Quest.Toad.Gui.Confirmations.Confirmations.ObjectDoesNotExist));
         
      }

      /// <summary>
      /// Looks for an exact string match between the template schema and the Name of each TRL in
      /// the schema list. It returns false when the list, or its TRLs, is null.
      /// </summary>
      private bool FindTemplateSchema(string templateSchema)
      {
         bool schemaFound = false;
         var schemaListTrl = schemaListControl.SchemaListTrl;
         if (schemaListTrl != null)
         {
            var trLs = schemaListTrl.GetTrls();
            if (trLs != null)
            {
               foreach (var trl in trLs)
               {
                  if (trl.Name == templateSchema)
                  {
                     schemaFound = true;
                     break;
                  }
               }
            }
         }
         return schemaFound;
      }

      /// <summary>
      /// Five external and SQL types are always offered. PL/SQL, template and aggregate-interface
      /// types appear only when the connection supports them; sourced is always included. The first
      /// item, external scalar, is selected.
      /// </summary>
      private void BuildFunctionTypeCombo()
      {
         cbxSpecificType.Properties.Items.Clear();
         cbxSpecificType.Properties.Items.Add(TypeExternalScalar);
         cbxSpecificType.Properties.Items.Add(TypeExternalTable);
         cbxSpecificType.Properties.Items.Add(TypeSQLScalar);
         cbxSpecificType.Properties.Items.Add(TypeSQLTable);
         cbxSpecificType.Properties.Items.Add(TypeSQLRow);
         if (IsPLSQLSupported())
            cbxSpecificType.Properties.Items.Add(TypePLSQL);
         cbxSpecificType.Properties.Items.Add(TypeSourced);
         if (IsFederatedSupported())
            cbxSpecificType.Properties.Items.Add(TypeTemplate);
         if (IsAggregateInterfaceSupported())
            cbxSpecificType.Properties.Items.Add(TypeAggregateInterface);
         cbxSpecificType.Text = cbxSpecificType.Properties.Items[0].ToString();
      }

      private bool IsPLSQLSupported()
      {
         return ((DB2ToadConnection)Connection).DBIsPLSQLCompat();
      }
      /// <summary>
      /// Requires version V817 or later and a federated server. Because &amp;&amp; short-circuits,
      /// the federated check is skipped on older versions.
      /// </summary>
      private bool IsFederatedSupported()
      {
         return Connection.Version >= Constants.Versions.V817 &&
                ((DB2ToadConnection)Connection).IsDB2Federated();
      }

      /// <summary>
      /// Aggregate interface functions are offered only on LUW connections at version V11 or later.
      /// </summary>
      private bool IsAggregateInterfaceSupported()
      {
         return (Connection.IsLuw() && (Connection.Version >= Constants.Versions.V11));
      }

      /// <summary>
      /// Raised by a parameter object when its values change; the grid is redrawn from the bound
      /// list.
      /// </summary>
      private void ParameterPropertiesUpdated(object sender, EventArgs e)
      {
         gridViewParam.RefreshData();
      }

      private void StateVariablePropertiesUpdated(object sender, EventArgs e)
      {
         gridViewStateVar.RefreshData();
      }

      private void ReturnColumnPropertiesUpdated(object sender, EventArgs e)
      {
         gridViewReturn.RefreshData();
      }

      private void gridViewParam_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
      {
         propertyGridParam.Refresh();
      }

      /// <summary>
      /// Cancels typing into the default-value cell unless the focused parameter's paramDefaultType
      /// property passes PropertyFilter and equals UserDefault. A negative row handle means no data
      /// row is focused, and the edit is allowed.
      /// </summary>
      private void repositoryItemDefaultTextEdit_EditValueChanging(object sender, ChangingEventArgs e)
      {
         int rowHandle = gridViewParam.FocusedRowHandle;

         if (rowHandle >= 0)
         {
            ParameterProperties param = (ParameterProperties)gridViewParam.GetRow(rowHandle);

            if (!param.PropertyFilter("paramDefaultType") ||
                param.paramDefaultType != ParameterProperties.ParameterDefaultTypeEnum.UserDefault)
            {
               e.Cancel = true;
            }
         }
      }

      /// <summary>
      /// Buttons follow the selection. Up is enabled when the topmost selected ordinal is above 1;
      /// down is enabled when the bottommost ordinal is below the count. For example, with four
      /// parameters and rows 1–2 selected (ordinals 2, 3), both are enabled; adding row 3 (ordinal
      /// 4) disables down. The detail grid shows the topmost selected parameter.
      /// </summary>
      private void gridViewParam_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
      {
         int[] selRows = gridViewParam.GetSelectedRows();
         if (selRows == null || selRows.Length == 0)
         {
            downParameterButton.Enabled = false;
            upParameterButton.Enabled = false;
            removeParameterButton.Enabled = false;
            propertyGridParam.SelectedObject = null;
            propertyGridParam.Enabled = false;
            return;
         }
         removeParameterButton.Enabled = true;

         List<int> sortedSelRows = new List<int>(selRows);
         sortedSelRows.Sort();

         ParameterProperties firstSelectedParam = (ParameterProperties)gridViewParam.GetRow(sortedSelRows[0]);
         ParameterProperties lastSelectedParam = (ParameterProperties)gridViewParam.GetRow(sortedSelRows[sortedSelRows.Count - 1]);
         upParameterButton.Enabled = firstSelectedParam.paramOrdinal > 1;
         downParameterButton.Enabled = lastSelectedParam.paramOrdinal < properties.Parameters.Count;

         propertyGridParam.SelectedObject = firstSelectedParam;
         propertyGridParam.Enabled = true;
         propertyGridParam.Refresh();
      }

      /// <summary>
      /// Moves the selected parameters up one place. With A1, B2, C3 and B, C selected: B swaps
      /// with A, giving A2 and B1. C then finds ordinal 2, which is now A, giving A3 and C2. The
      /// Sort yields B, C, A, and rows 1 and 2 are reselected as 0 and 1.
      /// </summary>
      private void btnParamUp_Click(object sender, EventArgs e)
      {
         int[] selRows = gridViewParam.GetSelectedRows();
         if (selRows == null)
         {
            return;
         }

         List<int> sortedSelRows = new List<int>(selRows);
         sortedSelRows.Sort();
         foreach (int rowHandle in sortedSelRows)
         {
            ParameterProperties param = (ParameterProperties)gridViewParam.GetRow(rowHandle);

            // already first
            if (rowHandle == 0)
            {
               return;
            }

            ParameterProperties aboveParam = properties.Parameters.Find(p => p.paramOrdinal == param.paramOrdinal - 1);

            // Swap ordinals with the parameter currently above; the Sort afterwards reorders the list so row
            // handles match ordinals again. Rows are handled top-down so a block of adjacent
            // selected rows moves up by one as a whole.
            aboveParam.paramOrdinal++;
            param.paramOrdinal--;
         }
         properties.Parameters.Sort();
         gridViewParam.RefreshData();
         gridViewParam.ClearSelection();
         foreach (int rowHandle in sortedSelRows)
         {
            gridViewParam.SelectRow(rowHandle - 1);
         }
         // Focus moves to the row above the grid's first reported selection.
         gridViewParam.FocusedRowHandle = selRows[0] - 1;
      }

      /// <summary>
      /// Moves the selected parameters down one place. With A1, B2, C3 and A, B selected, B is
      /// handled first: B3, C2. A then finds ordinal 2, which is C, giving C1 and A2. The Sort
      /// yields C, A, B, and rows 0 and 1 are reselected as 1 and 2.
      /// </summary>
      private void btnParamDown_Click(object sender, EventArgs e)
      {
         int[] selRows = gridViewParam.GetSelectedRows();
         if (selRows == null)
         {
            return;
         }

         List<int> sortedSelRows = new List<int>(selRows);
         sortedSelRows.Sort();
         sortedSelRows.Reverse();
         foreach (int rowHandle in sortedSelRows)
         {
            ParameterProperties param = (ParameterProperties)gridViewParam.GetRow(rowHandle);

            // already last
            if (rowHandle >= gridViewParam.RowCount - 1)
            {
               return;
            }

            ParameterProperties belowParam = properties.Parameters.Find(p => p.paramOrdinal == param.paramOrdinal + 1);

            // Mirror of the move-up swap. Rows are handled in descending order, so with several
            // adjacent rows selected the ordinals are swapped pairwise in that order before the
            // single Sort.
            belowParam.paramOrdinal--;
            param.paramOrdinal++;
         }
         properties.Parameters.Sort();
         gridViewParam.RefreshData();
         gridViewParam.ClearSelection();
         foreach (int rowHandle in sortedSelRows)
         {
            gridViewParam.SelectRow(rowHandle + 1);
         }
         gridViewParam.FocusedRowHandle = selRows[0] + 1;
      }

      /// <summary>
      /// Removed parameters are unsubscribed and unregistered before they leave the list. The
      /// remaining parameters are then renumbered 1..n in list order, so removing B from A1, B2, C3
      /// gives A1, C2.
      /// </summary>
      private void btnRemoveParam_Click(object sender, EventArgs e)
      {
         int[] selRows = gridViewParam.GetSelectedRows();
         if (selRows == null)
         {
            return;
         }

         // Rows are removed bottom-up so the remaining handles still point at their parameters.
         List<int> sortedSelRows = new List<int>(selRows);
         sortedSelRows.Sort();
         sortedSelRows.Reverse();
         foreach (int rowHandle in sortedSelRows)
         {
            ParameterProperties param = (ParameterProperties)gridViewParam.GetRow(rowHandle);

            param.CommonUpdated -= ParameterPropertiesUpdated;
            UnregisterObject(param);
            properties.Parameters.Remove(param);
         }
         // Renumbering keeps ordinals contiguous, which the up/down buttons and the Find lookups
         // depend on.
         int i = 0;
         foreach (ParameterProperties param in properties.Parameters)
         {
            param.paramOrdinal = ++i;
         }
         properties.Parameters.Sort();
         gridViewParam.RefreshData();
      }

      /// <summary>
      /// A new parameter gets ordinal Count + 1, so it sorts last and its row is Count − 1.
      /// FocusedRowChanged is unhooked while the list grows and the data source may be bound, so
      /// the handler does not fire in between.
      /// </summary>
      private void btnAddParameter_Click(object sender, EventArgs e)
      {
         ParameterProperties parameterProperties = new ParameterProperties(this, true);
         parameterProperties.FunctionProperties = properties;
         parameterProperties.CommonUpdated += ParameterPropertiesUpdated;
         RegisterObject(parameterProperties);

         gridViewParam.FocusedRowChanged -= gridViewParam_FocusedRowChanged;
         parameterProperties.paramOrdinal = properties.Parameters.Count + 1;
         properties.Parameters.Add(parameterProperties);
         int newRow = properties.Parameters.Count - 1;

         if (gridParameter.DataSource == null)
            gridParameter.DataSource = properties.Parameters;
         gridViewParam.FocusedRowChanged += gridViewParam_FocusedRowChanged;
         gridViewParam.RefreshData();

         gridViewParam.ClearSelection();
         gridViewParam.SelectRow(newRow);
         // Setting FocusedRowHandle to the row already focused raises no event, so the handler is
         // called directly to update the buttons and the detail grid. The handler does not read
         // its event argument, so passing null is accepted.
         if (gridViewParam.FocusedRowHandle == newRow)
            gridViewParam_FocusedRowChanged(sender, null);
         else
            gridViewParam.FocusedRowHandle = newRow;
      }

      private void gridViewStateVar_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
      {
         propertyGridStateVar.Refresh();
      }

      /// <summary>
      /// Same rules as for parameters, using StateVarOrdinal and the state-variable count.
      /// </summary>
      private void gridViewStateVar_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
      {
         int[] selRows = gridViewStateVar.GetSelectedRows();
         if (selRows == null || selRows.Length == 0)
         {
            downStateVarButton.Enabled = false;
            upStateVarButton.Enabled = false;
            removeStateVarButton.Enabled = false;
            propertyGridStateVar.SelectedObject = null;
            propertyGridStateVar.Enabled = false;
            return;
         }
         removeStateVarButton.Enabled = true;

         List<int> sortedSelRows = new List<int>(selRows);
         sortedSelRows.Sort();

         StateVariableProperties firstSelectedStateVar = (StateVariableProperties)gridViewStateVar.GetRow(sortedSelRows[0]);
         StateVariableProperties lastSelectedStateVar = (StateVariableProperties)gridViewStateVar.GetRow(sortedSelRows[sortedSelRows.Count - 1]);
         upStateVarButton.Enabled = firstSelectedStateVar.StateVarOrdinal > 1;
         downStateVarButton.Enabled = lastSelectedStateVar.StateVarOrdinal < properties.StateVariables.Count;

         propertyGridStateVar.SelectedObject = firstSelectedStateVar;
         propertyGridStateVar.Enabled = true;
         propertyGridStateVar.Refresh();
      }
      /// <summary>
      /// Same steps as adding a parameter: the new state variable gets ordinal Count + 1, and the
      /// focus handler is unhooked while the list and data source change.
      /// </summary>
      private void addStateVarButton_Click(object sender, EventArgs e)
      {
         StateVariableProperties stateVariableProperties = new StateVariableProperties(this, true);
         stateVariableProperties.FunctionProperties = properties;
         stateVariableProperties.CommonUpdated += StateVariablePropertiesUpdated;
         RegisterObject(stateVariableProperties);

         gridViewStateVar.FocusedRowChanged -= gridViewStateVar_FocusedRowChanged;
         stateVariableProperties.StateVarOrdinal = properties.StateVariables.Count + 1;
         properties.StateVariables.Add(stateVariableProperties);
         int newRow = properties.StateVariables.Count - 1;

         if (gridStateVar.DataSource == null)
            gridStateVar.DataSource = properties.StateVariables;
         gridViewStateVar.FocusedRowChanged += gridViewStateVar_FocusedRowChanged;
         gridViewStateVar.RefreshData();

         gridViewStateVar.ClearSelection();
         gridViewStateVar.SelectRow(newRow);
         if (gridViewStateVar.FocusedRowHandle == newRow)
            gridViewStateVar_FocusedRowChanged(sender, null);
         else
            gridViewStateVar.FocusedRowHandle = newRow;
      }
      #endregion
   }
}
