/*
 * Shows the properties of one materialized query table by running a catalog query keyed on the
 * table name and schema taken from the parsed TRL. CreateMQTablePropertiesTrl hands the same query
 * to a ShowListTrl, which renders it through ObjectInfoViewControl.CreateControl, so both paths
 * use whatever Init stored in sqlMQTableProperties.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;


namespace Quest.Toad.DB2.Trl.MQTable
{
	public sealed class MQTablePropertiesTrl : SqlTrl
	{

		public MQTablePropertiesTrl(string trl, TrlParser parser, IConnection conn)
			:base(trl, conn)
		{
			// Order matters: the object name binds the first ? (TabName or V.Name) and the schema
			// binds the second (TabSchema or V.Creator).
			this.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
			this.Sql = sqlMQTableProperties;
		}
		public MQTablePropertiesTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// Parses the uri separately to get the same two parameters, and names the result with the
		/// shared properties caption instead of creating an MQTablePropertiesTrl.
		/// </summary>
		public static ITrl CreateMQTablePropertiesTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl trl = new ShowListTrl(uri, conn, new ShowTrlCallback(ObjectInfoViewControl.CreateControl), null);
			TrlParser parser = new TrlParser(uri);
			trl.Sql = sqlMQTableProperties;
			trl.Name = GlobalString.Properties;
			trl.Parameters = new object[] {parser.DatabaseObject, parser.Schema};

			return trl;
		}

		private static Sql sqlMQTableProperties;

		public static void Init()
		{
			// Only "DB2" and "DB2ZOS" texts at 8.1 are registered. The z/OS text trims remarks
			// with rtrim and, through the left outer join, keeps view rows that have no matching
			// SysTables row.
			sqlMQTableProperties = new Sql(
				typeof(MQTablePropertiesTrl),
				"MQTableProperties",
				"MQ Table Properties",
				@"
select TabName, TabSchema, Definer, 
       TBSpace, Index_TBSpace, Long_TBSpace,  
       Create_Time, 
       Stats_Time, 
       Type, 
       Refresh, 
       Const_Checked,
       Locksize, 
       DataCapture, 
       Volatile,
       Append_Mode,
       Compression, 
       DropRule, 
       Log_Attribute,
       Pctfree,
       Remarks,
       PARTITION_MODE
  from SysCat.Tables  
 where TabName = ? and TabSchema = ? 
   for fetch only with UR",
				"DB2", "8.1");

			sqlMQTableProperties.Add(
				@"
select sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator,
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       Check, 
       sysibm.rtrim(PathSchemas) as pathschemas,
       V.Type,
       Refresh,
       Enable,
       Maintenance,
       Refresh_Time,
       Isolation,
       T.DataCapture,
       T.Auditing,
       Signature,
       T.ClusterType,
       T.CreatedTS,
       T.AlteredTS,
       V.RelCreated, 
       V.App_Encoding_CCSID,
       sysibm.rtrim(T.Remarks) as remarks
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Name = ? and V.Creator = ?	and SeqNo IN (0, 1)
   for fetch only with UR",
				"DB2ZOS", "8.1");
		}

		public override string Name
		{
			get { return GlobalString.MQTableProperties; }
		}

		/// <summary>
		/// Each child is built from the trimmed, encoded name in the first column, appended to this
		/// TRL's Location.
		/// </summary>
		protected override ITrl CreateTrl(FastData.FastRow row)
		{
			return new MQTableTrl(Location + "/" + 
				TrlParser.Encode(row[0].ToString().TrimEnd()),
				Connection);
		}
	}
}
