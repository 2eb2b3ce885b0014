/*
 * Lists the packages of one DB2 for z/OS collection from SYSIBM.SYSPACKAGE, leaving out rows whose
 * TYPE is 'T', and turns each row into a child PackageTrl. The static Init registers the query,
 * and each constructor copies it into the instance, so Init has to run before any instance is
 * built. The constructor binds the collection name from the parsed trl to the single query
 * parameter. CreateTrl then builds each child's path from the row's collection, name, consistency
 * token and version. Fetched data is wrapped in a FilterLiveCache, and the filter info type, image
 * and help topic are chosen by connection type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Dov.Table;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Trl;

using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Package
{
    /// <summary>
    /// Class that handles Schema Packages retrieval from a database based on the schema
    /// </summary>
    public sealed class CollectionPackageListTrl : DB2FilteredSqlTrl, ITrlType, ITrlExtraColumnsAvailable, ITrlImages, ITrlHelpTopic
    {
        /// <summary>
        /// Set to 236 only on z/OS connections; on any other connection it keeps the default 0.
        /// </summary>
        private readonly int imageIndex;

        #region Constructors

        public CollectionPackageListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // On other connection types none of Parameters, Description, Sql or the image are set
            // here, so the base class defaults stay in place.
            if (conn.Type == DB2.DB.Common.DB2ZOS)
            {
                // The only element binds to the single "COLLID = ?" placeholder, so the parsed
                // schema part of the trl is used as the collection id.
                Parameters = new object[] { parser.Schema };
                Description = string.Format(GlobalString.Packages + " {0}", parser.Schema);
                Name = GlobalString.Packages;
                // Copies the static statement built by Init; if Init has not yet run, the field is
                // still null and null is assigned.
                Sql = sqlCollectionPackages;
                imageIndex = 236;
            }
        }

        public CollectionPackageListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
		{
			
		}


		/// <summary>
		/// Initialise static class members
		/// </summary>
		public static void Init()
		{
			// Registers the query for DB2 for z/OS connections under a key and a caption, together
			// with the version string "8.1".
			sqlCollectionPackages = new Sql(typeof(CollectionPackageListTrl), 
				                             "ShowCollectionPackages", "User defined packages by collection",
                                             strCollectionPackages, DB2.DB.Common.DB2ZOS, "8.1");
		}
		#endregion Constructors


        public static string ParserType
        {
            get { return strCollectionPackageType; }
        }

		public override string Name
		{
			get { return GlobalString.Packages; }
		}


        #region Overrides

        /// <summary>
        /// Builds one child per result row, reading columns by the aliases in the query; row[4] is
        /// REMARKS, the fifth item in the select list.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            TrlParser parser = new TrlParser(this);
            parser.Type = "PACKAGE";
            // The collection id goes in the parser's Schema slot, so the child is addressed by
            // collection and package name.
            parser.Schema = row["COLLID"].ToString().TrimEnd();
            parser.DatabaseObject = row["NAME"].ToString().TrimEnd();
            // VERSION is the one text column the query does not RTRIM, so it is trimmed here.
            // CONTOKEN and VERSION are added to the path because one collection can hold several
            // rows with the same NAME.
            PackageTrl trl = new PackageTrl(parser + "/" + TrlParser.Encode(row["CONTOKEN"].ToString()) + "/" + TrlParser.Encode(row["VERSION"].ToString().TrimEnd()), row[4] as string, Connection);
            trl.ShowVersion = true;
            return trl;
        }

        bool ITrlType.InSchema
        {
            get { return false; }
        }

        string ITrlType.ParentDescription
        {
            get { return null; }
        }

	    public string SubFolder
		{
			get { return null; }
		}
        #endregion Overrides

        #region ITrlImages
        /// <summary>
        /// The same index serves for both the normal and the selected state.
        /// </summary>
        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion ITrlImages

        #region ITrlHelpTopic

        public string HelpTopic
        {
            get
            {
                // Only z/OS connections get a help topic; every other type returns null.
                if(Connection.Type == DB2.DB.Common.DB2ZOS)
                    return "59";

                return null;
            }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        #endregion

        #region Data Members

        private const string strCollectionPackageType = "COLLECTIONPACKAGE";
        /// <summary>
        /// Columns are RTRIMmed on the server, and CONTOKEN is sent as text in hex literal form,
        /// such as X'1A2B3C4D5E6F7081'. The Count markers wrap the select list and the ORDER BY,
        /// and {{Filter}} sits after the fixed WHERE conditions.
        /// </summary>
        private const string strCollectionPackages = @"select {{Count(Start)}} SYSIBM.RTRIM(COLLID) AS COLLID, " +
            @" SYSIBM.RTRIM(NAME) AS NAME, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN," +
            @" SYSIBM.RTRIM(REMARKS) AS REMARKS {{Count(End)}} from SYSIBM.SYSPACKAGE where COLLID = ?" +
            @" and TYPE <> 'T' {{Filter}} {{Count(Start)}} order by COLLID, NAME, VERSION, CONTOKEN {{Count(End)}}" +
            @" for fetch only with UR";

        private static Sql sqlCollectionPackages;
        #endregion

        public override Type FilterInfoType
        {
            get
            {
                // z/OS connections use the collection package filter; others fall back to the base
                // type.
                if (Connection.Type == DB2.DB.Common.DB2ZOS)
                    return typeof(CollectionPackageFilterInfo);
                return base.FilterInfoType;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// Gets the list of TrlExtraColumns that are available to this Trl.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on each call. The keys "0" and "2" match the ordinals of
                // COLLID and VERSION in the select list.
                var availableColumns = new List<TrlExtraColumn>();
                availableColumns.Add(new SimpleExtraColumn(GlobalString.Collection, "0", true));
                availableColumns.Add(new SimpleExtraColumn(GlobalString.Version, "2", true));
                return availableColumns;
            }
        }
    }
}
