/*
 * Lists the native SQL packages (TYPE = 'N') of one DB2 for z/OS collection, using the same
 * catalog query shape as the general collection package list. Init stores the statement in a
 * static field, and each constructor copies that field into Sql, so Init must run first. For z/OS
 * connections the constructor binds the collection name from the parsed trl to the query's one
 * placeholder. Each fetched row becomes a PackageTrl whose path carries the collection, the
 * package name, the hex consistency token and the trimmed version. Rows are held in a
 * FilterLiveCache, and filtering uses CollectionPackageFilterInfo on z/OS.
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
    public sealed class DeployCollectionPackageListTrl : DB2FilteredSqlTrl, ITrlType, ITrlExtraColumnsAvailable, ITrlImages, ITrlHelpTopic
    {
        /// <summary>
        /// Holds 236 on z/OS connections and stays at 0 on any other connection type.
        /// </summary>
        private readonly int imageIndex;

        #region Constructors

        public DeployCollectionPackageListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // For any connection type other than z/OS the constructor leaves the base defaults
            // untouched, including a null Sql unless the base assigns one.
            if (conn.Type == DB2.DB.Common.DB2ZOS)
            {
                // parser.Schema here is the collection id, bound to "COLLID = ?".
                Parameters = new object[] { parser.Schema };
                Description = string.Format(GlobalString.Packages + " {0}", parser.Schema);
                Name = GlobalString.Packages;
                // Takes the static statement set by Init; before Init runs this is null.
                Sql = sqlDeployCollectionPackages;
                imageIndex = 236;
            }
        }

        public DeployCollectionPackageListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
		{
			
		}


		/// <summary>
		/// Initialise static class members
		/// </summary>
		public static void Init()
		{
			// Registers the native SQL variant for z/OS only, with the version string "9.0" and
			// its own key and caption.
			sqlDeployCollectionPackages = new Sql(typeof(CollectionPackageListTrl), 
				                             "ShowNativeSQLCollectionPackages", "User defined native SQL packages by collection",
                                             strDeployCollectionPackages, DB2.DB.Common.DB2ZOS, "9.0");
		}
		#endregion Constructors


        public static string ParserType
        {
            get { return strDeployCollectionPackageType; }
        }

		public override string Name
		{
			get { return GlobalString.Packages; }
		}


        #region Overrides

        /// <summary>
        /// Each row maps to a package child: COLLID becomes Schema, NAME becomes the object, and
        /// row[4] is the REMARKS column passed as the child's second argument.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            TrlParser parser = new TrlParser(this);
            parser.Type = "PACKAGE";
            parser.Schema = row["COLLID"].ToString().TrimEnd();
            parser.DatabaseObject = row["NAME"].ToString().TrimEnd();
            // The server does not trim VERSION, hence the TrimEnd. Token and version are encoded
            // into the path so that rows sharing a NAME still give distinct children.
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
        /// The normal and selected images use the same index, fixed when the object is constructed.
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
                // A help topic is given for z/OS only; other connection types return null.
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

        private const string strDeployCollectionPackageType = "DEPLOYCOLLECTIONPACKAGE";
        /// <summary>
        /// Differs from the general collection query only in "TYPE = 'N'", which keeps native SQL
        /// packages alone. CONTOKEN is built into a text literal like X'0011223344556677'.
        /// </summary>
        private const string strDeployCollectionPackages = @"select {{Count(Start)}} SYSIBM.RTRIM(COLLID) AS COLLID, " +
            @" SYSIBM.RTRIM(NAME) AS NAME, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN," +
            @" SYSIBM.RTRIM(REMARKS) AS REMARKS {{Count(End)}} from SYSIBM.SYSPACKAGE where COLLID = ?" +
            @" and TYPE = 'N' {{Filter}} {{Count(Start)}} order by COLLID, NAME, VERSION, CONTOKEN {{Count(End)}}" +
            @" for fetch only with UR";

        private static Sql sqlDeployCollectionPackages;
        #endregion

        public override Type FilterInfoType
        {
            get
            {
                // The z/OS filter type matches the COLLID/NAME/VERSION columns of this query;
                // other types use the base filter.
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
                // Each call returns a fresh list. "0" and "2" are the select-list ordinals of the
                // collection and version columns.
                var availableColumns = new List<TrlExtraColumn>();
                availableColumns.Add(new SimpleExtraColumn(GlobalString.Collection, "0", true));
                availableColumns.Add(new SimpleExtraColumn(GlobalString.Version, "2", true));
                return availableColumns;
            }
        }
    }
}
