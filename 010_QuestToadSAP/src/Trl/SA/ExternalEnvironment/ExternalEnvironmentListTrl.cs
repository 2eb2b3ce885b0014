/*
 * Lists the external environments of a SQL Anywhere or IQ database. Init builds one query over
 * SYS.SYSEXTERNENV, left-joined to SYS.SYSUSER and SYS.SYSREMARK, and registers the same text for
 * both server types in the static Sql that the constructor assigns. CreateTrl turns one result row
 * into an ExternalEnvironmentData and an ExternalEnvironmentTrl that carries it. EncapsulateData
 * wraps fetched data in a DBObjectLiveCache.
 */
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.SA.ExternalEnvironment
{
    public sealed class ExternalEnvironmentListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Shared by every instance; it holds no query text until Init adds it.
        /// </summary>
        private static readonly Sql SqlExternalEnvironmentList =
          new Sql(typeof(ExternalEnvironmentListTrl),
          "SqlExternalEnvironmentList",
          "Listing the external environments");

        public ExternalEnvironmentListTrl(string database, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(ExternalEnvironmentListTrl), database, null, null, null, conn), conn)
        {
            Sql = SqlExternalEnvironmentList;
        }

        /// <summary>
        /// Builds one child node per row, with the list's Parser.Schema as the database and the
        /// row's user_name as the owner.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Each field starts at 0 or an empty string and keeps that default when its column is
            // null or its text is empty, so NULLs from the outer joins or unmatched CASE branches
            // end up as empty strings, never null.
            var objectID = 0;
            var name = string.Empty;
            var scope = string.Empty;
            var location = string.Empty;
            var sp = string.Empty;
            var un = string.Empty;
            var remarks = string.Empty;

            if (row["object_id"] != null && !string.IsNullOrEmpty(row["object_id"].ToString()))
            {
                // TryParse writes 0 to objectID when the text is not a whole number, so a value
                // such as 'abc' gives an id of 0 rather than an exception.
                int.TryParse(row["object_id"].ToString(), out objectID);
            }
            if (row["name"] != null && !string.IsNullOrEmpty(row["name"].ToString()))
            {
                name = row["name"].ToString();
            }
            if (row["scope"] != null && !string.IsNullOrEmpty(row["scope"].ToString()))
            {
                scope = row["scope"].ToString();
            }
            if (row["location"] != null && !string.IsNullOrEmpty(row["location"].ToString()))
            {
                location = row["location"].ToString();
            }
            if (row["supports_result_sets"] != null && !string.IsNullOrEmpty(row["supports_result_sets"].ToString()))
            {
                sp = row["supports_result_sets"].ToString();
            }
            if (row["user_name"] != null && !string.IsNullOrEmpty(row["user_name"].ToString()))
            {
                un = row["user_name"].ToString();
            }
            if (row["remarks"] != null && !string.IsNullOrEmpty(row["remarks"].ToString()))
            {
                remarks = row["remarks"].ToString();
            }

            // The name is not stored in the data object; it goes to the ExternalEnvironmentTrl
            // constructor as its own argument.
            var extendedData = new ExternalEnvironmentData
            {
                ObjectId = objectID,
                Scope = scope,
                SupportsResultSets = sp,
                UserName = un,
                Location = location,
                Remarks = remarks,
            };
            return new ExternalEnvironmentTrl(Parser.Schema, name, un, extendedData, Connection);
        }

        public static void Init()
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("E.object_id, E.\"name\", ");
            // The scope code C becomes Connection and D becomes Database; any other code yields
            // NULL, which CreateTrl turns into an empty string.
            sql.AppendLine("case E.\"scope\" when 'C' then 'Connection' when 'D' then 'Database' end as \"scope\", ");
            // Y maps to Yes and N to No, so SupportsResultSets holds display text rather than the
            // raw flag.
            sql.AppendLine("case E.supports_result_sets when 'Y' then 'Yes' when 'N' then 'No' end as supports_result_sets, ");
            sql.AppendLine("E.\"location\", E.user_id, U.user_name, R.remarks  ");
            sql.AppendLine("FROM SYS.SYSEXTERNENV E  ");
            // Outer joins keep environments that have no matching user or remark; those columns
            // then come back NULL.
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSUSER U ON U.user_id = E.user_id  ");
            sql.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = E.object_id  ");
            sql.AppendLine("ORDER BY E.\"name\";");

            SqlExternalEnvironmentList.Add(sql.ToString(), "IQ", "15.0.0");
            SqlExternalEnvironmentList.Add(sql.ToString(), "SQLAnywhere", "15.0.0");
        }

        public int ImageIndex
        {
            get { return (int)ImageEnum.Event; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("Listing external environments"); }
        }

        public override string Name
        {
            get { return Global.GetString("External Environments"); }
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

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Returns a new empty list on each read, so this list offers no extra columns.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                return new List<TrlExtraColumn>();
            }
        }
    }
}
