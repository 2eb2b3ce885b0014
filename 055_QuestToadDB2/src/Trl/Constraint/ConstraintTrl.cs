/*
 * Models one DB2 constraint as a tree node: the constructor reads the trl string to choose an icon
 * and a constraint kind, and CreateTlrCollection hangs properties, columns, dependency and script
 * children under the node's Location. The static factories attach catalog queries and trl
 * parameters taken from the uri, and they subscribe QueryDone handlers that relabel, translate and
 * show or hide result columns once a query returns. The static Sql fields are only assigned in
 * Init, so Init has to run before any factory. Drop SQL and dependency lists are also derived from
 * Location.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Trl.Constraint
{
	public sealed class ConstraintTrl : DB2ObjectTrl, ITrlImages, ITrlDrop, ITrlSource, ITrlDependencies, ITrlDropOption
	{
		private const string constraintHelp = "7";
		/// <summary>
		/// Created in Init; each Sql gets a base text and, through Add, further texts tagged with a
		/// platform name (DB2 or DB2ZOS) and a version string.
		/// </summary>
		static Sql sqlConstraintProperties;
		static Sql sqlConstraintColumns, sqlConstraintColumnsWithNull;
		static Sql sqlPKPropertiesZOS, sqlCheckPropertiesZOS, sqlFKPropertiesZOS;
		/// <summary>
		/// Set in the constructor; keeps its default value when the trl carries a type code not
		/// matched below.
		/// </summary>
		SQLObject _constraintType;
		/// <summary>
		/// Cache filled on the first DisplayName read and never cleared.
		/// </summary>
		string _displayName;
		
		public ConstraintTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser p = new TrlParser(trl);
			// Without a second Extra element the kind comes from the trl's type word; otherwise
			// from the one-letter catalog code in Extra[1]. For example, Extra {"EMP","F"} gives
			// ForeignKey with image 490.
			if (p.Extra == null || p.Extra.Length < 2)
			{
				switch (p.Type)
				{
					case "KEYPRIMARY":
						ImageIndex = 58;
						_constraintType = SQLObject.PrimaryKey;
						return;
					case "KEYFOREIGN":
						ImageIndex = 490;
						_constraintType = SQLObject.ForeignKey;
						return;
					case "KEYUNIQUE":
						ImageIndex = 88;
						_constraintType = SQLObject.UniqueConstraint;
						return;
					case "CHECK":
						ImageIndex = 213;
						_constraintType = SQLObject.Check;
						return;
				}
				// An unrecognised type word leaves ImageIndex and _constraintType untouched.
				return;
			}
			switch (p.Extra[1])
			{
				case "P":
					ImageIndex = 58;
					_constraintType = SQLObject.PrimaryKey;
					return;
				case "F":
					ImageIndex = 490;
					_constraintType = SQLObject.ForeignKey;
					return;
				case "U":
					ImageIndex = 88;
					_constraintType = SQLObject.UniqueConstraint;
					return;
				case "K":
				case "I":
					ImageIndex = 213;
					_constraintType = SQLObject.Check;
					return;
			}
		}

		/// <summary>
		/// Gets the default description for the constraint
		/// </summary>
		public override string Description
		{
            get
            {
                // Rebuilt from Location on every read, so assignments through the empty setter
                // have no effect.
                TrlParser p = new TrlParser(Location);

                return string.Format(Quest.Toad.DB2.Common.GlobalString.Constraints + " {0}.{1}", p.Schema, p.DatabaseObject);
            }
            set { }
		}

        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        public bool? Enforced { get; set; }
		/// <summary>
		/// Creates the tree trl collection that makes up the database object's tree structure.
		/// </summary>
		/// <returns>Newly created tree trl collection</returns>
		protected internal override TrlCollection CreateTlrCollection()
		{
			// Every child uri is Location plus a suffix, and the two list children receive this
			// node's Description as their own.
			TrlCollection properties = new TrlCollection(
				CreateConstraintPropertiesTrl(Location + "/PROPERTIES", Connection, Description),
				CreateConstraintColumnsTrl(Location + "/COLUMNS", Connection, Description),
				new ConstraintDependencyTrl(Location + "/DEPENDENCY", Connection),
				new DB2ScriptTrl(Location + "/SCRIPT", Connection)
				);
			return properties;
		}


		#region Property Tree methods and callbacks

		/// <summary>
		/// Creates and returns a constraint columns list tree trl.
		/// </summary>
		/// <param name="uri">Trl uri</param>
		/// <param name="conn">Connection</param>
		/// <param name="description">Default tree description</param>
		/// <returns>New constraint columns list tree trl.</returns>		
		public static ITrl CreateConstraintColumnsTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl trl = new ShowListTrl(uri, conn, TableIndexViewControl.CreateControl, null);
			TrlParser p = new TrlParser(uri);
			// On DB2 both fields hold the same text, so the choice only changes the query on
			// DB2ZOS, where the WithNull text adds a syscolumns branch. An empty object name
			// selects the WithNull field.
			if (p.DatabaseObject.Length > 0) trl.Sql = sqlConstraintColumns;
			else trl.Sql = sqlConstraintColumnsWithNull;
			trl.Name = Quest.Toad.DB2.Common.GlobalString.Columns;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			// Parameters are set only when Extra[0] (the table name) exists; with no Extra the
			// list runs without them.
			if (p.Extra != null && p.Extra.Length > 0)
			{
				if (conn.Type == "DB2")
				{
					// Six values, one (constraint, schema, table) triple for each of the two `?`
					// triples in the KeyColUse/ColChecks union.
					trl.Parameters = new object[] { p.DatabaseObject, p.Schema, p.Extra[0], p.DatabaseObject, p.Schema, p.Extra[0] };
				}
				else if (conn.Type == "DB2ZOS")
				{
					// Nine values feed the three union branches; with an empty object name two
					// more (schema, table) fill the syscolumns branch, eleven in all.
					if (p.DatabaseObject.Length > 0) trl.Parameters = new object[] { p.DatabaseObject, p.Schema, p.Extra[0], p.DatabaseObject, p.Schema, p.Extra[0], p.DatabaseObject, p.Schema, p.Extra[0] };
					else trl.Parameters = new object[] { p.DatabaseObject, p.Schema, p.Extra[0], p.DatabaseObject, p.Schema, p.Extra[0], p.DatabaseObject, p.Schema, p.Extra[0], p.Schema, p.Extra[0] };
				}
			}

			trl.QueryDone += ConstraintColumnsQueryDone;
			return trl;
		}
		
		/// <summary>
		/// Creates and returns a constraint properties tree trl.
		/// </summary>
		/// <param name="uri">Trl uri</param>
		/// <param name="conn">Connection</param>
		/// <param name="description">Default tree description</param>
		/// <returns>New constraint properties tree trl.</returns>		
		public static ITrl CreateConstraintPropertiesTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
			TrlParser p = new TrlParser(uri);

			trl.Name = Quest.Toad.DB2.Common.GlobalString.Properties;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			// On DB2 one properties query serves every kind; on DB2ZOS the query is chosen by the
			// code in Extra[1].
			if (p.Extra != null && p.Extra.Length > 0)
			{
				if (conn.Type == "DB2")
				{
					trl.Sql = sqlConstraintProperties;
					trl.Parameters = new object[] { p.DatabaseObject, p.Schema, p.Extra[0] };
				}
				else if (conn.Type == "DB2ZOS")
				{
					if (p.Extra != null && p.Extra.Length > 1)
					{
						switch (p.Extra[1])
						{
							// P and U both read SysTabConst, so they share one query; any code
							// other than P, U, F or K assigns no Sql here but still sets the
							// parameters.
							case "P":
							case "U":
								trl.Sql = sqlPKPropertiesZOS;
								break;
							case "F":
								trl.Sql = sqlFKPropertiesZOS;
								break;
							case "K":
								trl.Sql = sqlCheckPropertiesZOS;
								break;
						}
						// One (constraint, schema, table) triple, matching the three `?` in each
						// type-specific z/OS query.
						trl.Parameters = new object[] { p.DatabaseObject, p.Schema, p.Extra[0] };
					}
				}
			}
			trl.QueryDone += ConstraintPropertiesQueryDone;
			return trl;
		}
		
		/// <summary>
		/// QueryDone event handler for the constraint properties tree trl.
		/// </summary>
		public static void ConstraintPropertiesQueryDone(object sender, EventArgs e)
		{
			FastTable t = TrlUtil.GetDataTable(sender);
			// No data table means nothing to caption.
			if (t == null) return;
			// TABNAME is only returned by the Syscat (DB2) query, while the z/OS queries return
			// TBNAME and CREATOR, so this test tells the two catalog shapes apart.
			if (t.Columns.Contains("TABNAME"))
			{
				TrlUtil.SetColumnCaption(t, "CONSTNAME", DB2Captions.Name);
				TrlUtil.SetColumnCaption(t, "DEFINER", DB2Captions.Definer);
				TrlUtil.SetColumnCaption(t, "TABSCHEMA", DB2Captions.TableSchema);
				TrlUtil.SetColumnCaption(t, "TABNAME", DB2Captions.TableName);
				TrlUtil.SetColumnCaption(t, "TYPE", DB2Captions.Type);
				TrlUtil.SetColumnCaption(t, "REMARKS", DB2Captions.Remarks);
                TrlUtil.SetColumnCaption(t, "CHECKEXISTINGDATA", DB2Captions.CheckExistingData);
                TrlUtil.SetColumnCaption(t, "ENABLEQUERYOPT", DB2Captions.EnableQueryOptimization);
                TrlUtil.SetColumnCaption(t, "STATUS", DB2Captions.TableStatus);
                TrlUtil.SetColumnCaption(t, "FKCHECKED", DB2Captions.TableFKConstraintsChecked);
                TrlUtil.SetColumnCaption(t, "CHECKCHECKED", DB2Captions.TableCheckConstraintsChecked);
                TrlUtil.SetColumnCaption(t, "PERIODPOLICY", DB2Captions.BusinessTimeWOOverlaps);

                // Single-letter catalog codes are replaced with readable text, e.g. C becomes
                // Check Pending.
                TrlUtil.TranslateColumn(t, "STATUS", new string[,] { { "N", "Normal" },
                                                                  { "C", "Check Pending" },
                                                                  { "X", "Inoperative" }});
                TrlUtil.TranslateColumn(t, "FKCHECKED", new string[,] { { "Y", "Checked by System" },
                                                                  { "U", "Checked by User" },
                                                                  { "W", "Check Pending - Checked by User" },
                                                                  { "N", "Not Checked (Pending)" } });
                TrlUtil.TranslateColumn(t, "CHECKCHECKED", new string[,] { { "Y", "Checked by System" },
                                                                  { "U", "Checked by User" },
                                                                  { "W", "Check Pending - Checked by User" },
                                                                  { "N", "Not Checked (Pending)" } });
                TrlUtil.TranslateColumn(t, "PERIODPOLICY", new string[,] { { "N", "No" },
                                                                        { "O", "Yes" } });
            }
			else if (t.Columns.Contains("CREATOR"))
			{
				TrlUtil.SetColumnCaption(t, "TYPE", DB2Captions.Type);
				TrlUtil.SetColumnCaption(t, "CONSTNAME", DB2Captions.Name);
				TrlUtil.SetColumnCaption(t, "CREATOR", DB2Captions.Creator);
                TrlUtil.SetColumnCaption(t, "TBCREATOR", DB2Captions.TableOwner);
				TrlUtil.SetColumnCaption(t, "TBNAME", DB2Captions.TableName);
				TrlUtil.SetColumnCaption(t, "IXOWNER", DB2Captions.IndexOwner);
				TrlUtil.SetColumnCaption(t, "IXNAME", DB2Captions.IndexName);
				TrlUtil.SetColumnCaption(t, "CREATEDTS", DB2Captions.Created);
				TrlUtil.SetColumnCaption(t, "IBMREQD", DB2Captions.IBMRequired);
				TrlUtil.SetColumnCaption(t, "COLCOUNT", DB2Captions.ColumnCount);
				// Different z/OS queries return either CREATEDTS or TIMESTAMP, so both get the
				// Created caption.
				TrlUtil.SetColumnCaption(t, "TIMESTAMP", DB2Captions.Created);
				TrlUtil.SetColumnCaption(t, "ENFORCED", DB2Captions.Enforced);
                TrlUtil.SetColumnCaption(t, "CHECKEXISTINGDATA", DB2Captions.CheckExistingData);
                TrlUtil.SetColumnCaption(t, "ENABLEQUERYOPT", DB2Captions.EnableQueryOptimization);
                TrlUtil.SetColumnCaption(t, "BT_WO_OVERLAPS", DB2Captions.BusinessTimeWOOverlaps);

                // BT_WO_OVERLAPS is only returned by the DB2ZOS 10.0 primary key query.
                TrlUtil.TranslateYesNoColumn(t, "BT_WO_OVERLAPS");

                // RELNAME only appears in the foreign key query; here CREATOR is relabelled from
                // Creator to Table Creator, overriding the caption set above.
                if (t.Columns.Contains("RELNAME"))
				{
					TrlUtil.SetColumnCaption(t, "RELNAME", DB2Captions.Name);
					TrlUtil.SetColumnCaption(t, "CREATOR", DB2Captions.TableCreator);
					TrlUtil.SetColumnCaption(t, "REFTBNAME", DB2Captions.ParentTableName);
					TrlUtil.SetColumnCaption(t, "REFTBCREATOR", DB2Captions.ParentTableOwner);
					TrlUtil.SetColumnCaption(t, "DELETERULE", DB2Captions.DeleteRule);
                    TrlUtil.TranslateColumn(t, "DELETERULE", new string[,] { { "A", "No Action" },
                                                                      { "C", "Cascade" },
                                                                      { "N", "Set Null" },
                                                                      { "R", "Restrict" } });
				}
				// CHECKNAME only appears in the check constraint query.
				if (t.Columns.Contains("CHECKNAME"))
				{
					TrlUtil.SetColumnCaption(t, "CHECKNAME", DB2Captions.Name);
					TrlUtil.SetColumnCaption(t, "CREATOR", DB2Captions.Creator);
					TrlUtil.SetColumnCaption(t, "TBOWNER", DB2Captions.TableOwner);
					TrlUtil.SetColumnCaption(t, "CHECKCONDITION", DB2Captions.CheckCondition);
				}
			}

            // TRUSTED remains visible only on a DB2 connection of major version 10 or higher with
            // exactly one row whose raw TYPE is F; in every other case it is hidden. The flag
            // being true is what keeps it.
            if (t.Columns.Contains("TRUSTED"))
            {
                TrlUtil.SetColumnCaption(t, "TRUSTED", DB2Captions.Trusted);
                BaseTrl tBase = sender as BaseTrl;
                bool hideColumn = false;
                if (tBase != null)
                {
                    if (tBase.Connection != null && tBase.Connection.Type == "DB2" &&
                        t.Rows.Count == 1 && tBase.Connection.Version.Major >= 10)
                    {
                        string type = t.Rows[0]["TYPE"] as string;
                        if (type == "F")
                        {
                            hideColumn = true;
                        }
                    }
                }

                if (!hideColumn)
                {
                    TrlUtil.HideColumn(t, "TRUSTED");
                }
            }

            // Same pattern: ENFORCED is kept only on a DB2 connection with one row whose TYPE is F
            // or K, otherwise hidden.
            if (t.Columns.Contains("ENFORCED"))
            {
                TrlUtil.SetColumnCaption(t, "ENFORCED", DB2Captions.Enforced);
                BaseTrl tBase = sender as BaseTrl;
                bool hideColumn = false;
                if (tBase != null)
                {
                    if (tBase.Connection != null && tBase.Connection.Type == "DB2" && 
                        t.Rows.Count == 1)
                    {
                        string type = t.Rows[0]["TYPE"] as string;
                        switch (type)
                        {
                            case "F":
                            case "K":
                                hideColumn = true;
                                break;
                        }
                    }
                }

                if (!hideColumn)
                {
                    TrlUtil.HideColumn(t, "ENFORCED");
                }
            }

			// TYPE is translated after the visibility checks because those compare the raw
			// one-letter code in row 0; translating first would make them never match.
			TrlUtil.TranslateColumn(t, "TYPE", new string[,] { { "P",  "Primary Key" },
                                                              { "U",  "Unique" },
                                                              { "F",  "Foreign Key" },
                                                              { "K",  "Check" },
                                                              { "I",  "Functional Dependency" } });
            TrlUtil.TranslateColumn(t, "CHECKEXISTINGDATA", new string[,] { { "D", "Defer" },
                                                                      { "I", "Immediately" },
                                                                      { "N", "Never" } });
            // These run after both branches, so they apply to whichever catalog shape returned the
            // column.
            TrlUtil.TranslateYesNoColumn(t, "ENFORCED");
            TrlUtil.TranslateYesNoColumnDefaultYes(t, "TRUSTED");
            TrlUtil.TranslateYesNoColumn(t, "ENABLEQUERYOPT");

		}
		
		/// <summary>
		/// QueryDone event handler for the constraint Columns tree trl.
		/// </summary>
		public static void ConstraintColumnsQueryDone(object sender, EventArgs e)
		{
			FastTable t = TrlUtil.GetDataTable(sender);
			if (t == null) return;

            // Captions for both shapes are set without checking: TABSCHEMA/TABNAME come from the
            // DB2 query, TBNAME/CREATOR from the z/OS one.
            TrlUtil.SetColumnCaption(t, "COLNAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(t, "COLSEQ", DB2Captions.Position);
			TrlUtil.SetColumnCaption(t, "TABSCHEMA", DB2Captions.TableSchema);
			TrlUtil.SetColumnCaption(t, "TABNAME", DB2Captions.TableName);
			TrlUtil.SetColumnCaption(t, "TBNAME", DB2Captions.TableName);
			TrlUtil.SetColumnCaption(t, "CREATOR", DB2Captions.TableOwner);
			// Only the DB2 query has TYPE. The first row decides: if it is K, every COLSEQ value
			// is read as a ColChecks usage code (R, S or T) rather than a key position.
			if (t.Columns.Contains("TYPE"))
			{
				TrlUtil.SetColumnCaption(t, "TYPE", null);
				if (t.Rows.Count > 0 && t.Rows[0]["TYPE"].ToString() == "K")
				{
					TrlUtil.SetColumnCaption(t, "COLSEQ", DB2Captions.Usage);
                    TrlUtil.TranslateColumn(t, "COLSEQ", new string[,] { { "R", "Referenced in check constraint" },                      
                                                                      { "S", "Source column in system generated check constraint" },    
                                                                      { "T", "Target column in system generated check constraint" } }); 
                }
			}
            // CONSTYPE is the z/OS column; a K row comes from SysCheckDep, where ColSeq is always
            // the constant 0, so its caption is cleared.
            if (t.Rows.Count > 0 && t.Columns.Contains("CONSTYPE"))
            {
                TrlUtil.SetColumnCaption(t, "CONSTYPE", null);
                if (t.Rows[0]["CONSTYPE"].ToString() == "K")
                {
                    TrlUtil.SetColumnCaption(t, "COLSEQ", null);
                }
            }
		}

		#endregion


		public SQLObject ConstraintType
		{
			get { return _constraintType; }
		}


		#region Sql placeholders
		/// <summary>
		/// Initializes Sql placeholders needed for Constraint Object.
		/// </summary>
		public static void Init()
		{
			// The DB2 base text targets 8.1; the Add below gives a 10.0 text that also returns
			// Trusted and PERIODPOLICY, which the properties handler captions and translates.
			sqlConstraintProperties = new Sql(typeof(ConstraintTrl), "ConstraintProperties", "Constraint Properties",
			@"
select c.Type, ConstName, c.Definer, c.TabSchema, c.TabName, 
       t.Status, substr(Const_Checked, 1, 1) as FKChecked, substr(Const_Checked, 2, 1) as CheckChecked, 
       c.Enforced, c.CheckExistingData, c.EnableQueryOpt, c.Remarks  
  from Syscat.TabConst c, Syscat.Tables	t
 where ConstName = ? and c.TabSchema = ? and c.TabName = ?
   and c.TabSchema = t.TabSchema and c.TabName = t.TabName
  for fetch only with UR", "DB2", "8.1");
			sqlConstraintProperties.Add(
			@"
select c.Type, ConstName, c.Definer, c.TabSchema, c.TabName, 
       t.Status, substr(Const_Checked, 1, 1) as FKChecked, substr(Const_Checked, 2, 1) as CheckChecked, 
       c.Enforced, c.Trusted, c.CheckExistingData, c.EnableQueryOpt, c.PERIODPOLICY, c.Remarks  
  from Syscat.TabConst c, Syscat.Tables	t
 where ConstName = ? and c.TabSchema = ? and c.TabName = ?
   and c.TabSchema = t.TabSchema and c.TabName = t.TabName
  for fetch only with UR", "DB2", "10.0");

			// The DB2 text here matches sqlConstraintColumns; the two fields differ only in their
			// DB2ZOS texts added further down.
			sqlConstraintColumnsWithNull = new Sql(typeof(ConstraintTrl), "ConstraintColumnsWithNull", "Constraint Columns",
			@"
select ColName, char(ColSeq) as ColSeq, TabSchema, TabName, 'P' as Type  
  from Syscat.KeyColUse
 where ConstName = ? and TabSchema = ? and TabName = ?
union
select ColName, Usage as ColSeq, TabSchema, TabName, 'K' as Type  
  from Syscat.ColChecks
 where ConstName = ? and TabSchema = ? and TabName = ?
 order by ColSeq
  for fetch only with UR", "DB2", "8.1");
			sqlConstraintColumns = new Sql(typeof(ConstraintTrl), "ConstraintColumns", "Constraint Columns",
			@"
select ColName, char(ColSeq) as ColSeq, TabSchema, TabName, 'P' as Type  
  from Syscat.KeyColUse
 where ConstName = ? and TabSchema = ? and TabName = ?
union
select ColName, Usage as ColSeq, TabSchema, TabName, 'K' as Type  
  from Syscat.ColChecks
 where ConstName = ? and TabSchema = ? and TabName = ?
 order by ColSeq
  for fetch only with UR", "DB2", "8.1");

			#region Sql for ZOS
			// A three-branch union over SysTabConst, SysRels and SysChecks, so it takes nine
			// parameters. It returns the name as Name rather than CONSTNAME.
			sqlConstraintProperties.Add(
			@"
select CONSTNAME as Name, SYSIBM.RTRIM(TBCREATOR) as Creator, TBNAME as Table, Type, CreatedTS as TimeStamp
  from SysIBM.SysTabConst
 where ConstName = ? and TbCreator = ? and TbName = ? 
union 
select SYSIBM.RTRIM(RELNAME) as Name, SYSIBM.RTRIM(CREATOR) as Creator, TBNAME as Table, 'F' as Type, TimeStamp 
  from SysIBM.SysRels
 where RelName = ? and Creator = ? and TbName = ? 
union 
select CHECKNAME as Name, SYSIBM.RTRIM(TBOWNER) as Creator, SYSIBM.RTRIM(TBNAME) as Table, 'K' as Type, TimeStamp
  from SysIBM.SysChecks 
 where CheckName = ? and TbOwner = ? and TbName = ? 
   for fetch only with UR", "DB2ZOS", "8.1");

			sqlPKPropertiesZOS = new Sql(typeof(ConstraintTrl), "PKConstraintPropertiesZOS", "PK Constraint Properties ZOS",
			@"
select Type, ConstName, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(TbCreator) as TbCreator,
       TbName, SYSIBM.RTRIM(IXOwner) as IXOwner, IXName, ColCount, IBMReqd, CreatedTS
  from SysIBM.SysTabConst
 where ConstName = ? and TbCreator = ? and TbName = ? 
   for fetch only with UR", "DB2ZOS", "8.1");
			// The 10.0 text adds bt_wo_overlaps: N when no key column has PERIOD B or C, otherwise
			// Y.
			sqlPKPropertiesZOS.Add(
			@"
select Type, ConstName, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(TbCreator) as TbCreator,
       TbName, SYSIBM.RTRIM(IXOwner) as IXOwner, IXName, ColCount, 
       case 
         when
          (select count(*) from sysibm.syskeycoluse kcu
            where kcu.tbcreator = tc.tbcreator AND kcu.tbname = tc.tbname AND kcu.constname = tc.constname
              and (kcu.PERIOD = 'B' OR kcu.PERIOD = 'C')) = 0 then 'N' 
          else 'Y'
       end as bt_wo_overlaps,
       IBMReqd, CreatedTS
  from SysIBM.SysTabConst tc
 where ConstName = ? and TbCreator = ? and TbName = ? 
   for fetch only with UR", "DB2ZOS", "10.0");

			// Every row is labelled F, which the properties handler and the
			// CreateConstraintPropertiesTrl switch rely on.
			sqlFKPropertiesZOS = new Sql(typeof(ConstraintTrl), "FKConstraintPropertiesZOS", "FK Constraint Properties ZOS",
			@"
select 'F' as Type, SYSIBM.RTRIM(RelName) as RelName, SYSIBM.RTRIM(Creator) as Creator,
       TbName, SYSIBM.RTRIM(RefTbCreator) as RefTbCreator, RefTbName, ColCount, DeleteRule, 
       Enforced, CheckExistingData, SYSIBM.RTRIM(IXOwner) as IXOwner, IXName, IBMReqd,
       RelObID1, RelObID2, TimeStamp
  from SysIBM.SysRels
 where RelName = ? and Creator = ? and TbName = ? 
   for fetch only with UR", "DB2ZOS", "8.1");

			// Every row is labelled K, which sets the check-constraint path in the handlers.
			sqlCheckPropertiesZOS = new Sql(typeof(ConstraintTrl), "CheckConstraintPropertiesZOS", "Check Constraint Properties ZOS",
			@"
select 'K' as Type, Checkname, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(TbOwner) as TbOwner,
       SYSIBM.RTRIM(TbName) as TbName, CheckCondition, DBID, OBID, RBA, IBMReqd, TimeStamp
  from SysIBM.SysChecks 
 where CheckName = ? and TbOwner = ? and TbName = ? 
   for fetch only with UR", "DB2ZOS", "8.1");

			// Three branches keyed by constraint, owner and table, nine parameters in all;
			// distinct removes duplicate rows across the union.
			sqlConstraintColumns.Add(
			@"
Select distinct d.ColName, d.ColSeq, d.Creator, d.TbName, d.ConsType from 
(
select SYSIBM.RTRIM(ColName) as ColName, ColSeq, SYSIBM.RTRIM(TbCreator) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'P' as ConsType  
  from SysIBM.SysKeyColUse
 where ConstName = ? and TbCreator = ? and TbName = ?
union
select ColName, ColSeq, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'F' as ConsType  
  from SysIBM.SysForeignKeys
 where RelName = ? and Creator = ? and TbName = ?
union
select ColName, 0 as ColSeq, SYSIBM.RTRIM(TbOwner) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'K' as ConsType  
  from SysIBM.SysCheckDep
 where CheckName = ? and TbOwner = ? and TbName = ?
) d 
 order by d.ColSeq
  for fetch only with UR", "DB2ZOS", "8.1");

			// Key columns from SysKeyColUse are labelled F here rather than P. The added
			// syscolumns branch takes only owner and table and returns every column with a nonzero
			// keyseq, so the trl gets eleven parameters.
			sqlConstraintColumnsWithNull.Add(
			@"
Select distinct d.ColName, d.ColSeq, d.Creator, d.TbName, d.ConsType from 
(
select SYSIBM.RTRIM(ColName) as ColName, ColSeq, SYSIBM.RTRIM(TbCreator) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'F' as ConsType  
  from SysIBM.SysKeyColUse
 where ConstName = ? and TbCreator = ? and TbName = ?
union
select ColName, ColSeq, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'F' as ConsType  
  from SysIBM.SysForeignKeys
 where RelName = ? and Creator = ? and TbName = ?
union
select ColName, 0 as ColSeq, SYSIBM.RTRIM(TbOwner) as Creator, SYSIBM.RTRIM(TbName) as TbName, 'K' as ConsType  
  from SysIBM.SysCheckDep
 where CheckName = ? and TbOwner = ? and TbName = ?
union
SELECT SYSIBM.RTRIM(name) as ColName, keyseq as ColSeq, SYSIBM.RTRIM(tbcreator) as Creator,   
SYSIBM.RTRIM(tbname) as TbName, 'F' as ConsType
FROM sysibm.syscolumns WHERE 
keyseq <> 0 AND ( (tbcreator = ? AND tbname = ?))
) d 
 order by d.ColSeq
  for fetch only with UR", "DB2ZOS", "8.1");

			#endregion

		}
		#endregion

		/// <summary>
		/// The table name is Extra[0], so a Location without Extra cannot build the statement. The
		/// schema and constraint name are trimmed but the table name is not, and the options
		/// argument is ignored.
		/// </summary>
		public string GetDropSql(object optons)
		{
			TrlParser p = new TrlParser(Location);
			string sql = "ALTER TABLE " + DB2TrlParser.DoubleQuote(p.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(p.Extra[0]) +
				" DROP CONSTRAINT " + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
			return sql;
		}

        public TrlCollection GetDependUses()
        {
            // A fresh dependency trl is built at the same uri as the tree child on each call.
            return new ConstraintDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new ConstraintDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }


        public override string DisplayName
        {
            get
            {
                // Computed once; a later change to ShowSchema or Name does not update the cached
                // value.
                return _displayName ?? (_displayName = base.ShowSchema ? String.Join(".", GetSchema(), Name) : Name);
            }
        }

        /// <summary>
        /// No drop options are offered, so GenerateSqlDropOptions is also always null.
        /// </summary>
        public object DropOptions
        {
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return this.DropOptions; }
        }
    }
}
