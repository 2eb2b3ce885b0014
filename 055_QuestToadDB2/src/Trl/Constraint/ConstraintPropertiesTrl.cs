/*
 * Fetches the properties of one DB2 constraint, identified by the constraint name from the trl
 * plus the table schema and table name passed in. Init must run first to fill the shared Sql with
 * a z/OS text and two LUW texts, the later LUW text keyed to version 10.0. The constructor fills
 * the bind parameters in the order its platform's text expects, and CreateTrl maps a result row to
 * a properties location under this trl.
 */
using System;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Parsing;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.UserControls;
using Quest.Toad.DB2.Parsing;
using Quest.Toad.DB2.Trl.VersionHistory;
using System.Data.Common;
using Quest.Toad.Settings;
using System.Linq;
using System.Linq.Expressions;
using Quest.Toad.Trl.Presentation;

namespace Quest.Toad.DB2.Trl.Constraint
{
    public sealed class ConstraintPropertiesTrl : SqlTrl
    {
        /// <summary>
        /// For z/OS the name, table, schema triple repeats four times, once per union branch of the
        /// z/OS text; on LUW the triple is given twice. Other connection types leave Parameters
        /// unset, while Sql is still assigned.
        /// </summary>
        public ConstraintPropertiesTrl(string constraintTrl, string tableSchema, string tableName, Quest.Toad.Db.IConnection connection)
             : base(constraintTrl, connection)
        {
            TrlParser parser = new TrlParser(constraintTrl);
            if (connection.Type == "DB2ZOS")
            {
                Parameters = new object[] { parser.DatabaseObject, tableName, tableSchema, parser.DatabaseObject, tableName, tableSchema, parser.DatabaseObject, tableName, tableSchema, parser.DatabaseObject, tableName, tableSchema };
            }
            else if (connection.Type == "DB2")
            {
                Parameters = new object[] { parser.DatabaseObject, tableName, tableSchema, parser.DatabaseObject, tableName, tableSchema };
            }
            Sql = sqlDescribeConstraint;
        }

        static Sql sqlDescribeConstraint;

        public static void Init()
        {
            // z/OS: each union branch tags the kind of constraint it finds, so the first column of
            // a row tells the type; only the check branch returns a name and condition text, and
            // the others return empty strings.
            sqlDescribeConstraint = new Sql(typeof(ConstraintPropertiesTrl), "ConstraintType", "Constraint Type",
@"
select 'Check', CheckName, CheckCondition 
  from SysIBM.SysChecks 
 where CheckName = ? and TbName = ? and TbOwner = ? 
union 
select 'ForeignKey', '', '' 
  from SysIBM.SysForeignKeys
 where RelName = ? and TbName = ? and Creator = ? 
union 
select 'UniqueKey', '', '' 
  from SysIBM.SysTabConst
 where ConstName = ? and TbName = ? and TbCreator = ? and Type = 'U' 
union
select 'PrimaryKey', '', '' 
  from SysIBM.SysTabConst
 where ConstName = ? and TbName = ? and TbCreator = ? and Type = 'P'
   for fetch only with UR", "DB2ZOS", "8.1");

            sqlDescribeConstraint.Add(@"
select 
       case 
	      when t.Type = 'P' then 'PrimaryKey' 
          when t.Type = 'U' then 'UniqueKey' 
          when t.Type = 'F' then 'ForeignKey' 
          when t.Type = 'K' then 'Check' 
          when t.Type = 'I' then 'Check' 
       end ConstraintType, 
       t.Remarks, 
       t.Enforced, 
       t.EnableQueryOpt,
       c.Text
  from 
       Syscat.TabConst t
  left outer join Syscat.Checks c on (c.ConstName = t.ConstName and c.TabName = t.TabName and c.TabSchema = t.TabSchema)
 where 
       t.ConstName = ? and t.TabName = ? and t.TabSchema = ? 
   for fetch only with UR", "DB2", "8.1");
            
            // Same as the 8.1 text with t.Trusted added between Enforced and EnableQueryOpt, which
            // shifts the later column positions by one.
            sqlDescribeConstraint.Add(@"
select 
       case 
	      when t.Type = 'P' then 'PrimaryKey' 
          when t.Type = 'U' then 'UniqueKey' 
          when t.Type = 'F' then 'ForeignKey' 
          when t.Type = 'K' then 'Check' 
          when t.Type = 'I' then 'Check' 
       end ConstraintType, 
       t.Remarks, 
       t.Enforced, 
       t.Trusted,
       t.EnableQueryOpt,
       c.Text
  from 
       Syscat.TabConst t
  left outer join Syscat.Checks c on (c.ConstName = t.ConstName and c.TabName = t.TabName and c.TabSchema = t.TabSchema)
 where 
       t.ConstName = ? and t.TabName = ? and t.TabSchema = ? 
   for fetch only with UR", "DB2", "10.0");
        }

        

        public override string Name { get { return "ConstraintProperties"; } }

        /// <summary>
        /// The row's contents are not read: every row maps to the same PROPERTIES location under
        /// this trl.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            return new ColumnTrl(Location + "/PROPERTIES", Connection);        
        }

    }
}
