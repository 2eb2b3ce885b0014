/*
 * Builds the SQL for adding an index through a form with one "General" page that holds a single
 * input control. Initialize hands the control the form's IsCreateLike flag and Trl object, and
 * HandleType accepts only CatalogStoreIndexTrl objects. GetScript first runs CheckForErrors. If
 * the index name is empty or no columns are chosen, it returns the errors and a short note instead
 * of SQL. Otherwise it reads the control's values into SASqlBuilder and returns the generated
 * statement as a notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.Util;
using Quest.Toad.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Notification;

namespace Quest.Toad.SAP.Doe.SA.CatalogStoreIndex
{
	/// <summary>
	/// Summary description for AddCatalogStoreIndexForm.
	/// </summary>
	public class AddCatalogStoreIndexForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
                /// <summary>
                /// The page that each ScriptError points to, so selecting an error leads the user
                /// back to this page.
                /// </summary>
                private Quest.Toad.Doe.Base.DoePageControl doePageControl_general;
                /// <summary>
                /// Holds every input that CheckForErrors and GetScript read: the name, table,
                /// owner, dbspace, columns and the unique and clustered flags.
                /// </summary>
                private AddCatalogStoreIndexControl indexAddOnCatalogStoreTableControl;
                
                /// <summary>
                /// Creates a new instance.
                /// </summary>
                public AddCatalogStoreIndexForm()
                {
                    DatabaseType = Global.GetString("Catalog Index");
                    this.InitializeComponent();
                }//end of AddCatalogStoreIndexForm


                /// <summary>
                /// Returns true if this instance should handle the provided TRL object.
                /// </summary>
                protected override bool HandleType(ITrl trl)
                {
                    // The is test also accepts types derived from CatalogStoreIndexTrl.
                    return trl is CatalogStoreIndexTrl;
                }//end of HandleType

                /// <summary>
                /// Initializes this instance.
                /// </summary>
                protected override void Initialize()
                {
                    base.Initialize();
                    // The designer leaves IsCreateLike false and Trl null on the control, so it
                    // only gets the form's real values here, after base.Initialize has run.
                    this.indexAddOnCatalogStoreTableControl.IsCreateLike = this.IsCreateLike;
                    this.indexAddOnCatalogStoreTableControl.Trl = Trl;
                }//end of Initialize

		
		/// <summary>
		/// Adds one ScriptError per problem and checks both cases, so a missing name and an empty
		/// column list give two errors. It changes only script.Errors.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			string strIndexName = this.indexAddOnCatalogStoreTableControl.IndexName;
		  string[] indexColumnNames = this.indexAddOnCatalogStoreTableControl.IndexColumnNames;

                  // Only an exactly empty name counts as missing; a null or whitespace-only name
                  // does not add this error.
                  if (string.Empty.Equals(strIndexName))
                  {
                      //Missing index name
                      string strTitle = Global.GetString("Missing index name");
                      string strMessage = Global.GetString("You need to enter a index name");
                      ScriptError scriptError = new ScriptError(strTitle,strMessage,doePageControl_general,this.indexAddOnCatalogStoreTableControl,null);
                      script.Errors.Add(scriptError);
                  }

                  // The title and the message use the same text.
                  if (indexColumnNames.Length == 0)
                  {
                      //Selecting table columns for adding index
                      string strTitle = Global.GetString("Selecting table columns for adding index");
                      string strMessage = Global.GetString("Selecting table columns for adding index");
                      ScriptError scriptError = new ScriptError(strTitle, strMessage, this.doePageControl_general, this.indexAddOnCatalogStoreTableControl, null);
                      script.Errors.Add(scriptError);
                  }
		}
		
        /// <summary>
        /// Returns the object's script to execute for the current properties on the 
        /// object. Note that this never returns null.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);
            // Created before the error check so both paths add the same notification object to the
            // script.
            NotificationInfo notification = new NotificationInfo(ObjectActivity.Unknown, this.Trl);

            //if any errors...
            if (script.Errors.Count > 0)
            {
                // The error path sends the user to the error list and returns without any SQL,
                // because the builder is never reached.
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script; 
            }//end of if

            /* Use string buffer to build code that will 
				 * be inserted into the Script tab of the doe   */
            SASqlBuilder sqlBuilder = new SASqlBuilder(base.Connection);
            sqlBuilder.Batch = true;
            string strIndexName = this.indexAddOnCatalogStoreTableControl.IndexName;
            string strTableName = this.indexAddOnCatalogStoreTableControl.IndexTableName;
            string strTableOwner = this.indexAddOnCatalogStoreTableControl.IndexTableOwner;
            string strDBSpace = this.indexAddOnCatalogStoreTableControl.IndexDBSpaceName;
            string[] indexColumnNames = this.indexAddOnCatalogStoreTableControl.IndexColumnNames;
            bool indexUnique = this.indexAddOnCatalogStoreTableControl.Unique;
            bool indexClustered = this.indexAddOnCatalogStoreTableControl.Clustered;
            // Every value comes from the control as it is now; the seventh argument is passed as
            // null.
            sqlBuilder.CreateIQOrSAIndexOnCatalogTable(strIndexName, indexUnique, indexClustered, strTableName, strTableOwner, indexColumnNames, null, strDBSpace);
            // The builder's ToString gives the statement text that GetScript returns as the
            // script.
            notification.Append(sqlBuilder.ToString());
            script.NotificationInfo.Add(notification);
            return script;
        }//end if GetScript

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null unless the designer fills it, so it is checked before
			// disposal; base.Dispose still runs in every case.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
                    this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
                    this.indexAddOnCatalogStoreTableControl = new AddCatalogStoreIndexControl();
                    this.doePageControl_general.SuspendLayout();
                    ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
                    this.SuspendLayout();
                    this.globalImageListManager.SetGlobalImages(this.toolTip, null);
                    // 
                    // doePageControl_general
                    // 
                    this.doePageControl_general.Controls.Add(this.indexAddOnCatalogStoreTableControl);
                    this.doePageControl_general.Description = null;
                    this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
                    this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
                    this.doePageControl_general.ImageIndex = 44;
                    this.doePageControl_general.Location = new System.Drawing.Point(123, 31);
                    this.doePageControl_general.Name = "doePageControl_general";
                    this.doePageControl_general.ShowLabel = false;
                    this.doePageControl_general.ShowPage = true;
                    this.doePageControl_general.Size = new System.Drawing.Size(501, 367);
                    this.doePageControl_general.TabIndex = 7;
                    this.doePageControl_general.Text = "General";
                    // 
                    // indexAddOnCatalogStoreTableControl
                    // 
                    this.indexAddOnCatalogStoreTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.helpTopicProvider.SetHelpFile(this.indexAddOnCatalogStoreTableControl, "");
                    this.helpTopicProvider.SetHelpTopic(this.indexAddOnCatalogStoreTableControl, "");
                    this.indexAddOnCatalogStoreTableControl.IsCreateLike = false;
                    this.indexAddOnCatalogStoreTableControl.Location = new System.Drawing.Point(0, 0);
                    this.indexAddOnCatalogStoreTableControl.Name = "indexAddOnCatalogStoreTableControl";
                    this.indexAddOnCatalogStoreTableControl.Size = new System.Drawing.Size(501, 367);
                    this.indexAddOnCatalogStoreTableControl.TabIndex = 0;
                    this.indexAddOnCatalogStoreTableControl.Trl = null;
                    // 
                    // AddCatalogStoreIndexForm
                    // 
                    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                    this.ClientSize = new System.Drawing.Size(624, 429);
                    this.Controls.Add(this.doePageControl_general);
                    this.helpTopicProvider.SetHelpFile(this, "toad.chm");
                    this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
                    this.MinimumSize = new System.Drawing.Size(600, 400);
                    this.Name = "AddCatalogStoreIndexForm";
                    this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
                    this.ShowSqlPage = true;
                    this.Text = "Catalog Index Add Form";
                    this.Controls.SetChildIndex(this.doePageControl_general, 0);
                    this.doePageControl_general.ResumeLayout(false);
                    ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
                    this.ResumeLayout(false);

		}//end of InitializeComponent
		#endregion
	}//end of class AddCatalogStoreIndexForm
}//end of namespace
