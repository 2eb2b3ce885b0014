using System;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Gui;
using Quest.Toad.Communication;
using Quest.Toad.Db.Syntax;
using Quest.Toad.Controls;
using Quest.Toad.Formatting;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;

using Quest.Toad.Parser;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Doe.SA.Controls;

namespace Quest.Toad.SAP.Doe.SA.Procedure {
   public sealed class ProcedureEditForm : SybaseBaseDoeForm {
      private ProcedureProperties _properties;
      private ProcedureParameterCollection _originalParameters;
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Constructor for the create and edit constructors to call.
      /// </summary>
      public ProcedureEditForm() {
         this.InitializeComponent();
         base.DatabaseType = Global.GetString( "Procedure" );
      }

      private void CheckForErrors( ScriptInfo script ) {
         if( string.IsNullOrEmpty( this.nameControl.ObjectName ) ) {
            ScriptError error = new ScriptError( Global.GetString( "Missing procedure name" ), Global.GetString( "You need to enter a trigger name" ), this.doeGeneral, nameControl.NameControl , null );
            script.Errors.Add( error );
         }

         if( string.IsNullOrEmpty( this.procedureEditControl.Editor.Text ) ) {
            ScriptError error = new ScriptError( Global.GetString( "Missing procedure SQL" ), Global.GetString( "You need to enter a trigger SQL" ), this.doeGeneral, procedureEditControl, null );
            script.Errors.Add( error );
         }
      }

      protected override void Initialize() {
         this.nameControl.Trl = base.Trl;
         this.parametersControl.Trl = base.Trl;

         this._properties = new ProcedureProperties( base.Trl );
         parametersControl.ParameterCollection = _properties.Parameters;
         this.procedureEditControl.SelectedDatabase = base.Trl.Parser.Schema;
         this.procedureEditControl.Connection = base.Trl.Connection;
         this.livePropertyGrid1.SelectedObject = _properties;

         if( this.IsAlter || this.IsCreateLike ) {
            this.nameControl.ObjectName = IsAlter ? _properties.Name : "";
            this.nameControl.ObjectSchema = base.Trl.Parser.Schema;
            this.nameControl.ObjectOwner = base.Trl.Parser.Extra[0];
            this.nameControl.Enabled = !this.IsAlter;
            this.procedureEditControl.Editor.Text = this._properties.Body;
            this._originalParameters = (ProcedureParameterCollection)_properties.Parameters.Clone();

            if( this.IsCreateLike ) {
               this.nameControl.ObjectName = nameControl.ObjectName + Global.GetString("");
            }
         }

         base.Initialize();
      }

      protected override bool HandleType( ITrl trl ) {
         if( trl.Connection == this.Connection && trl.Parser.Type == "STOREDPROC" && !string.IsNullOrEmpty( trl.Parser.DatabaseObject ) )
            return true;

         return false;
      }

      public override ScriptInfo GetScript() {
         ScriptInfo script = new ScriptInfo();
         this.CheckForErrors( script );
         NotificationInfo notify = new NotificationInfo( ObjectActivity.None, base.Trl );

         if( script.Errors.Count > 0 ) {
            notify.Append( Global.GetString( "-- Errors encountered generating script" ) );
            notify.Append( "\n" );
            notify.Append( Global.GetString( "-- Select items in the error list to the left" ) );
            script.NotificationInfo.Add( notify );
            return script;
         }

         if( this.IsCreate || this.IsCreateLike ) {
            var sqlBuilder = new SASqlBuilder( base.Connection ) { Batch = true };
            if (this._properties.Dialect == DialectEnum.TSQL ) {
               sqlBuilder.CreateProcedureTSQL(this.nameControl.ObjectName, this.nameControl.ObjectOwner,
                  this._properties, this.parametersControl.ParameterCollection, this.procedureEditControl.Editor.Text, false);
            } else {
               sqlBuilder.CreateProcedureWatcom(this.nameControl.ObjectName, this.nameControl.ObjectOwner,
                  this._properties, this.parametersControl.ParameterCollection, this.procedureEditControl.Editor.Text, false);
            }
            
            notify.Append( sqlBuilder.ToString() );
            script.NotificationInfo.Add( notify );

         } else { 
            this.GetAlterScript( script );
         }

         return script;
      }

      private void GetAlterScript( ScriptInfo si ) {
         var sqlBuilder = new SASqlBuilder( base.Connection ) { Batch = true };
         NotificationInfo notify = new NotificationInfo( ObjectActivity.Recreate, base.Trl );

         if( !this.IsProcedureChanged() ) {
            notify.Append( Global.GetString( "-- No changes detected" ) );
         } else {
            if (this._properties.Dialect == DialectEnum.TSQL) {
               sqlBuilder.CreateProcedureTSQL(this.nameControl.ObjectName, this.nameControl.ObjectOwner,
                  this._properties, this.parametersControl.ParameterCollection, this.procedureEditControl.Editor.Text , true);
            } else {
               sqlBuilder.CreateProcedureWatcom(this.nameControl.ObjectName, this.nameControl.ObjectOwner,
                  this._properties, this.parametersControl.ParameterCollection, this.procedureEditControl.Editor.Text, true);
            }
            sqlBuilder.Append(GrantStatement(base.Trl));
            notify.Append( sqlBuilder.ToString() );
         }
         si.NotificationInfo.Add( notify );
      }

