/*
 * Represents one resource limit, named by the composite 'user|application|time range|limit type'
 * string. Unlike the other object trls here, it passes that name as the third argument to
 * CreateNewStringTrl rather than the second. GetDropSql and Source each create a
 * ResourceLimitInfoTab and read the first row of its FastTable. The drop passes the raw parts to
 * AseSqlBuilder.DropResourceLimit, while Source writes an "exec sp_add_resource_limit" call.
 * Children are the info tab and the shared source tab.
 */
using System;
using System.Linq;
using Quest.FastData;
using Quest.Toad.ADO;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.ResourceLimit
{
    /// <summary>
    /// Trl for resource limits for SAP
    /// </summary>
    public sealed class ResourceLimitTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Backs ResourceLimitName, Name and Description; the Name setter ignores assignments.
        /// </summary>
        private readonly string _resourceLimitName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="resourceLimitName"></param>
        /// <param name="resourceLimitInfo"></param>
        public ResourceLimitTrl(IConnection conn, string resourceLimitName, object resourceLimitInfo)
            : base(TrlStrings.CreateNewStringTrl(typeof(ResourceLimitTrl),
                null,
                resourceLimitName, null, resourceLimitInfo, conn), conn)
        {
            // Only a ResourceLimitData value is kept; null or any other type leaves the property
            // null.
            if (resourceLimitInfo != null && resourceLimitInfo is ResourceLimitData)
            {
                ResourceLimitData = (ResourceLimitData)resourceLimitInfo;
            }
            _resourceLimitName = resourceLimitName;
        }

        /// <summary>
        /// Class to help us store all the data required to recreate the resource limit
        /// </summary>
        public ResourceLimitData ResourceLimitData { get; set; }

        public string ResourceLimitName => _resourceLimitName;

        #region Overrides of ObjectTrl

        /// <summary>
        /// Gets the description
        /// </summary>
        public override string Description => Name;

        /// <summary>
        /// Gets/sets the name
        /// </summary>
        public override string Name { get => ResourceLimitName; set { } }
        /// <summary>
        /// The info tab is added before the source tab, and both are built against this trl and its
        /// connection.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            var colTrls = new TrlCollection
            {
                 ResourceLimitInfoTab.CreateTrl(this,Connection),
                 Quest.Toad.SAP.Trl.ASE.Tabs.SourceTab.CreateTrl(this,Connection)
            };
            return colTrls;
        }

        public override bool InSchema => false;
        public override string ParentDescription => null;
        public override string SubFolder => null;
        public override int ImageIndex => 759;
        public override int SelectedImageIndex => ImageIndex;
        public override int StateImageIndex => -1;

        #endregion
        #region Overrides of Object

        /// <summary>
        /// Passes the current ResourceLimitData, so a value assigned to the property after
        /// construction carries over to the clone.
        /// </summary>
        public object Clone() => new ResourceLimitTrl(Connection, _resourceLimitName, ResourceLimitData);

        #endregion

        #region Implementation of ITrlDrop

        public string GetDropSql(object options)
        {
            // Batch is off for the drop statement, while Source uses the builder's default.
            var sqlbuilder = new AseSqlBuilder(Connection) { Batch = false };
            // A fresh info query runs on each call; if it returns no rows, nothing is appended and
            // the builder's content is returned unchanged.
            var listLogins = (SybaseShowTrl)ResourceLimitInfoTab.CreateTrl(this, Connection);
            var table = listLogins.FastTable;
            if (table.Rows.Count > 0)
            {
                string user =
                     table.Rows[0]["username"].ToString();
                string application =
                     table.Rows[0]["applicationname"].ToString();
                string timerange =
                     table.Rows[0]["TimeRange"].ToString();
                string limitType =
                     table.Rows[0]["LimitType"].ToString();
                // The drop uses the numeric codes from the ...Value columns rather than the text
                // labels.
                string enforced =
                    table.Rows[0]["enforcedValue"].ToString();
                string action =
                    table.Rows[0]["actionValue"].ToString();
                string scope =
                   table.Rows[0]["scopeValue"].ToString();
                // Arguments are passed in the order user, application, time range, limit type,
                // enforced, action, scope. User and application come from the raw columns, so they
                // are empty when the limit applies to all users or all applications.
                sqlbuilder.DropResourceLimit(user, application, timerange,
                    limitType, enforced, action, scope);
            }
            return sqlbuilder.ToString();
        }
        public ITrl[] GetDropExtraTrls(object options) => null;

        #endregion
        #region Implementation of ITrlSource

        public string Source
        {
            get
            {
                var sqlbuilder = new AseSqlBuilder(Connection);
                var listLogins = (SybaseShowTrl)ResourceLimitInfoTab.CreateTrl(this, Connection);
                var table = listLogins.FastTable;
                if (table.Rows.Count > 0)
                {
                    string user =
                        table.Rows[0]["username"].ToString();
                    string application =
                        table.Rows[0]["applicationname"].ToString();
                    string timerange =
                        table.Rows[0]["TimeRange"].ToString();
                    string limitType =
                        table.Rows[0]["LimitType"].ToString();
                    // The variables named enforced, action, scope and limitvalue hold the
                    // limitvalue, enforcedValue, actionValue and scopeValue columns respectively.
                    // As a result, the emitted argument order is user, application, time range,
                    // limit type, limit value, enforced, action, scope.
                    string enforced =
                        table.Rows[0]["limitvalue"].ToString();
                    string action =
                        table.Rows[0]["enforcedValue"].ToString();
                    string scope =
                        table.Rows[0]["actionValue"].ToString();
                    string limitvalue =
                        table.Rows[0]["scopeValue"].ToString();
                    sqlbuilder.Append("exec sp_add_resource_limit ");
                    // An empty value emits null. Otherwise the text is quoted, with embedded
                    // single quotes doubled, so a'b is written as 'a''b'.
                    if (string.IsNullOrEmpty(user))
                    {
                        sqlbuilder.Append(" null ");
                    }
                    else
                    {
                        sqlbuilder.Append($" '{user.Replace("'", "''")}' ");
                    }
                    if (string.IsNullOrEmpty(application))
                    {
                        sqlbuilder.Append(",null ");
                    }
                    else
                    {
                        sqlbuilder.Append($",'{application.Replace("'", "''")}' ");
                    }
                    if (string.IsNullOrEmpty(timerange))
                    {
                        sqlbuilder.Append(",null ");
                    }
                    else
                    {
                        sqlbuilder.Append($",'{timerange.Replace("'", "''")}' ");
                    }
                    if (string.IsNullOrEmpty(limitType))
                    {
                        sqlbuilder.Append(",null ");
                    }
                    else
                    {
                        sqlbuilder.Append($",'{limitType.Replace("'", "''")}' ");
                    }
                    // The four numeric parts are appended unquoted, exactly as their column text
                    // reads.
                    if (string.IsNullOrEmpty(enforced))
                    {
                        sqlbuilder.Append(",null");
                    }
                    else
                    {
                        sqlbuilder.Append($",{enforced}");
                    }
                    if (string.IsNullOrEmpty(action))
                    {
                        sqlbuilder.Append(",null");
                    }
                    else
                    {
                        sqlbuilder.Append($",{action}");
                    }
                    if (string.IsNullOrEmpty(scope))
                    {
                        sqlbuilder.Append(",null ");
                    }
                    else
                    {
                        sqlbuilder.Append($",{scope}");
                    }
                    // Example: no user, application isql, time range r1, limit type row_count,
                    // value 100 and codes 2, 1, 1 give "exec sp_add_resource_limit  null ,'isql'
                    // ,'r1' ,'row_count' ,100,2,1,1".
                    if (string.IsNullOrEmpty(limitvalue))
                    {
                        sqlbuilder.Append(",null");
                    }
                    else
                    {
                        sqlbuilder.Append($",{limitvalue}");
                    }
                   
                }
                return sqlbuilder.ToString();
            }
        }

        /// <summary>
        /// Recreating uses exactly the same text as Source.
        /// </summary>
        public string RecreateSource => Source;

        #endregion
    }
}
