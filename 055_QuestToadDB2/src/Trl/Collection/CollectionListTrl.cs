/*
 * Lists every DB2 for z/OS package collection as the top-level Collections node and turns each row
 * into a CollectionTrl. The query takes collection IDs both from packages and from resource grants
 * of type 'C', so a collection with grants but no packages still appears. Init must set the static
 * query before any node is built. Filtering uses CollectionFilterInfo against a WHERE clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Merrill;
using Quest.Toad.Util;
using Quest.Toad.Util.Output;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Production.DatabaseDocument;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Queries;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.Collection
{
	public sealed class CollectionListTrl : DB2FilteredSqlTrl, ITrlType, ITrlImages, ITrlHelpTopic, ITrlExtraColumnsAvailable {
		private readonly int imageIndex;
		private static Sql sqlCollections;

		public CollectionListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
		{
			// Takes the shared query set up by Init. It stays null if Init has not run.
			Sql = sqlCollections;
			Description =  Common.GlobalString.Collections;
			imageIndex = iiParameterSet;
		}

		public CollectionListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn){}

		static public void Init()
		{
		    sqlCollections = new Sql(typeof(CollectionListTrl), "ShowPackageCollections", "Show Package Collections",
		        strCollections, "DB2ZOS", "8.1");
		}

		public override string Name
		{
			get { return Common.GlobalString.Collections; }
		}

		protected override object EncapsulateData(object data) {
			return new FilterLiveCache(this, data);
		}

		protected override ITrl CreateTrl(FastRow row )
		{
			// Row column 0 is the collection name with trailing blanks removed. For example, "C1
			// " becomes "C1". The schema gets a fixed literal because collections are not in a
			// schema.
			TrlParser p = new TrlParser(this);
		    p.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
			p.DatabaseObject = row[0].ToString().TrimEnd();
			return new CollectionTrl(p.ToString(), this.Connection);
		}
		
		#region ITrlType Members

		bool ITrlType.InSchema { get { return false; } }
		string ITrlType.ParentDescription { get { return null; } }
		#endregion

		#region ITrlImages Members

		public string SubFolder { get { return null; } }

		public int ImageIndex { get { return imageIndex; } }
		public int SelectedImageIndex { get { return imageIndex; } }
		public int StateImageIndex { get { return -1; } }

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic { get { return "94"; } }

		public string HelpFile { get { return "TS90.chm"; } }

		#endregion

		public override Type FilterInfoType { get { return typeof(Filter.CollectionFilterInfo); } }
		protected override string FilterString { get { return "WHERE"; } }

		/// <summary>
		/// Each package row counts 1 and each grant row counts 0, so SUM(Pkg) is the package count.
		/// For example, three packages and one grant give Packages = 3, and a grant alone gives 0.
		/// The filter marker sits before GROUP BY, so filtering applies to individual rows. GROUP
		/// BY and SUM lie between the Count markers.
		/// </summary>
		private static string strCollections =
"WITH collections (Name, Pkg) AS (" +
"(SELECT SYSIBM.RTRIM(COLLID) AS Name, 1 AS Pkg FROM SYSIBM.SYSPACKAGE)" +
" UNION ALL" +
"(SELECT SYSIBM.RTRIM(Name) AS Name, 0 AS Pkg FROM SYSIBM.SYSRESAUTH WHERE OBTYPE = 'C')" +
")" +
" SELECT {{Count(Start)}} Name, SUM(Pkg) AS Packages {{Count(End)}}" +
" FROM collections" +
" {{Filter}}" +
" {{Count(Start)}}" +
" GROUP BY Name" +
" {{Count(End)}}" +
" FOR FETCH ONLY WITH UR";

    public List<TrlExtraColumn> ExtraColumnsAvailable
    {
      get
      {
        var extras = new List<TrlExtraColumn>();
        // Offers a single optional Package Count column.
        extras.Add(new SimpleExtraColumn(Global.GetString("Package Count"), "1", false));
        return extras;
      }
    }
  }
}
