/*
 * Lists the user-defined domains of the database and turns each result row into a DomainTrl. Init
 * fills the static statement objects with catalog queries that join the user type catalog to its
 * creator and its base domain. The constructor points Sql at the list query, and CreateTrl reads
 * each row by column position. DomainTrlInfo is a public per-domain query keyed by type name.
 */
using System.Data;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.LiveCache;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.SA.Domain
{
    public sealed class DomainListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ISupportScheduleJob
    {
        public DomainListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(DomainListTrl), null, null, null, null, conn), conn)
        {
            Sql = _domainListTrl;
        }

        /// <summary>
        /// Reads columns by position in the list query's order: 0 type_id, 2 type_name, 3
        /// user_name, 5 domain_name, 6 width, 7 scale, 8 nulls, 9 default, 10 check. The node is
        /// named from type_name and carries type_id as its object data, and domain_name becomes
        /// BaseType.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var username = string.Empty;

            if (row[2] != null) username = row[2].ToString();

            var dataTypeName = string.Empty;
            var domainOwner = string.Empty;
            // -1 survives only when the column is null. A non-null value that fails to parse, such
            // as a DBNull whose text is empty, leaves 0, because TryParse writes 0 on failure.
            var width = -1;
            var scale = -1;
            var allowNulls = "No";
            var defaultValue = string.Empty;
            var checkConstraint = string.Empty;

            if (row[3] != null) domainOwner = row[3].ToString();
            if (row[5] != null) dataTypeName = row[5].ToString();
            if (row[6] != null)
            {
                int.TryParse(row[6].ToString(), out width);
            }
            if (row[7] != null)
            {
                int.TryParse(row[7].ToString(), out scale);
            }
            if (row[8] != null)
            {
                // The code is upper-cased first, so "u" also gives "Database default". Any code
                // other than U or Y, "N" included, becomes "No".
                switch (row[8].ToString().ToUpper())
                {
                    case "U":
                        allowNulls = "Database default";
                        break;
                    case "Y":
                        allowNulls = "Yes";
                        break;
                    default:
                        allowNulls = "No";
                        break;
                }
            }
            if (row[9] != null) defaultValue = row[9].ToString();
            // DBNull is ruled out here, so a missing check leaves the empty string. The default
            // column 9 gets the same result because DBNull turns into an empty string through
            // ToString.
            if (row[10] != null && !(row[10] is System.DBNull))
            {
                checkConstraint = row[10].ToString();
            }

            return new DomainTrl(Connection, username, row[0])
            {
                BaseType = dataTypeName,
                Precision = width,
                Scale = scale,
                AllowNulls = allowNulls,
                DefaultValue = defaultValue,
                CheckConstraint = checkConstraint,
            };
        }

        /// <summary>
        /// Statement objects hold no query text until Init adds it. The constructor keeps a
        /// reference to this object, so Init must have run before the list is fetched.
        /// </summary>
        private static readonly Sql _domainListTrl = new Sql(typeof(DomainListTrl), "Domains", "List of Domains");
        
        public static readonly Sql DomainTrlInfo = new Sql(typeof(DomainListTrl), "DomainInfo", "Infomation on given Domain");

        public static void Init()
        {
            // Each Add registers one query text with a product name and a version string; the IQ
            // and SQLAnywhere texts here are identical.
            _domainListTrl.Add(@"SELECT Y.type_id,
       Y.creator,
       Y.type_name,
       U.user_name,
       Y.domain_id,
       D.domain_name,
       Y.width,
       Y.scale,
       Y.""nulls"", 
       Y.""default"", 
       Y.""check"" 
       FROM SYS.SYSUSERTYPE Y
       JOIN SYS.SYSUSER U ON U.user_id = Y.creator 
       JOIN SYS.SYSDOMAIN D ON D.domain_id = Y.domain_id 
       ORDER BY Y.type_name", "IQ", "12.7.0");
            _domainListTrl.Add(@"SELECT Y.type_id,
       Y.creator,
       Y.type_name,
       U.user_name,
       Y.domain_id,
       D.domain_name,
       Y.width,
       Y.scale,
       Y.""nulls"", 
       Y.""default"", 
       Y.""check"" 
       FROM SYS.SYSUSERTYPE Y
       JOIN SYS.SYSUSER U ON U.user_id = Y.creator 
       JOIN SYS.SYSDOMAIN D ON D.domain_id = Y.domain_id 
       ORDER BY Y.type_name","SQLAnywhere", "9.0.0");

            // Unlike CreateTrl, this CASE maps only U, Y and N and yields NULL for any other code.
            // The type name is bound through the {{StringQuote(?)}} placeholder.
            DomainTrlInfo.Add(
                @"SELECT        
       Y.type_name,
       U.user_name,
       D.domain_name,
       Y.width,
       Y.scale,
       allowNulls = case Y.""nulls""  when 'U' then 'Database default'
                        when 'Y' then 'Yes'
                        when 'N' then 'No'
                   end, 
       Y.""default"", 
       Y.""check"" 
       FROM SYS.SYSUSERTYPE Y
       JOIN SYS.SYSUSER U ON U.user_id = Y.creator 
       JOIN SYS.SYSDOMAIN D ON D.domain_id = Y.domain_id 
       AND Y.type_name = {{StringQuote(?)}}", "IQ", "12.7.0");
            DomainTrlInfo.Add(
                @"SELECT        
       Y.type_name,
       U.user_name,
       D.domain_name,
       Y.width,
       Y.scale,
       allowNulls = case Y.""nulls""  when 'U' then 'Database default'
                        when 'Y' then 'Yes'
                        when 'N' then 'No'
                   end, 
       Y.""default"", 
       Y.""check"" 
       FROM SYS.SYSUSERTYPE Y
       JOIN SYS.SYSUSER U ON U.user_id = Y.creator 
       JOIN SYS.SYSDOMAIN D ON D.domain_id = Y.domain_id 
       AND Y.type_name = {{StringQuote(?)}}", "SQLAnywhere", "9.0.0");
        }

        #region ITrl Members

        public bool InSchema { get { return false; } }
        public string ParentDescription { get { return null; } }
        public string SubFolder { get { return null; } }

        #endregion

        #region ITrlImages members
        public int ImageIndex { get { return 563; } }
        public int SelectedImageIndex { get { return ImageIndex; } }
        public int StateImageIndex { get { return -1; } }
        #endregion

        #region ITrlType members

        public override string Description { get { return global::Quest.Toad.Util.Global.GetString("List of Domains"); } }

        public override string Name { get { return global::Quest.Toad.Util.Global.GetString("Domains"); } }

        protected override object EncapsulateData(object data)
        {
            // Wraps the fetched data in an ExtendedObjectCache. It then registers the location of
            // a DataTypeListTrl built for the database parsed from this node's own location
            // string.
            var connection = new ExtendedObjectCache(this, data);
            var tableNameSqlParser = new SybaseTrlParser(Parser.ToString());  
            connection.RegisterTrl(new DataTypeListTrl(tableNameSqlParser.Database, Connection).Location);
            return connection;
        }

        public bool IsSupportScheduleJob()
        {
            return true;
        }
        #endregion
    }
}
