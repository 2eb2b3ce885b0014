/*
 * Lists materialized views as browser nodes, either for one schema or, when the location has no
 * schema, across every owner. The constructor picks the Sql and parameters from the parsed schema,
 * and Init fills both Sql objects with DBA and NONDBA variants. CreateTrl turns each result row
 * into a MaterializedViewTrl child location. Init must run before a schema-less list is built,
 * because ListAllMViewsSql is only created there and stays null until then. The other members give
 * fixed answers to the implemented interfaces, such as the image index and two optional extra
 * columns.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    [SuppressMessage("ReSharper", "ConvertToConstant.Local")]
    internal class MaterializedViewListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlHasColumnList, ITrlListSource, ITrlExtraColumnsAvailable, ITrlTypeExtended
    {
        public override Type FilterInfoType => typeof(Oracle.Filter.MaterializedViewFilterInfo);

        public override string Name => GlobalString.MaterializedViews;

        public MaterializedViewListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            // A schema in the location selects the per-owner query, with :owner bound to it.
            // Without one, the all-owners query runs with no parameters and adds M.OWNER as its
            // ninth column.
            if (Parser.Schema != null)
            {
                var trlParser = new TrlParser(location);
                Sql = MViewsList;
                Parameters = new object[] { trlParser.Schema };
                Description = Global.GetString("Materialized Views {0}", trlParser.Schema);
                Name = Global.GetString("Materialized Views");
            }
            else
            {
                Sql = ListAllMViewsSql;
                Description = GlobalString.MaterializedViews;
            }
        }

        public static void Init()
        {
            MViewsList.Add
            (
                "SELECT {{Count(Start)}} M.MVIEW_NAME, M.REFRESH_MODE , M.REFRESH_METHOD, M.BUILD_MODE, M.UPDATABLE, M.LAST_REFRESH_DATE , M.REWRITE_ENABLED, S.REFRESH_METHOD {{Count(End)}} FROM SYS.ALL_MVIEWS M, SYS.ALL_SNAPSHOTS S WHERE M.OWNER = :owner AND M.MVIEW_NAME = S.NAME {{Filter}} {{Count(Start)}} ORDER BY M.MVIEW_NAME {{Count(End)}}",
                "Oracle",
                "8.1",
                "NONDBA"
            );

            MViewsList.Add
            (
                "SELECT {{Count(Start)}} M.MVIEW_NAME, M.REFRESH_MODE , M.REFRESH_METHOD, M.BUILD_MODE, M.UPDATABLE, M.LAST_REFRESH_DATE , M.REWRITE_ENABLED, S.REFRESH_METHOD {{Count(End)}} FROM SYS.DBA_MVIEWS M, SYS.DBA_SNAPSHOTS S WHERE M.OWNER = :owner AND M.MVIEW_NAME = S.NAME {{Filter}} {{Count(Start)}} ORDER BY M.MVIEW_NAME {{Count(End)}}",
                "Oracle",
                "8.1",
                "DBA"
            );

            // This is created here and not in a field initializer, so it is null until Init has
            // run.
            ListAllMViewsSql = new Sql(typeof(MaterializedViewListTrl), "ListAllMaterializedViews", "List all materialized views in the server instance");

            ListAllMViewsSql.Add
            (
                "SELECT {{Count(Start)}} M.MVIEW_NAME, M.REFRESH_MODE , M.REFRESH_METHOD, M.BUILD_MODE, M.UPDATABLE, M.LAST_REFRESH_DATE , M.REWRITE_ENABLED, S.REFRESH_METHOD, M.OWNER {{Count(End)}} FROM SYS.DBA_MVIEWS M, SYS.DBA_SNAPSHOTS S WHERE M.MVIEW_NAME = S.NAME {{Filter}} {{Count(Start)}} ORDER BY M.OWNER, M.MVIEW_NAME {{Count(End)}}",
                "Oracle",
                "8.1",
                "DBA"
            );

            ListAllMViewsSql.Add
            (
                "SELECT {{Count(Start)}} M.MVIEW_NAME, M.REFRESH_MODE , M.REFRESH_METHOD, M.BUILD_MODE, M.UPDATABLE, M.LAST_REFRESH_DATE , M.REWRITE_ENABLED, S.REFRESH_METHOD, M.OWNER {{Count(End)}} FROM SYS.ALL_MVIEWS M, SYS.ALL_SNAPSHOTS S WHERE M.MVIEW_NAME = S.NAME {{Filter}} {{Count(Start)}} ORDER BY M.OWNER, M.MVIEW_NAME {{Count(End)}}",
                "Oracle",
                "8.1",
                "NONDBA"
            );
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            MaterializedViewTrl trl;
            // Rows from the all-owners query carry the owner at index 8, so the child location
            // gets both owner and name. For example, Location L with owner SCOTT and view MV1
            // gives L/<encoded SCOTT>/<encoded MV1>. Trailing spaces are trimmed before encoding.
            if (Parser.Schema == null)
            {
                trl = new MaterializedViewTrl(
                    Location
                    + '/'
                    + TrlParser.Encode(row[8].ToString().TrimEnd())
                    + '/'
                    + TrlParser.Encode(row[0].ToString().TrimEnd()),
                    Connection);
                // Only the all-owners branch sets this, since its rows span several schemas.
                trl.ShowSchema = true;
            }
            else
            {
                // Per-schema rows add just the name, encoded from row[0] without trimming, because
                // the schema is already part of Location.
                trl = new MaterializedViewTrl(
                    Location
                     + '/'
                    + TrlParser.Encode(row[0]),
                    Connection);
            }
            return trl;
        }

        public int ImageIndex => 277;
        public int SelectedImageIndex => ImageIndex;
        public int StateImageIndex => -1;
        public string HelpTopic => null;
        public string HelpFile => null;
        public bool HasColumnList => true;
        public bool Sources => true;
        public string Caption => Description;
        public string DeeperTrlLocation => null;

        /// <summary>
        /// A new list is built on each read, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        public virtual System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                var result = new System.Collections.Generic.List<TrlExtraColumn>();
                // The second argument is a column position. 1 and 5 match REFRESH_MODE and
                // LAST_REFRESH_DATE in every registered select list, so reordering those columns
                // means updating these strings.
                result.Add(new SimpleExtraColumn(Global.GetString("Refresh Mode"), "1", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Last Refresh"), "5", false));
                return result;
            }
        }

        public bool AvailableInSchema(string schema) => true;
        public bool SupportsAllSchemas => true;
        public bool InSchema => true;
        public string ParentDescription => null;
        public string SubFolder => null;
        public bool SupportsColumnCategories => false;

        private static Sql MViewsList = new Sql(typeof(MaterializedViewListTrl), "MViewsList", "List database materialized views for this instance");
        private static Sql ListAllMViewsSql;
    }
}
