/*
 * Shows master..monState as a property view tile. Init registers a select-all query for ASE from
 * 11.0.0 on a static Sql object. The constructor passes that object to the base property view. The
 * Load handler then calls RefreshData, so the first fetch happens when the control loads rather
 * than when it is constructed.
 */
using System;
using Quest.Toad.Dashboard;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats
{
    public class ServerStateTileControl : BasePropertyViewTileControl
    {
        #region Member variables
        private System.ComponentModel.IContainer components;
        #endregion
        /// <summary>
        /// Static and shared by every instance, so Init's registration serves all of them.
        /// </summary>
        private static readonly Sql SQLMonState =
                new Sql(typeof(ServerStateTileControl), "SQLMonState", "SQL for fetching data from monState table.");

        #region Constructor
        /// <summary>
        /// The cast to object[] selects the base constructor overload that takes a parameter array,
        /// and null passes no query parameters.
        /// </summary>
        public ServerStateTileControl() : base(SQLMonState, (object[])null)
        {
            this.InitializeComponent();

            base.TileCaption = "Server State";
        }
        #endregion

        /// <summary>
        /// Because the query uses select *, the properties shown follow whatever columns the
        /// server's monState returns.
        /// </summary>
        public static void Init() { SQLMonState.Add(
@"select * from master..monState",

@"ASE", @"11.0.0"); }

        #region Event and delegate handles
        private void ServerStateTileControl_Load(object sender, EventArgs e)
        {
            // Fetches data once the control is loaded, after InitializeComponent has attached this
            // handler.
            RefreshData();
        }
        #endregion

        #region prg generated code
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
            this.SuspendLayout();
            // 
            // helpTopicProvider
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            // 
            // ServerStateTileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ServerStateTileControl";
            this.Load += new System.EventHandler(this.ServerStateTileControl_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
