/*
 * Builds a form that gathers trigger settings through one embedded control, checks them, and turns
 * them into a script that creates the trigger. Initialize hands the form's Trl to the control and,
 * outside design mode, points the control's editor at Trl's connection and parser schema.
 * GetScript first collects validation errors. If there are any, it returns a script holding only a
 * hint to use the error list. Otherwise it has an SASqlBuilder write the trigger statement and
 * returns that text as the script's notification. Every value is read fresh from the control on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Trigger {
   public class TriggerAddForm : BaseDoeForm {
      private IContainer components;
      private DoePageControl doePageControl_general;
      private TriggerAddControl triggerAddControl;

      public TriggerAddForm() {
         InitializeComponent();

         DatabaseType = Global.GetString("Trigger");
      }

      protected override void Initialize() {
         base.Initialize();
         // The control needs the same Trl as the form, and base.Initialize runs first so Trl is
         // ready here.
         triggerAddControl.Trl = Trl;

         // The editor is wired to a live connection and schema only at run time.
         if(!Global.InDesignMode) {
            triggerAddControl.EditControl.Connection = Trl.Connection;
            triggerAddControl.EditControl.SelectedDatabase = Trl.Parser.Schema;
         }
      }

      /// <summary>
      /// Each failed check adds its own ScriptError tied to the general page and the control, so
      /// several problems can be reported at once.
      /// </summary>
      private void CheckForErrors(ScriptInfo script) {
         string triggerName = triggerAddControl.TriggerName;
         string triggerFiringWhen = triggerAddControl.TriggerFiringWhen;
         string[] triggerFiringEvents = triggerAddControl.TriggerFiringEvents;
         List<string> updateColumnList = triggerAddControl.UpdateColumnList;
         string triggerLevel = triggerAddControl.TriggerLevel;
         string tableOwner = triggerAddControl.TableOwner;
         string tableName = triggerAddControl.TableName;
         bool updateColumns = triggerAddControl.UpdateColumns;

         // Only an exactly empty name fails here: a null or whitespace-only name passes this
         // check.
         if(string.Empty.Equals(triggerName)) {
            ScriptError error = new ScriptError(Global.GetString("Missing trigger name"), Global.GetString("You need to enter a trigger name"), doePageControl_general,
                  triggerAddControl, null);

            script.Errors.Add(error);
         }
         // UpdateColumns switches which rule applies. When it is off, at least one firing event is
         // needed; when it is on, at least one column is needed. For example, UpdateColumns on
         // with no events and no columns yields only the column error.
         if(triggerFiringEvents.Length == 0 && !updateColumns) {
            ScriptError error = new ScriptError(Global.GetString("Selecting at least 1 trigger firing event"), Global.GetString("Selecting at least 1 trigger firing event"), doePageControl_general,
                  triggerAddControl, null);

            script.Errors.Add(error);
         }
         if(updateColumnList.Count == 0 && updateColumns) {
            ScriptError error = new ScriptError(Global.GetString("Selecting at least 1 column for trigger"), Global.GetString("Selecting at least 1 column for trigger"), doePageControl_general,
                  triggerAddControl, null);

            script.Errors.Add(error);
         }
      }

      public override ScriptInfo GetScript() {
         ScriptInfo script = new ScriptInfo();

         // Validation runs before any SQL is built, so bad input never reaches the builder.
         CheckForErrors(script);

         var notify = new NotificationInfo(ObjectActivity.None, Trl);

         // On any error the script carries only this hint text and no SQL.
         if(script.Errors.Count > 0) {
            notify.Append(Global.GetString("-- Errors encountered generating script"));
            notify.Append("\n");
            notify.Append(Global.GetString("-- Select items in the error list to the left"));

            script.NotificationInfo.Add(notify);

            return script;
         }

         SASqlBuilder sql = new SASqlBuilder(Connection){Batch = true};

         string triggerName = triggerAddControl.TriggerName;
         string triggerFiringWhen = triggerAddControl.TriggerFiringWhen;
         string[] triggerFiringEvents = triggerAddControl.TriggerFiringEvents;
         string triggerLevel = triggerAddControl.TriggerLevel;
         string tableOwner = triggerAddControl.TableOwner;
         string tableName = triggerAddControl.TableName;
         string triggerComment = triggerAddControl.TriggerComment;
         bool updateColumns = triggerAddControl.UpdateColumns;
         List<string> updateColumnList = triggerAddControl.UpdateColumnList;

         // The column list is passed as an array even when UpdateColumns is off.
         sql.CreateIQOrSATrigger(triggerName, triggerFiringWhen, triggerFiringEvents, triggerLevel, tableName, tableOwner, triggerComment, triggerAddControl.TriggerBody,
            updateColumns, updateColumnList.ToArray());

         notify.Append(sql.ToString());
         script.NotificationInfo.Add(notify);

         return script;
      }

      protected override void Dispose(bool disposing) {
         // Owned components are released only on an explicit dispose, not during finalization.
         if(disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
         this.triggerAddControl = new Quest.Toad.SAP.Doe.SA.Trigger.TriggerAddControl();
         this.doePageControl_general.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // globalImageListManager
         // 
         this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
         // 
         // doePageControl_general
         // 
         this.doePageControl_general.Controls.Add(this.triggerAddControl);
         this.doePageControl_general.Description = null;
         this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
         this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
         this.doePageControl_general.ImageIndex = 44;
         this.doePageControl_general.Location = new System.Drawing.Point(123, 31);
         this.doePageControl_general.Name = "doePageControl_general";
         this.doePageControl_general.ShowLabel = false;
         this.doePageControl_general.ShowPage = true;
         this.doePageControl_general.Size = new System.Drawing.Size(412, 336);
         this.doePageControl_general.TabIndex = 0;
         this.doePageControl_general.Text = "General";
         // 
         // triggerAddControl
         // 
         this.triggerAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this.helpTopicProvider.SetHelpFile(this.triggerAddControl, "");
         this.helpTopicProvider.SetHelpTopic(this.triggerAddControl, "");
         this.triggerAddControl.Location = new System.Drawing.Point(0, 0);
         this.triggerAddControl.Name = "triggerAddControl";
         this.triggerAddControl.Size = new System.Drawing.Size(412, 336);
         this.triggerAddControl.TabIndex = 0;
         this.triggerAddControl.Trl = null;
         // 
         // TriggerAddForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(535, 398);
         this.Controls.Add(this.doePageControl_general);
         this.helpTopicProvider.SetHelpFile(this, "toad.chm");
         this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
         this.MinimumSize = new System.Drawing.Size(259, 188);
         this.Name = "TriggerAddForm";
         this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
         this.ShowSqlPage = true;
         this.Text = "Trigger adding";
         this.Controls.SetChildIndex(this.doePageControl_general, 0);
         this.doePageControl_general.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
