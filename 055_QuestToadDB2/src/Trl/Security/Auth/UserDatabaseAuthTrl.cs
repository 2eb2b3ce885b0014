/*
 * Lists a grantee's database-level authorities on both DB2 LUW and DB2 for z/OS. Init registers
 * one Sql object holding four query texts, keyed by provider and version: 8.1, 9.1 and 9.7 for
 * DB2, and 8.1 for DB2ZOS. The constructor assigns that object to the instance. ProcessDone
 * branches on Connection.Type. LUW results are a single aggregated row, shown in a vertical
 * property grid. z/OS results are one row per database and grantor, shown in a normal grid. Done
 * runs ProcessDone on the loaded table. DataCopy and Show with copy set hand out a separate table,
 * building an empty, version-matched one when the object is new.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	/// <summary>
	/// This class is used to handle database authorities.
	/// </summary>
	public sealed class UserDatabaseAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Sql for fetching Database authority 
		/// </summary>
		private static Sql _sqlDatabaseAuth;

		#region db2

		/// <summary>
		/// With no GROUP BY, the MAX calls fold every matching row into one row. With 'N' and 'Y'
		/// values, MAX picks 'Y' as soon as any row has it. For example, rows 'N' and 'Y' for
		/// LOADAUTH give 'Y'.
		/// </summary>
		private const string StrDatabaseAuth = @"
SELECT
    MAX(DBADMAUTH) as DBADMAUTH,
    MAX(CONNECTAUTH) as CONNECTAUTH,
    MAX(QUIESCECONNECTAUTH) as QUIESCECONNECTAUTH,
    MAX(LOADAUTH) as LOADAUTH,
    MAX(CREATETABAUTH) as CREATETABAUTH,
    MAX(IMPLSCHEMAAUTH) as IMPLSCHEMAAUTH,
    MAX(BINDADDAUTH) as BINDADDAUTH,
    MAX(NOFENCEAUTH)as NOFENCEAUTH,
    MAX(EXTERNALROUTINEAUTH) as EXTERNALROUTINEAUTH
FROM SYSCAT.DBAUTH
WHERE GRANTEETYPE = ? and GRANTEE = ?
FOR FETCH ONLY with UR";

		/// <summary>
		/// Same as the base query plus SECURITYADMAUTH, aliased SECADM so captions, hiding and
		/// grant replacement can refer to one name.
		/// </summary>
		private const string StrDatabaseAuthV9 = @"
SELECT
    MAX(DBADMAUTH) as DBADMAUTH,
    MAX(CONNECTAUTH) as CONNECTAUTH,
    MAX(QUIESCECONNECTAUTH) as QUIESCECONNECTAUTH,
    MAX(LOADAUTH) as LOADAUTH,
    MAX(CREATETABAUTH) as CREATETABAUTH,
    MAX(IMPLSCHEMAAUTH) as IMPLSCHEMAAUTH,
    MAX(BINDADDAUTH) as BINDADDAUTH,
    MAX(NOFENCEAUTH)as NOFENCEAUTH,
    MAX(EXTERNALROUTINEAUTH) as EXTERNALROUTINEAUTH,
    MAX(SECURITYADMAUTH) as SECADM
FROM SYSCAT.DBAUTH
WHERE GRANTEETYPE = ? and GRANTEE = ?
FOR FETCH ONLY with UR";

		/// <summary>
		/// Adds DATAACCESSAUTH, ACCESSCTRLAUTH, EXPLAINAUTH, SQLADMAUTH and WLMADMAUTH to the
		/// version 9 columns, in a different column order.
		/// </summary>
		private const string StrDatabaseAuthV97 = @"
SELECT
    MAX(DBADMAUTH) as DBADMAUTH,
    MAX(DATAACCESSAUTH) as DATAACCESSAUTH,
    MAX(ACCESSCTRLAUTH) as ACCESSCTRLAUTH,
    MAX(CONNECTAUTH) as CONNECTAUTH,
    MAX(QUIESCECONNECTAUTH) as QUIESCECONNECTAUTH,
    MAX(LOADAUTH) as LOADAUTH,
    MAX(EXPLAINAUTH) as EXPLAINAUTH,
    MAX(CREATETABAUTH) as CREATETABAUTH,
    MAX(IMPLSCHEMAAUTH) as IMPLSCHEMAAUTH,
    MAX(BINDADDAUTH) as BINDADDAUTH,
    MAX(NOFENCEAUTH)as NOFENCEAUTH,
    MAX(EXTERNALROUTINEAUTH) as EXTERNALROUTINEAUTH,
    MAX(SECURITYADMAUTH) as SECADM,
    MAX(SQLADMAUTH) as SQLADMAUTH,
    MAX(WLMADMAUTH) as WLMADMAUTH
FROM SYSCAT.DBAUTH
WHERE GRANTEETYPE = ? and GRANTEE = ?
FOR FETCH ONLY with UR";

		/// <summary>
		/// Schema of the base LUW query, used by DataCopy to build an empty table when the version
		/// is below 9.
		/// </summary>
		private static readonly FastColumn[] DatabaseAuthColumns = new FastColumn[]
		{
			new FastColumn("DBADMAUTH",  typeof (string)),
			new FastColumn("CONNECTAUTH", typeof (string)),
			new FastColumn("QUIESCECONNECTAUTH", typeof (string)),
			new FastColumn("LOADAUTH", typeof (string)),
			new FastColumn("CREATETABAUTH", typeof (string)),
			new FastColumn("IMPLSCHEMAAUTH", typeof (string)),	
			new FastColumn("BINDADDAUTH", typeof (string)),
			new FastColumn("NOFENCEAUTH", typeof (string)),	
			new FastColumn("EXTERNALROUTINEAUTH", typeof (string))	
		};

		/// <summary>
		/// Schema of the version 9 query: the base nine columns plus SECADM.
		/// </summary>
		private static readonly FastColumn[] DatabaseAuthColumnsV9 = new FastColumn[]
		{
			new FastColumn("DBADMAUTH",  typeof (string)),
			new FastColumn("CONNECTAUTH", typeof (string)),
			new FastColumn("QUIESCECONNECTAUTH", typeof (string)),
			new FastColumn("LOADAUTH", typeof (string)),
			new FastColumn("CREATETABAUTH", typeof (string)),
			new FastColumn("IMPLSCHEMAAUTH", typeof (string)),
			new FastColumn("BINDADDAUTH", typeof (string)),
			new FastColumn("NOFENCEAUTH", typeof (string)),
			new FastColumn("EXTERNALROUTINEAUTH", typeof (string)),
			new FastColumn("SECADM", typeof (string))	
		};

		/// <summary>
		/// Schema of the version 9.7 query, in the same order as its SELECT list.
		/// </summary>
		private static readonly FastColumn[] DatabaseAuthColumnsV97 = new FastColumn[]
		{
			new FastColumn("DBADMAUTH",  typeof (string)),
			new FastColumn("DATAACCESSAUTH",  typeof (string)),
			new FastColumn("ACCESSCTRLAUTH",  typeof (string)),
			new FastColumn("CONNECTAUTH", typeof (string)),
			new FastColumn("QUIESCECONNECTAUTH", typeof (string)),
			new FastColumn("LOADAUTH", typeof (string)),
			new FastColumn("EXPLAINAUTH", typeof (string)),
			new FastColumn("CREATETABAUTH", typeof (string)),
			new FastColumn("IMPLSCHEMAAUTH", typeof (string)),
			new FastColumn("BINDADDAUTH", typeof (string)),
			new FastColumn("NOFENCEAUTH", typeof (string)),
			new FastColumn("EXTERNALROUTINEAUTH", typeof (string)),
			new FastColumn("SECADM", typeof (string)),
			new FastColumn("SQLADMAUTH", typeof (string)),
			new FastColumn("WLMADMAUTH", typeof (string))
		};
		#endregion

		#region db2zos
		/// <summary>
		/// No aggregation here: one row comes back per database NAME and GRANTOR, ordered by both.
		/// </summary>
		private const string StrDatabaseAuthZos = @"
SELECT    
    SYSIBM.RTRIM(NAME) as NAME, 
    SYSIBM.RTRIM(GRANTOR) as GRANTOR,
    SYSIBM.RTRIM(GRANTEE) as GRANTEE,
    CREATETABAUTH, 
    CREATETSAUTH, 
    DBADMAUTH, 
    DBCTRLAUTH, 
    DBMAINTAUTH, 
    DISPLAYDBAUTH, 
    DROPAUTH, 
    IMAGCOPYAUTH, 
    LOADAUTH, 
    REORGAUTH, 
    RECOVERDBAUTH, 
    REPAIRAUTH, 
    STARTDBAUTH, 
    STATSAUTH, 
    STOPAUTH 
FROM SYSIBM.SYSDBAUTH  
WHERE GRANTEETYPE = ? and GRANTEE = ?
ORDER BY NAME, GRANTOR
FOR FETCH ONLY with UR";

		/// <summary>
		/// Schema of the z/OS query, including GRANTEE, which ProcessDone hides later.
		/// </summary>
		private static readonly FastColumn[] DatabaseAuthColumnsZos = new FastColumn[]
		{
			new FastColumn("NAME",typeof (string)),
			new FastColumn("GRANTOR",typeof (string)),
			new FastColumn("GRANTEE",typeof (string)),
			new FastColumn("CREATETABAUTH",typeof (string)),
			new FastColumn("CREATETSAUTH", typeof (string)),
			new FastColumn("DBADMAUTH", typeof (string)),
			new FastColumn("DBCTRLAUTH", typeof (string)),
			new FastColumn("DBMAINTAUTH", typeof (string)),
			new FastColumn("DISPLAYDBAUTH", typeof (string)),
			new FastColumn("DROPAUTH", typeof (string)),
			new FastColumn("IMAGCOPYAUTH", typeof (string)),
			new FastColumn("LOADAUTH", typeof (string)),
			new FastColumn("REORGAUTH", typeof (string)),
			new FastColumn("RECOVERDBAUTH", typeof (string)),
			new FastColumn("REPAIRAUTH", typeof (string)),
			new FastColumn("STARTDBAUTH", typeof (string)),
			new FastColumn("STATSAUTH", typeof (string)),
			new FastColumn("STOPAUTH", typeof (string))		
		};

		#endregion

		/// <summary>
		/// Initialize queries
		/// </summary>
		public static void Init()
		{
			// The first registration is DB2 8.1; the Add calls below attach the other texts to the
			// same object.
			_sqlDatabaseAuth = new Sql(typeof(UserDatabaseAuthTrl),"DatabaseAuthorities",
				"Database Authorities", StrDatabaseAuth, "DB2", "8.1");

			_sqlDatabaseAuth.Add(StrDatabaseAuthV9, "DB2", "9.1");
			_sqlDatabaseAuth.Add(StrDatabaseAuthV97, "DB2", "9.7");

			// z/OS shares this object under its own provider key, so one constructor serves both
			// platforms.
			_sqlDatabaseAuth.Add(StrDatabaseAuthZos, "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Initializes <see cref="UserDatabaseAuthTrl"/>
		/// </summary>
		public UserDatabaseAuthTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Sql = _sqlDatabaseAuth;

			// On DB2 the tab is named for authorities in general; on other types it is named
			// "Database".
			Name = (Connection.Type == "DB2" ) ? Global.GetString("Authorities") : Global.GetString("Database");
		}

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);

			base.Done (sender, args);
		}

		private void ProcessDone(FastTable table)
		{
			// LUW path: the aggregate query already yields at most one row.
			if (Connection.Type == "DB2")
			{
				// if there is no record available, add a row with every authority set to "N"
				if (table.Rows.Count == 0)
				{
					// One "N" per column of the current schema. For example, a version 9 schema
					// with ten columns gets ten "N" values.
					object[] rowValues = new object[table.Columns.Count];
					for (int i = 0; i < table.Columns.Count; i++)
					{
						rowValues[i] = "N";
					}
					table.AddRowAccepted(rowValues);
				}

				// SECADM is hidden when the parsed grantee type is GROUP or ROLE.
				if(Parser.Type == "GROUP" || Parser.Type == "ROLE")
				{
					TrlUtil.HideColumn(table, "SECADM");
				}
			}
			else if (Connection.Type == "DB2ZOS")
			{
				// Db2 for zOS will return one result per grantor, consolidate them into one result
				if (table.Rows.Count > 1)
				{
					// Condensing runs only with two or more rows; a single row needs no merge.
					Quest.Toad.DB2.DB.DBUtil.CondenseGrants(table, true, true, "NAME");
					table.AcceptChanges();
				}
				// GRANTEE equals the filter parameter in every row, so it is hidden.
				TrlUtil.HideColumn(table, "GRANTEE");
			}

			// The map names every LUW column across all three versions, so one dictionary serves
			// whichever query ran.
			if (Connection.IsLuw())
			{
				TrlUtil.SetColumnCaptions(table, new Dictionary<string,string>{
                { "DBADMAUTH", "Administrator authority"},
                { "CONNECTAUTH", "Connect"},
                { "QUIESCECONNECTAUTH", "Connect to quiesced database"},
                { "LOADAUTH", "Load database"},
                { "CREATETABAUTH", "Create tables"},
                { "IMPLSCHEMAAUTH", "Create schemas implicitly"},

                { "EXTERNALROUTINEAUTH", "Create external routines"},
                { "BINDADDAUTH", "Bind packages"},
                { "NOFENCEAUTH", "Create non-fenced routines"},
                { "SECADM", "Security administration"},
                { "DATAACCESSAUTH", "Data access"},
                { "ACCESSCTRLAUTH", "Access control"},    
                { "EXPLAINAUTH", "Explain statements"},
                { "SQLADMAUTH", "Manage SQL"},
                { "WLMADMAUTH", "Manage workloads"}        
								});
			}
			else
			{
				// z/OS captions are looked up through Global.GetString; GRANTEE gets no caption
				// because it is hidden.
				TrlUtil.SetColumnCaptions(table, new Dictionary<string,string>{
				/* db2zos columns */
				{ "NAME", DB2Captions.Name},
				{"GRANTOR", DB2Captions.Grantor},
				{ "CREATETABAUTH", Global.GetString("Create table")},
				{ "CREATETSAUTH", Global.GetString("Create tablespace")},
				{ "DBADMAUTH", Global.GetString("Database administration")},
				{ "DBCTRLAUTH", Global.GetString("Database control")},
				{ "DBMAINTAUTH", Global.GetString("Database maintenance")},
				{ "DISPLAYDBAUTH", Global.GetString("Database display")},
				{ "DROPAUTH", Global.GetString("Drop database")},
				{ "IMAGCOPYAUTH", Global.GetString("Create database image copy")},
				{ "LOADAUTH", Global.GetString("Load database")},
				{ "REORGAUTH", Global.GetString("Reorg database")},
				{ "RECOVERDBAUTH", Global.GetString("Recover database")},
				{ "REPAIRAUTH", Global.GetString("Repair database")},
				{ "STARTDBAUTH", Global.GetString("Start database")},
				{ "STATSAUTH", Global.GetString("Run stats on database")},
				{ "STOPAUTH", Global.GetString("Stop database")}
				});
			}

			// Any type other than "DB2" or "DB2ZOS" throws BaseException, after the captions above
			// have been set.
			switch (Connection.Type)
			{
				case "DB2":
					// Lists the authority columns of every LUW version, so the list does not
					// depend on which query ran.
					string[] columnNames = {
              "DBADMAUTH", "DATAACCESSAUTH", "ACCESSCTRLAUTH", 
							"CONNECTAUTH", "QUIESCECONNECTAUTH", "LOADAUTH", "EXPLAINAUTH", "CREATETABAUTH", "IMPLSCHEMAAUTH",
							"EXTERNALROUTINEAUTH", "BINDADDAUTH", "NOFENCEAUTH", "SECADM", "SQLADMAUTH", "WLMADMAUTH"};
					Quest.Toad.DB2.DB.DBUtil.ReplaceGrant(table, columnNames);
					break;

				case "DB2ZOS":
					string[] columnNamesZos = {"CREATETABAUTH", "CREATETSAUTH", "DBADMAUTH", 
						"DBCTRLAUTH", "DBMAINTAUTH", "DISPLAYDBAUTH", "DROPAUTH", "IMAGCOPYAUTH", "LOADAUTH", "REORGAUTH", 
						"RECOVERDBAUTH", "REPAIRAUTH", "STARTDBAUTH", "STATSAUTH", "STOPAUTH"};
					Quest.Toad.DB2.DB.DBUtil.ReplaceGrant(table, columnNamesZos);
					break;

				default: 
					throw new BaseException("Invalid DB2 provider type");
			}

			// Commits the edits from row insertion, condensing and grant replacement in one step.
			table.AcceptChanges();
		}

        /// <summary>
        /// For a new object, builds an empty table whose columns match the query that would run.
        /// DB2ZOS gets the z/OS schema. Otherwise, a version at or above Constants.Versions.V97
        /// gets the V97 schema, major version 9 gets the V9 schema, and anything older gets the
        /// base nine columns. A loaded object returns FastTable.Copy().
        /// </summary>
        public FastTable DataCopy
        {
            get 
            {
                FastTable table;

                if (IsNew)
                {
                    table = new FastTable();

                    if (Connection.Type == "DB2ZOS")
                    {
                        table.Columns.AddRange(DatabaseAuthColumnsZos);
                    }
                    else
                    {
                        if (Connection.Version >= Constants.Versions.V97)
                            table.Columns.AddRange(DatabaseAuthColumnsV97);
                        else if (Connection.Version.Major >= 9)
                            table.Columns.AddRange(DatabaseAuthColumnsV9);
                        else
                            table.Columns.AddRange(DatabaseAuthColumns);
                    }

                    // On LUW an empty new table gains its all-"N" row here.
                    ProcessDone(table);
                }
                else
                {
                    table = FastTable.Copy();
                }

                return table;
            }
        }

		/// <summary>
		/// Display UI of primary table and return new parent control
		/// </summary>
		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		/// <summary>
		/// Displays UI of primary table of TRL and returns new parent control  
		/// </summary>
		/// <param name="previous">Parent control</param>
		/// <param name="copy">Is copy</param>
		/// <returns>Value of type <see cref="BaseGridViewControl"/></returns>
		public Control Show(Control previous, bool copy)
		{
			// LUW shows its single row in a vertical property grid obtained through CheckControl.
			if (Connection.Type == "DB2")
			{
				BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
                if (copy)
                {
                    control.VerticalGrid.DataSource = DataCopy;
                }
                else
                {
                    control.Trl = this;
                }

                return control;
			}

			// Every other type uses a row grid from BaseGridViewControl.CheckControl.
			BaseGridViewControl control2 = BaseGridViewControl.CheckControl(this, previous, null);
            if (copy)
            {
                control2.Grid.DataSource = DataCopy;
            }
            else
            {
                control2.Trl = this;
            }

            return control2;
		}

		/// <summary>
		/// Passing null leaves the choice of control to CheckControl.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#region BaseTrl Members

		public string HelpTopic
		{
			get {return "1003";}
		}
		public string HelpFile
		{
			get {return("Toad.chm");}
		}
		#endregion

	}
}
