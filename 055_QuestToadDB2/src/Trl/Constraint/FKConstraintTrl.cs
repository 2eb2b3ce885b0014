/*
 * Loads the properties of one foreign key constraint. For DB2 8.1 it uses SYSCAT.REFERENCES joined
 * to TABCONST, for 10.0 the same query plus the TRUSTED column, and for DB2ZOS it uses
 * SYSIBM.SYSRELS. Init must set the static query before any node is built.
 */
using Quest.Toad.Merrill;
using Quest.Toad.Util.Output;
using Quest.Toad.Trl;
using Quest.Toad.Db;


namespace Quest.Toad.DB2.Trl.Constraint
{
	// FK CONSTRAINTS
	sealed internal class FKConstraintTrl : SqlTrl
	{
		static private Sql sqlFKConstraint;

		public FKConstraintTrl(string url, string constraintName, string tableSchema, string tableName, IConnection conn) : base(url, conn)
		{
			// The order matches the placeholders in every variant: constraint name, then table
			// schema, then table name.
			Parameters = new object[] {constraintName, tableSchema, tableName};
			Sql = sqlFKConstraint;
		}

		static public void Init()
		{
		    sqlFKConstraint = new Sql(typeof(FKConstraintTrl), "FKConstraint", "FK Constraint",
		      @"
select RefTabName, RefTabSchema, RefKeyName, 
       DeleteRule, UpdateRule,
       Enforced, CheckExistingData, EnableQueryOpt,
       Remarks
  from Syscat.References r, Syscat.TabConst c
 where r.Constname = ? and r.TabSchema = ? and r.TabName = ?
   and c.Constname = r.Constname and c.TabSchema = r.TabSchema and c.TabName = r.TabName
   for fetch only with UR",
              "DB2", "8.1"
            );
		    sqlFKConstraint.Add(
		      @"
select RefTabName, RefTabSchema, RefKeyName, 
       DeleteRule, UpdateRule,
       Enforced, c.Trusted, CheckExistingData, EnableQueryOpt,
       Remarks
  from Syscat.References r, Syscat.TabConst c
 where r.Constname = ? and r.TabSchema = ? and r.TabName = ?
   and c.Constname = r.Constname and c.TabSchema = r.TabSchema and c.TabName = r.TabName
   for fetch only with UR",
              "DB2", "10.0");

			// The outer join attaches either the constraint on the parent key's index or a primary
			// key with an index on the parent table. A relationship with neither match still
			// returns a row, with null constraint columns.
			sqlFKConstraint.Add(
				@"
select RefTbName, SYSIBM.RTRIM(RefTbCreator) as RefTbCreator, r.IXName, SYSIBM.RTRIM(r.IXOwner) as IXOwner, 
       c.ConstName, c.TbName, SYSIBM.RTRIM(c.TbCreator) as TbCreator, 
       DeleteRule, Enforced 
  from SysIBM.SysRels r
  left outer join SysIBM.SystabConst c on 
       ( (r.IXName = c.IXName and r.IXOwner = c.IXOwner and
        RefTbName = c.TbName and RefTbCreator = c.TbCreator) 
         OR
         (c.IXName IS not NULL AND C.type = 'P' and 
          RefTbName = c.TbName and RefTbCreator = c.TbCreator)	
       )
 where RelName = ? and r.Creator = ? and r.TbName = ?
   for fetch only with UR",
				"DB2ZOS", "8.1");
		}

      public override string Name
	  {
	    get { return "FK Constraint properties"; }
	  }
	}
}
