/*
 * Base class for schema loaders. It runs catalog queries through a connection and stores each
 * result as a named table in a DataSet. It also writes and reads binary snapshot files, which hold
 * the saved connection options followed by a serialized DataSet, and gives helpers that turn
 * DBNull column values into null, zero, false or DateTime.MinValue. The query and snapshot methods
 * share the root manager and the connection: the root manager is created on first read, but
 * Connection must be set before ExecStepQuery is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl {
	public abstract class CNSLoader {
			private ICNSRootManager	m_iRootManager;
			/// <summary>
			/// If no manager was assigned, the first get creates a NonAbstractRootManager.
			/// Assigning null makes the next get create a new one.
			/// </summary>
			protected 	ICNSRootManager RootManager {
						get {
							if (m_iRootManager == null) {
								m_iRootManager = new CNSRootManager.NonAbstractRootManager();
							}
							return m_iRootManager;
						}
						set {
							m_iRootManager = value;
						}
			}
			protected virtual		ICNSConnection	Connection	{ 
										[DebuggerStepThrough]

										get { return m_icnsConnection; } 
										set { m_icnsConnection	= value; }
			}
 
			private		ICNSConnection m_icnsConnection;
			public	static	double	s_nProgressOverall			= 90;
			public	static	double	s_nProgressReadingPath		= 1;
			public	static	double	s_nProgressForAssembling	= 20;

			/// <summary>
			/// Computed once, when the type is initialized, from the initializers above: 90 - 20 =
			/// 70. Later changes to s_nProgressOverall or s_nProgressForAssembling do not update
			/// it.
			/// </summary>
			public	static double	s_nProgressOverallPerOneDb	= s_nProgressOverall - s_nProgressForAssembling;


			public	class	ModelThreadException	: ApplicationException {
				public ModelThreadException() {}
				public ModelThreadException(string message)	: base(message) {}
				public ModelThreadException(string message, Exception innerException) : base(message, innerException) {}
			}

			/// <summary>
			/// Without Singleline the dot stops at a newline, so each match runs from a "--#&gt;"
			/// or "--#&lt;" marker to the end of that line only.
			/// </summary>
			public	static Regex s_regexAllMarkers	= new Regex(@"--#[><].*");
			/// <summary>
			/// These limiter patterns match only the marker tokens themselves. They contain no dot,
			/// so Singleline has no effect on them.
			/// </summary>
			public static Regex s_regexWHERELimiters = new Regex(@"--#[><]ClauseExtension", RegexOptions.Singleline);
			public	static Regex s_regexSchemaCompareOnlyLimiters	= new Regex(@"--#[><]SchemaCompare", RegexOptions.Singleline);
			public	static Regex s_regexScripterOnlyLimiters		= new Regex(@"--#[><]Scripter", RegexOptions.Singleline);
			public	static Regex s_regexSystemObjectsOnlyLimiters	= new Regex(@"--#[><]SystemObjects", RegexOptions.Singleline);

			/// <summary>
			/// With the lazy .*? and Singleline, each match spans lines from an opening marker to
			/// the nearest closing marker of the same name.
			/// </summary>
			public	static Regex s_regexWHERE	= new Regex("--#>ClauseExtension.*?--#<ClauseExtension",	RegexOptions.Singleline);
			public	static Regex s_regexSchemaCompareOnly	= new Regex("--#>SchemaCompare.*?--#<SchemaCompare",	RegexOptions.Singleline);
			public	static Regex s_regexScripterOnly		= new Regex("--#>Scripter.*?--#<Scripter",				RegexOptions.Singleline);
			public	static Regex s_regexSystemObjects		= new Regex("--#>SystemObjects.*?--#<SystemObjects",	RegexOptions.Singleline);
			public	static Regex s_regexExcludeSystemGrantors= new Regex("--#>ExcludeSystemGrantors.*?--#<ExcludeSystemGrantors",	RegexOptions.Singleline);

			protected virtual void ExecStepQuery(DataSet ds, ref string sQuery, string sTableName) {
				// Passing null params makes the overload below call the parameterless
				// ExecuteQuery.
				ExecStepQuery(ds, ref sQuery, sTableName, null);
			}

			/// <summary>
			/// sQuery is passed by ref to the connection, so any change the connection makes to the
			/// text is visible to the caller. An empty table name is rejected like a null one.
			/// </summary>
			protected virtual void ExecStepQuery(DataSet ds, ref string sQuery, string sTableName, SortedList slParams) {

				if (ds == null) {
					throw new ArgumentNullException("ds");
				}
				if (sQuery == null) {
					throw new ArgumentNullException("sQuery");
				}
				if (sTableName == null || sTableName == String.Empty) {
					throw new ArgumentNullException("sTableName");
				}

				DataTable dt;
				if (slParams == null) {
					dt = Connection.ExecuteQuery(ref sQuery);
				} else {
					dt = Connection.ExecuteQuery(ref sQuery, slParams);
				}
				AddTableToSet(ds, dt, sTableName);
			}

			protected virtual void AddTableToSet(DataSet ds, DataTable dtCurrent, string sTableName) {
				if (ds == null) {
					throw new ArgumentNullException("ds");
				}
				if (dtCurrent == null) {
					throw new ArgumentNullException("dtCurrent");
				}
				if (sTableName == null || sTableName == String.Empty) {
					throw new ArgumentNullException("sTableName");
				}

				// The table is renamed before it is added. DataSet.Tables.Add throws if the set
				// already holds a table with that name, or if the table belongs to another
				// DataSet.
				dtCurrent.TableName = sTableName;
				ds.Tables.Add(dtCurrent);				
			}

			/// <summary>
			/// Copies the connection's file to path and overwrites any file already there. It
			/// throws FileNotFoundException if the source does not exist.
			/// </summary>
			public static void SaveSchemaSnapshot(ICNSNode iNode, string path) {
				if (File.Exists(iNode.Connection.Parameters.Path)) {
					File.Copy(iNode.Connection.Parameters.Path, path, true);
				} else {
					throw new FileNotFoundException(CommonPLHelper.ResHelper.GetResString("Exc__CannotCreateSnap_FileNotFound"));
				}
			}

			/// <summary>
			/// Reads the layout written by SerializeSnapshot: first the connection options, then
			/// the DataSet from the same stream. Any failure inside the try, including the length
			/// check, is logged and rethrown as FileLoadException. Errors while opening the file
			/// happen outside the try and keep their own type.
			/// </summary>
			protected virtual DataSet DeserializeSnapshot(ICNSNode iSchema, string path) {

				RootManager.PLLogger.LogInfoRes("Log__Deserialization_Started");
				RootManager.PLLogger.LogInfo(">->->->-> " + iSchema.Connection.Parameters.GetFullDef(".") + " <-<-<-<-<");

				DataSet dsWorkSet = null;
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					try {
						using (BinaryReader br = new BinaryReader(fs, Encoding.Unicode)) {
							ConnectionOptions opts = CNSRootManager.Prj_LoadConnection(br, ((CNSRootManager)((IHasRootManager)iSchema).RootManager).ModelBinder);
							// possible to sure that current schema will be saved...
							((INamedObject)iSchema).Name = opts.CurrentSchema;

							dsWorkSet = DataSerializer.DeserializeDataSet(fs);
							// Bytes left after the DataSet mean the file has the wrong format.
							if (fs.Length != fs.Position) {
								throw new ApplicationException();
							}
						}
					} catch {
						RootManager.PLLogger.LogErrorRes("Log__WrongSnapshotFormat");
						throw new FileLoadException(RootManager.PLLogger.GetResString("Exc_WrongSnapshotFormat"));
					}
				}
				((INamedObject)iSchema).Name = dsWorkSet.DataSetName;
				RootManager.PLLogger.LogInfoRes("Log__Deserialization_Completed");
				return dsWorkSet;
			}

			/// <summary>
			/// Writes the connection parameters, then the DataSet. Errors are logged as a warning
			/// and are not rethrown, so the caller is not told whether the write succeeded.
			/// </summary>
			protected virtual void SerializeSnapshot(ICNSNode iSchema, DataSet dsWorkSet, string path) {
				RootManager.PLLogger.LogInfoRes("Log__Serialization_Started");
				RootManager.PLLogger.LogInfo(">->->->-> " + iSchema.Connection.Parameters.GetFullDef(".") + " <-<-<-<-<");
				try {
					using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None)) {
						// workaround for 'schema name changed at Refresh action'
						if (((INamedObject)iSchema).Name != string.Empty) {
							// An empty schema name keeps the existing DataSetName.
							dsWorkSet.DataSetName = ((INamedObject)iSchema).Name;
						}
						using (BinaryWriter bw = new BinaryWriter(fs, Encoding.Unicode)) {
							
							CNSRootManager.Prj_SaveConnection(bw, iSchema.Connection.Parameters, true);
							DataSerializer.SerializeDataSet(fs, dsWorkSet);
						}
					}
					RootManager.PLLogger.LogInfoRes("Log__Serialization_Completed");
				} catch (Exception ex) {
					RootManager.PLLogger.LogWarningRes("Log__SerializationError");
					RootManager.PLLogger.LogException(ex);
				}
			}

			protected static object NotDBNull(object obj) {
				return obj != DBNull.Value ? obj : null;
			}
			// If DBNull then null
			public static string NotDBNullString(object obj) {
				// DBNull becomes null. Any other value becomes its ToString text.
				return obj != DBNull.Value ? obj.ToString() : null;
			}

			protected static string NotDBNullAndEmptyString(object obj) {
				// Both DBNull and an empty string become null.
				return obj != DBNull.Value && obj.ToString() != String.Empty ? obj.ToString() : null;
			}

			protected static string NotEmptyString(object obj) {
				return obj.ToString() != String.Empty ?	obj.ToString() : null;
			}

			protected static int NotDBNullInt32(object obj) {
				// DBNull becomes 0. Convert also parses numeric strings, so "42" becomes 42.
				return obj != DBNull.Value ? Convert.ToInt32(obj) : 0;
			}

			protected static long NotDBNullInt64(object obj) {
				return obj != DBNull.Value ? Convert.ToInt64(obj) : 0;
			}

			protected static short NotDBNullInt16(object obj) {
				return obj != DBNull.Value ? Convert.ToInt16(obj) : (short)0;
			}

			/// <summary>
			/// Returns TRUE if value in the obj == chCompareTo
			/// </summary> 
			protected static bool NotDBNullCheckChar(object obj, char chCompareTo) {
				// Compares the first character.
				return NotDBNullCheckChar(obj, chCompareTo, 0);
			}

			/// <summary>
			/// For exampla, nCharIndex = 0 is a first charachetr in the obj
			/// </summary> 
			protected static bool NotDBNullCheckChar(object obj, char chCompareTo, int nCharIndex) {
				// With obj "YES" and 'E', index 1 returns true. Index 5 returns false because the
				// string is only 3 characters long. DBNull also returns false. The comparison is
				// case-sensitive.
				if (obj != DBNull.Value) {
					string s = obj.ToString();
					if (s.Length > nCharIndex) {
						return s[nCharIndex] == chCompareTo ? true : false;
					}
				}
				return false;
			}

			protected static DateTime NotDBNullDateTime(object obj) {
				// DBNull becomes DateTime.MinValue, which callers get instead of null.
				return obj != DBNull.Value ? Convert.ToDateTime(obj) : DateTime.MinValue;
			}


	}
}
