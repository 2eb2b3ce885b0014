/*
 * A server dashboard document for MDA resource statistics. It offers itself only when the
 * connection's provider is SybaseProvider and the MDA configuration check passes. It builds its
 * tiles in a fixed order: server state, then server license on version 15.0.0 and later, then
 * network I/O.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Dashboard;
using Quest.Toad.SAP.Actions;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.RsourceStats
{
    public class MDAResourceStatsDashboardDocument : BaseServerDashboardDocument
    {
        private System.ComponentModel.IContainer components = null;

        public MDAResourceStatsDashboardDocument()
        {
            InitializeComponent();
            this.Caption = "MDA Resource Stats";
        }

        protected override List<BaseTileInfoControl> InitTileList()
        {
            List<BaseTileInfoControl> result = new List<BaseTileInfoControl>();
            result.Add(new ResourceStats.ServerStateTileControl());
            // 15.0.0 itself counts, so servers at that version or newer get three tiles and older
            // ones get two.
            if (this.Connection.Version >= new Toad.Db.DatabaseVersion(15, 0, 0))
            {
                result.Add(new ResourceStats.ServerLicenseTileControl());
            }
            result.Add(new ResourceStats.NetworkIOTileControl());
            return result;
        }

        public override bool CanHandle(Toad.Db.IConnection connection)
        {
            // The provider type test comes first, and && skips the MDA configuration check for any
            // other provider.
            return (connection.Provider is SybaseProvider && PerformMDACheck.CheckMDAConfiguration());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MDAResourceStatsDashboardDocument";
            this.Size = new System.Drawing.Size(653, 396);
            this.ResumeLayout(false);
        }
    }
}
