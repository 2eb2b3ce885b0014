/*
 * Lists every version of one package, named by schema (or collection on z/OS) and package name,
 * and builds a PackageTrl for each row. Init registers an LUW query under "DB2" and a catalog
 * query under "DB2ZOS" in one Sql object, and the constructor binds the two name parts to it. The
 * connection type then decides which result column names CreateTrl reads. It also decides
 * InSchema, the help topic and the extra columns offered. The image index is fixed at construction
 * and shared by both image properties.
 */
namespace Quest.Toad.DB2.Trl.Package
{
    using System;
    using Quest.FastData;
    using Quest.Toad;
    using Quest.Toad.Db;
    using Quest.Toad.DB2;
    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.Trl.Views;
    using Quest.Toad.Trl;

    /** <summary>Callable TRL for getting versions for a user defined package</summary> */
    public sealed class PackageVersionListTrl : SqlTrl, ITrlType, ITrlExtraColumnsAvailable, ITrlImages, ITrlHelpTopic
    {
        /// <summary>
        /// Set to 236 in the constructor and returned for both the normal and the selected image.
        /// </summary>
        private readonly int imageIndex;

        #region -- Sql --
         
        /// <summary>
        /// UNIQUE_ID is returned as hex literal text. For example, the two bytes 0x41 0x42 become
        /// the string X'4142'. Rows sort by schema, name, version and that id.
        /// </summary>
        private const string strPackageVersionsLUW = 
            @"select {{Count(Start)}} PKGSCHEMA as SCHEMA, PKGNAME as NAME, PKGVERSION as VERSION, 'X''' || HEX(UNIQUE_ID) || '''' AS UNIQUE_ID, REMARKS {{Count(End)}} from SYSCAT.PACKAGES where PKGSCHEMA = ? and PKGNAME = ? {{Filter}} {{Count(Start)}} order by SCHEMA, NAME, VERSION, UNIQUE_ID {{Count(End)}} for fetch only with UR";
        
        /// <summary>
        /// The z/OS form reads collection and consistency token instead. REMARKS stays at position
        /// 4, which CreateTrl reads by index in both forms.
        /// </summary>
        private const string strPackageVersionsZOS =
			@"select {{Count(Start)}} SYSIBM.RTRIM(COLLID) AS COLLID, SYSIBM.RTRIM(NAME) AS NAME, VERSION, 'X''' || HEX(CONTOKEN) || '''' AS CONTOKEN, SYSIBM.RTRIM(REMARKS) AS REMARKS {{Count(End)}} from SYSIBM.SYSPACKAGE where COLLID = ? and NAME = ? {{Filter}} {{Count(Start)}} order by COLLID, NAME, VERSION, CONTOKEN {{Count(End)}} for fetch only with UR";

        private static Sql sqlPackageVersions;

        #endregion

        public PackageVersionListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            // Binds schema or collection, then package name, to the two markers of either query.
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            this.Description = string.Format(GlobalString.Packages + " {0}.{1}", parser.Schema, parser.DatabaseObject);
            this.Name = GlobalString.Packages;
            this.Sql = sqlPackageVersions;
            this.imageIndex = 236;
        }

        public PackageVersionListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        { }

        public override string Name
        {
            get
            {
                return GlobalString.Packages;
            }
        }

        public static void Init()
        {
            // A single Sql object holds both texts, keyed by connection type "DB2" or "DB2ZOS".
            sqlPackageVersions = new Sql(typeof(PackageVersionListTrl), "ShowPackageVersions", "User defined package versions by collection/schema and name", strPackageVersionsLUW, "DB2", "8.1");
            sqlPackageVersions.Add(strPackageVersionsZOS, "DB2ZOS", "8.1");
        }

        /** <summary>Creates a TRL to introspect a package version</summary>*/
        protected override ITrl CreateTrl(FastRow row)
        {
            PackageTrl packageTrl;
            // Starts from this Trl's location and then overwrites schema and object with the row's
            // values, so each child addresses its own package.
            TrlParser parser = new TrlParser(this);
            
            if (this.Connection.Type == "DB2ZOS")
            {
                parser.Schema = row["COLLID"].ToString().TrimEnd();
                parser.DatabaseObject = row["NAME"].ToString().TrimEnd();
                // The child location is the parser text plus "/" and the encoded token, then "/"
                // and the encoded version. The token is not trimmed but the version is. The
                // version text also becomes the child's description.
                packageTrl = new PackageTrl(parser + "/" + TrlParser.Encode(row["CONTOKEN"].ToString()) + "/" + TrlParser.Encode(row["VERSION"].ToString().TrimEnd()), row[4] as string, this.Connection);
                packageTrl.Description = row["VERSION"].ToString().TrimEnd();
            }
            else
            {
                parser.Schema = row["SCHEMA"].ToString().TrimEnd();
                parser.DatabaseObject = row["NAME"].ToString().TrimEnd();
                // The LUW branch builds the location the same way, using UNIQUE_ID in place of
                // CONTOKEN.
                packageTrl = new PackageTrl(parser + "/" + TrlParser.Encode(row["UNIQUE_ID"].ToString()) + "/" + TrlParser.Encode(row["VERSION"].ToString().TrimEnd()), row[4] as string, this.Connection);
                packageTrl.Description = row["VERSION"].ToString().TrimEnd();
            }
            return packageTrl;
        }

        #region ITrlType Members
        bool ITrlType.InSchema
        {
            get
            {
                // z/OS packages are grouped by collection rather than schema, so they report as
                // not in a schema.
                if (this.Connection.Type == "DB2ZOS")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        string ITrlType.ParentDescription
        {
            get
            {
                return null;
            }
        }
        #endregion

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        public int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return this.imageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                // A help topic is given only for z/OS connections; other types get null.
                if (this.Connection.Type == "DB2ZOS")
                {
                    return "1003";
                }
                return null;
            }
        }

        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>();
				// The index strings "0" and "2" line up with the schema or collection column and
				// the VERSION column in both select lists.
				if (this.Connection.Type == "DB2ZOS")
				{
					list.Add(new SimpleExtraColumn(GlobalString.Collection, "0", true));
					list.Add(new SimpleExtraColumn(GlobalString.Version, "2", true));
				}
				else
				{
					list.Add(new SimpleExtraColumn(GlobalString.Schema, "0", true));
					list.Add(new SimpleExtraColumn(GlobalString.Version, "2", true));
				}
				return list;
            }
        }

        #endregion
    }
}
