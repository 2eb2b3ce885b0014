/*
 * A server dashboard document that supplies lock tiles: normal and deadlock tiles for every
 * server, plus a timeout tile on newer versions. It accepts a connection only when its provider is
 * Sybase and the MDA configuration check passes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.Dashboard;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE.Dashboard.MDA;
using Quest.FastData;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA
{
	/// <summary>
	/// Summary description for LockDashboardDocument.
	/// </summary>
	public class LockDashboardDocument : BaseServerDashboardDocument
	{
		private System.ComponentModel.IContainer components;

		public LockDashboardDocument()
		{
			InitializeComponent();

			this.Name = "Monitoring Lock";
			
		}

        protected override List<BaseTileInfoControl> InitTileList()
        {
            List<BaseTileInfoControl> tileList = new List<BaseTileInfoControl>();

            tileList.Add( new LockTitleControl( LockType.NormalLock ) );
            tileList.Add( new LockTitleControl( LockType.DeadLock ) );

            // The timeout tile is added for versions above 15.0.3, except 15.5, which is excluded
            // both as 15.5 and as 15.5.0.
            if ( Connection.Version > new DatabaseVersion( 15,0,3 )
                && Connection.Version != new DatabaseVersion( 15 , 5 )
                && Connection.Version != new DatabaseVersion( 15, 5, 0 ) )
            {
                tileList.Add( new LockTitleControl( LockType.TimeOutLock ) );
            }

            return tileList;
        }
		public override bool CanHandle( IConnection connection )
		{
            // && short-circuits, so the MDA configuration check runs only for Sybase connections.
            return connection.Provider is SybaseProvider
                && 
                Quest.Toad.SAP.Actions.PerformMDACheck.CheckMDAConfiguration();
		}

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

		#region InitializeComponent		
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// 
			// LockDashboardDocument
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion	

        #endregion
	}
}
