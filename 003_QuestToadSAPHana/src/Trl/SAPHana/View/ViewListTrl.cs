/*
 * Lists the views of one schema and turns each result row into a ViewTrl. Init registers two
 * versions of the list query under CommonSql.ListViews, and the constructor points Sql at that set
 * with the schema as its only parameter. CreateTrl then maps each returned row into a ViewData and
 * a ViewTrl. The cache and structured-privilege columns appear only in the query registered for
 * "1.0.110", so CreateTrl reads them only when the connection version is at least that; on older
 * servers they keep their defaults.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.View
{
    // ReSharper disable once UnusedMember.Global
    public sealed class ViewListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
    {
        /// <summary>
        /// Static, so every instance shares this one value, and each constructor call overwrites it
        /// with its own schema.
        /// </summary>
        private static string m_schema;
        public ViewListTrl(string schema, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ViewListTrl), schema, null, null, null, conn), conn)
        {
            m_schema = schema;
            Sql = CommonSql.ListViews;
            Parameters = new object[] { schema };
        }
        public static void Init()
        {
            // The left join on OWNERSHIP keeps views that have no ownership row. For those views
            // OWNER_NAME comes back null, so CreateTrl leaves the owner empty. This variant adds
            // the four cache and privilege columns.
            CommonSql.ListViews.Add("select v.VIEW_NAME,v.SCHEMA_NAME,v.VIEW_OID,v.VIEW_TYPE,o.OWNER_NAME,v.IS_COLUMN_VIEW, v.DEFINITION,v.HAS_STRUCTURED_PRIVILEGE_CHECK,v.HAS_CACHE,v.CACHE_RETENTION,v.CACHE_FILTER " +
                                    "from VIEWS v " +
                                    " left join OWNERSHIP o on o.OBJECT_TYPE='VIEW' AND v.SCHEMA_NAME = o.SCHEMA_NAME and v.VIEW_NAME = o.OBJECT_NAME " +
                                    "WHERE v.SCHEMA_NAME = {{StringQuote(?)}} Order By v.VIEW_NAME", "SAP Hana", "1.0.110");

            // Same query without those four columns, registered for "1.0.0".
            CommonSql.ListViews.Add("select v.VIEW_NAME,v.SCHEMA_NAME,v.VIEW_OID,v.VIEW_TYPE,o.OWNER_NAME,v.IS_COLUMN_VIEW, v.DEFINITION " +
                                    "from VIEWS v " +
                                    " left join OWNERSHIP o on o.OBJECT_TYPE='VIEW' AND v.SCHEMA_NAME = o.SCHEMA_NAME and v.VIEW_NAME = o.OBJECT_NAME " +
                                    "WHERE v.SCHEMA_NAME = {{StringQuote(?)}} Order By v.VIEW_NAME", "SAP Hana", "1.0.0");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string schemaName = string.Empty;
            string viewName = string.Empty;
            string owner = string.Empty;
            string viewType = string.Empty;
            string viewBody = string.Empty;
            bool _isColumn = false;
            bool isStructuredViewCheck = false;
            bool hasCache = false;
            // -1 survives only when the column is null or the server is older than 1.0.110. A
            // value that is present but not numeric makes int.TryParse write 0 instead.
            int cacheRetention = -1;
            string cacheFilter = string.Empty;
            int viewId = 0;

            if (row["SCHEMA_NAME"] != null)
                schemaName = row["SCHEMA_NAME"].ToString();

            if (row["VIEW_NAME"] != null)
                viewName = row["VIEW_NAME"].ToString();

            if (row["VIEW_TYPE"] != null)
                viewType = row["VIEW_TYPE"].ToString();

            if (row["OWNER_NAME"] != null)
                owner = row["OWNER_NAME"].ToString();

            if (row["VIEW_OID"] != null)
                int.TryParse(row["VIEW_OID"].ToString(), out viewId);

            // bool.TryParse accepts only "True" or "False" text, in any case; anything else, such
            // as "1", yields false.
            if (row["IS_COLUMN_VIEW"] != null)
                bool.TryParse(row["IS_COLUMN_VIEW"].ToString(), out _isColumn);

            if (row["DEFINITION"] != null)
                viewBody = row["DEFINITION"].ToString();


            // This check must match the query versions registered in Init, because the 1.0.0 query
            // does not return these four columns.
            if (Connection.Version >= new DatabaseVersion("1.0.110"))
            {
                if (row["HAS_STRUCTURED_PRIVILEGE_CHECK"] != null)
                    bool.TryParse(row["HAS_STRUCTURED_PRIVILEGE_CHECK"].ToString(), out isStructuredViewCheck);

                if (row["HAS_CACHE"] != null)
                    bool.TryParse(row["HAS_CACHE"].ToString(), out hasCache);

                if (row["CACHE_RETENTION"] != null)
                    int.TryParse(row["CACHE_RETENTION"].ToString(), out cacheRetention);

                if (row["CACHE_FILTER"] != null)
                    cacheFilter = row["CACHE_FILTER"].ToString();
            }

            ViewData viewData = new ViewData
            {
                ViewType = viewType,
                SchemaName = schemaName,
                ViewID = viewId,
                ViewName = viewName,
                ViewBody = viewBody,
                CacheFilter = cacheFilter,
                CacheRetention = cacheRetention,
                HasCache = hasCache,
                WithStructuredPrivileges = isStructuredViewCheck
            };

            // The owner goes to the ViewTrl constructor, not into ViewData. The column-view flag
            // is set afterwards because the constructor has no parameter for it.
            return new ViewTrl(schemaName, viewName, owner, viewData, this.Connection)
            {
                Is_Column_View = _isColumn,              
            };
        }

        public override string Description
        {
            get { return "List of Views"; }
        }

        public override string Name
        {
            get { return "Views"; }
        }

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            get
            {
                return (int)ToadImages.View;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return (int)ToadImages.View;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
    }
}
