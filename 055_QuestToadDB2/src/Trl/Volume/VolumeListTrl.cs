/*
 * Lists the volume IDs of one DB2 for z/OS storage group. It binds the group name taken from the
 * node's location as the SGNAME parameter of a catalog query. Init must run before any instance is
 * built, because each constructor copies the static query into Sql. Results appear in a grid whose
 * single column is captioned as the name, and a "*" volume is rewritten to the SMS-managed
 * caption.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Volume
{
	internal sealed class VolumeListTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		private static Sql sqlVolumeList;


		public VolumeListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlVolumeList;
			// The storage group name parsed from the location fills the single ? placeholder in
			// the query.
			Parameters = new object[] { parser.DatabaseObject };
		}


		public VolumeListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}


		public static void Init()
		{
			sqlVolumeList = new Sql(
				typeof(VolumeListTrl),
				"VolumeList",
				"Volume List",
				@"SELECT VOLID FROM SYSIBM.SYSVOLUMES WHERE SGNAME = ?
				   ORDER BY 1 FOR FETCH ONLY WITH UR",
				"DB2ZOS", "8.1"
			);
		}


		#region ITrl Implementations

		public override string Name
		{
			get { return DB2Captions.Volumes; }
		}

		#endregion


		#region BaseSqlTrl Overrides

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}


		/// <summary>
		/// Reuses the previous control when it is already a grid, so moving between lists keeps one
		/// control and only rebinds it to this node.
		/// </summary>
		protected override Control GetControl(Control previous)
		{
			BaseGridViewControl ctrl;
			if (previous is BaseGridViewControl)
			{
				ctrl = (BaseGridViewControl)previous;
			}
			else
			{
				ctrl = new BaseGridViewControl();
			}
			ctrl.Trl = this;
			return ctrl;
		}


		protected override void SetColumnCaptions(FastTable table)
		{
			TrlUtil.SetColumnCaption(table, "VOLID", DB2Captions.Name);
		}


		protected override void ReplaceRowValue(FastTable table)
		{
			foreach (FastRow row in table.Rows)
			{
				// Only an exact "*" is replaced; every other volume ID stays as returned.
				if ((String)row["VOLID"] == "*")
				{
					row["VOLID"] = DB2Captions.SMSManaged;
				}
			}
		}


		#region ITrlHelpTopic Members

		/// <summary>
		/// Currently, there is no VLP for this DataSet List, it's always 'TS90.chm' based
		/// </summary>
		public string HelpTopic
		{
			get
			{
				return @"Storage_Groups\zOS_Storage_Groups.htm";
			}
		}


		/// <summary>
		/// Currently, there is no VLP for this DataSet List, it's always 'TS90.chm' based
		/// </summary>
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}


		#endregion ITrlHelpTopic Members

		#endregion
	}
}
