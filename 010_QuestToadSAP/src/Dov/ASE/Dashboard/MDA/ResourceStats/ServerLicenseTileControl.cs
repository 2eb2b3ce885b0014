/*
 * Shows the rows of master..monLicense in a grid tile. Init registers the select text for ASE from
 * version 11.0.0 on the static Sql object. SetDataSource asks that object for the text matching
 * the tile's connection, runs it and returns a newly filled FastTable to the base grid control.
 * Because SetDataSource reads what Init registered, Init needs to run before any data is fetched.
 */
using System;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Dashboard;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats
{
    public class ServerLicenseTileControl : BaseGridViewTileControl
    {
        #region Member variables
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Static, so a single Sql object is shared by every instance of this tile, and text added
        /// by Init applies to all of them.
        /// </summary>
        private static readonly Sql SQLMonLicense =
                new Sql(typeof(ServerLicenseTileControl), "SQLMonLicense", "SQL for fetching data from master..monLicense table.");

        #region Constructor
        public ServerLicenseTileControl()
        {
            this.InitializeComponent();

            base.TileCaption = "Server License";
        }
        #endregion

        /// <summary>
        /// Registers the column list under the "ASE" key for servers from 11.0.0 upward.
        /// </summary>
        public static void Init() { SQLMonLicense.Add(
@"select 
Quantity,Name ,Edition,Type,Version,Status
,LicenseExpiry,GraceExpiry,LicenseID,Filter
,Attributes
from master..monLicense", @"ASE", @"11.0.0"); }

        #region Event and delegate handles
        private void ServerLicenseTileControl_Load(object sender, EventArgs e)
        {

        }
        #endregion

        protected override FastTable SetDataSource()
        {
            // Resolves the registered text against this tile's connection.
            String sql = SQLMonLicense.String(this.Connection, false);

            // A new table is created on each call, so rows from an earlier fetch are not carried
            // into the result.
            FastTable result = new FastTable();
            this.Connection.Adapter(sql).Fill(result);

            return result;
        }

        #region prg generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when it exists and disposal was explicit.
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
            this.SuspendLayout();
            // 
            // helpTopicProvider
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            // 
            // ServerLicenseTileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ServerLicenseTileControl";
            this.Load += new System.EventHandler(this.ServerLicenseTileControl_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
