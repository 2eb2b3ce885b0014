using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Filter;
using Quest.Toad.Cache;

using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.Synonym
{
	/// <summary>
	/// Lists all the synonyms in a schema
	/// </summary>
	public sealed class SynonymListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlListSource, ITrlHelpTopic, ITrlTypeExtended, ITrlExtraColumnsAvailable
	{
		/// <summary>The TRL type of the list (DB2ObjectTypeInfo.Synonym).</summary>
		public const string TYPE = DB2ObjectTypeInfo.Synonym;

		static private Sql sqlSynonymListAll;

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="parser"></param>
		/// <param name="conn">The connection to use</param>
		public SynonymListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			// Schema present means the per-schema list with the schema as its one parameter;
			// absent means the all-schemas query with no parameters.
			if (Parser.Schema != null)
			{
				Parameters = new object[] { parser.Schema };
				Sql = CommonSql.ListSynonyms;
				Description = Global.GetString("Synonyms {0}", parser.Schema);
			}
			else
			{
				Sql = sqlSynonymListAll;
			}
		}

		/// <summary>
		/// Creates a trl with a trl string
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="conn"></param>
		public SynonymListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// Initializes the static objects.
		/// </summary>
		public static void Init()
		{
			// Appends the DB2ZOS 8.1 text to the shared CommonSql.ListSynonyms, which the
			// per-schema constructor uses; the Count markers let the ORDER BY be dropped when only
			// counting.
			Quest.Toad.Db.CommonSql.ListSynonyms.Add("select {{Count(Start)}} name, SYSIBM.RTRIM(creator) as creator, SYSIBM.RTRIM(tbcreator) as tbcreator, "
			                                         +
			                                         "tbname {{Count(End)}} from sysibm.syssynonyms where creator = ? {{Filter}} {{Count(Start)}} order by name " +
			                                         " {{Count(End)}} for fetch only with UR", "DB2ZOS", "8.1");
			sqlSynonymListAll =
				new Sql(typeof(SynonymListTrl), "SynonymListAll", "List synonyms for all schemas",
				        "select {{Count(Start)}} name, SYSIBM.RTRIM(creator) as creator, SYSIBM.RTRIM(tbcreator) as tbcreator,"
				        + " tbname {{Count(End)}} from sysibm.syssynonyms {{Filter}} {{Count(Start)}} order by creator, name " +
				        " {{Count(End)}} for fetch only with UR", "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Create a trl from the current row
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			SynonymTrl trl = null;

			// In the all-schemas list each row's creator (column 1) is added before its name
			// (column 0), so the child location names both schema and synonym.
			if (Parser.Schema == null)
			{
				trl =
					new SynonymTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()),
					               Connection);
				trl.ShowSchema = true;
			}
			else
			{
				trl =
					new SynonymTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
			}

			return trl;
		}

		/// <summary>
		/// Text string to inserted into the applicable sql
		/// </summary>
		protected override string FilterString
		{
			get
			{
				// The filter follows the existing WHERE in the per-schema query, but starts the
				// WHERE clause in the all-schemas query, which has none.
				if (Parser.Schema == null)
					return "WHERE";
				else
					return "AND";
			}
		}

		/// <summary>
		/// The name to display on this TRL tab
		/// </summary>
		public override string Name
		{
			get { return Global.GetString("Synonyms"); }
		}

		/// <summary>
		/// image index of image to display with pluralizer
		/// </summary>
		public int ImageIndex
		{
			get { return (int)Common.DB2Images.Synonym; }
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


		#region ITrlListSource Members

		/// <summary>
		/// Whether this TRL acts as a list source
		/// </summary>
		public bool Sources
		{
			get { return true; }
		}

		/// <summary>
		/// The caption of the list
		/// </summary>
		public string Caption
		{
			get { return Name; }
		}

		/// <summary>
		/// The location of a deeper TRL, if any
		/// </summary>
		public string DeeperTrlLocation
		{
			get { return null; }
		}

		#endregion


		#region ITrlHelpTopic Members

		/// <summary>
		/// The help topic (see core resources) to go to when help is invoked
		/// </summary>
		public string HelpTopic
		{
			get { return "95"; }
		}

		/// <summary>
		/// The help file identifier
		/// </summary>
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion


		#region ITrlTypeExtended Members

		/// <summary>
		/// Returns the type of the Filter class used to filter the list of this type of Trl
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				// Only DB2ZOS connections get the synonym-specific filter; every other type falls
				// back to the base filter class.
				if (Connection.Type == "DB2ZOS")
				{
					return typeof(SynonymFilterInfo);
				}
				else
				{
					return base.FilterInfoType;
				}
			}
		}

		#endregion

		/// <summary>
		/// Encapsulates the data of the TRL in an IFilterCache implementation, if applicable
		/// </summary>
		/// <param name="data">The data of the TRL to be encapsulated</param>
		/// <returns>The encapsulated TRL data</returns>
		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}

		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Returns whether the TRL is available in a given schema or not
		/// </summary>
		/// <param name="schema">The schema to check</param>
		/// <returns>Whether the TRL is available in that schema</returns>
		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		/// <summary>
		/// Returns whether the TRL supports being used without a schema specified
		/// </summary>
		public bool SupportsAllSchemas
		{
			get { return true; }
		}

		/// <summary>
		/// Returns whether the TRL requires schema information to operate or if it is optional
		/// </summary>
		public bool InSchema
		{
			get { return true; }
		}

		/// <summary>
		/// The description of the top Trls that the TRL is related to
		/// </summary>
		public string ParentDescription
		{
			get { return null; }
		}

		/// <summary>
		/// The sub folder to put the TRL under if it doesn't have any top Trls
		/// </summary>
		public string SubFolder
		{
			get { return null; }
		}

		/// <summary>
		/// Returns whether this TRL supports column category lookup
		/// </summary>
		public bool SupportsColumnCategories
		{
			get { return false; }
		}

		/// <summary>
		/// The extra columns that can be shown for this TRL
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
				// The strings "1" to "3" match the creator, tbcreator and tbname column positions
				// of the list queries, with name at 0.
				columns.Add(new SimpleExtraColumn(GlobalString.Creator, "1", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Base Creator"), "2", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Base Name"), "3", false));
				return columns;
			}
		}

		#endregion
	}
}
