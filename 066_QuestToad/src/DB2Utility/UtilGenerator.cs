/*
 * Builds the text of DB2 utility scripts from a set of object states and template settings. On LUW
 * it writes IMPORT, EXPORT, LOAD and RUNSTATS; on z/OS it writes UNLOAD, LOAD, CHECK DATA,
 * RUNSTATS, REORG, COPY and REBUILD INDEX. UtilGenStmt stores the parameters in fields, then
 * ProcessObjectLists walks the tablespaces, their tables and then the indexes, setting the shared
 * TS/TB/IX fields before each GenUtil call, which picks a Process method by platform and utility.
 * The Process methods append to the shared UtilStmt builder and close their statements with the
 * parameter object's delimiter. Separate runs are linked through that parameter object: EXPORT
 * records data files in ExportFileName for a later IMPORT or LOAD, and UNLOAD records data set
 * names in UnloadDSN for a later z/OS LOAD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using IBM.Data.DB2;
using System.Diagnostics.CodeAnalysis;
using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2Utility
{
    /// <summary>
    /// Keeps one generation run's state in fields: the connection, the parameters, the template
    /// settings and the current tablespace, table and index. An instance can be reused, because
    /// UtilGenStmt resets the builder and the tablespace tracking, but calls on one instance must
    /// not overlap, since they all share these fields.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="generated code")]
    public class UtilGenerator : IDisposable
    {
	    #region UtilityPosition
		/// <summary>
		/// Placed between each field name and its type in z/OS LOAD field specifications, so that
		/// each field starts right after the one before it.
		/// </summary>
		private static string pos=" POSITION(*) ";
		/// <summary>
		/// Fixed clauses that end every LUW LOAD: indexes are rebuilt, and the table is closed to
		/// other access while the load runs.
		/// </summary>
		private static string strAccessMode=" ALLOW NO ACCESS ";
		private static string strIndexingMode=" INDEXING MODE REBUILD ";
		/// <summary>
		/// Appended after an LUW LOAD of a table with generated-always columns; ProcessLoadLuw
		/// replaces the tbname token with schema.name.
		/// </summary>
		private static string strSetIntegrity="SET INTEGRITY FOR tbname IMMEDIATE CHECKED";
		/// <summary>
		/// Read once when the class loads. When its value is exactly "True", DoubleQuote returns
		/// names unchanged, so the whole run writes unquoted identifiers; any other value, or an
		/// unset variable, keeps quoting.
		/// </summary>
		private static readonly string IgnoreDoubleQuote = Environment.GetEnvironmentVariable("ToadUseNoQuotes");
		#endregion

		#region UtilGenerator
		
        /// <summary>
        /// Used to build templates, to query the catalog for partitioning and partition counts, and
        /// to read the server version. It is never opened or closed here.
        /// </summary>
        private readonly DB2Connection conn;
        /// <summary>
        /// Parameters of the current call. They also carry state between runs: this class fills and
        /// reads ExportFileName and UnloadDSN on them.
        /// </summary>
        private IDB2UtilityParams DB2UtilParms;
        private string utiltyName;
        private UtilTemplateSettings templsettings;
        /// <summary>
        /// The tablespace, table and index the current statement is generated for.
        /// ProcessObjectLists sets them before each GenUtil call, and GenUtil and ProcessLoad
        /// reassign TB while looping over tables. A null IX tells the RUNSTATS and REORG methods to
        /// work on the table or tablespace.
        /// </summary>
        private ITablespaceState TS;
        private ITableState TB;
        private IIndexState IX;
		/// <summary>
		/// Copied from the parameters in UtilGenStmt; GenUtil and ProcessLUWUtilities switch on it.
		/// </summary>
		private UtilityInd UtilType
		{
			get;
			set; 
		}

		/// <summary>
		/// Accumulates the whole script for one UtilGenStmt call. ProcessLoadLuw can drop the text
		/// it added for a table with no loadable columns, but keeps everything generated earlier.
		/// </summary>
		public StringBuilder UtilStmt
		{
			get;
			set;
		}

		/// <summary>
		/// DD templates for the z/OS LOAD error, discard and map data sets. ProcessLoad creates
		/// each one only when its save option is set, and later reads its DD name under the same
		/// option, so the two checks must stay in step.
		/// </summary>
		private DB2Template syserr_temp;
		private DB2Template sysdisc_temp;
		private DB2Template sysmap_temp;
		/// <summary>
		/// Set by ProcessLoad before any INTO TABLE clause is written. CreateLoadTableSTMT reads it
		/// to decide whether each clause gets its own PART and INDDN.
		/// </summary>
		private bool processInParallel;
		/// <summary>
		/// Database and tablespace of the last table a z/OS utility was generated for.
		/// ProcessObjectLists uses them to skip further selected tables in that same tablespace.
		/// </summary>
		private string CurrentDB = String.Empty;
		private string CurrentTS = String.Empty;

        #endregion
        
        #region API

        /// <summary>
        /// Only stores the connection; nothing is queried until UtilGenStmt runs.
        /// </summary>
        public UtilGenerator(DB2Connection dbConnection)
        {
            conn = dbConnection;
        }
        

        /// <summary>
        /// Checks the parameters, resets the per-run state and generates the script for every
        /// selected object, returning the whole text at once. The template-settings check applies
        /// to z/OS only, but the LUW IMPORT, EXPORT and LOAD methods also read values such as the
        /// export directory from those settings.
        /// </summary>
        public string UtilGenStmt( IDB2UtilityParams db2UtilParms)
        {
            if(db2UtilParms == null)
            {
                throw new Exception("Null DB2UtilityParams passed to utility generator");
            }
            if(db2UtilParms.ZOS && db2UtilParms.UtilTemplSettings == null)
            {
                throw new Exception("Null UtilTemplateSettings passed to utility generator");
            }
            if(db2UtilParms.Objects == null)
            {
                throw new Exception("No objects passed to utility generator");
            }
            templsettings = db2UtilParms.UtilTemplSettings;
            UtilType = db2UtilParms.Utility;
            utiltyName = db2UtilParms.Utility.ToString();
            // A new builder on each call, so text from an earlier call never ends up in this
            // script.
            UtilStmt = new StringBuilder();
            DB2UtilParms = db2UtilParms;
            // Cleared so that the z/OS one-statement-per-tablespace check does not skip a
            // tablespace that an earlier call already handled.
            CurrentDB = String.Empty;
            CurrentTS = String.Empty;

            this.ProcessObjectLists();
            
            return UtilStmt.ToString();
        }
        #endregion
        
        #region Utility Statement Generation
        
		/// <summary>
		/// True if any column that existed before the change is XML. Added columns have no Old
		/// state and are ignored, which matches EXPORT, whose select list holds only old columns.
		/// </summary>
		private static bool DoesTableHaveAnXMLColumn(ITableState tb)
		{
			foreach (IColumnState col in tb.Columns)
			{
				if (col.Old != null && col.Old.Datatype.TypeInd == DB2DataTypeInd.Xml)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the key under which ProcessExport records a data file and under which IMPORT and
		/// LOAD look it up, so all three must pass the same schema and name. Both parts are quoted
		/// with embedded quotes doubled: ADM and EMP give "ADM"."EMP". A null or empty part gives
		/// an empty string.
		/// </summary>
		private string MakeUniqeName(string sSchema, string sName)
		{
			if (String.IsNullOrEmpty(sSchema))
			{
				return String.Empty;
			}
			if (String.IsNullOrEmpty(sName))
			{
				return String.Empty;
			}
			string sNewSchema = String.Format("\"{0}\"", sSchema.Replace("\"", "\"\""));
			string sNewName = String.Format("\"{0}\"", sName.Replace("\"", "\"\""));
			return String.Format("{0}.{1}", sNewSchema, sNewName);
		}
		
		/// <summary>
		/// Writes one IMPORT statement for the current table TB, reading the file that its EXPORT
		/// recorded. The target is always named by the new table name. The column list pairs each
		/// kept column with its new or old name; columns added by the change are listed only when
		/// RecoveryGenerating is set.
		/// </summary>
		private void ProcessImport()
		{
			ITableState t = TB;			//forcing dependence on a single row instead of having dependence on the whole table
			string sFilename = String.Empty;
			string sTempName = String.Empty;
			//let's determine which name we need to use for the file lookup
			if ((DB2UtilParms.Reverse == ReverseToBackup.Yes) && (t.Old != null))
			{
				sFilename = FormatExportFileName(t.Old.SchemaName, t.Old.Name);
				sTempName = MakeUniqeName(t.Old.SchemaName, t.Old.Name);
			}
			else if (t.New != null)
			{
				sFilename = FormatExportFileName(t.New.SchemaName, t.New.Name);
				sTempName = MakeUniqeName(t.New.SchemaName, t.New.Name);
			}
			UtilStmt.Append("IMPORT FROM ");
			// Needs ExportFileName to have been filled by an EXPORT run; a table with no entry
			// gets an empty string, and the lookup is then retried under the new name.
			string sDatafile = FindExportFileName(sTempName, sFilename);

			// 7.2 Fix for new objects with no matching old object
			//  There is no data file lookup when new tables are being added
			if ((String.IsNullOrEmpty(sDatafile)) && (TB.New != null))
			{
				sDatafile = FindExportFileName(MakeUniqeName(t.New.SchemaName, t.New.Name), FormatExportFileName(TB.New.SchemaName, TB.New.Name));
			}
			
			UtilStmt.Append("\r\n  " + TickThisFile(sDatafile));
			// DEL is chosen under the same test that ProcessExport uses to pick the .del
			// extension, so IMPORT reads the format that EXPORT wrote.
			if(DBIsPartitioned(conn) && this.UsingLoad()== true)
			{
				UtilStmt.Append("\r\n OF DEL ");
			}
			else
			{
				UtilStmt.Append("\r\n OF IXF ");
			}
			bool bHasLOBs = false;
			bool bIdentity = false;

			// One pass over the columns that existed before finds LOB columns and identity or
			// generated-always columns; the first LOB found ends the scan.
			foreach(IColumnState col in t.Columns)
			{
				if(col.Old != null)
				{
					if ((col.Old.Datatype.TypeInd == DB2DataTypeInd.Blob) || (col.Old.Datatype.TypeInd == DB2DataTypeInd.Clob) || (col.Old.Datatype.TypeInd == DB2DataTypeInd.DBClob))
					{
						bHasLOBs = true;
						break;
					}
				}
				if (col.Old != null)
				{
					if (col.Old.Identity || col.Old.GeneratedAlways)
					{
						bIdentity = true;
					}
				}
			}

			// LOB files sit in the export directory, and the directory prefix is replaced with the
			// %DATA_PATH% token. With directory C:\exp the path first becomes C:\exp\, so the
			// clause reads LOBS FROM '%DATA_PATH%\'.
			if (bHasLOBs)
			{
				// CJL: product doesn't support LOBS on export to different platform
				string sPath = templsettings.ExportDataDirectory;
				if (sPath.EndsWith("\\") == false)
				{
					sPath += "\\";
				}
				UtilStmt.Append("\r\n  LOBS FROM " + TickThisFile(sPath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			// XML documents are read from the same directory, written in the same way as the LOB
			// path above.
			bool bXML = DoesTableHaveAnXMLColumn(t);
			
			if (bXML == true)
			{
				string sPath = templsettings.ExportDataDirectory;
				if (sPath.EndsWith("\\") == false)
				{
					sPath += "\\";
				}
				UtilStmt.Append("\r\n  XML FROM " + TickThisFile(sPath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			bool bModifierStarted = false;
			// The MODIFIED BY clause is opened when length checking is ignored or when there is no
			// identity/generated-always column and no XML column. COMPOUND is added only when there
			// is neither an identity column nor an XML column.
			if (templsettings.ImportIgnoreColLengthChecking || ((bIdentity==false) && (bXML == false)))
			{
				bModifierStarted = true;
				UtilStmt.Append("\r\n  MODIFIED BY ");

				if ((bIdentity==false) && (bXML == false))
				{
					UtilStmt.Append("COMPOUND=");
					string strComp = String.Empty;
					// COMPOUND must lie between 1 and 100; any value outside that range falls back
					// to 5. So 0 or 150 give COMPOUND=5, and 20 gives COMPOUND=20.
					if ((templsettings.ImportCompound < 1) || (templsettings.ImportCompound > 100))
					{
						strComp = "5";
					}
					else
					{
						strComp = templsettings.ImportCompound.ToString();
					}
					UtilStmt.Append(strComp);
				}

				if (templsettings.ImportIgnoreColLengthChecking)
				{
					UtilStmt.Append("\r\n  NOCHECKLENGTHS");
				}
			}

			// Hidden columns need INCLUDEIMPLICITLYHIDDEN. It joins a MODIFIED BY clause that is
			// already open, or opens its own, so MODIFIED BY is written only once.
			if (TB.Columns.Where(cols => cols.IsHidden).Any())
			{
				if (bModifierStarted)
				{
					UtilStmt.Append("\r\n    INCLUDEIMPLICITLYHIDDEN");
				}
				else
				{
					UtilStmt.Append("\r\n    MODIFIED BY INCLUDEIMPLICITLYHIDDEN");
				}
			}
			UtilStmt.Append("\r\n  COMMITCOUNT ");
			string sCommit;
			// A negative commit count becomes 0, so -3 gives COMMITCOUNT 0.
			if (templsettings.ImportCommitCount < 0)
			{
				sCommit = "0";
			}
			else
			{
				sCommit = templsettings.ImportCommitCount.ToString();
			}
			UtilStmt.Append(sCommit);

			// The message file name is built from the Old schema and name, so this option needs an
			// old table. The path gets a random suffix, and its directory is replaced with
			// %DATA_PATH%.
			if (templsettings.ImportMessagesToFile)
			{
				string strMessageName = GetMessagesFileName(t.Old.SchemaName, t.Old.Name, "IMPORT");
				string strExt = GetFileExtension("MESSAGE");
				string msgFilepath = GetExportFileDir(templsettings.ExportDataDirectory, strMessageName, strExt);

				msgFilepath = msgFilepath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%");
				UtilStmt.Append("\r\n  MESSAGES " + TickThisFile(msgFilepath));
			}
			// A null new schema falls back to the old schema; the table name always comes from
			// New.
			string sCheckForRenamedSchema = t.New.SchemaName ?? t.Old.SchemaName;
			// REPLACE is used when either the tablespace or the whole run asks for load-replace;
			// otherwise rows are inserted.
			if ((TS.UseLoadReplace) || (DB2UtilParms.UseLoadReplace))
			{
				UtilStmt.Append(String.Format("{0}  REPLACE INTO {1}.{2}", Environment.NewLine, DoubleQuote(sCheckForRenamedSchema), DoubleQuote(t.New.Name)));
			}
			else
			{
				UtilStmt.Append(String.Format("{0}  INSERT INTO {1}.{2}", Environment.NewLine, DoubleQuote(sCheckForRenamedSchema), DoubleQuote(t.New.Name)));
			}
			// bFirst records that the column list was opened. With no qualifying column, no
			// parentheses are written at all.
			bool bFirst = false;
			foreach(IColumnState col in t.Columns)
			{
				if (col.Old != null && col.New != null)
				{
					if (bFirst == false)
					{
						UtilStmt.Append("\r\n (");
						bFirst = true;
					}
					// A renamed column whose base type is unchanged is listed under its new name;
					// every other kept column is listed under its old name.
					if ((col.New.Name != col.Old.Name) && (col.New.Datatype.BaseTypeInd == col.Old.Datatype.BaseTypeInd))
					{
						// TOAD-2007: saving in the right case
						UtilStmt.Append(String.Format("{0}  {1},", Environment.NewLine, DoubleQuote(col.New.Name)));
					}
					else
					{
						UtilStmt.Append(String.Format("{0}  {1},", Environment.NewLine, DoubleQuote(col.Old.Name)));
					}
				}
				else
				{
					if ((col.State == ObjStateInd.Added) && (DB2UtilParms.RecoveryGenerating))
					{
						UtilStmt.Append(String.Format("{0}  {1},", Environment.NewLine, DoubleQuote(col.New.Name)));
					}
				}
			}
			// Drops the comma after the last listed column before the list is closed.
			if (UtilStmt[UtilStmt.Length-1]==',')
			{
				UtilStmt.Remove(UtilStmt.Length-1, 1);
			}
			if (bFirst == true)
			{
				UtilStmt.Append("\r\n  )");
			}
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}

		/// <summary>
		/// Wraps a path in single quotes; quotes inside the path are not doubled.
		/// </summary>
		private static string TickThisFile(string strIn)
		{
			string strOut = String.Format("'{0}'", strIn);
			return strOut;
		}

		/// <summary>
		/// Writes one EXPORT statement for TB and records its data file in ExportFileName under the
		/// MakeUniqeName key, which a later IMPORT or LOAD reads. The file name gets a random
		/// suffix and the .del or .ixf extension chosen by the same test that IMPORT and LOAD use.
		/// </summary>
		private void ProcessExport()
		{
			ITableState t = TB;		//forcing it into the row based dependency instead of the whole table dependency
			string sName;
			string strTempName = String.Empty;
			// With Reverse set, the old table is exported and the file is named after it;
			// otherwise the new table is used.
			if (DB2UtilParms.Reverse == ReverseToBackup.Yes)
			{
				sName = FormatExportFileName(t.Old.SchemaName, t.Old.Name);
				strTempName = MakeUniqeName(t.Old.SchemaName, t.Old.Name);
			}
			else
			{
				sName = FormatExportFileName(t.New.SchemaName, t.New.Name);
				strTempName = MakeUniqeName(t.New.SchemaName, t.New.Name);
			}
			
			string fileExt;
			// The partition check uses conn, as import and load do.
			// Both must agree, or the DEL/IXF choice will differ between export and import.
			if(DBIsPartitioned(conn) && UsingLoad()==true)
			{
				fileExt = GetFileExtension("EXPORTDEL");
			}
			else
			{
				fileExt = GetFileExtension("EXPORT");
			}

			//Get a datafile and make sure not to create it, only reserve it!
			string sDatafile = GetExportFileDir(templsettings.ExportDataDirectory, sName, fileExt);

			// The recorded path carries the %DATA_PATH% token, so the same text appears in this
			// EXPORT and in the later IMPORT or LOAD.
			sDatafile = sDatafile.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%");
			if (DB2UtilParms.ExportFileName == null)
			{
				DB2UtilParms.ExportFileName = new Dictionary<string, string>();
			}
			// The entry is added, not overwritten, so the same table can be exported only once per
			// parameter object when the map is a Dictionary; a second Add with the same key
			// throws.
			DB2UtilParms.ExportFileName.Add(strTempName, sDatafile);

			UtilStmt.Append("EXPORT TO");
			UtilStmt.Append("\r\n  " + TickThisFile(sDatafile));
			UtilStmt.Append("\r\n  OF ");
			if (fileExt=="del")
			{
				UtilStmt.Append("DEL ");
			}
			else
			{
				UtilStmt.Append("IXF ");
			}
			bool bHasLOBs = false;
			string sCols = String.Empty;
			// Hidden columns are looked for among all columns, added ones included.
			bool bHasHidden = (t.Columns.Where(cols => cols.IsHidden).Any());
			// The select list names only columns that existed before, each wrapped in double
			// quotes.
			foreach (IColumnState col in t.Columns.Where(col => col.Old != null))
			{
				sCols = string.IsNullOrEmpty(sCols) ? string.Format("\"{0}\"", col.Old.Name) : string.Format("{0}, \"{1}\"", sCols, col.Old.Name);
				if (col.Old.Datatype.TypeInd == DB2DataTypeInd.Blob || col.Old.Datatype.TypeInd == DB2DataTypeInd.Clob || col.Old.Datatype.TypeInd == DB2DataTypeInd.DBClob)
				{
					bHasLOBs = true;	
				}
			}
			// A table whose columns are all newly added has an empty list here, so the export
			// selects every column with *.
			if (t.Columns.Count == 0 || String.IsNullOrEmpty(sCols))
			{
				sCols = "*";
			}
			if (bHasLOBs)
			{
				string sPath = templsettings.ExportDataDirectory;
				if (sPath.EndsWith("\\") == false)
				{
					sPath += "\\";
				}
				UtilStmt.Append("\r\n  LOBS TO " + TickThisFile(sPath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			bool bHasXML = false;
			foreach (IColumnState col in t.Columns)
			{
				if (col.Old != null && col.Old.Datatype.TypeInd == DB2DataTypeInd.Xml)
				{
					bHasXML = true;
					break;
				}
			}
			if (bHasXML)
			{
				//-> Export to XML
				string sPath = templsettings.ExportDataDirectory;
				if (sPath.EndsWith("\\") == false)
				{
					sPath += "\\";
				}
				UtilStmt.Append("\r\n  XML TO " + TickThisFile(sPath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%")));
			}

			
			// 874
			if (bHasHidden)
			{
				UtilStmt.Append("\r\n  MODIFIED BY INCLUDEIMPLICITLYHIDDEN");
			}
			
			// EXPORT uses the import option ImportMessagesToFile to decide on a message file; its
			// name ends in _EXPORT_MESSAGES.
			if (templsettings.ImportMessagesToFile)
			{
				string strMessageName = GetMessagesFileName(t.Old.SchemaName, t.Old.Name, "EXPORT");
				string strExt = GetFileExtension("MESSAGE");
				string msgFilepath = GetExportFileDir(templsettings.ExportDataDirectory, strMessageName, strExt);
				msgFilepath = msgFilepath.Replace(templsettings.ExportDataDirectory, "%DATA_PATH%");
				UtilStmt.Append("\r\n  MESSAGES " + TickThisFile(msgFilepath));
			}
			// The query reads the table chosen by the same Old/New test as the file name above.
			if (DB2UtilParms.Reverse == ReverseToBackup.Yes)
			{
				UtilStmt.Append(String.Format("{0}  SELECT {1} FROM {2}.{3}", Environment.NewLine, sCols,DoubleQuote(t.Old.SchemaName), DoubleQuote(t.Old.Name)));
			}
			else
			{
				UtilStmt.Append(String.Format("{0}  SELECT {1} FROM {2}.{3}", Environment.NewLine, sCols, DoubleQuote(t.New.SchemaName), DoubleQuote(t.New.Name)));
			}
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}

		/// <summary>
		/// Builds directory + file + random number + extension, and retries until no file of that
		/// name exists; nothing is created on disk. Directory C:\exp, file ADM_EMP and extension
		/// ixf give something like C:\exp\ADM_EMP1234567.ixf. A backslash is added only when the
		/// directory does not already end in one, and a null directory throws
		/// ArgumentNullException.
		/// </summary>
		private string GetExportFileDir(string strPath, string myFile, string strExt)
		{
			if (strPath == null)
			{
				throw new ArgumentNullException("strPath");
			}
			string myPath = String.Empty;
			string finalFilename = String.Empty;
			do
			{
				Random rand = new Random();
				if (strPath.EndsWith("\\")==true)
				{myPath=String.Empty;}
				else{myPath = "\\";}
				finalFilename = strPath + myPath + myFile + rand.Next() + "." + strExt;
			} while (File.Exists(finalFilename) == true);
			return finalFilename;
		}

		/// <summary>
		/// Looks up a recorded data file path by the MakeUniqeName key. A missing key gives an
		/// empty string, and ExportFileName must not be null here.
		/// </summary>
		private string FindExportFileName(string objectName, string formattedName)
		{
			if (DB2UtilParms.ExportFileName.ContainsKey(objectName) == true)
			{
				return DB2UtilParms.ExportFileName[objectName];
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Base for data file names: ADM and EMP give ADM_EMP, and GetExportFileDir then adds the
		/// random number and the extension.
		/// </summary>
		private string FormatExportFileName(string schema, string name)
		{
			string strOut = schema + "_" + name;
			return strOut;
		}

		/// <summary>
		/// Only EXPORTDEL maps to del, and the comparison with "del" in EXPORT and LOAD depends on
		/// that exact text. An unknown key gives txt.
		/// </summary>
		private string GetFileExtension(string strtype)
		{
			//LOAD -> IXF for PE/PB and Del for LUW
			//IMPORT -> IXF, DEL, ASC, XLS
			//EXPORT -> IXF or Del for LUW
			switch (strtype)
			{
				case "IMPORT":
					return "ixf";
				case "EXPORT":
					return "ixf";
				case "EXPORTDEL":
					return "del";
				case "MESSAGE":
					return "txt";
				default:
					return "txt";
			}
		}
		/// <summary>
		/// ADM, EMP and IMPORT give ADM_EMP_IMPORT_MESSAGES.
		/// </summary>
		private string GetMessagesFileName(string schema, string name, string strCommand)
		{
			string strOut = schema + "_" + name + "_" + strCommand +"_MESSAGES";
			return strOut;
		}
		
		/// <summary>
		/// Decides, together with DBIsPartitioned, whether a table's data moves through DEL files.
		/// LOB columns, XML included, rule it out; an identity column alone turns it on; with
		/// neither, the UseLoadUtil template setting decides. Only columns that have an old state
		/// and were not added count.
		/// </summary>
		private bool UsingLoad()
		{
			bool bIdentityCol = false;
			bool bHasLOBs = false;
			bool bUsingLoad = false;
			// PSG-3220 - There is an error returned when an IXF load with LOBs
			//  and an IDENTITY column is executed - we'll use an export and import
			//  instead in this case.

			foreach (IColumnState col in TB.Columns)
			{
				// Once both flags are set the result is fixed, so the scan stops.
				if (bIdentityCol && bHasLOBs)
				{
					break;
				}
				if ((col.Old != null) && (col.State != ObjStateInd.Added))
				{
					if (col.Old.Identity)
					{
						bIdentityCol = true;
					}
					if ((col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Blob) || (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Clob) ||
						(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.DBClob) || (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Xml))
					{
						bHasLOBs = true;
					}
				}
			}

			// Worked cases: identity plus BLOB gives false, CLOB alone gives false, identity alone
			// gives true, and neither gives the UseLoadUtil setting.
			if (bIdentityCol && bHasLOBs)
			{
				bUsingLoad = false;
			}
			else if (bHasLOBs)
			{
				bUsingLoad = false;
			}
			else
			{
				if (bIdentityCol)
				{
					bUsingLoad = true;
				}
				else if (DB2UtilParms.UtilTemplSettings.UseLoadUtil == true)
				{
					bUsingLoad = true;
				}
				else
				{
					bUsingLoad = false;
				}
			}
			return bUsingLoad;
		}

		#region LUW
		/// <summary>
		/// Collects table statistics when no index is current, otherwise statistics for that one
		/// index.
		/// </summary>
		private void ProcessRunstatsLuw()
		{
			if(IX==null)
			{
				ProcessRunstatsLuwTable();
			}
			else
			{
				ProcessRunstatsLuwIndex();
			}
		}
		/// <summary>
		/// When the old table has a stored statistics profile, writes RUNSTATS with all indexes,
		/// then appends that profile followed by SET PROFILE ONLY. Without a profile, the options
		/// come from the module's RUNSTATS settings. The schema falls back to the old one when New
		/// has none, and names are quoted unless the run asks for no quotes.
		/// </summary>
		private void ProcessRunstatsLuwTable()
		{
			bool hasDroppedColumns = false;
			var schemaName = TB.New.SchemaName ?? TB.Old.SchemaName;
			var name = TB.New.Name;
			if (DB2UtilParms.Quotation != QuotingTypeInd.NoQuote)
			{
				schemaName = string.Format("{0}", DoubleQuote(schemaName));
				name = string.Format("{0}", DoubleQuote(name));
			}
			if ((TB.Old != null) && (TB.Old.Statistics_Profile != null))
			{
				// A removed column may still be named in the old profile, so that case adds a
				// warning in front of the copied profile.
				foreach(IColumnState col in TB.Columns)
				{
					if (col.State == ObjStateInd.Removed)
					{
						hasDroppedColumns = true;
						break;
					}
				}
				// Same schema and name: the profile is copied unchanged.
				if ((TB.Old.SchemaName == TB.New.SchemaName) && (TB.Old.Name == TB.New.Name))
				{
					UtilStmt.Append("RUNSTATS ON TABLE " + schemaName + "." + name);
					UtilStmt.Append(Environment.NewLine +"  AND INDEXES ALL");
					UtilStmt.Append(Environment.NewLine +"  ALLOW READ ACCESS");
					UtilStmt.Append(DB2UtilParms.StatementDelimiter);
					if (hasDroppedColumns)
					{
						UtilStmt.Append(Environment.NewLine + "-- WARNING: you might need to alter the following RUNSTATS statement as columns have been removed");
					}
					UtilStmt.Append(Environment.NewLine);
					UtilStmt.Append(TB.Old.Statistics_Profile);
					UtilStmt.Append(Environment.NewLine + "  SET PROFILE ONLY");
				}
				else
				{
					UtilStmt.Append("RUNSTATS ON TABLE " + schemaName + "." + name);
					UtilStmt.Append(Environment.NewLine +"  AND INDEXES ALL");
					UtilStmt.Append(Environment.NewLine +"  ALLOW READ ACCESS");
					UtilStmt.Append(DB2UtilParms.StatementDelimiter);
					// Need to replace here to make sure the correct table is renamed
					string strCopy = TB.Old.Statistics_Profile;
					// Only the exact text OLDSCHEMA"."OLDNAME" is replaced. For example,
					// ADM"."EMP" becomes ADM"."EMP2" after a rename to EMP2, while a profile that
					// names the table in another form stays as it was.
					strCopy = strCopy.Replace(TB.Old.SchemaName + "\".\"" + TB.Old.Name + "\"", TB.New.SchemaName + "\".\"" + TB.New.Name + "\"");

					UtilStmt.Append(Environment.NewLine + "-- ");
					if (hasDroppedColumns)
					{
						UtilStmt.Append("WARNING: you might need to alter the following RUNSTATS statement as columns have been removed");
					}
					else
					{
						UtilStmt.Append("WARNING: you might need to alter the following RUNSTATS statement as the table name has changed");
					}
					UtilStmt.Append(Environment.NewLine);
					UtilStmt.Append(strCopy);
					UtilStmt.Append(Environment.NewLine + "  SET PROFILE ONLY");
				}
			}
			else
			{
				UtilStmt.Append("RUNSTATS ON TABLE " + schemaName  + "." + name);
				UtilStmt.Append(this.LUWKeyColsStats());
				UtilStmt.Append(this.LUWDistributionStats());
				UtilStmt.Append(this.LUWIndexStats());
				UtilStmt.Append(this.LUWShareLevel());
			}
			// Closes the last statement. In the profile case that is the SET PROFILE ONLY
			// statement, because the first RUNSTATS already has its own delimiter.
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}
		/// <summary>
		/// Each of these helpers reads one module setting and returns a clause that starts on a new
		/// line, or an empty string when the setting is off.
		/// </summary>
		private string LUWKeyColsStats()
		{
			bool keycols = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncKeyCols");
			if(keycols == true)
			{
				return Environment.NewLine + "  ON KEY COLUMNS";
			}
			else
			{
				return String.Empty;
			}
		}
		private string LUWDistributionStats()
		{
			bool dist = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncDistr");
			if(dist==true)
			{
				return Environment.NewLine + "  WITH DISTRIBUTION";
			}
			else
			{
				return String.Empty;
			}
		}
		/// <summary>
		/// With index statistics on, lists TB's indexes by their new names, or writes ALL when the
		/// table has none. Double-quote mode writes "S"."I" entries separated by commas; other
		/// modes put each S.I on a new line, so ADM.IX1 and ADM.IX2 come out as two lines joined by
		/// a comma.
		/// </summary>
		private string LUWIndexStats()
		{
			StringBuilder openText = new StringBuilder();
			bool indStats = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncIx");
			if(indStats==true)
			{
				bool dtldInd = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncIxDtld");
				if(dtldInd == true)
				{
					openText.Append(Environment.NewLine + "  AND DETAILED INDEXES ");
				}
				else
				{
					openText.Append(Environment.NewLine + "  AND INDEXES ");
				}
				if(TB.Indexes.Count == 0)
				{
					openText.Append("ALL");
				}
				else
				{
					bool first = true;
					foreach(IIndexState ind in TB.Indexes)
					{

						if(first == false)
						{
							openText.Append(",");
						}
						else
						{
							first = false;
						}
						if (DB2UtilParms.Quotation == QuotingTypeInd.DoubleQuote)
						{
							openText.Append("\"" + ind.New.Schema + "\".\"" + ind.New.Name + "\"");
						}
						else
						{
							openText.Append("\r\n" + ind.New.Schema + "." + ind.New.Name);
						}
					}
				}
				return openText.ToString();
			}
			else
			{
				return String.Empty;
			}
		}
		/// <summary>
		/// A share level of 0 allows writers during RUNSTATS; any other value allows read access
		/// only.
		/// </summary>
		private string LUWShareLevel()
		{
			int shlvl = (int)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.ShrLevel");
			if(shlvl == 0)
			{
				return Environment.NewLine + "  ALLOW WRITE ACCESS";
			}
			else
			{
				return Environment.NewLine + "  ALLOW READ ACCESS";
			}
		}
		/// <summary>
		/// Writes RUNSTATS for the current index on its table. If the table's new schema is empty,
		/// the index schema is used. When the table has no new state, the index's own schema and
		/// name are written as the table name, with a warning to edit them.
		/// </summary>
		private void ProcessRunstatsLuwIndex()
		{
			string name;
			string schema;
			if(IX.Table.New != null)
			{
				name = IX.Table.New.Name;
				schema = IX.Table.New.SchemaName;
				if(String.IsNullOrEmpty(schema))
				{
					schema = IX.New.Schema;
				}
			}
			else
			{
				UtilStmt.Append(Environment.NewLine + " -- WARNING: the table name below must be modified before execution " + Environment.NewLine);
				name = IX.New.Name;
				schema = IX.New.Schema;
			}
			UtilStmt.Append("RUNSTATS ON TABLE " + "\"" + schema + "\"" + "." + "\"" + name + "\"");
			UtilStmt.Append(Environment.NewLine + "  FOR INDEX ");
			UtilStmt.Append("\"" + IX.New.Schema + "\"" + "." + "\"" + IX.New.Name +"\"");
			UtilStmt.Append(Environment.NewLine + "  ALLOW READ ACCESS");
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}
		/// <summary>
		/// Sets both flags from scratch. An identity column sets only bIdentity, and a
		/// generated-always column that is not an identity sets only bGeneratedAlways, so LOAD can
		/// ask for IDENTITYOVERRIDE and GENERATEDOVERRIDE separately.
		/// </summary>
		private void TableHasIdentityOrAlwaysGeneratedColumns(ref bool bGeneratedAlways, ref bool bIdentity)
		{
			bGeneratedAlways = false;
			bIdentity = false;
			foreach (IColumnState col in TB.Columns)
			{
				if (col.Old != null)
				{
					if (col.Old.GeneratedAlways && !col.Old.Identity)
					{
						bGeneratedAlways = true;
					}
					if (col.Old.Identity)
					{
						bIdentity = true;
					}
				}
			}
		}

		/// <summary>
		/// Writes one LOAD CLIENT statement for TB, reading the file that its EXPORT recorded.
		/// METHOD N names the file's fields, and the INSERT or REPLACE list names the target
		/// columns, in the same order; columns added or removed by the change join both lists only
		/// under RecoveryGenerating. Generated-always columns add a SET INTEGRITY statement after
		/// the load.
		/// </summary>
		private void ProcessLoadLuw()
		{
			// Start of this table's text, so it can be cut back when no column qualifies.
			int loadStart = UtilStmt.Length;
			string fileExt;
			string sName;
			string strTempName = String.Empty;
			//l et's determine which name we need to use for the file lookup
			if ((DB2UtilParms.Reverse == ReverseToBackup.Yes) && (TB.Old != null))
			{
				sName = FormatExportFileName(TB.Old.SchemaName, TB.Old.Name);
				strTempName = MakeUniqeName(TB.Old.SchemaName, TB.Old.Name);
			}
			else
			{
				sName = FormatExportFileName(TB.New.SchemaName, TB.New.Name);
				strTempName = MakeUniqeName(TB.New.SchemaName, TB.New.Name);
			}
			// Same DEL/IXF test as EXPORT and IMPORT, so LOAD reads the format EXPORT wrote.
			if(DBIsPartitioned(conn) && this.UsingLoad()==true)
			{
				fileExt = GetFileExtension("EXPORTDEL");
			}
			else
			{
				fileExt = GetFileExtension("EXPORT");
			}
			string sDatafile = FindExportFileName(strTempName, sName);
			// 7.2 Fix for new objects with no matching old object
			//  There is no data file lookup when new tables are being added
			if ((String.IsNullOrEmpty(sDatafile)) && (TB.New != null))
			{
				sDatafile = FindExportFileName(MakeUniqeName(TB.New.SchemaName, TB.New.Name), FormatExportFileName(TB.New.SchemaName, TB.New.Name));
			}
			UtilStmt.Append("LOAD CLIENT FROM " + TickThisFile(sDatafile) + "\r\n  OF ");
			if (fileExt=="del")
			{
				UtilStmt.Append("DEL ");
			}
			else
			{
				UtilStmt.Append("IXF ");
			}
			bool bGeneratedAlwaysCol = false;
			bool bIdentitiyCol = false;
			bool bModifierStarted = false;

			this.TableHasIdentityOrAlwaysGeneratedColumns(ref bGeneratedAlwaysCol, ref bIdentitiyCol);

			if (bGeneratedAlwaysCol || bIdentitiyCol)
			{
				bModifierStarted = true;
				UtilStmt.Append("\r\n  MODIFIED BY");
				if(bIdentitiyCol)
				{
					UtilStmt.Append("\r\n    IDENTITYOVERRIDE");
				}
				if (bGeneratedAlwaysCol)
				{
					UtilStmt.Append("\r\n    GENERATEDOVERRIDE");
				}
			}

			//874
			if (TB.Columns.Where(cols => cols.IsHidden).Any())
			{
				if (bModifierStarted)
				{
					UtilStmt.Append("\r\n    INCLUDEIMPLICITLYHIDDEN");
				}
				else
				{
					UtilStmt.Append("\r\n    MODIFIED BY INCLUDEIMPLICITLYHIDDEN");
				}
			}
			string strLoadStart= String.Empty;
			if(TS.UseLoadReplace || DB2UtilParms.UseLoadReplace)
			{
				strLoadStart = "\r\n  REPLACE INTO ";
			}
			else
			{
				strLoadStart = "\r\n  INSERT INTO ";
			}
			strLoadStart = strLoadStart + TB.New.Schema + "." + TB.New.Name + "(";
			string strLoadMethod = "\r\n  METHOD N (";
			int colCount=0;
			foreach (IColumnState col in TB.Columns)
			{
				if (col.New != null)
				{
					if ((col.State == ObjStateInd.Added) || (col.State == ObjStateInd.Removed))
					{
						if (DB2UtilParms.RecoveryGenerating)
						{
							// The test is true whenever the name differs from its upper-case or
							// its lower-case form, so any name with a cased letter is quoted:
							// EMPNO differs from empno and is written "EMPNO". Only names without
							// cased letters stay bare.
							if(col.New.Name.CompareTo(col.New.Name.ToUpper()) != 0 || col.New.Name.CompareTo(col.New.Name.ToLower()) != 0)
							{
								strLoadStart = String.Format("{0}\r\n  {1},", strLoadStart, DoubleQuote(col.New.Name));
								strLoadMethod = String.Format("{0}\r\n  {1},", strLoadMethod, DoubleQuote(col.New.Name));
								colCount++;
							}
							else
							{
								strLoadStart = String.Format("{0}\r\n  {1},", strLoadStart, col.New.Name);
								strLoadMethod = String.Format("{0}\r\n  {1},", strLoadMethod, col.New.Name);
								colCount++;
							}
						}
					}
					else
					{
						// Same quoting test for kept columns.
						if(col.New.Name.CompareTo(col.New.Name.ToUpper()) != 0 || col.New.Name.CompareTo(col.New.Name.ToLower()) != 0)
						{
							strLoadStart = String.Format("{0}\r\n  {1},", strLoadStart, DoubleQuote(col.New.Name));
							// The METHOD N entry uses the old name when there is one, because
							// EXPORT selected the old column names.
							strLoadMethod = String.Format("{0}\r\n  {1},", strLoadMethod, DoubleQuote((col.Old ?? col.New).Name));
							colCount++;
						}
						else
						{
							strLoadStart = String.Format("{0}\r\n  {1},", strLoadStart, col.New.Name);
							strLoadMethod = String.Format("{0}\r\n  {1},", strLoadMethod, (col.Old ?? col.New).Name);
							colCount++;
						}
					}
				}
			}
			// With no loadable columns no LOAD is emitted, and the text already added for this
			// table is removed.
			if(colCount==0)
			{
				UtilStmt.Length = loadStart;
				return;
			}
			// Both lists end in a comma after their last column; it is removed before the lists
			// are closed.
			if(strLoadStart[strLoadStart.Length-1]==',')
			{
				strLoadStart = strLoadStart.Remove(strLoadStart.Length-1, 1);
			}
			if(strLoadMethod[strLoadMethod.Length-1]==',')
			{
				strLoadMethod = strLoadMethod.Remove(strLoadMethod.Length-1, 1);
			}
			strLoadStart=strLoadStart + "\r\n    )";
			strLoadMethod = strLoadMethod + ")";
			//We always need the method in the beginning
			UtilStmt.Append(strLoadMethod);
			UtilStmt.Append(strLoadStart);
			// Backup choice for the load: COPY YES to a directory, a vendor library or the storage
			// manager with a session count, or NONRECOVERABLE; any other value adds nothing.
			if(templsettings.BackupType == UtilTemplateSettings.BackupTypeEnum.Yes)
			{
				switch(templsettings.OutputMedia)
				{
					case UtilTemplateSettings.OutputMediaEnum.Directory:
						UtilStmt.Append("\r\n COPY YES\r\n    TO '" + templsettings.DirPath +"'");
						break;
					case UtilTemplateSettings.OutputMediaEnum.VendorDLL:
						UtilStmt.Append("\r\n COPY YES\r\n    LOAD '" + templsettings.DirPath +"'");
						UtilStmt.Append("\r\n   OPEN " + templsettings.NumSessions.ToString() + " SESSIONS");
						break;
					case UtilTemplateSettings.OutputMediaEnum.TSM:
						UtilStmt.Append("\r\n COPY YES\r\n    USE TSM");
						UtilStmt.Append("\r\n   OPEN " + templsettings.NumSessions.ToString() + " SESSIONS");
						break;
					default:
						break;
				}
			}
			else if(templsettings.BackupType == UtilTemplateSettings.BackupTypeEnum.Nonrecoverable)
			{
				UtilStmt.Append("\r\n    NONRECOVERABLE");
			}
			UtilStmt.Append("\r\n" + strIndexingMode + "\r\n" + strAccessMode);
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
			// Only generated-always columns that are not identity columns add the SET INTEGRITY
			// statement.
			if (bGeneratedAlwaysCol == true)
			{
				string setIntegrity = strSetIntegrity.Replace("tbname",TB.New.Schema + "." + TB.New.Name);
				UtilStmt.Append("\r\n" + setIntegrity + DB2UtilParms.StatementDelimiter);
			}
		}
		/// <summary>
		/// Builds the FROM TABLE clause of a z/OS UNLOAD. When the table has a DECIMAL column, it
		/// adds a field list giving each existing column's type, so dates, times and decimals are
		/// unloaded as external text. DECIMAL(7,2) becomes DECIMAL EXTERNAL (9,2), that is
		/// precision plus two; the LONG_ prefix is dropped from long string types.
		/// </summary>
		private string GenerateFieldSpecClause( ITableState table)
		{
			bool firstCol = true;
			StringBuilder sb4Fieldspecclause = new StringBuilder();
			sb4Fieldspecclause.Append(this.GenerateFromTableClause(table));
			if(this.HasDecimalCol(table.Columns))
			{
				sb4Fieldspecclause.Append("\r\n            (");
				foreach(IColumnState col in table.Columns)
				{
					// Added columns are not in the unloaded tablespace, so they are skipped; every
					// other column needs an Old state.
					if(col.State != ObjStateInd.Added)
					{
						if(firstCol == false)
						{
							sb4Fieldspecclause.Append(",");
						}
						else{firstCol = false;}
						string sColtype = col.Old.Datatype.BaseTypeInd.ToString().ToUpper();
						if( (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Long_vargraphic)
							||(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Long_varchar) )
						{sColtype = sColtype.Replace("LONG_","");}
						sb4Fieldspecclause.Append(String.Format("{0}             {1} POSITION(*) {2}", Environment.NewLine, col.Old.Name, sColtype));
						if((col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Date)||
							(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Time)||
							(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Timestamp)||
							(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Decimal))
						{sb4Fieldspecclause.Append(" EXTERNAL ");}
						if(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Decimal)
						{
							int dblen = col.Old.Datatype.Precision + 2;
							sb4Fieldspecclause.Append("(" + dblen.ToString().ToUpper() + "," + col.Old.Datatype.Scale.ToString().ToUpper() + ")");
						}
						else if( (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Character)||(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Graphic) )
						{
							sb4Fieldspecclause.Append("("+ col.Old.Datatype.Precision.ToString() + ")");
						}
					}
				}
				sb4Fieldspecclause.Append("\r\n            )");
			}
			return sb4Fieldspecclause.ToString();
		}
		
		/// <summary>
		/// Builds the FROM TABLE clause that picks one table out of the unloaded tablespace; names
		/// are quoted with DoubleQuote.
		/// </summary>
		private string GenerateFromTableClause(ITableState table)
		{
			if(DB2UtilParms.Reverse == ReverseToBackup.Yes)
			{
				return "\r\n    FROM TABLE " + String.Format("{0}.{1}", DoubleQuote(table.Old.SchemaName), DoubleQuote(table.Old.Name));
			}
			else
			{
				return "\r\n    FROM TABLE " + String.Format("{0}.{1}", DoubleQuote(table.New.SchemaName), DoubleQuote(table.Old.Name));
			}
		}

		/// <summary>
		/// Writes a z/OS UNLOAD for the current tablespace, preceded by its output DD template. It
		/// records "database.tablespace::data set" in UnloadDSN, which ProcessLoad searches through
		/// FindDSN, so an UNLOAD run must come before the matching LOAD. Nothing is written when
		/// the template gives no statement or when no tablespace name can be formed.
		/// </summary>
		private void ProcessUnload()
		{
			DB2Template myTempStr = new DB2Template(conn, DB2UtilParms);
			myTempStr.ProcessTemplate(TS, TS.Type, templsettings.UNLOAD_Template, DB2DDType_ZOS.SYSREC);
			if(myTempStr.TemplateStmt !=null)
			{
				string sName = String.Empty;
				// Reverse mode names the old tablespace, using RealTablespaceDB as the database
				// when it is set.
				if ((DB2UtilParms.Reverse == ReverseToBackup.Yes) && (TS.Old != null))
				{
					if(String.IsNullOrEmpty(TS.Old.RealTablespaceDB))
					{
						sName = TS.Old.Database + "." + TS.Old.Name;
					}
					else
					{
						sName = TS.Old.RealTablespaceDB + "." + TS.Old.Name;
					}
				}
				else if(TS.New != null)
				{
					sName = TS.New.Database + "." + TS.New.Name;
				}
				if(String.IsNullOrEmpty(sName))
				{
					return;
				}
				UtilStmt.Append(myTempStr.TemplateStmt);
				UtilStmt.Append("UNLOAD TABLESPACE " + sName);
				UtilStmt.Append("\r\n  UNLDDN " + myTempStr.DDName);
				UtilStmt.Append("\r\n  NOPAD ");
				bool bHasDecimalCol = false;
				foreach(ITableState tb in TS.Tables)
				{
					if(this.HasDecimalCol(tb.Columns))
					{
						bHasDecimalCol = true;
						break;
					}
				}
				// With decimals, field specs are written for every table, or only for the selected
				// ones when the tablespace is not processed as a whole. Without decimals, FROM
				// TABLE clauses are needed only to narrow the unload to the selected tables.
				if (bHasDecimalCol)
				{
					if(ProcessWholeTS(TS))
					{
						foreach(ITableState tb in TS.Tables)
						{
							UtilStmt.Append(this.GenerateFieldSpecClause(tb));
						}
					}
					else
					{
						foreach(ITableState tb in TS.Tables)
						{
							if(tb.ToBeProcessed)
							{
								UtilStmt.Append(this.GenerateFieldSpecClause(tb));
							}
						}
					}
				}
				else
				{
					if(ProcessWholeTS(TS) == false)
					{
						foreach(ITableState tb in TS.Tables)
						{
							if(tb.ToBeProcessed)
							{
								UtilStmt.Append(this.GenerateFromTableClause(tb));
							}
						}	
					}
				}
				UtilStmt.Append(DB2UtilParms.StatementDelimiter);
				// Entries take the form name::DSN, for example DB1.TS1::A.B.C; FindDSN matches on
				// the name followed by the two colons.
				if (DB2UtilParms.UnloadDSN != null)
				{
					DB2UtilParms.UnloadDSN.Add(sName + "::" + myTempStr.DSN);
				}
				else
				{
					DB2UtilParms.UnloadDSN = new System.Collections.ArrayList();
					DB2UtilParms.UnloadDSN.Add(sName + "::" + myTempStr.DSN);
				}
			}
		}

		/// <summary>
		/// Writes a z/OS LOAD for the current tablespace. All template statements are gathered
		/// first and placed ahead of LOAD DATA, so every DD name is defined before it is used. Then
		/// come the options and one INTO TABLE clause per table, or per table and partition in
		/// parallel mode. Any exception is rethrown as ApplicationException carrying the template
		/// text gathered so far.
		/// </summary>
		private void ProcessLoad()
		{
			StringBuilder strtmp = new StringBuilder();
			try
			{
				DB2Template inddTempStr = null;
				parallelDD_p[] ddInfo = null;
				// CJL:  Confusing map to work out from old to new names - still using strings

				string strDSN;
				// The input data set comes from an earlier UNLOAD. Reverse mode tries the old
				// database.tablespace, then the new one, then RealTablespaceDB with the new name;
				// otherwise only the new name is tried. A miss leaves an empty DSN.
				if (DB2UtilParms.Reverse == ReverseToBackup.Yes)
				{
					strDSN = FindDSN(TS.Old.Database + "." + TS.Old.Name);
					if (String.IsNullOrEmpty(strDSN) && (TS.New != null))
					{
						strDSN = FindDSN(TS.New.Database + "." + TS.New.Name);
						if ((String.IsNullOrEmpty(strDSN)) && (!String.IsNullOrEmpty(TS.Old.RealTablespaceDB)))
						{
							strDSN = FindDSN(TS.Old.RealTablespaceDB + "." + TS.New.Name);
						}
					}
				}
				else
				{
					strDSN = FindDSN(TS.New.Database + "." + TS.New.Name);
				}
				// A DSN with a partition variable on a partitioned old tablespace loads each
				// partition from its own data set. Each partition gets one INDDN template, with
				// &PART. and &PA. replaced by the five-digit partition number, so partition 3
				// gives 00003.
				if(strDSN.Contains("&PA") && (TS.Old.TablespaceType == TablespaceTypeInd.PARTITIONED))
				{
					processInParallel = true;
					// The partition count comes from the catalog; a count of 0 leaves the array
					// empty.
					Int16 partitionCount = GetTSParts();
					ddInfo = new parallelDD_p[partitionCount];
					for(Int16 i=0;i<partitionCount;i++)
					{
						ddInfo[i] = new parallelDD_p();
						ddInfo[i].indd_template = new DB2Template(conn, DB2UtilParms);
						ddInfo[i].partnum = Convert.ToInt16(i + 1);
						ddInfo[i].indd_template.ProcessTemplateINDDN(DB2UtilParms, strDSN);
						ddInfo[i].indd_template.TemplateStmt = ddInfo[i].indd_template.TemplateStmt.Replace("&PART.", ddInfo[i].partnum.ToString().PadLeft(5, '0'));
						ddInfo[i].indd_template.TemplateStmt = ddInfo[i].indd_template.TemplateStmt.Replace("&PA.", ddInfo[i].partnum.ToString().PadLeft(5, '0'));
						strtmp.Append("\r\n" + ddInfo[i].indd_template.TemplateStmt);
					}
				}
				else
				{
					processInParallel = false;
					inddTempStr = new DB2Template(conn, DB2UtilParms);
					inddTempStr.ProcessTemplateINDDN(DB2UtilParms, strDSN);
					// A single data set for a DSN with a partition variable takes the partition
					// number 00000.
					if(strDSN.Contains("&PA"))
					{
						inddTempStr.TemplateStmt = inddTempStr.TemplateStmt.Replace("&PART.", "00000");
					}
					strtmp.Append("\r\n" + inddTempStr.TemplateStmt);
				}

				DB2Template sortinTempStr = new DB2Template(conn, DB2UtilParms);
				// Sort-in and sort-out templates are always created, and their DD names form
				// WORKDDN below.
				sortinTempStr.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SORTIN_Template, DB2DDType_ZOS.SYSUT1);
				strtmp.Append("\r\n" + sortinTempStr.TemplateStmt);

				DB2Template sortoutTempStr = new DB2Template(conn, DB2UtilParms);
				sortoutTempStr.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SORTOUT_Template, DB2DDType_ZOS.SORTOUT);
				strtmp.Append("\r\n" + sortoutTempStr.TemplateStmt);

				// The error and map templates are kept in fields, because the ERRDDN and MAPDDN
				// lines below read their DD names under the same options.
				if(templsettings.LOAD_SaveErrors)
				{
					syserr_temp = new DB2Template(conn, DB2UtilParms);
					syserr_temp.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_Error_Template, DB2DDType_ZOS.SYSERR);
					strtmp.Append(syserr_temp.TemplateStmt);
				}
				if(templsettings.LOAD_SaveDiscard)
				{
					// In parallel mode, a discard template that contains a partition variable is
					// shared by all partitions. Otherwise each partition gets its own template,
					// built from the same template setting.
					if(processInParallel)
					{
						ddInfo[0].discdd_template = new DB2Template(conn, DB2UtilParms);
						ddInfo[0].discdd_template.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_Discard_Template, DB2DDType_ZOS.SYSDISC);
						if (ddInfo[0].discdd_template.TemplateStmt.Contains("&PA"))
						{
							strtmp.Append("\r\n" + ddInfo[0].discdd_template.TemplateStmt);
							foreach(parallelDD_p temp in ddInfo)
							{
								temp.discdd_template = ddInfo[0].discdd_template;
							}
						}
						else
						{
							strtmp.Append("\r\n" + ddInfo[0].discdd_template.TemplateStmt);
							for (int i = 1; i <= ddInfo.GetUpperBound(0); i++)
							{
								ddInfo[i].discdd_template = new DB2Template(conn, DB2UtilParms);
								ddInfo[i].discdd_template.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_Discard_Template, DB2DDType_ZOS.SYSDISC);
								strtmp.Append("\r\n" + ddInfo[i].discdd_template.TemplateStmt);
							}
						}
					}
					else
					{
						sysdisc_temp = new DB2Template(conn, DB2UtilParms);
						sysdisc_temp.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_Discard_Template, DB2DDType_ZOS.SYSDISC);
						strtmp.Append(sysdisc_temp.TemplateStmt);
					}
				}
				if(templsettings.LOAD_SaveMapErrors)
				{
					sysmap_temp = new DB2Template(conn, DB2UtilParms);
					sysmap_temp.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_Map_Template, DB2DDType_ZOS.SYSMAP);
					strtmp.Append(sysmap_temp.TemplateStmt);
				}

				DB2Template priLocalTempStr = null;
				DB2Template secLocalTempStr = null;
				DB2Template priRemoteTempStr = null;
				DB2Template secRemoteTempStr = null;

				// Image copies are taken only with REPLACE. Each copy template sets bSupportLimit,
				// and its DD name is used in COPYDDN or RECOVERYDDN below.
				if(TS.UseLoadReplace || DB2UtilParms.UseLoadReplace)
				{
					// Image copy stuff
					if(templsettings.LOAD_PrimaryLocalImageCopy)
					{
						priLocalTempStr = new DB2Template(conn, DB2UtilParms);
						priLocalTempStr.bSupportLimit = true;
						priLocalTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_PrimaryLocalTemplate, DB2DDType_ZOS.SYSCOPY);
						strtmp.Append(priLocalTempStr.TemplateStmt);
					}
					if(templsettings.LOAD_SecondaryLocalImageCopy)
					{
						secLocalTempStr = new DB2Template(conn, DB2UtilParms);
						secLocalTempStr.bSupportLimit = true;
						secLocalTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SecondaryLocalTemplate, DB2DDType_ZOS.SYSCOPY2);
						strtmp.Append(secLocalTempStr.TemplateStmt);
					}
					if(templsettings.LOAD_PrimaryRemoteImageCopy)
					{
						priRemoteTempStr = new DB2Template(conn, DB2UtilParms);
						priRemoteTempStr.bSupportLimit = true;
						priRemoteTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_PrimaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY1);
						strtmp.Append(priRemoteTempStr.TemplateStmt);
					}
					if(templsettings.LOAD_SecondaryRemoteImageCopy)
					{
						secRemoteTempStr = new DB2Template(conn, DB2UtilParms);
						secRemoteTempStr.bSupportLimit = true;
						secRemoteTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SecondaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY2);
						strtmp.Append(secRemoteTempStr.TemplateStmt);
					}
				}

				UtilStmt.Append(strtmp);

				UtilStmt.Append("LOAD DATA ");

				// In parallel mode each INTO TABLE clause carries its own INDDN, so none is given
				// here.
				if(!processInParallel)
				{
					UtilStmt.Append("\r\n INDDN " + inddTempStr.DDName);
				}

				// Determine use of resume keyword
				if(TS.UseLoadReplace || DB2UtilParms.UseLoadReplace)
				{
					UtilStmt.Append("\r\n RESUME NO REPLACE");

					// Copy dataset stuff
					if(templsettings.LOAD_PrimaryLocalImageCopy)
					{
						// A secondary copy is named only alongside its primary; a secondary
						// without a primary does not appear in COPYDDN.
						UtilStmt.Append("\r\n  COPYDDN(" + priLocalTempStr.DDName);
						if(templsettings.LOAD_SecondaryLocalImageCopy)
						{
							UtilStmt.Append("," + secLocalTempStr.DDName + ") ");
						}
						else
						{
							UtilStmt.Append(") ");
						}
					}
					if(templsettings.LOAD_PrimaryRemoteImageCopy)
					{
						UtilStmt.Append("\r\n  RECOVERYDDN(" + priRemoteTempStr.DDName);
						if(templsettings.LOAD_SecondaryRemoteImageCopy)
						{
							UtilStmt.Append("," + secRemoteTempStr.DDName + ") ");
						}
						else
						{
							UtilStmt.Append(") ");
						}
					}
				}
				else
				{
					UtilStmt.Append("\r\n RESUME YES");
				}
				if(templsettings.LOAD_Log)
				{
					UtilStmt.Append("\r\n LOG YES");
				}
				else
				{
					UtilStmt.Append("\r\n LOG NO");
					// With logging off, NOCOPYPEND is added unless the copy-pending option is set.
					if (templsettings.LOAD_SetCopyPending==false)
					{
						UtilStmt.Append(" NOCOPYPEND");
					}
				}
				UtilStmt.Append(this.BuildWorkDDN(sortinTempStr.DDName, sortoutTempStr.DDName));
				if (templsettings.LOAD_SortIXParallel)
				{
					UtilStmt.Append("\r\n SORTKEYS " + templsettings.LOAD_NumSortWork.ToString());
				}
				if(templsettings.LOAD_SaveErrors)
				{
					UtilStmt.Append("\r\n ERRDDN " + syserr_temp.DDName);
				}
				if(templsettings.LOAD_SaveMapErrors)
				{
					UtilStmt.Append("\r\n MAPDDN " + sysmap_temp.DDName);
				}
				if(templsettings.LOAD_SaveDiscard && (processInParallel==false))
				{
					UtilStmt.Append("\r\n DISCARDDN " + sysdisc_temp.DDName);
				}
				if(TS.Encoding != DB2EncodingTypeInd.None)
				{
					UtilStmt.Append("\r\n  " + TS.Encoding.ToString());
				}
				// TB is reassigned for each table because CreateLoadTableSTMT reads it; after this
				// loop it holds the last table.
				foreach(ITableState tb in TS.Tables)
				{
					TB = tb;
					if(processInParallel)
					{
						foreach(parallelDD_p ddpart in ddInfo)
						{
							CreateLoadTableSTMT(ddpart);
						}
					}
					else
					{
						CreateLoadTableSTMT(null);
					}
				}
				if(UtilStmt[UtilStmt.Length-2]==',')
				{
					UtilStmt.Remove(UtilStmt.Length-1, 1);
				}
				UtilStmt.Append(DB2UtilParms.StatementDelimiter);
				// Without REPLACE and with LOG NO, a requested primary local image copy plus the
				// copy-pending option produce a separate COPY TABLESPACE statement after the LOAD.
				if((TS.UseLoadReplace == false) && (templsettings.LOAD_Log==false) && templsettings.LOAD_PrimaryLocalImageCopy && templsettings.LOAD_SetCopyPending)
				{
					this.ProcessZosLoadUnloadImageCopy();
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Error generating LOAD statement. \r\n" + strtmp, ex);
			}
		}
     
		/// <summary>
		/// Appends one INTO TABLE clause for TB that describes the unloaded record: two header
		/// bytes, then, for each existing column, an optional null-indicator byte followed by the
		/// field. Columns added by the change get no field, and removed ones are read and ignored
		/// under DSN_IGNORE_ names.
		/// </summary>
		private void CreateLoadTableSTMT(parallelDD_p ddPart)
		{
			StringBuilder strtmp = new StringBuilder();
			strtmp.Append("\r\n INTO TABLE");
			strtmp.Append(String.Format("({0}.{1})", DoubleQuote(TB.New.SchemaName), DoubleQuote(TB.New.Name)));
			strtmp.Append("\r\n   IGNOREFIELDS YES");
			if(processInParallel)
			{
				strtmp.Append("\r\n   PART " + ddPart.partnum.ToString());
				strtmp.Append("\r\n   INDDN " + ddPart.indd_template.DDName);
				if (ddPart.discdd_template != null)
				{
					strtmp.Append("\r\n   DISCARDDN " + ddPart.discdd_template.DDName);
				}
			}
			// The WHEN clause keeps only records whose first two bytes hold the table's object id
			// in hex: id 26 gives X'001A' and id 300 gives X'012C'. HEADER_RSVRD then reads those
			// two bytes.
			string tempstr = String.Format("{0:X}", (TB.Old??TB.New).ObjId).PadLeft(4, '0');
			strtmp.Append("\r\n WHEN (00001:00002 = X'" + tempstr + "')");
			strtmp.Append("\r\n (HEADER_RSVRD " + pos + "CHAR(2),");
			// i counts every column, added ones included, so indicator and ignore names follow the
			// column's position: the third column's indicator is NULL_3.
			int i=0;
			bool bHasDecimalCol = this.HasDecimalCol(TB.Columns);
			foreach (IColumnState col in TB.Columns)
			{
				i++;
				string tempColName = String.Empty;
				if (col.State!= ObjStateInd.Added)
				{
					// An old nullable column is preceded by a one-byte indicator field named
					// NULL_i, or DSN_NULL_i when the column is removed.
					if (col.Old.NotNullable == false)
					{
						if (col.State == ObjStateInd.Removed)
						{
							tempColName = "DSN_NULL_" + i.ToString();
						}
						else
						{
							tempColName = "NULL_" + i.ToString();
						}
						strtmp.Append("\r\n     " + tempColName + pos + "CHAR(1),");
					}
					if (col.State == ObjStateInd.Removed)
					{
						strtmp.Append("\r\n     DSN_IGNORE_"+ i.ToString());
					}
					else
					{
						//If the datatype is rowid and generated always, we need to use DSN_ROWID
						if ((col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.RowID) && (col.Old.GeneratedAlways == true))
						{
							strtmp.Append("\r\n     DSN_ROWID");
						}
						else
						{
							strtmp.Append(String.Format("{0}     {1}", Environment.NewLine, DoubleQuote(col.New.Name)));
						}
					}
					if (col.Old.Identity)
					{
						// CJL:  Need to ensure that we add only one for this ALSO IF it is the only identity restart hit
						if (!this.UtilStmt.ToString().Contains("IDENTITYOVERRIDE"))
						{
							// This goes straight into UtilStmt rather than this clause's buffer,
							// so it lands after the LOAD options and before this INTO TABLE. The
							// Contains check looks at the whole script text written so far.
							UtilStmt.Append("\r\n IDENTITYOVERRIDE");
						}
					}
					#region Columns Datatypes and Length
					DB2DataTypeInd myDataType = col.Old.Datatype.BaseTypeInd;
					int iDBLength;
					switch (myDataType)
					{
						// DEC EXTERNAL takes precision plus two, then the scale: DECIMAL(7,2)
						// becomes DEC EXTERNAL(9, 2).
						case DB2DataTypeInd.Decimal:
							iDBLength = col.Old.Datatype.Precision+2;
							if(!ProcessWholeTS(TS) | bHasDecimalCol)
							{
								iDBLength = col.Old.Datatype.Precision+2;
								strtmp.Append(" " + pos + "DEC EXTERNAL(" + iDBLength.ToString() + ", " + col.Old.Datatype.Scale.ToString() + ")");
							}
							else
							{
								strtmp.Append(" " + pos + "DEC ");
							}
							break;
						case DB2DataTypeInd._User_defined:
							strtmp.Append(" " + pos + col.Old.Datatype.BaseTypeInd.ToString().ToUpper());
							break;
						case DB2DataTypeInd.Double:
							strtmp.Append(" " + pos + " FLOAT(53)");
							break;
						case DB2DataTypeInd.Timestamp__With__Time__Zone:
							strtmp.Append(" " + pos + " TIMESTAMP WITH TIME ZONE");
							break;
						default:
							DB2DataTypeInd myDataType2;
							// User-defined and structured types are described by their base type;
							// all others by their own type.
							if (col.Old.Datatype.TypeInd == DB2DataTypeInd._User_defined || col.Old.Datatype.TypeInd == DB2DataTypeInd._Structured)
							{
								myDataType2 = col.Old.Datatype.BaseTypeInd;
							}
							else
							{
								myDataType2 = col.Old.Datatype.TypeInd;
							}

							string typeString;
							switch (myDataType2)
							{
								// Enum names that differ from the LOAD keyword are mapped, and
								// LONG_ is dropped so that Long_varchar becomes VARCHAR. Other
								// names are simply upper-cased.
								case DB2DataTypeInd.Boolean:
									typeString = "BOOL";
									break;

								case DB2DataTypeInd.Character:
									typeString = "CHAR";
									break;

								case DB2DataTypeInd.Integer:
									typeString = "INT";
									break;

								case DB2DataTypeInd.Long_varchar:
								case DB2DataTypeInd.Long_vargraphic:
									typeString = myDataType2.ToString().ToUpper().Replace("LONG_", "");
									break;

								default:
									typeString = myDataType2.ToString().ToUpper();
									break;
							}

							strtmp.Append(" " + pos + typeString);
							break;
					}
					if (col.Old.Datatype.Subtype == DB2SubtypeInd.MIXED)
					{
						strtmp.Append(" MIXED");
					}
					if ((col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Date) ||
						 (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Time) ||
						 (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Timestamp)||
						 (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Timestamp__With__Time__Zone))
					{
						strtmp.Append(" EXTERNAL");
					}
					if ( (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Character) ||
						(col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Graphic) )
					{
						strtmp.Append(" (" + col.Old.Datatype.Precision.ToString() + ")");
					}
					#endregion
					// When a kept column was and stays nullable and has an indicator, X'FF' in it
					// loads NULL. Otherwise, if the new column has a default and an indicator
					// exists, X'FF' loads the default.
					if ((col.State != ObjStateInd.Removed) && (col.Old.NotNullable == false && col.New.NotNullable == false))
					{
						if (tempColName != String.Empty)
						{
							strtmp.Append("\r\n         NULLIF(" + tempColName + " )=X'FF'");
						}
					}
					else
					{
						if ((col.New != null) && !Equals(col.New.Default, DB2DefaultInd.None) && tempColName != String.Empty)
						{
							strtmp.Append("\r\n         DEFAULTIF(" + tempColName + ") =X'FF'");
						}
					}
					// A comma follows every column except the last one by position. When the last
					// column was added and skipped, the text ends in a comma, which the step below
					// turns into a space.
					if (i < TB.Columns.Count)
					{
						strtmp.Append(",");
					}
				}
			}
			if (strtmp[strtmp.Length-1]==',')
			{
				strtmp[strtmp.Length-1]=' ';
			}
			strtmp.Append(")");
			UtilStmt = UtilStmt.Append(strtmp);
		}
		#endregion

		/// <summary>
		/// Quotes an identifier and doubles any embedded quotes, so a"b becomes "a""b". Null or
		/// empty input comes back unchanged, and the environment switch above turns quoting off for
		/// the whole process.
		/// </summary>
		private static string DoubleQuote(string sInput)
        {
			if (string.IsNullOrEmpty(sInput))
			{
				return sInput;
			}
			if (!string.IsNullOrEmpty(IgnoreDoubleQuote))
			{
				if (IgnoreDoubleQuote == "True")
				{
					return sInput;
				}
			}

			return string.Format("\"{0}\"", sInput.Replace("\"", "\"\""));
        }

        /// <summary>
        /// Writes CHECK DATA for the current tablespace's new name, after its error, sort-in and
        /// sort-out DD templates. SCOPE PENDING, the error DD and the work DDs are always written;
        /// only the sort device and count come from settings.
        /// </summary>
        private void ProcessCheckData()
        {
            StringBuilder strtmp = new StringBuilder();

            DB2Template errTempStr = new DB2Template( conn, DB2UtilParms);
            errTempStr.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.CkData_ERROR_Template, DB2DDType_ZOS.SYSERR);
            string errddname = errTempStr.DDName;
            strtmp.Append(errTempStr.TemplateStmt);

            DB2Template SortinTempStr = new DB2Template( conn, DB2UtilParms);
            SortinTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.CkData_SORTIN_Template, DB2DDType_ZOS.SORTIN);
            string sortinddname = SortinTempStr.DDName;
            strtmp.Append("\r\n" + SortinTempStr.TemplateStmt);

            DB2Template SortoutTempStr = new DB2Template( conn, DB2UtilParms);
            SortoutTempStr.ProcessTemplate(TS, TS.Type, DB2UtilParms.UtilTemplSettings.CkData_SORTOUT_Template, DB2DDType_ZOS.SORTOUT);
            string sortoutddname = SortoutTempStr.DDName;
            strtmp.Append("\r\n" + SortoutTempStr.TemplateStmt);

            string fullname = DoubleQuote(TS.New.Database) + "." + DoubleQuote(TS.New.Name);
            UtilStmt.Append(strtmp);
            UtilStmt.Append("CHECK DATA TABLESPACE " + fullname);
            UtilStmt.Append("\r\n  SCOPE PENDING\r\n  ERRDDN " + errddname);
            UtilStmt.Append("\r\n  WORKDDN (");
            UtilStmt.Append(sortinddname + "," + sortoutddname + ")");
            UtilStmt.Append(this.BuildSortClause());
            UtilStmt.Append(DB2UtilParms.StatementDelimiter);
        }

        /// <summary>
        /// Writes z/OS RUNSTATS for the tablespace when no index is current, or for that single
        /// index. The REPORT, FORCEROLLUP, UPDATE and HISTORY options that follow apply to both.
        /// </summary>
        private void ProcessRunstats()
        {
			if(IX == null)
			{
				StringBuilder sb4IdxOptions = new StringBuilder();
				string fullname;
				// The database comes from New unless it is the empty string, and it is never
				// quoted; the tablespace name is quoted only in double-quote mode.
				if(TS.New.Database != "")
				{
					fullname = TS.New.Database;
				}
				else
				{
					fullname = TS.Old.Database;
				}
				if (DB2UtilParms.Quotation == QuotingTypeInd.DoubleQuote)
				{
					if(TS.New.Name != "")
					{
						fullname = fullname + "." + DoubleQuote(TS.New.Name);
					}
					else
					{
						fullname = fullname + "." + DoubleQuote(TS.Old.Name);
					}
				}
				else
				{
					if(TS.New.Name != "")
					{
						fullname = fullname + "." + TS.New.Name;
					}
					else
					{
						fullname = fullname + "." + TS.Old.Name;
					}
				}
				UtilStmt.Append("RUNSTATS TABLESPACE ");
				UtilStmt.Append(fullname);
				TablespaceTypeInd eTablespaceType;
				if(TS.New != null)
				{
					eTablespaceType = TS.New.TablespaceType;
				}
				else
				{
					eTablespaceType = TS.Old.TablespaceType;
				}
				// LOB tablespaces get no TABLE clause. A tablespace selected as a whole gets
				// TABLE(ALL); otherwise each table is listed and its indexes are gathered for the
				// INDEX clause.
				if(eTablespaceType != TablespaceTypeInd.LOB)
				{
					if(TS.ToBeProcessed)
					{
						UtilStmt.Append("\r\n     TABLE(ALL) ");
					}
					else
					{
						foreach(ITableState tb in TS.Tables)
						{
							UtilStmt.Append(String.Format("{0}      TABLE({1}.{2})", Environment.NewLine, DoubleQuote(tb.New.Schema), DoubleQuote(tb.New.Name)));
							foreach(IIndexState ti in tb.Indexes)
							{
								if (sb4IdxOptions.Length > 0)
								{
									sb4IdxOptions.Append(",\r\n            ");	
								}
								if (DB2UtilParms.Quotation == QuotingTypeInd.DoubleQuote)
								{
									sb4IdxOptions.Append(String.Format("{0}.{1}", DoubleQuote(ti.New.Schema), DoubleQuote(ti.New.Name)));
								}
								else
								{
									sb4IdxOptions.Append(ti.New.Schema + "." + ti.New.Name);
								}
							}
						}
					}
				}
				// INDEX is written only on request: either the gathered list, or INDEX(ALL) when
				// none were gathered, as with a whole or LOB tablespace.
				if(DB2UtilParms.AlwaysCollectIndexStatistics)
				{
					if(sb4IdxOptions.Length==0)
					{
						UtilStmt.Append("\r\n      INDEX(ALL)");
					}
					else
					{UtilStmt.Append("\r\n      INDEX(" + sb4IdxOptions + ")");}
				}
			}
			else
			{
				string fullname;
				// In no-quote mode the name is still quoted and upper-cased unless it already
				// starts with a quote: schema ADM and index ix1 give "ADM"."IX1". An index without
				// a new name falls back to the old one.
				if (IX.New.Name != "")
				{
					if (DB2UtilParms.Quotation == QuotingTypeInd.NoQuote)
					{
						if (!IX.New.Schema.StartsWith("\""))
						{
							fullname = DoubleQuote(IX.New.Schema);
						}
						else
						{
							fullname = IX.New.Schema;
						}
						if (IX.New.Name.StartsWith("\""))
						{
							fullname = fullname + "." + IX.New.Name;
						}
						else
						{
							fullname = String.Format("{0}.{1}", fullname, DoubleQuote(IX.New.Name.ToUpper()));
						}
					}
					else
					{
						fullname = String.Format("{0}.{1}", DoubleQuote(IX.New.Schema), DoubleQuote(IX.New.Name));
					}
				}
				else
				{
                    if (DB2UtilParms.Quotation == QuotingTypeInd.NoQuote)
                    {
                        fullname = IX.Old.Schema + "." + IX.Old.Name;
                    }
                    else
                    {
                        fullname = String.Format("{0}.{1}", DoubleQuote(IX.Old.Schema), DoubleQuote(IX.Old.Name));
                    }
				}
				UtilStmt.Append("RUNSTATS INDEX (" + fullname + ")");
			}

            if(templsettings.GenReport)
			{UtilStmt.Append("\r\n REPORT YES");}
			if (templsettings.ForceRollup)
			{UtilStmt.Append("\r\n FORCEROLLUP YES");}
			switch(templsettings.CatStats)
			{
				case UtilTemplateSettings.StatisticsOptions.All:
					UtilStmt.Append("\r\n UPDATE ALL");
					break;
				case UtilTemplateSettings.StatisticsOptions.Accesspath:
					UtilStmt.Append("\r\n UPDATE ACCESSPATH");
					break;
				case UtilTemplateSettings.StatisticsOptions.None:
					UtilStmt.Append("\r\n UPDATE NONE");
					break;
				case UtilTemplateSettings.StatisticsOptions.Space:
					UtilStmt.Append("\r\n UPDATE SPACE");
					break;
				default:
					break;
			}
			switch(templsettings.HistStats)
			{
				case UtilTemplateSettings.StatisticsOptions.All:
					UtilStmt.Append("\r\n HISTORY ALL");
					break;
				case UtilTemplateSettings.StatisticsOptions.Accesspath:
					UtilStmt.Append("\r\n HISTORY ACCESSPATH");
					break;
				case UtilTemplateSettings.StatisticsOptions.None:
					UtilStmt.Append("\r\n HISTORY NONE");
					break;
				case UtilTemplateSettings.StatisticsOptions.Space:
					UtilStmt.Append("\r\n HISTORY SPACE");
					break;
				default:
					break;
			}
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
        }
		#region Reorg methods
		/// <summary>
		/// Turns the selected partition numbers into a PART value. None, or all count of them,
		/// gives empty, so no PART clause is written. One gives the bare number, an ascending run
		/// gives a range, and anything else gives a list. With 10 partitions, [7] gives 7, [3,4,5]
		/// gives (3:5) and [2,5] gives (2, 5).
		/// </summary>
		private string CheckPartition(IList<int> list, int count)
		{
			int prev = -1;
			string strTemp;
			if ((list.Count == 0) || (list.Count == count))
			{
				return string.Empty;
			}
			if (list.Count == 1)
			{
				return list[0].ToString();
			}

			foreach (int item in list)
			{
				if (prev == -1)
				{
					prev = item;
				}
				else
				{
					// Each number must be exactly one more than the one before; the first gap
					// switches to listing every number.
					if ((item - prev) == 1)
					{
						prev = item;
					}
					else
					{
						//Not in sequence, need to return string
						strTemp = string.Empty;
						foreach (int item2 in list)
						{
							if (strTemp == string.Empty)
							{
								strTemp = item2.ToString();
							}
							else
							{
								strTemp = strTemp + ", " + item2.ToString();
							}
						}
						return "(" + strTemp + ")";
					}
				}
			}
			return String.Format("({0}:{1})", list[0], prev);
		}
		/// <summary>
		/// Tablespace path: the unload template and any image-copy templates come first, then REORG
		/// TABLESPACE with SHRLEVEL REFERENCE, which names their DD names. Index path: REORG INDEX
		/// on the old index name, with one work template.
		/// </summary>
		private void ProcessReorg()
		{
			if(IX == null)
			{
				DB2Template uldd_template = null;
				DB2Template pricdd_template = null;
				DB2Template seccdd_template = null;
				DB2Template privdd_template = null;
				DB2Template secvdd_template = null;

				uldd_template = new DB2Template(conn, DB2UtilParms);
				uldd_template.ProcessTemplate(TS, TS.Type, templsettings.UnloadTemplate, DB2DDType_ZOS.SYSREC);
				UtilStmt.Append(uldd_template.TemplateStmt);
				if(templsettings.PerformPrimaryLocalImageCopy)
				{
					pricdd_template = new DB2Template(conn, DB2UtilParms);
					pricdd_template.bSupportLimit = true;
					pricdd_template.ProcessTemplate(TS, TS.Type, templsettings.PrimaryLocalTemplate, DB2DDType_ZOS.SYSCOPY);
					UtilStmt.Append(pricdd_template.TemplateStmt);
				}
				if(templsettings.PerformSecondaryLocalImageCopy)
				{
					seccdd_template = new DB2Template(conn, DB2UtilParms);
					seccdd_template.bSupportLimit = true;
					seccdd_template.ProcessTemplate(TS, TS.Type, templsettings.SecondaryLocalTemplate, DB2DDType_ZOS.SYSCOPY2);
					UtilStmt.Append(seccdd_template.TemplateStmt);
				}
				if(templsettings.PerformPrimaryRemoteImageCopy)
				{
					privdd_template = new DB2Template(conn, DB2UtilParms);
					privdd_template.bSupportLimit = true;
					privdd_template.ProcessTemplate(TS, TS.Type, templsettings.PrimaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY1);
					UtilStmt.Append(privdd_template.TemplateStmt);
				}
				if(templsettings.PerformSecondaryRemoteImageCopy)
				{
					secvdd_template = new DB2Template(conn, DB2UtilParms);
					secvdd_template.bSupportLimit = true;
					secvdd_template.ProcessTemplate(TS, TS.Type, templsettings.SecondaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY2);
					UtilStmt.Append(secvdd_template.TemplateStmt);
				}

				string tsName;
				// Database and name each fall back to Old when New's value is null or empty.
				if (TS.New.Database != null && TS.New.Database != string.Empty)
				{
					tsName = TS.New.Database;
				}
				else
				{
					tsName = TS.Old.Database;
				}
				if (TS.New.Name != null && TS.New.Name != string.Empty)
				{
					tsName = tsName + "." + TS.New.Name;
				}
				else
				{
					tsName = tsName + "." + TS.Old.Name;
				}

				UtilStmt.Append("REORG TABLESPACE " + tsName);
				// A PART clause is added only when some, but not all, partitions are selected.
				if (TS.PartitionCounter != null)
				{
					string strPart = this.CheckPartition(TS.PartitionCounter, TS.PartitionCount);
					if (!string.IsNullOrEmpty(strPart))
					{
						UtilStmt.Append(string.Format("\r\n PART {0}", strPart));
					}
				}
				if(templsettings.DoNotDeleteVSAMDatasets)
				{UtilStmt.Append("\r\n  REUSE ");}
				if(templsettings.LogRecordsDuringReorg)
				{UtilStmt.Append("\r\n  LOG YES");}
				else
				{UtilStmt.Append("\r\n  LOG NO");}
				if(templsettings.SortByClusteringIndex)
				{UtilStmt.Append("\r\n  SORTDATA ");}
				if(templsettings.NoUnloadDatasetNeeded)
				{UtilStmt.Append("\r\n  NOSYSREC ");}
				if(templsettings.PerformPrimaryLocalImageCopy)
				{
					UtilStmt.Append("\r\n  COPYDDN(" + pricdd_template.DDName);
					if(templsettings.PerformSecondaryLocalImageCopy)
					{
						UtilStmt.Append("," + seccdd_template.DDName + ") ");
					}
					else
					{UtilStmt.Append(") ");}
				}
				if(templsettings.PerformPrimaryRemoteImageCopy)
				{
					UtilStmt.Append("\r\n  RECOVERYDDN(" + privdd_template.DDName);
					if(templsettings.PerformSecondaryRemoteImageCopy)
					{
						UtilStmt.Append("," + secvdd_template.DDName + ") ");
					}
					else
					{UtilStmt.Append(") ");}
				}
               
				UtilStmt.Append(this.GetZosReorgStats());
				UtilStmt.Append("\r\n  SHRLEVEL REFERENCE");
				UtilStmt.Append("\r\n  UNLDDN " + uldd_template.DDName);
				// SORTDEVT and SORTNUM are written only for a positive number of sort work data
				// sets.
				if(templsettings.NumberOfSortWorkDatasets > 0)
				{UtilStmt.Append("\r\n  SORTDEVT ");}
				if(templsettings.DeviceForWorkDatasets!=String.Empty)
				{UtilStmt.Append(templsettings.DeviceForWorkDatasets);}
				if(templsettings.NumberOfSortWorkDatasets > 0)
				{UtilStmt.Append("\r\n  SORTNUM " + templsettings.NumberOfSortWorkDatasets.ToString());}
				if(templsettings.PreformatAllIndexPages)
				{UtilStmt.Append("\r\n  PREFORMAT");}
				UtilStmt.Append(DB2UtilParms.StatementDelimiter);
			}
			else
			{
				DB2Template workdd_template = null;
				workdd_template = new DB2Template(conn, DB2UtilParms);
				// The work template name comes from module settings; an empty or missing one is
				// replaced with SYSUT1.
				string workdd = (string)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.WorkTemplate");
				//Cannot use an empty value at build time... so I use a non-reachable string
				if(workdd == string.Empty || workdd == null)
				{
					workdd = "SYSUT1";
				}
				workdd_template.ProcessTemplate(IX, IX.Type, workdd,DB2DDType_ZOS.SYSUT1);
				UtilStmt.Append(workdd_template.TemplateStmt);
				string fullname = IX.Old.Schema + "." + IX.Old.Name;
				
				UtilStmt.Append("REORG INDEX " + fullname);
                if (templsettings.DoNotDeleteVSAMDatasets)
					{UtilStmt.Append("\r\n  REUSE ");}
				UtilStmt.Append(this.GetZosReorgStats());
				UtilStmt.Append(Environment.NewLine + "  WORKDDN(" + workdd_template.DDName + ")");
				UtilStmt.Append(DB2UtilParms.StatementDelimiter);
			}
		}
		/// <summary>
		/// Shared by both REORG paths. STATISTICS is opened only if a report, a catalog or history
		/// update, or a rollup is requested. Enum names are written upper-cased, so catalog All and
		/// history Space give UPDATE ALL and HISTORY SPACE.
		/// </summary>
		private string GetZosReorgStats()
		{
			StringBuilder openText = new StringBuilder();
			if(templsettings.KeepDictionary)
			{openText.Append("\r\n  KEEPDICTIONARY ");}
			if ((templsettings.ReorgCatalogStatistics != UtilTemplateSettings.StatisticsOptions.None)
				|| (templsettings.ReorgHistoryStatistics != UtilTemplateSettings.StatisticsOptions.None)
				|| (templsettings.ReorgGenerateReport)
				|| (templsettings.ReorgForceRollup))
			{
				openText.Append("\r\n  STATISTICS ");
				if(templsettings.ReorgGenerateReport)
				{openText.Append("\r\n    REPORT YES");}
				if(templsettings.ReorgCatalogStatistics != UtilTemplateSettings.StatisticsOptions.None)
				{
					openText.Append("\r\n    UPDATE " + templsettings.ReorgCatalogStatistics.ToString().ToUpper());
				}
				if(templsettings.ReorgHistoryStatistics != UtilTemplateSettings.StatisticsOptions.None)
				{
					openText.Append("\r\n    HISTORY " + templsettings.ReorgHistoryStatistics.ToString().ToUpper());
				}
				if (templsettings.ReorgForceRollup)
				{
					openText.Append("\r\n    FORCEROLLUP YES");
				}
			}
			return openText.ToString();
		}
		#endregion

		/// <summary>
		/// Rebuilds the index under its old name. Servers at major version 9 or later also get
		/// SHRLEVEL REFERENCE and SCOPE ALL, plus drain-wait and retry values when they are
		/// positive, and SORTNUM only together with SORTDEVT.
		/// </summary>
		private void ProcessRebuildIndex()
		{
			string fullname = IX.Old.Schema + "." + IX.Old.Name;
            if (DB2UtilParms.Quotation == QuotingTypeInd.DoubleQuote)
            {
                fullname = DoubleQuote(IX.Old.Schema) + "." + DoubleQuote(IX.Old.Name);
            }
			UtilStmt.Append("REBUILD INDEX");
			UtilStmt.Append("\r\n  (" + fullname + ")");
			if(conn.ServerMajorVersion >= 9)
			{
				UtilStmt.Append("\r\n  SHRLEVEL REFERENCE");
				UtilStmt.Append("\r\n  SCOPE ALL");
				if(templsettings.RebuildIndex_DrainWait > 0)
				{UtilStmt.Append("\r\n  DRAIN_WAIT " + templsettings.RebuildIndex_DrainWait.ToString());}
				if(templsettings.RebuildIndex_Retry > 0)
				{UtilStmt.Append("\r\n  RETRY " + templsettings.RebuildIndex_Retry.ToString());}
				if(!String.IsNullOrEmpty(templsettings.RebuildIndex_SortDevt))
				{
					UtilStmt.Append("\r\n  SORTDEVT " + templsettings.RebuildIndex_SortDevt);
					if(templsettings.RebuildIndex_SortNum > 0)
					{UtilStmt.Append("\r\n  SORTNUM " + templsettings.RebuildIndex_SortNum.ToString());}
				}
			}
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}
		/// <summary>
		/// Writes COPY TABLESPACE with image-copy choices and templates read from module settings,
		/// not from the template settings. Each copy's template statement goes before the COPY that
		/// names its DD.
		/// </summary>
		private void ProcessCopy()
		{
			DB2Template priLocalTempStr = null;
			DB2Template secLocalTempStr = null;
			DB2Template priRemoteTempStr = null;
			DB2Template secRemoteTempStr = null;
			bool priLocal = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.DoCopyLclPrimary");
			bool secLocal = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.DoCopyLclSecondary");
			bool priRemote = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.DoCopyRmtPrimary");
			bool secRemote = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.DoCopyRmtSecondary");
			string temp = String.Empty;
			if(priLocal)
			{
				temp = (string)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.CopyLclPrimaryTemplate");
				priLocalTempStr = new DB2Template(conn, DB2UtilParms);
				priLocalTempStr.bSupportLimit = true;
				priLocalTempStr.ProcessTemplate( TS, TS.Type, temp, DB2DDType_ZOS.SYSCOPY);
				UtilStmt.Append(priLocalTempStr.TemplateStmt);
			}
			if(secLocal)
			{
				temp = (string)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.CopyLclSecondaryTemplate");
				secLocalTempStr = new DB2Template(conn, DB2UtilParms);
				secLocalTempStr.bSupportLimit = true;
				secLocalTempStr.ProcessTemplate( TS, TS.Type, temp, DB2DDType_ZOS.SYSCOPY2);
				UtilStmt.Append(secLocalTempStr.TemplateStmt);
			}
			if(priRemote)
			{
				temp = (string)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.CopyRmtPrimaryTemplate");
				priRemoteTempStr = new DB2Template(conn, DB2UtilParms);
				priRemoteTempStr.bSupportLimit = true;
				priRemoteTempStr.ProcessTemplate( TS, TS.Type, temp, DB2DDType_ZOS.SYSRCPY1);
				UtilStmt.Append(priRemoteTempStr.TemplateStmt);
			}
			if(secRemote)
			{
				temp = (string)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.CopyRmtSecondaryTemplate");
				secRemoteTempStr = new DB2Template(conn, DB2UtilParms);
				secRemoteTempStr.bSupportLimit = true;
				secRemoteTempStr.ProcessTemplate( TS, TS.Type, temp, DB2DDType_ZOS.SYSRCPY2);
				UtilStmt.Append(secRemoteTempStr.TemplateStmt);
			}
			bool valPages = (bool)Quest.Toad.Settings.ModuleSettings.GetSetting("DB2ZOS", "ReorgSettingsZOS.ValidatePages");

			string tsName;
			if (TS.New.Database != null && TS.New.Database != string.Empty)
			{
				tsName = TS.New.Database;
			}
			else
			{
				tsName = TS.Old.Database;
			}
			if (TS.New.Name != null && TS.New.Name != string.Empty)
			{
				tsName = tsName + "." + TS.New.Name;
			}
			else
			{
				tsName = tsName + "." + TS.Old.Name;
			}

			UtilStmt.Append("COPY TABLESPACE " + tsName);
			if(priLocal)
			{
				UtilStmt.Append("\r\n  COPYDDN(" + priLocalTempStr.DDName);
				if(secLocal)
				{UtilStmt.Append("," + secLocalTempStr.DDName);}
				UtilStmt.Append(")");
			}
			if(priRemote)
			{
				UtilStmt.Append("\r\n  RECOVERYDDN(" + priRemoteTempStr.DDName);
				if(secRemote)
				{UtilStmt.Append("," + secRemoteTempStr.DDName);}
				UtilStmt.Append(")");
			}
			// PARALLEL is derived from the number of tablespaces in the object list: a count n
			// above 1 gives 2n + 1, so 3 tablespaces give PARALLEL(7). A single tablespace gets no
			// PARALLEL clause.
			int copyMany = DB2UtilParms.Objects.GetSpaceList().Count;
			if (copyMany > 1 )
			{
				copyMany = (copyMany * 2) + 1;
				UtilStmt.Append("\r\n  PARALLEL(" + copyMany.ToString() + ")");
			}
			if(valPages)
			{UtilStmt.Append("\r\n  CHECKPAGE");}
			UtilStmt.Append("\r\n  SHRLEVEL REFERENCE");
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}
		/// <summary>
		/// Works like ProcessCopy but uses the LOAD image-copy settings and templates. It writes
		/// the COPY that ProcessLoad appends after a LOAD run with LOG NO, and it has no CHECKPAGE.
		/// </summary>
		private void ProcessZosLoadUnloadImageCopy()
		{
			DB2Template priLocalTempStr = null;
			DB2Template secLocalTempStr = null;
			DB2Template priRemoteTempStr = null;
			DB2Template secRemoteTempStr = null;
			if(templsettings.LOAD_PrimaryLocalImageCopy)
			{
				priLocalTempStr = new DB2Template(conn, DB2UtilParms);
				priLocalTempStr.bSupportLimit = true;
				priLocalTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_PrimaryLocalTemplate, DB2DDType_ZOS.SYSCOPY);
				UtilStmt.Append(priLocalTempStr.TemplateStmt);
			}
			if(templsettings.LOAD_SecondaryLocalImageCopy)
			{
				secLocalTempStr = new DB2Template(conn, DB2UtilParms);
				secLocalTempStr.bSupportLimit = true;
				secLocalTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SecondaryLocalTemplate, DB2DDType_ZOS.SYSCOPY2);
				UtilStmt.Append(secLocalTempStr.TemplateStmt);
			}
			if(templsettings.LOAD_PrimaryRemoteImageCopy)
			{
				priRemoteTempStr = new DB2Template(conn, DB2UtilParms);
				priRemoteTempStr.bSupportLimit = true;
				priRemoteTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_PrimaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY1);
				UtilStmt.Append(priRemoteTempStr.TemplateStmt);
			}
			if(templsettings.LOAD_SecondaryRemoteImageCopy)
			{
				secRemoteTempStr = new DB2Template(conn, DB2UtilParms);
				secRemoteTempStr.bSupportLimit = true;
				secRemoteTempStr.ProcessTemplate( TS, TS.Type, DB2UtilParms.UtilTemplSettings.LOAD_SecondaryRemoteTemplate, DB2DDType_ZOS.SYSRCPY2);
				UtilStmt.Append(secRemoteTempStr.TemplateStmt);
			}

			string tsName;
			if (TS.New.Database != null && TS.New.Database != string.Empty)
			{
				tsName = TS.New.Database;
			}
			else
			{
				tsName = TS.Old.Database;
			}
			if (TS.New.Name != null && TS.New.Name != string.Empty)
			{
				tsName = tsName + "." + TS.New.Name;
			}
			else
			{
				tsName = tsName + "." + TS.Old.Name;
			}

			UtilStmt.Append("COPY TABLESPACE " + tsName);
			if(templsettings.LOAD_PrimaryLocalImageCopy)
			{
				UtilStmt.Append("\r\n  COPYDDN(" + priLocalTempStr.DDName);
				if(templsettings.LOAD_SecondaryLocalImageCopy)
				{UtilStmt.Append("," + secLocalTempStr.DDName);}
				UtilStmt.Append(")");
			}
			if(templsettings.LOAD_PrimaryRemoteImageCopy)
			{
				UtilStmt.Append("\r\n  RECOVERYDDN(" + priRemoteTempStr.DDName);
				if(templsettings.LOAD_SecondaryRemoteImageCopy)
				{UtilStmt.Append("," + secRemoteTempStr.DDName);}
				UtilStmt.Append(")");
			}
			int copyMany = DB2UtilParms.Objects.GetSpaceList().Count;
			if (copyMany > 1 )
			{
				copyMany = (copyMany * 2) + 1;
				UtilStmt.Append("\r\n  PARALLEL(" + copyMany.ToString() + ")");
			}
			UtilStmt.Append("\r\n  SHRLEVEL REFERENCE");
			UtilStmt.Append(DB2UtilParms.StatementDelimiter);
		}
		#region Utils
		/// <summary>
		/// Returns the data set part of the first UnloadDSN entry that starts with the name
		/// followed by ::. DB1.TS1 finds DB1.TS1::A.B and returns A.B, and the prefix check keeps
		/// XDB1.TS1::A.B from matching. No list, or no match, gives an empty string.
		/// </summary>
		private string FindDSN(string tsname)
		{
			if(DB2UtilParms.UnloadDSN == null)
			{
				return String.Empty;
			}
			foreach(string temp in DB2UtilParms.UnloadDSN)
			{
				if(temp.Contains(tsname + "::") && (temp.Substring(0,tsname.Length) == tsname) && (temp.Substring(tsname.Length,2) == "::"))
				{
					return temp.Remove(0,tsname.Length + 2);
				}
			}
			return String.Empty;
		}
		/// <summary>
		/// Get first Table State object from object list
		/// </summary>
		/// <returns>first table</returns>
		private ITableState GetFirstTable()
		{
			if(DB2UtilParms.Objects == null)
			{
				throw new Exception("No objects passed");
			}
			// Expects at least one table; tables[0] is read without checking the count.
			IList<ITableState> tables = DB2UtilParms.Objects.GetTableList();
			return tables[0];
		}

		/// <summary>
		/// Build Utility WORKDDN statement
		/// </summary>
		/// <param name="sortin_dd">a string value of "sortin dd name"</param>
		/// <param name="sortout_dd">a string value of "sortout dd name"</param>
		/// <returns></returns>
		private string BuildWorkDDN(string sortin_dd, string sortout_dd)
		{
			// SORTIN1 and SORTOUT1 give WORKDDN (SORTIN1,SORTOUT1) on a new line.
			StringBuilder sb4 = new StringBuilder("\r\n WORKDDN (");
			sb4.Append(sortin_dd + "," + sortout_dd + ")");
			return sb4.ToString();
		}
		/// <summary>
		/// Buid Utility SORTDEVT + SORTNUM statement
		/// </summary>
		/// <returns></returns>
		private string BuildSortClause()
		{
			// SORTNUM is written only together with a sort device, and only for a positive count.
			StringBuilder sb4 = new StringBuilder();
			if(DB2UtilParms.UtilTemplSettings.CkData_SortDev != null && DB2UtilParms.UtilTemplSettings.CkData_SortDev != string.Empty)
			{
				sb4.Append("\r\n SORTDEVT " + DB2UtilParms.UtilTemplSettings.CkData_SortDev);
				if(DB2UtilParms.UtilTemplSettings.CkData_NumSortWork>0)
				{sb4.Append(" SORTNUM " + DB2UtilParms.UtilTemplSettings.CkData_NumSortWork.ToString());}
			}
			return sb4.ToString();
		}
		/// <summary>
		/// Only columns with an old state count, so a newly added decimal column does not turn on
		/// the decimal handling.
		/// </summary>
		private bool HasDecimalCol(System.Collections.Generic.IList<IColumnState> cols)
		{
			foreach(IColumnState col in cols)
			{
				if( (col.Old != null) && (col.Old.Datatype.BaseTypeInd == DB2DataTypeInd.Decimal))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Tells UNLOAD and LOAD whether to treat the tablespace as a whole or to narrow it to
		/// selected tables.
		/// </summary>
		private bool ProcessWholeTS(ITablespaceState ts)
		{
			//if none of the tables within ts are -to be processed-, will return TRUE
			bool allInTS = true;
			
			// A table counts as selected only when it is marked to be processed and its
			// tablespace's new name matches ts; one such table is enough to return false.
			foreach(ITableState temp in ts.Tables)
			{
				if((temp.Tablespace.New.Name == ts.New.Name) && temp.ToBeProcessed)
				{
					allInTS = false;
					break;
				}
			}
			return allInTS;
		}
		/// <summary>
		/// Reads the tablespace's partition count from the catalog, using the old database and
		/// tablespace names with one leading and one trailing double quote removed. The second
		/// connection is used when it is given. A failed query throws a new Exception, and any
		/// result other than exactly one row gives 0.
		/// </summary>
		private Int16 GetTSParts()
		{
			Int16 num_parts = 0;
			string QuoteChar = "\""; 
			string sqlstr = "SELECT PARTITIONS FROM SYSIBM.SYSTABLESPACE WHERE NAME = ? AND DBNAME =?";
			DataTable tsparts = new DataTable();
			string tsname = TS.Old.Name;
			if (tsname.StartsWith(QuoteChar))
			{
				tsname = tsname.Remove(0,1);
			}
			if (tsname.EndsWith(QuoteChar))
			{
				tsname = tsname.Remove(tsname.Length-1,1);
			}
			string dbname = TS.Old.Database;
			if (dbname.StartsWith(QuoteChar))
			{
				dbname = dbname.Remove(0, 1);
			}
			if (dbname.EndsWith(QuoteChar))
			{
				dbname = dbname.Remove(dbname.Length-1, 1);
			}
			using(DB2DataAdapter dataList = new DB2DataAdapter())
			{
				if(DB2UtilParms.ConnectionSecond != null)
				{
					dataList.SelectCommand = new DB2Command(sqlstr, (DB2Connection)DB2UtilParms.ConnectionSecond);
				}
				else
				{
					dataList.SelectCommand = new DB2Command(sqlstr, conn);
				}
				dataList.SelectCommand.Parameters.Add("TSName", DB2Type.VarChar, 80).Value = tsname;
				dataList.SelectCommand.Parameters.Add("DBName", DB2Type.VarChar, 80).Value = dbname;
				try
				{
					dataList.Fill(tsparts);
				}
				catch
				{
					throw new Exception("Big problem");
				}
				
				if(tsparts.Rows.Count == 1)
				{
					DataRow row = tsparts.Rows[0];
					num_parts = (Int16)row["PARTITIONS"];
				}
			}
			return num_parts;
		}
		
		/// <summary>
		/// Treats the database as partitioned when its default partition group has more than one
		/// database partition. A failing query also returns true, which selects DEL files whenever
		/// UsingLoad agrees. The query runs on every call, up to once for each IMPORT, EXPORT or
		/// LOAD statement.
		/// </summary>
		private bool DBIsPartitioned(DB2Connection connection)
		{
			System.Data.DataTable dataList = new System.Data.DataTable();
			string sqlstr = @"
SELECT DBPARTITIONNUM 
        FROM SYSCAT.DBPARTITIONGROUPDEF
          WHERE DBPGNAME = 'IBMDEFAULTGROUP'  
        ORDER BY 1
        FOR FETCH ONLY WITH UR";
			using (DB2DataAdapter da = new DB2DataAdapter())
			{
				da.SelectCommand = new DB2Command(sqlstr, connection);
				try
				{
					da.Fill(dataList);
				}
				catch
				{
					return true;
				}
			}
			if (dataList.Rows.Count > 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Walks the selected objects in a fixed order: all tablespaces first, then all indexes. A
		/// selected tablespace is generated as a whole, with TB and IX null; otherwise each
		/// selected table is generated on its own. On z/OS a table whose tablespace matches the
		/// last one generated is skipped, because the z/OS methods work from TS.
		/// </summary>
		private void ProcessObjectLists()
		{
			IList<ITablespaceState> nTSs;
			nTSs = DB2UtilParms.Objects.GetSpaceList();
			
			foreach(ITablespaceState nTS in nTSs)
			{
				// Reset so that a whole-tablespace run does not see the table or index from the
				// previous iteration.
				TS=null;
				TB=null;
				IX=null;
				TS = nTS;
				if(nTS.ToBeProcessed)
				{
					GenUtil();
				}
				else
				{
					foreach(ITableState nT in TS.Tables)
					{
						if(nT.ToBeProcessed)
						{
							if(DB2UtilParms.ZOS)
							{
								if((nT.Tablespace.New.Name != CurrentTS) || (nT.Tablespace.New.Database != CurrentDB))
								{
									TB = nT;
									CurrentTS = TB.Tablespace.New.Name;
									CurrentDB = TB.Tablespace.New.Database;
									GenUtil();
								}
							}
							else
							{
								TB=nT;
								GenUtil();
							}
						}
					}
				}
			}
			// Loop for every index
			IList<IIndexState> nIXs;
			nIXs = DB2UtilParms.Objects.GetIndexList();
			foreach(IIndexState nIX in nIXs)
			{
				// For indexes, TB and TS are taken from the index, so that the index methods can
				// reach table and tablespace names.
				if(nIX.ToBeProcessed)
				{
					IX=nIX;
					TB = IX.Table;
					TS = TB.Tablespace;
					GenUtil();
				}
			}
		}
		/// <summary>
		/// On z/OS, runs one utility for the current tablespace or index. LUW works table by table,
		/// so a whole-tablespace selection is expanded into one call per table, and an empty
		/// tablespace produces nothing. Utility types without a case here produce nothing.
		/// </summary>
		private void GenUtil()
		{
			if (DB2UtilParms.ZOS)
			{
				switch(this.UtilType)
				{
					case UtilityInd.Unload:
						this.ProcessUnload();
						break;
					case UtilityInd.Load:
						this.ProcessLoad();
						break;
					case UtilityInd.CheckData:
						this.ProcessCheckData();
						break;
					case UtilityInd.RunStats:
						this.ProcessRunstats();
						break;
					case UtilityInd.Reorg:
						this.ProcessReorg();
						break;
					case UtilityInd.Copy:
						this.ProcessCopy();
						break;
					case UtilityInd.Rebuild:
						this.ProcessRebuildIndex();
						break;
				}
			}
			else
			{
				if((TB == null) && (IX == null) && (TS != null))
				{
					if(TS.Tables.Count>0)
					{
						foreach(ITableState nT in TS.Tables)
						{
							TB = nT;
							this.ProcessLUWUtilities();
						}
					}
				}
				else
				{
					this.ProcessLUWUtilities();
				}
			}
		}
		/// <summary>
		/// LUW handles LOAD, RUNSTATS, IMPORT and EXPORT; REORG throws, and any other type is
		/// ignored.
		/// </summary>
		private void ProcessLUWUtilities()
		{
			switch(this.UtilType)
			{
				case UtilityInd.Load:
					this.ProcessLoadLuw();
					break;
				case UtilityInd.RunStats:
					this.ProcessRunstatsLuw();
					break;
				case UtilityInd.Import:
					this.ProcessImport();
					break;
				case UtilityInd.Export:
					this.ProcessExport();
					break;
				case UtilityInd.Reorg:
					throw new Exception("Reorg is not supported yet");
				default:
					break;
			}
		}
		#endregion

        /// <summary>
        /// Holds no resources of its own; the connection given to the constructor is left to its
        /// owner.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
    #region parallelDD_s
    /// <summary>
    /// Per-partition DD data for a parallel z/OS LOAD: the partition number written after PART, the
    /// input template, and the discard template. The discard template may be shared among
    /// partitions, or null when discards are not saved.
    /// </summary>
    public class parallelDD_p
	{
		public Int16 partnum;
		public DB2Template indd_template;
		public DB2Template discdd_template;
	}
	#endregion
}
