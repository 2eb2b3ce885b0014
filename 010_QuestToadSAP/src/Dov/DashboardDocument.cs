/*
 * A server dashboard document for Sybase, IQ and SQL Anywhere connections that shows three tiles:
 * server version, server configuration and database list. The base dashboard uses InitTileList to
 * get the tiles and CanHandle to decide whether this document applies to a connection.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Quest.Toad.Dashboard;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE.Dashboard;

namespace Quest.Toad.SAP.Dov
{
    public class DashboardDocument : BaseServerDashboardDocument
    {
        private IContainer components;
        public DashboardDocument()
        {
            InitializeComponent();

            Caption = "Server Dashboard";
        }

        /// <summary>
        /// Tiles are listed in display order. The version tile comes from a factory method, while
        /// the other two are built directly.
        /// </summary>
        protected override List<BaseTileInfoControl> InitTileList()
        {
            List<BaseTileInfoControl> result = new List<BaseTileInfoControl>();

            result.Add(ServerVersionInfoTileControl.CreateTileControl());
            result.Add(new ServerConfigurationTileControl());
            result.Add(new DatabaseListTileControl());
            return result;
        }

        public override bool CanHandle(IConnection connection)
        {
            // The result is true only when the connection's provider is one of these three
            // provider types.
            return connection.Provider is SybaseProvider || connection.Provider is IQProvider || connection.Provider is SQLAnywhereProvider;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "DashboardDocument";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
