/*
 * Builds the ASE partition tabs. Each factory makes a ShowTrl with a location path, a display
 * name, SQL from PartitionListTrl and positional parameters, and hands it a control callback that
 * later shows the result. Table and index partition lists share one grid control, whose rows
 * become PartitionTrl objects through CreatePartitionTrl. The properties tab uses a vertical
 * property view. The key, type and main-partition trls pass no control callback. In each array the
 * parameter order must match the placeholders of the SQL it is paired with.
 */
using System.Text;
using System.Resources;
using System.Data;
using System.Windows.Forms;


using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SqlSyntax;
using Quest.FastData;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Partition;
using Quest.Toad.Dov;




namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class PartitionInfoTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(trl, oldControl);

            // Clearing first leaves only the General category added below, whatever the control
            // held before.
            ctl.Categories.Clear();
            ctl.Fields.Clear();

            VerticalGridCategory catGen = ctl.Categories.Add(Global.GetString("General"));
            ctl.DefaultCategory = catGen;

            ctl.Trl = trl;
            return ctl;
        }

        public static ITrl CreateTrl(PartitionTrl partitionTrl, IConnection conn)
        {
            // The location is the partition's own location plus a suffix, so a location L gives
            // L/PARTITIONINFO.
            ShowTrl trl = new ShowTrl(partitionTrl.Location + "/PARTITIONINFO", conn, CreateControl);
            trl.Name = Global.GetString("Properties");

            trl.Sql = PartitionListTrl.ListTablePartitions;
            // Parameters are the parser's schema first, then the partition name.
            trl.Parameters = new object[] { partitionTrl.Parser.Schema, partitionTrl.Name };

            return trl;
        }

        public static ITrl CreatePartitionTrl(ITrl parent, FastRow row)
        {
            // Starts empty, so a null first column still yields a PartitionTrl with an empty name
            // instead of failing on ToString.
            string name = string.Empty;

            if (row[0] != null)
                name = row[0].ToString();

            // The child takes its schema and connection from the parent trl, and its third
            // argument is null.
            PartitionTrl trl = new PartitionTrl(parent.Parser.Schema, name, null, parent.Connection);

            return trl;
        }

        /// <summary>
        /// Shared by the table and index partition lists; each grid row is turned into a child trl
        /// by CreatePartitionTrl.
        /// </summary>
        public static Control CreateTablePartitionControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl, CreatePartitionTrl);
            // The grid binds directly to the query result held in trl.Data.
            ctl.Grid.DataSource = trl.Data;
            ctl.Trl = trl;

            return ctl;
        }

        public static ITrl CreateTablePartitionTrl(TableTrl tableTrl, IConnection conn)
        {
            // Here the path includes the table name, so location L and table T give
            // L/T/PARTITIONS.
            ShowTrl trl = new ShowTrl(tableTrl.Location + "/" + tableTrl.Name + "/PARTITIONS", conn, CreateTablePartitionControl);
            trl.Name = Global.GetString("Partitions"); ;

            trl.Sql = PartitionListTrl.ListTablePartitions;
            // Order is table name, then Parser.Extra[0]; Extra needs at least one element or
            // indexing it throws.
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };

            return trl;
        }

        public  static ITrl CreateIndexPartitionTrl(IndexTrl index, IConnection conn)
        {
            ShowTrl trl = new ShowTrl(index.Location + "/" + index.Name + "/PARTITIONS", conn, CreateTablePartitionControl);
            trl.Name = Global.GetString("Partitions");

            trl.Sql = PartitionListTrl.ListIndexPartitions;
            // The index query is keyed by the owning table's name and owner plus the index name,
            // all read from IndexData and the index trl.
            trl.Parameters = new object[] { index.IndexData.TableName, index.IndexData.TableOwner, index.Name };

            return trl;
        }



		public static ITrl CreatePartitionKeyTrl(TableTrl tableTrl, IConnection conn)
		{
			ShowTrl trl = new ShowTrl(tableTrl.Location + "/" + tableTrl.Name + "/PARTITIONKEY", conn, null);
			// InvalidateCache is called here and in CreatePartitionTypeTrl, but not in
			// CreateMainPartition.
			trl.InvalidateCache();
			trl.Name = Global.GetString("PartitionKey");

			trl.Sql = PartitionListTrl.PartitionKey;
			// The same table ID fills both parameter positions of the PartitionKey query.
			trl.Parameters = new object[] { tableTrl.TableData.TableID, tableTrl.TableData.TableID };

			return trl;
		}


		public static ITrl CreatePartitionTypeTrl(TableTrl tableTrl, IConnection conn)
		{
			ShowTrl trl = new ShowTrl(tableTrl.Location + "/" + tableTrl.Name + "/PARTITIONTYPE", conn, null);
			trl.InvalidateCache();
			trl.Name = Global.GetString("PartitionType");

			trl.Sql = PartitionListTrl.PartitionType;
			// PartitionType takes the table ID alone.
			trl.Parameters = new object[] { tableTrl.TableData.TableID };

			return trl;
		}



		public static ITrl CreateMainPartition(TableTrl tableTrl, IConnection conn)
		{
			ShowTrl trl = new ShowTrl(tableTrl.Location + "/" + tableTrl.Name + "/MAINPARTITION", conn, null);
			trl.Name = Global.GetString("Main Partition");

			trl.Sql = PartitionListTrl.ObjectMainPartitionName;
			// Order is Parser.Extra[0] first, then the table name, so each array follows its own
			// query's placeholder order.
			trl.Parameters = new object[] {tableTrl.Parser.Extra[0], tableTrl.Name };

			return trl;
		}


    }
}
