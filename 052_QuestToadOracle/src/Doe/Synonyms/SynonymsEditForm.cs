/*
 * Runs the create-synonym editor page. A property grid holds the search settings, Find loads
 * matching objects into the add/edit control, and GetScript turns that control's rows into CREATE
 * SYNONYM statements. Initialize must run first: it creates the shared CreateSynonymProperties,
 * sets its default schemas and wires the bulk public/private buttons. Validation stops at the
 * first bad row, and each valid row becomes its own NotificationInfo carrying one statement.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;
using OracleScheme = Quest.Toad.Oracle.OracleScheme;
using DoeUtils = Quest.Toad.Oracle.Doe.Utils.DoeUtils;

using ToadGlobal = Quest.Toad.Util.Global;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
   internal sealed partial class SynonymsEditForm : Quest.Toad.Doe.BaseDoeForm
   {
      /// <summary>
      /// Shared by the property grid, the Find search and the script builder, so a schema edited in
      /// the grid is the one both the search and the generated statements use.
      /// </summary>
      private CreateSynonymProperties _createSynProperties;

      public SynonymsEditForm()
      {
         InitializeComponent();
      }

      protected override bool HandleType(ITrl trl)
      {
         // Accepts only trls on this form's connection that are either kind of synonym list.
         return (trl.Connection == this.Connection && (trl is Quest.Toad.Oracle.Trl.Synonyms.SynonymListTrl || trl is Quest.Toad.Oracle.Trl.Synonyms.PublicSynonymListTrl));
      }

      protected override void Initialize()
      {
         _createSynProperties = new CreateSynonymProperties(Connection);
         TrlParser parser = new TrlParser(Trl);
         string lastSchema;
         // For a public-synonym trl the object schema is forced to PUBLIC and the synonym schema
         // comes from the connection's last schema. Otherwise both start as the trl's own schema.
         if (Trl is Quest.Toad.Oracle.Trl.Synonyms.PublicSynonymListTrl)
         {
            parser.Schema = "PUBLIC";
            lastSchema = Connection.LastSchema;
         }
         else
         {
            lastSchema = parser.Schema;
         }

         DatabaseType = Quest.Toad.Db.ToadObjectType.Synonym.ToString();

         _createSynProperties.SynonymSchema = Quest.Toad.Oracle.Doe.Utils.DoeUtils.CreateSchemaTrl(Trl, lastSchema);
         _createSynProperties.ObjectSchema = Quest.Toad.Oracle.Doe.Utils.DoeUtils.CreateSchemaTrl(Trl, parser.Schema);

         propertyGridObjectSearch.SelectedObject = _createSynProperties;

         // The bulk buttons start disabled and are switched by SynonymsQuantityChanged as rows are
         // added or removed.
         this.btnPrivateAll.Enabled = this.btnPublicAll.Enabled = false;

         this.collapsibleSplitter.BackColor = this.pnlSynAddEditControl.BackColor;
         this.synonymAddEditControl.SplitterBackColor = this.pnlSynAddEditControl.BackColor;
         synonymAddEditControl.SynonymsQuantityChanged += new SynonymsQuauntityChangedEventDelegate(SynonymsQuantityChanged);
         btnPrivateAll.Click += new EventHandler( btnPrivateAll_Click);
         btnPublicAll.Click += new EventHandler(btnPublicAll_Click);
      }

      public override ScriptInfo GetScript()
      {
         FastTable rowColl = synonymAddEditControl.SynonymsList;
         ScriptInfo script = new ScriptInfo();

         // An empty list yields an empty script with no errors, and any validation error yields no
         // statements at all.
         if (rowColl.Rows.Count == 0)
         {
            return script;
         }

         CheckForErrors(script.Errors, rowColl);

         if (script.Errors.Count > 0)
         {
            return script;
         }

         // With more than one row, each statement gets a trailing newline.
         bool multiple = rowColl.Rows.Count > 1;

         foreach (FastRow row in rowColl.Rows)
         {
            NotificationInfo notificationInfo = CreateNotificationInfo(row);
            notificationInfo.Append(CreateSynonymCommand(row, multiple));

            script.NotificationInfo.Add(notificationInfo);
         }

         return script;
      }

      #region Event handlers

      private void btnFind_Click(object sender, EventArgs e)
      {
         Cursor cur = this.Cursor;
         try
         {
            this.Cursor = Cursors.WaitCursor;

            FastTable dt = SynonymUtils.FindDataBaseObjects(_createSynProperties, Trl, Connection);
            // The table is named after the searched schema before the control loads it.
            dt.TableName = _createSynProperties.ObjectSchema.Name;

            synonymAddEditControl.LoadDataBaseObjects(dt, _createSynProperties.ObjectTypeString);
         }
         finally
         {
            // The previous cursor is restored in finally, even if the search throws.
            this.Cursor = cur;
         }
      }

      void btnPublicAll_Click(object sender, EventArgs e)
      {
         synonymAddEditControl.MakeAllPublic();
      }

      void btnPrivateAll_Click(object sender, EventArgs e)
      {
         synonymAddEditControl.MakeAllPrivate();
      }

      void SynonymsQuantityChanged(SynonymAddEditControl sender, EventArgs e)
      {
         // Buttons turn on above one synonym and off below one. A count of exactly one leaves them
         // as they were. For example, going from 2 to 1 keeps them enabled.
         if (sender.SunonymsQuantity > 1 && !this.btnPrivateAll.Enabled && !this.btnPublicAll.Enabled)
         {
            this.btnPrivateAll.Enabled = this.btnPublicAll.Enabled = true;
            return;
         }

         if (sender.SunonymsQuantity < 1 && this.btnPrivateAll.Enabled && this.btnPublicAll.Enabled)
         {
            this.btnPrivateAll.Enabled = this.btnPublicAll.Enabled = false;
         }
      }

      #endregion

      #region Helper methods

      private string CreateSynonymCommand(FastRow row, bool multiple)
      {
         // Worked: a public row gives "CREATE PUBLIC SYNONYM name FOR owner.object;", and a
         // private row puts the SynonymSchema name and a dot before the name. Owner and object
         // pass through QuoteSql, but the synonym name is appended as stored.
         StringBuilder sb = new StringBuilder("CREATE ");
         if ((bool)row["MakePublic"])
         {
            sb.Append("PUBLIC ").Append("SYNONYM ");
         }
         else
         {
            sb.Append("SYNONYM ").Append(DoeUtils.SchemaName(_createSynProperties.SynonymSchema)).Append(".");
         }

         sb.Append((string)row["SynonymName"]);
         sb.Append(" FOR ").Append(DoeUtils.QuoteSql((string)row["Owner"])).Append(".").Append(DoeUtils.QuoteSql((string)row["Object"])).Append(";");

         if (multiple)
         {
            sb.Append("\n");
         }

         return sb.ToString();
      }

      private NotificationInfo CreateNotificationInfo(FastRow row)
      {
         string synonymName = DoeUtils.DataRowFieldToString(row, "SynonymName");
         string objectSchema = DoeUtils.DataRowFieldToString(row, "Owner");
         string objectName = DoeUtils.DataRowFieldToString(row, "Object");
         bool isPublic = (bool)row["MakePublic"];

         NotificationInfo ret = SynonymUtils.CreateSynonymNotificationInfo(Connection, ObjectActivity.Create,
                     _createSynProperties.SynonymSchema.Name, synonymName, isPublic, objectSchema, objectName);

         return ret;
      }

      /// <summary>
      /// Adds at most one error, because it returns at the first row with an empty name or with a
      /// name that needs quoting when WarnUserAboutQuoting answers Yes. Any other answer lets that
      /// name pass.
      /// </summary>
      private void CheckForErrors(ScriptErrorCollection errors, FastTable rowColl)
      {
         foreach (FastRow row in rowColl.Rows)
         {
            string synName = row["SynonymName"].ToString();
            if (String.IsNullOrEmpty(synName))
            {
               errors.Add(new ScriptError(ToadGlobal.GetString("Missing name"), ToadGlobal.GetString("You must specify synonym name"),
                  this.doePageSynonym, this.synonymAddEditControl, string.Empty));
               return;
            }

            if (!Quest.Toad.Oracle.OracleScheme.MayNameBeUsedWithoutQuoting(synName) &&
               Quest.Toad.Oracle.OracleScheme.WarnUserAboutQuoting(synName) == DialogResult.Yes)
            {
               errors.Add(new ScriptError(ToadGlobal.GetString("Synonum Name {0} needs qouting", synName),
                                          ToadGlobal.GetString("Synonum name can not be used in SQL statement without qouting"),
                                          this.doePageSynonym, this.synonymAddEditControl, string.Empty));
               return;
            }
         }
      }

      #endregion
   }
}
