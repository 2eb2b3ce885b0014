/*
 * Holds SQL text for listing datatypes and turns each result row into a DataTypeTrl. Init
 * registers query text for SQL Anywhere and IQ under ListBaseDataTypes and
 * ListDomainBaseDateTypes, each keyed by a provider name and a version string. The constructors
 * run InitSql.ListDatatypes or a query the caller passes. CreateTrl reads the same positional
 * columns as the base-datatype list, and also reads column 5 as a user-type flag. For user types
 * it drops the variable flag, precision and scale.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Util;
using Quest.Toad.Scheme;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Common.Util.Extensions;

namespace Quest.Toad.SAP.Trl.ASE.Datatype
{
    /// <summary>
	/// Datatypes list trl
	/// </summary>
	public sealed class DataTypeListTrl : BaseSybaseSqlTrl  
    {
        /// <summary>
        /// These two Sql objects start empty here; Init adds their text, one Add per provider and
        /// version.
        /// </summary>
        public static readonly Sql ListBaseDataTypes = new Sql(typeof(DataTypeListTrl), "ListBaseDataTypes", "List base data types.");
        public static readonly Sql ListDomainBaseDateTypes = new Sql(typeof(DataTypeListTrl), "ListDomainBaseDateTypes", "List base data types from sysdomain table.");

        #region Constructors
        /// <summary>
        /// DataTypeListTrl
        /// </summary>
        /// <param name="database"></param>
        /// <param name="conn"></param>
        public DataTypeListTrl(String database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DataTypeListTrl), database, null, null, null, conn), conn)
        {
            
            Sql = InitSql.ListDatatypes;
            InvalidateCache();
        }

        public DataTypeListTrl(String database, IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(DataTypeListTrl), database, null, null, null, conn), conn)
        {
            // A null query falls back to InitSql.ListBaseDatatypes rather than staying unset.
            if (sql == null)
            {
                sql = InitSql.ListBaseDatatypes;
            }
            Sql = sql;
            InvalidateCache();
        }

        /// <summary>
        /// Fills the static Sql objects; nothing in this class calls it, so it has to run before
        /// those objects are used.
        /// </summary>
        public static void Init()
        {

            StringBuilder sb;
            #region SQLAnywhere
            
            sb = new StringBuilder();
            sb.AppendLine("select name,  ");
            // The select list yields name, variable bit, prec, scale, length, usertype bit and
            // type, in the order CreateTrl reads them by position and by the "type" name. For
            // example, numeric gets prec 30 and scale 6, while float gets prec 30 and a null
            // scale.
            sb.AppendLine("convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable],  ");
            sb.AppendLine("case when name in ('decimal', 'double', 'float', 'numeric') then 30 else null end as prec,  ");
            sb.AppendLine("case when name in ('decimal', 'numeric') then 6 else null end as scale,  ");
            sb.AppendLine("length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype, type from systypes  ");
            // The name filter drops the listed nullable variants and national types. The subquery
            // drops user types tied to a domain through sysusertype and sysdomain, except the
            // three locator types, which stay listed.
            sb.AppendLine("where name not in ('sysname','intn', 'floatn', 'decimaln', 'numericn', 'unsigned intn', 'unsigned smallintn', 'bigintn', 'unsigned bigintn', 'datetimn', 'moneyn', 'nchar', 'nvarchar', 'ntext', 'smalldatetime')  ");
            sb.AppendLine("and systypes.usertype not in(select sts.usertype ");
            sb.AppendLine("from systypes sts ");
            sb.AppendLine("inner join sysusertype sut on sts.usertype = sut.type_id ");
            sb.AppendLine("inner join sysdomain sd on sut.domain_id = sd.domain_id ");

            sb.AppendLine("where sts.name not in('text_locator', 'unitext_locator' ,'image_locator'))");
            // date and time are added by hand with seven values to match the seven-column select
            // list, and are treated as fixed, non-user types.
            sb.AppendLine("union select 'date', convert(bit, 0), null, null, 0, 0, null  ");
            sb.AppendLine("union select 'time', convert(bit, 0), null, null, 0, 0, null  ");
            sb.AppendLine("order by name ");
            
            ListBaseDataTypes.Add(sb.ToString(), "SQLAnywhere", "9.0.0");

            #endregion SQLAnywhere


            #region IQ

            sb = new StringBuilder();
            // The IQ text matches the SQL Anywhere one, but it has no type column, so CreateTrl
            // leaves Type at -1. It also excludes "unsigned smallint", and its union rows carry
            // six values.
            sb.AppendLine("select name,  \r\n" +
                          "      convert(bit, case when name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable],  \r\n" +
                          "      case when name in ('decimal', 'double', 'float', 'numeric') then 30 else null end as prec, \r\n" +
                          "      case when name in ('decimal', 'numeric') then 6 else null end as scale,  \r\n" +
                          "      length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype from systypes  \r\n" +
                          "      where name not in ('sysname','intn', 'floatn', 'decimaln', 'numericn', 'unsigned intn', 'unsigned smallintn', 'unsigned smallint', 'bigintn', 'unsigned bigintn', 'datetimn', 'moneyn', 'nchar', 'nvarchar', 'ntext', 'smalldatetime')  \r\n" +
                          "      and systypes.usertype not in(select sts.usertype \r\n" +
                          "      from systypes sts \r\n" +
                          "      inner join sysusertype sut on sts.usertype = sut.type_id \r\n" +
                          "      inner join sysdomain sd on sut.domain_id = sd.domain_id \r\n" +
                          "      where sts.name not in('text_locator', 'unitext_locator' ,'image_locator'))\r\n" +
                          "      union select 'date', convert(bit, 0), null, null, 0, 0  \r\n" +
                          "      union select 'time', convert(bit, 0), null, null, 0, 0  \r\n" +
                          "      order by name ");

            ListBaseDataTypes.Add(sb.ToString(), "IQ", "12.7.0");

            sb = new StringBuilder();
            // Takes the distinct domain names from sysdomain and left-joins systypes, so a domain
            // with no systypes row gets length 0 via isnull and usertype 0. It removes
            // st_geometry, adds "real", and sorts by name.
            sb.Append(
                "select * from (select \r\n      distinct domain_name as name,\r\n      convert(bit, case when domain_name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary') then 1 else 0 end) as [variable],  \r\n      case when domain_name in ('decimal', 'double', 'float', 'numeric') then 30 else null end as prec, \r\n      case when domain_name in ('decimal', 'numeric') then 6 else null end as scale,  \r\n      isnull(length,0) as length, convert (bit, case when usertype > 100 then 1 else 0 end) usertype\r\n      from sysdomain \r\n      left join systypes on sysdomain.domain_name = systypes.name \r\n      where domain_name not in ('st_geometry')  \r\n      union select 'real', convert(bit, 0), null, null, 0, 0 ) a\r\n      order by name asc")
                ;
            // The same domain query text is registered for both IQ and SQL Anywhere.
            ListDomainBaseDateTypes.Add(sb.ToString(), "IQ", "12.7.0");
            ListDomainBaseDateTypes.Add(sb.ToString(), "SQLAnywhere", "9.0.0");

            #endregion IQ
        }

        #endregion

        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 1 must parse as a Boolean, and column 4, when not null, as an integer;
            // otherwise these lines throw.
            bool variable = Boolean.Parse(row[1].ToString());
            if (!variable)
            {
                variable = row[4] != null && Int32.Parse(row[4].ToString()).Equals(2048);
            }

            int? precision = null;
            if (row[2] != null && !String.IsNullOrEmpty(row[2].ToString()))
                precision = int.Parse(row[2].ToString());

            int? scale = null;
            if (row[3] != null && !String.IsNullOrEmpty(row[3].ToString()))
                scale = int.Parse(row[3].ToString());

            if (row[0].ToString().In(new[] {
                "sysname", "longsysname" }, StringComparison.InvariantCultureIgnoreCase))
            {
                variable = false;
            }

            string name = row[0].ToString();
            bool isUserType = false;
            // If column 5 is null or is not "True"/"False" text, isUserType stays false.
            if (row[5] != null)
            {
                Boolean.TryParse(row[5].ToString(), out isUserType);
            }
            // A present but non-numeric type or usertype_order becomes 0 through TryParse; only a
            // missing or null column leaves -1.
            int type = -1;
            if (row.Table.Columns.Contains("type") && row["type"] != null)
            {
                int.TryParse(row["type"].ToString(), out type);
            }

            int userTypeOrder = -1;
            if (row.Table.Columns.Contains("usertype_order") && row["usertype_order"] != null)
            {
                int.TryParse(row["usertype_order"].ToString(), out userTypeOrder);
            }

            // User types keep only their name. A user type flagged variable with prec 30 would
            // still render as its bare name in DataTypeTrl.DataType.
            if (isUserType)
            {
                variable = false;
                precision = null;
                scale = null;
            }


            return new DataTypeTrl(Parser.Schema, name, Connection, variable, precision, scale, isUserType, type, userTypeOrder);
        }

        #region BaseSqlTrl Members

        public override string Description
        {
            get { return Global.GetString("List of Datatypes"); }
        }

        public override string Name
        {
            get { return Global.GetString("Datatypes"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion
    }  
}
