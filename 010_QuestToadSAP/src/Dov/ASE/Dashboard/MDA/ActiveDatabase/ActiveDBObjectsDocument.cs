/*
 * Defines a three-level model of a database, its objects and their columns, where each child holds
 * a back-reference to its parent, plus a dashboard document of tiles about active database
 * objects. InitTileList fixes the tile size and returns an open-databases tile and an open-objects
 * tile, adding a partitions tile only for servers at version 15.0.0 or later. CanHandle accepts a
 * connection only when its provider is Sybase and the MDA configuration check passes.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Dashboard;
using Quest.Toad.Db;
using Quest.Toad.SAP.Actions;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ActiveDatabase
{
    public class ActiveDataBase
    {
        #region Properties
        public string Name { get; set; }
        public List<ActiveObject> ActiveObjects { get; set; }
        #endregion
    }

    public class ActiveObject
    {
        #region Properties
        public string Name { get; set; }
        public List<ActiveColumn> Columns { get; set; }
        /// <summary>
        /// Back-reference to the owning database, separate from that database's ActiveObjects list,
        /// so code that adds an object needs to set both to keep them consistent.
        /// </summary>
        public ActiveDataBase Parent { get; set; }


        #endregion
    }


    public class ActiveColumn
    {
        /// <summary>
        /// Sets all three properties in one step; the parameterless constructor below leaves Name,
        /// Value and Parent null.
        /// </summary>
        public ActiveColumn(String name, Object value, ActiveObject parent)
        {
            this.Name = name;
            this.Value = value;
            this.Parent = parent;
        }
        public ActiveColumn() { }

        #region Properties
        public ActiveObject Parent { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
        #endregion
    }



    public class ActiveDBObjectsDocument : BaseServerDashboardDocument
    {
        #region Member variables
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        public ActiveDBObjectsDocument()
        {
            InitializeComponent();

            Caption = "Active database objects";
        }
        #endregion

        protected override List<BaseTileInfoControl> InitTileList()
        {
            // Both dimensions are set before the tile list is built, giving this document 500 by
            // 500 tiles.
            this.TileWidth = 500;
            this.TileHeight = 500;

			var tiles = new List<BaseTileInfoControl>
			{
				OpenDBTileControl.CreateTileControl() as BaseTileInfoControl,
				OpenObjectsTileControl.CreateTileControl() as BaseTileInfoControl
			};

			// Version gate for the partitions tile: a 12.5.4 server gets two tiles, while a 15.0.2
			// server gets three.
			if (Connection.Version >= new DatabaseVersion(15, 0, 0))
			{
				tiles.Add(OpenPartitionsTileControl.CreateTileControl() as BaseTileInfoControl);
			}

			return tiles;
        }


        #region Interface implementation as dashboard
        public override bool CanHandle(IConnection connection)
        {
            // Because && short-circuits, the MDA configuration check runs only for Sybase
            // connections.
            return connection.Provider is SybaseProvider && PerformMDACheck.CheckMDAConfiguration();
        }
        #endregion

        #region prg generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is null when the designer added no components, so it is
            // disposed only if present.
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
            // ActiveDBObjectsDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ActiveDBObjectsDocument";
            this.Size = new System.Drawing.Size(799, 594);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
