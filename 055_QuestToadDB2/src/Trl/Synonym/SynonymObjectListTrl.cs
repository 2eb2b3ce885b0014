using System.Data;

using TrlParser = Quest.Toad.Trl.TrlParser;
using Quest.FastData;
using Quest.Toad.Util;

using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Synonym
{
	/// <summary>
	/// A TRL object that returns the list of objects that the synonyms link to in a given schema
	/// </summary>
	public sealed class SynonymObjectListTrl : SqlTrl, ITrlImages
	{
		static private Sql sqlSynonymTargetList;


		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="trl">The trl string to use</param>
		/// <param name="parser">The parser object to use</param>
		/// <param name="conn">The connection to use</param>
		public SynonymObjectListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			Parameters = new object[] { parser.Schema };
			Sql = sqlSynonymTargetList;
			Description = Global.GetString("Synonym Objects {0}", parser.Schema);
		}

		/// <summary>
		/// Constructor to use for backwards compatibility reasons
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="conn"></param>
		public SynonymObjectListTrl(string trl, Db.Connection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// The name to display on this TRL tab
		/// </summary>
		public override string Name
		{
			get { return Global.GetString("Synonym Objects"); }
		}

		/// <summary>
		/// Init
		/// </summary>
		public static void Init()
		{
			sqlSynonymTargetList =
				new Sql(typeof(SynonymObjectListTrl), "Synonym Objects", "Synonym Objects",
				        "select sysibm.rtrim(Name) as name, type from sysibm.systables where creator = ? and Type in ('A', 'V', 'T', 'M') "
				        +
				        "order by name for fetch only with UR",
				        "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Create trls for the refferred objects
		/// </summary>
		/// <param name="row">The row wiht reference information</param>
		/// <returns>
		/// Create trls for the refferred objects
		/// </returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			string aType = row["TYPE"].ToString();

			switch (aType)
			{
				case "A":
					return new DB2.Trl.Alias.AliasTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
				case "V":
					return new DB2.Trl.View.ViewTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
				case "M":
					return new DB2.Trl.MQTable.MQTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
				default:
					// Both 'T' and any type not matched above become a table node.
					return new DB2.Trl.Table.TableTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
			}
		}

		/// <summary>
		/// image index of image to display with pluralizer
		/// </summary>
		public int ImageIndex
		{
			get { return (int)Common.DB2Images.Table; }
		}

		/// <summary>
		/// image index of image to display next to pluralizer when selected
		/// </summary>
		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		/// <summary>
		/// image index of image to display in the knob
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}
	}
}
