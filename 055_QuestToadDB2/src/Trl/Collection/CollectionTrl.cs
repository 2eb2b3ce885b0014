/*
 * Represents one package collection. Its children are a privileges list, a dependency node and
 * script history. The privileges list reads SYSRESAUTH for the collection and splits USEAUTH into
 * CREATE and PACKADM columns by qualifier. After the query, CollectionGrantsQueryDone condenses
 * the rows, renames captions and replaces the grant codes. The dependency lists are delegated to a
 * new CollectionDependencyTrl on each call. Init must run before the grants list queries.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Autonomous;
using Quest.Toad.DB2.DB;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Collection
{
	public sealed class CollectionTrl : DB2ObjectTrl, ITrlDependencies
	{
		static private Sql sqlCollectionGrants;

		public CollectionTrl(string trl, IConnection conn) : base(trl, conn) 
		{
			TrlParser tp = new TrlParser(trl);
			// The description is the Collections label followed by the collection name.
			this.Description = string.Format(Common.GlobalString.Collections + " {0}",Name);
			this.OnlyMemory = false;
			ImageIndex = BaseTrl.iiParameterSet;
		}

		protected internal override TrlCollection CreateTlrCollection() {
		    TrlCollection collection = new TrlCollection(new ITrl[] {
		        CreateCollectionGrantsTrl(this.Location + "/PRIVILEGE", Connection, Description),
          		new CollectionDependencyTrl(this.Location + "/DEPENDENCY", Connection),
		        DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection)
          		});
			return collection;
		}
    
	    public override bool InSchema {get { return false; }}
	                                        
		static public void Init()
		{
		    sqlCollectionGrants = new Sql(typeof(CollectionTrl), "ShowCollectionAuth", "Show Collection Auth",
		        strCollectionGrants, "DB2ZOS", "8.1");
		}

		static public ITrl CreateCollectionGrantsTrl(string uri, IConnection conn, string description) 
		{
			// The grid comes from CreateGrantsGridControl, and child nodes come from
			// ObjectGrantsViewControl.
			ShowListTrl trl = new ShowListTrl(uri, conn,
				new ShowTrlCallback(CreateGrantsGridControl),
				new CreateTrlCallback(ObjectGrantsViewControl.CreateChildTrl));
			trl.Sql = sqlCollectionGrants;
			trl.Name = Common.GlobalString.Grants;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			// The only parameter is the collection name parsed from the grants node's own
			// location. It fills the NAME = ? filter.
			trl.Parameters = new object[]{trl.Parser.DatabaseObject};
			trl.QueryDone += new EventHandler(CollectionGrantsQueryDone);
			return trl;
		}

		static public Control CreateGrantsGridControl(ShowTrl trl, Control oldControl) {
			// Grants grids cannot open in the report designer or table browser, and the navigator
			// panel is hidden. CreateSimpleGridControl applies the same settings to a simple grid.
			ObjectGrantsViewControl grid = (ObjectGrantsViewControl)ObjectGrantsViewControl.CreateControl(trl, oldControl);
			grid.Grid.AllowOpenInReportDesigner = false;
			grid.Grid.AllowOpenInTableBrowser = false;
			grid.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
			return grid;
		}

		static public Control CreateSimpleGridControl(ShowTrl trl, Control oldControl) {
			SimpleGridViewControl grid = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);
			grid.Grid.AllowOpenInReportDesigner = false;
			grid.Grid.AllowOpenInTableBrowser = false;
			grid.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
			return grid;
		}

		static public void CollectionGrantsQueryDone( object sender, EventArgs e )
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if(table == null)
				return;
			// Rows are condensed and committed before captions are renamed and the CREATE and
			// PACKADM values are replaced.
			DBUtil.CondenseGrants(table, true);
			table.AcceptChanges();

			FastUtil.RenameCaption(table, "GRANTEE", DB2Captions.Grantee);
			FastUtil.RenameCaption(table, "GRANTOR", DB2Captions.Grantor);
			FastUtil.RenameCaption(table, "CREATE",  DB2Captions.CreateIn);
			FastUtil.RenameCaption(table, "PACKADM", DB2Captions.PackageAdministration);

		    string[] strings = new string[] {"CREATE","PACKADM"};
		    DBUtil.ReplaceGrant(table, strings);
		}

 		protected override object EncapsulateData(object data) {
 			return new AccessObjectCache(this, data);
 		}

	    public TrlCollection GetDependUses() {
	        // A fresh dependency node is created at the DEPENDENCY location on every call, so
	        // nothing is cached between calls.
	        return new CollectionDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUses();
	    }

	    public TrlCollection GetDependUsedBy() {
	        return new CollectionDependencyTrl(this.Location + "/DEPENDENCY", this.Connection).GetDependUsedBy();
	    }

		/// <summary>
		/// A grant with QUALIFIER 'PACKADM' and USEAUTH 'Y' gives CREATE ' ' and PACKADM 'Y'. Any
		/// other qualifier puts USEAUTH under CREATE and a blank under PACKADM.
		/// </summary>
		private static string strCollectionGrants =
@"SELECT Distinct SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, 
          CASE QUALIFIER 
            WHEN 'PACKADM' 
              THEN ' '
            ELSE USEAUTH 
          END AS CREATE,
          CASE QUALIFIER
            WHEN 'PACKADM'
              THEN USEAUTH
            ELSE ' '
          END AS PACKADM
        FROM SYSIBM.SYSRESAUTH
        WHERE NAME = ? AND OBTYPE = 'C'
        ORDER BY GRANTEE, GRANTOR
 				FOR FETCH ONLY with UR";
	}
}
