/*
 * Turns each row of a view-listing query into a ViewTrl node that carries a ViewData record, and
 * registers the per-server SQL that the list runs. The ViewListTrl constructor points Sql at the
 * shared CommonSql.ListViews collection, and its query variants exist only once Init has added
 * them, keyed by provider name and version. CreateTrl reads name and owner by position and the
 * other fields by column name, keeping defaults when a value is null. The list also supplies its
 * icon, display names, extra Owner and Type columns and cache wrapper.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.SA.View
{
    /// <summary>
    /// Holds info on view.
    /// </summary>
    public class ViewData
    {
        /// <summary>
        /// Filled from the isMaterializedView column, which the newer queries set to 1 only when
        /// table_type is 2.
        /// </summary>
        public bool IsMaterializedView { get; set; }
        /// <summary>
        /// Taken from mv_use_in_optimization, which the newer queries turn into 0 (false) when
        /// sysview has no matching row.
        /// </summary>
        public bool IsUseInOptimization { get; set; }

        /// <summary>
        /// Gets or sets view's comment.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Dbspace name from SYSDBSPACE; stays empty when the row has no value.
        /// </summary>
        public string DBSpaces { get; set; }
        /// <summary>
        /// Taken from pct_free; -1 means no value was stored, because the query substitutes -1 for
        /// null and CreateTrl keeps -1 for a null cell.
        /// </summary>
        public int PercentageFree { get; set; }
        /// <summary>
        /// Derived rather than read: true exactly when PercentageFree is below zero.
        /// </summary>
        public bool IsDefault { get; set; }
        /// <summary>
        /// Defaults to true when the row gives no value; the newer queries return 1 only for
        /// SYSOBJECT status 1.
        /// </summary>
        public bool Enabled { get; set; }
    }

	public sealed class ViewListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlListSource, ISupportScheduleJob
	{
		/// <summary>
		/// Database name handed to every ViewTrl this list creates.
		/// </summary>
		private readonly string _database;
		public ViewListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ViewListTrl), database, null, null, null, conn), conn)
		{
			_database = database;
			this.Sql = CommonSql.ListViews;
		}


		/// <summary>
		/// Builds one ViewTrl per row. Null cells keep defaults: empty strings, false flags, -1 for
		/// pct_free and true for Enabled. Flag cells go through bool.Parse, so their text must be
		/// something bool.Parse accepts, and pct_free must parse as an int or an exception is
		/// thrown.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			string name = string.Empty;
			string owner = string.Empty;
			string type = string.Empty;
            bool isMaterializedView = false;
            bool isuseinoptimization = false;
		    string comment = String.Empty;
		    string dbspace = String.Empty;
		    int percentageFree = -1;
		    bool enabled = true;

            // Index 0 is name and index 1 is owner in every query registered by Init.
            if (row[0] != null)
            {
                name = row[0].ToString();
            }
            if (row[1] != null)
            {
                owner = row[1].ToString();
            }
            if (row[2] != null)
            {
                type = row[2].ToString();
            }

            // These cells are read by column name, and only the SQL Anywhere 10.0.0 and IQ 15.0.0
            // queries return these columns.
            if (row["isMaterializedView"] != null)
            {
                isMaterializedView = bool.Parse(row["isMaterializedView"].ToString());
            }

            if (row["use_in_optimization"] != null)
            {
                isuseinoptimization = bool.Parse(row["use_in_optimization"].ToString());
            }

		    if (row["remark"] != null)
		    {
                comment = row["remark"].ToString();
            }

		    if (row["dbspace_name"] != null)
		    {
                dbspace = row["dbspace_name"].ToString();
            }

            if (row["pct_free"] != null)
            {
                percentageFree = int.Parse(row["pct_free"].ToString());
            }

		    if (row["Enabled"] != null)
		    {
		        enabled = bool.Parse(row["Enabled"].ToString());
		    }

		    // Example: pct_free 10 gives IsDefault false, and pct_free -1 gives true.
		    var viewData = new ViewData()
		    {
                IsMaterializedView = isMaterializedView,
                IsUseInOptimization = isuseinoptimization,
		        Comment = comment,
		        DBSpaces = dbspace,
		        PercentageFree = percentageFree,
                Enabled = enabled,
		        IsDefault = (percentageFree < 0)
		    };

            ViewTrl trl = new ViewTrl(_database, name, owner, viewData, Connection);
			// The cast requires the connection options to be a SybaseConnectMediator. An owner
			// found in its Filter marks the view as a system view; other owners leave IsSystemView
			// unchanged.
			if (((SybaseConnectMediator)Connection.ConnectOptions).Filter.Contains(owner))
			{
				trl.IsSystemView = true;
			}
			return trl;
		}

	    /// <summary>
	    /// Registers four queries on ListViews, each tagged with a provider name and a version. The
	    /// SQL Anywhere 10.0.0 and IQ 15.0.0 texts are identical. The 9.0.0 and 12.7.0 texts read
	    /// systable and return only name, owner, an empty ViewType and type.
	    /// </summary>
	    public static void Init()
	    {
            //Add SQL Anywhere
	        string sqlASA = @"select table_name as name, 
users.name as owner, 
case table_type when 2 then 'Materialized View' else 'View' end as ViewType,
case when creator in (0, 3) then 'S' else 'U' end as type,
case table_type when 2 then convert(bit,1) else convert(bit,0) end as isMaterializedView,
convert(bit,isnull(v.mv_use_in_optimization,0)) as use_in_optimization,
convert(varchar,isnull(remark.remarks,'')) as remark,
dbsp.dbspace_name dbspace_name,
convert(int,isnull(tab.pct_free, -1)) as pct_free,
case object.status when 1 then convert(bit,1) else convert(bit,0) end as Enabled
from systab tab
left join sysview v on tab.object_id=v.view_object_id
left join sysusers users on tab.creator=users.suid
left join SYSREMARK remark on tab.object_id=remark.object_id
left join SYSDBSPACE dbsp on tab.dbspace_id=dbsp.dbspace_id
left join SYSOBJECT object on tab.object_id=object.object_id
where table_type in (2, 21) order by ViewType,name";
            CommonSql.ListViews.Add(sqlASA, "SQLAnywhere", "10.0.0");

	        //Add SAP IQ 15
            string sqlIQ15 = @"select table_name as name, 
users.name as owner, 
case table_type when 2 then 'Materialized View' else 'View' end as ViewType,
case when creator in (0, 3) then 'S' else 'U' end as type,
case table_type when 2 then convert(bit,1) else convert(bit,0) end as isMaterializedView,
convert(bit,isnull(v.mv_use_in_optimization,0)) as use_in_optimization,
convert(varchar,isnull(remark.remarks,'')) as remark,
dbsp.dbspace_name dbspace_name,
convert(int,isnull(tab.pct_free, -1)) as pct_free,
case object.status when 1 then convert(bit,1) else convert(bit,0) end as Enabled
from systab tab
left join sysview v on tab.object_id=v.view_object_id
left join sysusers users on tab.creator=users.suid
left join SYSREMARK remark on tab.object_id=remark.object_id
left join SYSDBSPACE dbsp on tab.dbspace_id=dbsp.dbspace_id
left join SYSOBJECT object on tab.object_id=object.object_id
where table_type in (2, 21) order by ViewType,name";
            CommonSql.ListViews.Add(sqlIQ15, "IQ", "15.0.0");

	        string sqlASA9 = @"select table_name as name
, user_name(creator) as owner
,'' as ViewType
, case when creator in (0, 3) then 'S' else 'U' end as type 
from systable where table_type = 'VIEW' order by name";
            CommonSql.ListViews.Add(sqlASA9, "SQLAnywhere", "9.0.0");

            string sqlIQ = @"select table_name as name
, user_name(creator) as owner
,'' as ViewType
, case when creator in (0, 3) then 'S' else 'U' end as type 
from systable where table_type = 'VIEW' order by name";
            CommonSql.ListViews.Add(sqlIQ, "IQ", "12.7.0");
	    }
        #region ITrlImages Members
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

        /// <summary>
        /// -1 means no state image is shown; the normal and selected states use the same view
        /// image.
        /// </summary>
        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion

		#region ITrl Members

		public override string Description => Global.GetString("List of Views");

		public override string Name => Global.GetString("Views");

		public bool InSchema => true;

		public string ParentDescription => null;

		public string SubFolder => null;
		#endregion
		#region BaseSybaseSqlTrl Members
		/// <summary>
		/// Fetched data is wrapped in a DBObjectLiveCache bound to this list.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}
		#endregion
		#region ITrlHasColumnList Members

		public bool HasColumnList => true;

		#endregion
		/// <summary>
		/// Each read builds a new list offering Owner and Type as extra columns.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> br = new List<TrlExtraColumn>() {
					new SimpleExtraColumn(Global.GetString("Owner") ,"1", true), new SimpleExtraColumn(Global.GetString("Type") ,"2", true)
				};
				return br;
			}
		}
		public bool Sources => true;

        #region ListView members

        public string Caption => Name;

        public string DeeperTrlLocation => null;

        #endregion

        public bool IsSupportScheduleJob()
        {
            return true;
        }
    }
}
