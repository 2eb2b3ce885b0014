/*
 * Builds the Uses and Used By dependency lists for one package collection from three DB2 for z/OS
 * catalog queries. Init must run before any list is generated because the queries are static and
 * start as null. Each query is created only once. The constructor takes the collection name from
 * the location and supplies it as the query parameters. QueryDone is shared by every list: it
 * renames captions, turns the one-letter type codes into readable names and hides the specific
 * name column.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.FastTleDown;
using Quest.Toad.Merrill;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Collection
{
	sealed internal class CollectionDependencyTrl : DB2DependencyTrl
	{
		static private Sql sqlUsesPlan;
		static private Sql sqlUsedByRoutine;
		static private Sql sqlUsedByPackage;

		private readonly object[] parameters;

		public static void Init()
		{
		    if (sqlUsesPlan == null) {
              // Plans come from SYSPACKLIST with a null schema. The type code '/' is what
              // QueryDone later maps to Plan.
              sqlUsesPlan = new Sql(typeof(CollectionDependencyTrl), "UsesPlan", "Uses Plan",
                              " select distinct '/' as \"OBJECT TYPE\", cast(NULL as char(1)) as SCHEMA, SYSIBM.RTRIM(p.PLANNAME) as NAME" +
                              " from sysibm.syspacklist p " +
                              " where collid = ? " +
                              " for fetch only with UR",
                              "DB2ZOS", "8.1");
            }
            if (sqlUsedByRoutine == null)
            {
                // Rows are sorted by type, name, specific name and schema, so functions and
                // procedures are grouped.
                sqlUsedByRoutine = new Sql(typeof(CollectionDependencyTrl), "UsedByRoutine",
                                           "Used By Routine Dependencies",
                                           " select distinct SYSIBM.RTRIM(schema) as SCHEMA," +
                                           " cast(SYSIBM.RTRIM(name) as varchar(254)) as NAME," +
                                           " SYSIBM.RTRIM(specificname) as \"SPECIFIC NAME\"," +
                                           " routinetype as \"OBJECT TYPE\"," +
                                           " version " +
                                           " from sysibm.sysroutines " +
                                           " where collid = ? " +
                                           " order by 4, 2, 3, 1 asc " +
                                           " for fetch only with UR",
                                           "DB2ZOS", "8.1");

            }
		    if (sqlUsedByPackage == null)
		    {
		         // The first placeholder only echoes the collection name back as the SCHEMA
		         // column. NAME joins the package name and version with a dot, and SPECIFIC NAME
		         // is the consistency token written as an X'...' hex literal.
		         sqlUsedByPackage = new Sql(typeof(CollectionDependencyTrl), "UsedByPackage",
		                      "Used By Package Dependencies",
		                      " select distinct cast(? as varchar(128)) as SCHEMA," +
		                      " cast(SYSIBM.RTRIM(name) || '.' || version as varchar(254)) as NAME, " +
		                      " cast('X''' || HEX(contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\"," +
		                      " 'K' as \"OBJECT TYPE\" " +
		                      " from sysibm.syspackage " +
		                      " where collid = ?" +
		                      " order by 4, 2, 3, 1 asc " +
		                      " for fetch only with UR",
		                      "DB2ZOS", "8.1");
		    }
        }

		public CollectionDependencyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			HelpFile = "Toad.chm";
			HelpTopic = "1003";

			TrlParser p = new TrlParser(trl);
			// The collection name appears twice because the package query has two placeholders:
			// the echoed SCHEMA value and the COLLID filter.
			parameters = new object[]{p.DatabaseObject, p.DatabaseObject};

			this.Description = "Collection " + p.DatabaseObject;
		}

		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection collection = new TrlCollection();
			// The two Used By queries go under separate SQL1 and SQL2 sub-locations, and both use
			// QueryDone.
			collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", Connection, sqlUsedByRoutine, parameters, new QueryDoneProcessing(QueryDone)));
			collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone)));
			return collection;
		}

		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection collection = new TrlCollection();
			collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", Connection, sqlUsesPlan, parameters, new QueryDoneProcessing(QueryDone)));
			return collection;
		}

		static public void QueryDone(object sender, EventArgs e)
		{
			// When the sender yields no table, nothing is changed.
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;

		    FastUtil.RenameCaption(table, "OBJECT TYPE", DB2Captions.ObjectType);
            FastUtil.RenameCaption(table, "NAME",        DB2Captions.Name);
            FastUtil.RenameCaption(table, "SCHEMA",      DB2Captions.Owner);

            int type = table.Columns.IndexOf("OBJECT TYPE");
            int name = table.Columns.IndexOf("NAME");
            int specificname = table.Columns.IndexOf("SPECIFIC NAME");
		    
			// Without an OBJECT TYPE column, no codes are translated.
			if (type >= 0) 
			{
			    foreach (FastRow row in table.Rows) 
			    {
			        // The code is trimmed before matching because the cases compare exact strings.
			        // Codes other than F, K, P and / keep their raw value.
			        string routineType = row[type].ToString().Trim();
                    switch (routineType) {
                      case "F":
                        // A function row has its name built together with its specific name before
                        // the code is replaced. For example, a row with code "K" first goes
                        // through CheckPkgVersion and then shows Package.
                        TrlUtil.BuildNameWithSpecificID(row, name, specificname);
                        row[type] = Common.GlobalString.Function; break;
                      case "K":
                        TrlUtil.CheckPkgVersion(row, name);
                        row[type] = Common.GlobalString.Package; break;
                      case "P":
                        row[type] = Common.GlobalString.Procedure; break;
                      case "/":
                        row[type] = Common.GlobalString.Plan; break; 			        
                    }
                }
			}

            // Commits the edits made to the rows above.
            table.AcceptChanges();
            // SPECIFIC NAME is hidden only after the function names have used it.
            TrlUtil.HideColumn(table, "SPECIFIC NAME");
		}

        /// <summary>
        /// The image is fixed to the parameter set image, the selected image is the same, and the
        /// state image is -1.
        /// </summary>
        public int ImageIndex
	    {
	      get { return BaseTrl.iiParameterSet; }
    	}

    	public int SelectedImageIndex
	    {
	      get { return ImageIndex; }
	    }

  	    public int StateImageIndex
  	    {
  	      get { return -1;	}
  	    }
    }
}