      private bool IsProcedureChanged() {
         IParser parser = ( this.Trl.Connection != null ) ? ( ( Connection ) this.Trl.Connection ).Parser : ParserShell.CreateParser;

         if( SqlFormatter.FormatText( parser, this.procedureEditControl.Editor.Text ) != SqlFormatter.FormatText( parser, this._properties.Body ) ||
             this._properties.recompile != this._properties.Recompile ||
             this._properties.comment.Replace("\r", "") != this._properties.ProcedureComments.Replace("\r","") ||
             this._properties.Owner != this.nameControl.ObjectOwner) {
            return true;
         }

         if (this._properties.Dialect != this._properties.OriginalDialect) {
            return true;
         }

         if (this._originalParameters.Count != this._properties.Parameters.Count) {
            return true;
         }

         foreach (var param in this._originalParameters) {
            var currentParam = this._properties.Parameters.Where( x => x.ParameterName == param.ParameterName ).FirstOrDefault();
            if (currentParam != null) {
               if (!param.Equals(currentParam)) {
                  return true;
               }
            } else {
               return true;
            }
         }

         foreach (var param in this._properties.Parameters) {
            var originalParam = this._originalParameters.Where(x => x.ParameterName == param.ParameterName).FirstOrDefault();
            if (originalParam != null) {
               if (!param.Equals(originalParam)) {
                  return true;
               }
            } else {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Create the grant sql statement
      /// </summary>
      /// <param name="trl"></param>
      public string GrantStatement(ITrl trl) {
         StringBuilder textStructure = new StringBuilder();
         if (trl is ProcedureTrl) {
             ITrl items = ((ProcedureTrl)trl).ProcedurePermissions;
             var table = ((Trl.SybaseShowTrlNoCache)items).FastTable;
             foreach (FastRow row in table.Rows) {
                /* Check for comments and grant */

                if (string.IsNullOrEmpty(textStructure.ToString()) && !string.IsNullOrEmpty(GetSAGrantScript("EXECUTE", row, false))) {
                   textStructure.AppendLine("/***** Grants *****/");
                }
                
                textStructure.AppendLine( this.GetSAGrantScript( "EXECUTE", row, false ) );
                textStructure.AppendLine(base.Connection.BatchTerminator);
            }
         }
         return textStructure.ToString();
      }

      /// <summary>
      /// Get sql grant
      /// </summary>
      /// <param name="permissionName"></param>
      /// <param name="row"></param>
      /// <param name="withGrant"></param>
      /// <returns></returns>
      string GetSAGrantScript(string permissionName, FastRow row, bool withGrant) {
            StringBuilder textStructure = new StringBuilder();
            if (withGrant){
                textStructure.AppendFormat("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\" with grant option", permissionName, EscapeIdentifier(row["owner"]), EscapeIdentifier(row["name"]), EscapeIdentifier(row["user_name"]));
            }else{
                textStructure.AppendFormat("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\"", permissionName, EscapeIdentifier(row["owner"]), EscapeIdentifier(row["name"]), EscapeIdentifier(row["user_name"]));
            }

            return textStructure.ToString();
      }

      private static string EscapeIdentifier(object value) {
            return Convert.ToString(value).Replace("\"", "\"\"");
      }

      #region Method Dispose

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         if( disposing && ( components != null ) ) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcedureEditForm));
         this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
         this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
         this.procedureEditControl = new Quest.Toad.Editor.EditorControl();
         this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
         this.livePropertyGrid1 = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
         this.queryLabel = new Quest.Toad.Controls.ToadLabel();
         this.nameControl = new Quest.Toad.SAP.Doe.SA.Controls.NameDatabaseOwnerControl();
         this.doeParameterPage = new Quest.Toad.Doe.Base.DoePageControl();
         this.parametersControl = new Quest.Toad.SAP.Doe.SA.Procedure.ProcedureParameterEditControl();
         this.doeGeneral.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
         this.bottomPanel.SuspendLayout();
         this.doeParameterPage.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // globalImageListManager
         // 
         this.globalImageListManager.SetGlobalImages(this.toolTip, null);
         // 
         // doeGeneral
         // 
         this.doeGeneral.Controls.Add(this.bottomPanel);
         this.doeGeneral.Controls.Add(this.queryLabel);
         this.doeGeneral.Controls.Add(this.nameControl);
         resources.ApplyResources(this.doeGeneral, "doeGeneral");
         this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
         this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
         this.doeGeneral.ImageIndex = 44;
         this.doeGeneral.Name = "doeGeneral";
         this.doeGeneral.ShowLabel = false;
         this.doeGeneral.ShowPage = true;
         // 
         // bottomPanel
         // 
         resources.ApplyResources(this.bottomPanel, "bottomPanel");
         this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.bottomPanel.Controls.Add(this.procedureEditControl);
         this.bottomPanel.Controls.Add(this.collapsibleSplitter1);
         this.bottomPanel.Controls.Add(this.livePropertyGrid1);
         this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
         this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
         this.bottomPanel.Name = "bottomPanel";
         // 
         // procedureEditControl
         // 
         this.procedureEditControl.AllowDrop = true;
         this.procedureEditControl.AutoList = true;
         resources.ApplyResources(this.procedureEditControl, "procedureEditControl");
         this.procedureEditControl.EditorForm = null;
         this.procedureEditControl.Encoding = null;
         this.helpTopicProvider.SetHelpFile(this.procedureEditControl, "");
         this.helpTopicProvider.SetHelpTopic(this.procedureEditControl, "");
         this.procedureEditControl.HighlightDateRangeLabels = false;
         this.procedureEditControl.HighPerformanceMode = false;
         this.procedureEditControl.Name = "procedureEditControl";
         this.procedureEditControl.ReadOnly = false;
         this.procedureEditControl.ReplaceContentOnFileDrop = false;
         this.procedureEditControl.UseGlobalSettings = false;
         // 
         // collapsibleSplitter1
         // 
         this.collapsibleSplitter1.AnimationDelay = 20;
         this.collapsibleSplitter1.AnimationStep = 20;
         this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
         this.collapsibleSplitter1.ControlToHide = this.livePropertyGrid1;
         resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
         this.collapsibleSplitter1.ExpandParentForm = false;
         this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
         this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
         this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
         this.collapsibleSplitter1.Name = "collapsibleSplitter1";
         this.collapsibleSplitter1.TabStop = false;
         this.collapsibleSplitter1.UseAnimations = false;
         this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
         // 
         // livePropertyGrid1
         // 
         resources.ApplyResources(this.livePropertyGrid1, "livePropertyGrid1");
         this.helpTopicProvider.SetHelpFile(this.livePropertyGrid1, "");
         this.helpTopicProvider.SetHelpTopic(this.livePropertyGrid1, "");
         this.livePropertyGrid1.Name = "livePropertyGrid1";
         this.livePropertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.livePropertyGrid1.ToolbarVisible = false;
         // 
         // queryLabel
         // 
         resources.ApplyResources(this.queryLabel, "queryLabel");
         this.globalImageListManager.SetGlobalImages(this.queryLabel, null);
         this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
         this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
         this.queryLabel.Name = "queryLabel";
         // 
         // nameControl
         // 
         resources.ApplyResources(this.nameControl, "nameControl");
         this.helpTopicProvider.SetHelpFile(this.nameControl, "");
         this.helpTopicProvider.SetHelpTopic(this.nameControl, "");
         this.nameControl.Name = "nameControl";
         this.nameControl.NameLabel = "Name:";
         this.nameControl.ObjectName = "";
         this.nameControl.ObjectOwner = "";
         this.nameControl.ObjectSchema = "";
         this.nameControl.OwnerLabel = "Owner:";
         this.nameControl.SchemaLabel = "Database:";
         this.nameControl.ShowDatabase = true;
         this.nameControl.ShowName = true;
         this.nameControl.ShowOwner = true;
         // 
         // doeParameterPage
         // 
         this.doeParameterPage.Controls.Add(this.parametersControl);
         resources.ApplyResources(this.doeParameterPage, "doeParameterPage");
         this.helpTopicProvider.SetHelpFile(this.doeParameterPage, "");
         this.helpTopicProvider.SetHelpTopic(this.doeParameterPage, "");
         this.doeParameterPage.ImageIndex = 44;
         this.doeParameterPage.Name = "doeParameterPage";
         this.doeParameterPage.ShowLabel = false;
         this.doeParameterPage.ShowPage = true;
         // 
         // parametersControl
         // 
         this.parametersControl.Connetion = null;
         resources.ApplyResources(this.parametersControl, "parametersControl");
         this.helpTopicProvider.SetHelpFile(this.parametersControl, "");
         this.helpTopicProvider.SetHelpTopic(this.parametersControl, "");
         this.parametersControl.Name = "parametersControl";
         this.parametersControl.Trl = null;
         // 
         // ProcedureEditForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.doeParameterPage);
         this.Controls.Add(this.doeGeneral);
         this.helpTopicProvider.SetHelpFile(this, "toad.chm");
         this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
         this.Name = "ProcedureEditForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeParameterPage});
         this.ShowSqlPage = true;
         this.Controls.SetChildIndex(this.doeGeneral, 0);
         this.Controls.SetChildIndex(this.doeParameterPage, 0);
         this.doeGeneral.ResumeLayout(false);
         this.doeGeneral.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
         this.bottomPanel.ResumeLayout(false);
         this.doeParameterPage.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);

      }
      #endregion
      #endregion

      private DoePageControl doeGeneral;
      private DoePageControl doeParameterPage;
      private DevExpress.XtraEditors.PanelControl bottomPanel;
      private ToadLabel queryLabel;
      private NameDatabaseOwnerControl nameControl;
      private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
      private LivePropertyGrid livePropertyGrid1;
      private EditorControl procedureEditControl;
      private ProcedureParameterEditControl parametersControl;
   }
}
