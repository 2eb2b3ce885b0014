/*
 * Lists the server's resource limits and turns each result row into a ResourceLimitTrl. A limit
 * has no single name, so the list query builds one from user, application, time range and limit
 * type, joined with '|'. A null user becomes 'All Users' and a null application becomes 'All
 * Applications'. Init registers the list query and a per-limit information query under ASE 11.0.0
 * and 15.0.0. Both information queries filter on that same composite string, so any change to how
 * the name is built must be made in every query. The CreationDate extra column corresponds to the
 * list query's CreationDate column, which is always null.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.ResourceLimit
{
    /// <summary>
    /// Trl class for listing resource limits for current database
    /// </summary>
    public sealed class ResourceLimitListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable, ICloneable
    {
        /// <summary>
        /// Sql for listing resource limits
        /// </summary> 
        private static readonly Sql ListResourceLimits = new Sql(typeof(ResourceLimitListTrl),
            "ListResourceLimits",
            @"List of Resource Limits");

        /// <summary>
        /// Sql for getting Resource Limit information
        /// </summary>
        public static readonly Sql ResourceLimitInformation = new Sql(typeof(ResourceLimitListTrl),
           "Resource Limit information",
           "Information about a given Resource Limit");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public ResourceLimitListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ResourceLimitListTrl), null, null, null, null, conn), conn)
        {
            // Every instance starts from the shared ListResourceLimits query.
            Sql = ListResourceLimits;
        }

        /// <summary>
        /// Creates a trl object from fast row
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Defaults of empty strings and 0 stand in for any column whose value is null.
            var limitName = string.Empty;
            var user = string.Empty;
            var app = string.Empty;
            var rangeid = 0;
            var limitid = 0;
            // Column 0 is LimitName, the composite 'user|application|time range|limit type'
            // string, and it becomes the child's display name.
            if (row[0] != null)
            {
                limitName = row[0].ToString();
            }

            if (row["user_name"] != null)
            {
                user = row["user_name"].ToString();
            }

            if (row["app_name"] != null)
            {
                app = row["app_name"].ToString();
            }

            if (row["rangeid"] != null)
            {
                // If the text does not parse, TryParse sets rangeid to 0 rather than throwing; the
                // same holds for limitid below.
                int.TryParse(row["rangeid"].ToString(), out rangeid);
            }

            if (row["limitid"] != null)
            {
                int.TryParse(row["limitid"].ToString(), out limitid);
            }

            // The separate parts of the composite name, plus the range and limit ids, travel to
            // the child as its info object, and ResourceLimitTrl stores them when the type
            // matches.
            var connectionData = new ResourceLimitData
            {
                UserName = user,
                AppName = app,
                RangeID = rangeid,
                LimitID = limitid
            };


            return new ResourceLimitTrl(Connection, limitName, connectionData);
        }

        public static void Init()
        {
            // SQL used to obtain the list of available resource limits
            ListResourceLimits.Add(@"select isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) as LimitName
,null as CreationDate,R.name as user_name,
R.appname as app_name,
R.rangeid,
R.limitid from master.dbo.sysresourcelimits R left join master.dbo.systimeranges T
On T.id = R.rangeid Left join master.dbo.spt_limit_types LT
On LT.id = R.limitid order by isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) asc", "ASE", "11.0.0");
            // The 15.0.0 list query text is identical to the 11.0.0 one.
            ListResourceLimits.Add(@"select isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) as LimitName
,null as CreationDate,R.name as user_name,
R.appname as app_name,
R.rangeid,
R.limitid from master.dbo.sysresourcelimits R left join master.dbo.systimeranges T
On T.id = R.rangeid Left join master.dbo.spt_limit_types LT
On LT.id = R.limitid order by isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) asc", "ASE", "15.0.0");

            // SQL to get the Resource Limit general information
            var builder = new StringBuilder();
            // Each of enforced, action and scope is returned twice: as the raw code (the ...Value
            // columns) and as a text label from a case expression, where unlisted codes map to ''.
            // The raw user and application names come back as username and applicationname, which
            // are null when the limit applies to all users or all applications. The row is
            // selected by comparing the composite name with the {{StringQuote(?)}} placeholder.
            builder.Append(@"select isnull(R.name,'All Users') as name
,R.name as username
,isnull(R.appname,'All Applications') as appname
,R.appname as applicationname
,T.name as TimeRange
,rtrim(LT.name) as LimitType
,R.enforced as enforcedValue
,(case R.enforced when 1 then 'prior to execution' when 2 then 'during execution' when 3 then 'prior and during execution' else '' end) as enforced
,R.action as actionValue
,(case R.action when 1 then 'issue warning' when 2 then 'abort query batch' when 3 then 'abort transaction' when 4 then 'kill session' else '' end) as action
,R.scope as scopeValue
,(case R.scope when 1 then 'query' when 2 then 'query batch' when 4 then 'transaction' when 6 then 'query batch and transaction' else '' end) as scope
,R.limitvalue
,isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) as LimitName
,R.rangeid
,R.limitid
from master.dbo.sysresourcelimits R left join master.dbo.systimeranges T
On T.id = R.rangeid Left join master.dbo.spt_limit_types LT
On LT.id = R.limitid
where isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) = {{StringQuote(?)}} ");
            // Registers the single-level query for ASE 11.0.0.
            ResourceLimitInformation.Add(builder.ToString(), "ASE", "11.0.0");

            // SQL to get the Resource Limit general information
            var builder1 = new StringBuilder();
            // It has the same columns as the 11.0.0 query, but it wraps them in derived table A so
            // the filter can refer to the LimitName alias instead of repeating the concatenation.
            builder1.Append(@"select * from (
select isnull(R.name,'All Users') as name
,R.name as username
,isnull(R.appname,'All Applications') as appname
,R.appname as applicationname
,T.name as TimeRange
,rtrim(LT.name) as LimitType
,R.enforced as enforcedValue
,(case R.enforced when 1 then 'prior to execution' when 2 then 'during execution' when 3 then 'prior and during execution' else '' end) as enforced
,R.action as actionValue
,(case R.action when 1 then 'issue warning' when 2 then 'abort query batch' when 3 then 'abort transaction' when 4 then 'kill session' else '' end) as action
,R.scope as scopeValue
,(case R.scope when 1 then 'query' when 2 then 'query batch' when 4 then 'transaction' when 6 then 'query batch and transaction' else '' end) as scope
,R.limitvalue
,isnull(R.name,'All Users')+'|'+isnull(R.appname,'All Applications')+'|'+T.name +'|'+rtrim(LT.name) as LimitName
,R.rangeid
,R.limitid
from master.dbo.sysresourcelimits R left join master.dbo.systimeranges T
On T.id = R.rangeid Left join master.dbo.spt_limit_types LT
On LT.id = R.limitid) A
where LimitName ={{StringQuote(?)}} ");
            // Registers the derived-table form for ASE 15.0.0.
            ResourceLimitInformation.Add(builder1.ToString(), "ASE", "15.0.0");
        }

        #region Implementation of ITrlType

        /// <summary>
        /// Show in schema
        /// </summary>
        public bool InSchema => false;

        /// <summary>
        /// Description of the parent trl
        /// </summary>
        public string ParentDescription => Global.GetString(@"Server Objects");

        /// <summary>
        /// SubFolder description
        /// </summary>
        public string SubFolder => null;

        #endregion

        #region Implementation of ITrlImages

        /// <summary>
        /// The list of all available images for this trl
        /// </summary>
        public int ImageIndex => 759;

        /// <summary>
        /// The image list to be used
        /// </summary>
        public int SelectedImageIndex => ImageIndex;

        /// <summary>
        /// The state image
        /// </summary>
        public int StateImageIndex => -1;

        #endregion

        #region Overrides of ITrl

        /// <summary>
        /// Gets the description
        /// </summary>
        public override string Description => Global.GetString(@"List of Resource Limits");

        /// <summary>
        /// Gets the name
        /// </summary>
        public override string Name => Global.GetString(@"Resource Limits");

        #endregion

        /// <summary>
        /// Fetched data is wrapped in a DBObjectLiveCache bound to this list trl.
        /// </summary>
        protected override object EncapsulateData(object data) => new DBObjectLiveCache(this, data);

        #region Implementation of ITrlExtraColumnsAvailable

        /// <summary>
        /// Extra columns are implemented
        /// </summary>
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            // A new list is built on every get, so callers may modify the returned list without
            // affecting later calls.
            get
            {
                var extraColumns = new System.Collections.Generic.List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString(@"CreationDate"), "1", false)
                };

                return extraColumns;
            }
        }

        #endregion

        /// <summary>
        /// The clone is built only from the connection; the constructor resets Sql to
        /// ListResourceLimits, so any other Sql assigned to this instance is not carried over.
        /// </summary>
        public object Clone()
        {
            var cloned = new ResourceLimitListTrl(Connection);
            return cloned;
        }

     
    }
}
