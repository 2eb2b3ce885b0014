/*
 * Holds the settings of a DB2 RESTORE DATABASE command for a property editor and turns them into
 * the command's option text. PropertyFilter decides which properties are shown, from Connection
 * (set means online, null means offline), DB2InstanceVersion, ImageMethod and other property
 * values, while DBOutputFilter and TargetPathTypeFilter trim two dropdowns. GetRestoreOptions
 * reads the same properties and appends clauses in a fixed order, calling BuildExceptionList and
 * BuildTSClause for the EXCEPT TABLESPACE list. Choosing TakenAtOnline also fills BackupImagePath
 * from backup history, and Dispose closes any FTP connection held through the IFTPContext members.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.Controls;
using Quest.Toad.FTP;
using Quest.Toad.Forms;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util.Base;

using Quest.FastData;

using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DBPartitionGroups;

using Quest.Toad.DB2.FTP;
using Constants=Quest.Toad.DB2.Constants;

namespace Quest.Toad.DB2.Utilities.Restore
{
	public sealed class RestoreCmdProps : DB2BaseUtilObject, IFTPContext
	{
		#region Constants

		static readonly string strNL				= Environment.NewLine;
		private static String Indent2				= "  ";
		/// <summary>
		/// Appended last to every option string except the early return for ABORT and CONTINUE.
		/// </summary>
		private static string Prompting				= "WITHOUT PROMPTING";

		#endregion

		#region Properties

		#region General

		/// <summary>
		/// Member names are written verbatim into the command (ABORT, CONTINUE, INCREMENTAL), so
		/// renaming a member changes the generated text.
		/// </summary>
		public enum eRestoreType
		{
			[GlobalizedName("Full")]
			FULL = 0,
			[GlobalizedName("Incremental")]
			INCREMENTAL,
			[GlobalizedName("Continue")]
			CONTINUE,
			[GlobalizedName("Abort")]
			ABORT
		}

		/// <summary>
		/// Only read by GetRestoreOptions when the object type is not Tablespace and the instance
		/// version is known and at least V9; LOGS is written by its member name, the others through
		/// GlobalString texts.
		/// </summary>
		public enum eRestoreObjDB
		{
			[GlobalizedName("Rebuild all tablespaces in database")]
			RebuildAllinDB = 0,
			[GlobalizedName("Rebuild all tablespaces in image")]
			RebuildAllinImage,
			[GlobalizedName("History file")]
			HistoryFile,
			[GlobalizedName("Compression library")]
			CompressionLibrary,
			[GlobalizedName("Logs")]
			LOGS
		}

		/// <summary>
		/// Manual adds nothing after INCREMENTAL; AUTO and ABORT are appended by member name after
		/// a space.
		/// </summary>
		public enum eIncrType
		{
			[GlobalizedName("Manual")]
			Manual = 0,
			[GlobalizedName("Automatic")]
			AUTO,
			[GlobalizedName("Abort")]
			ABORT
		}

		/// <summary>
		/// Hidden when connected or when the version is known to be below V9.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Restore Object")]
		[GlobalizedDescription("Specify objects to rebuild")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public eRestoreObjDB RestoreObject { get; set; }

		/// <summary>
		/// Shown only when Connection is null.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Database Partitions")]
		[GlobalizedDescription("Enter partition numbers to be restored, separated by commas")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public string PartitionsOffline { get; set; }

		/// <summary>
		/// Shown only when Connection is set.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Online")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public NoYesEnum TSOnline { get; set; }

		/// <summary>
		/// ABORT or CONTINUE makes GetRestoreOptions return only that keyword; hidden when
		/// ImageMethod is SNAPSHOT.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Restore Type")]
		[GlobalizedDescription("Specify cumulative or non-cumulative restore")]
		[PropertyChange(true)]
		[PropertyOrder(3)]
		public eRestoreType RestoreType { get; set; }

		/// <summary>
		/// Hidden while RestoreType is FULL, and ignored by GetRestoreOptions unless RestoreType is
		/// INCREMENTAL.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Incremental Image Type")]
		[GlobalizedDescription("Specify incremental type")]
		[PropertyChange(true)]
		[PropertyOrder(4)]
		public eIncrType IncrType { get; set; }

		/// <summary>
		/// Comma-separated tablespace names, rendered by BuildTSClause; shown only offline, for V9
		/// or unknown versions, and only when RestoreObject is one of the two rebuild-all choices.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Exception List")]
		[GlobalizedDescription("Specify exceptions to the table space list")]
		[PropertyChange(true)]
		[PropertyOrder(5)]
		public string ExceptionListOffline { get; set; }

		[Browsable(false)]
		public ITrl TablespaceListTrl
		{
			get
			{
				// A new list object is built on each read from Connection.TypeTrl.Location, so
				// Connection must be set.
				return new TablespaceListTrl(this.Connection.TypeTrl.Location + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER", this.Connection);
			}
		}

		/// <summary>
		/// Yes appends REPLACE HISTORY FILE; hidden for SNAPSHOT images.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Replace History File")]
		[PropertyChange(true)]
		[PropertyOrder(6)]
		public NoYesEnum ReplaceHistFile { get; set; }

		/// <summary>
		/// Yes appends REDIRECT and makes GenRedirectScript visible; hidden when the version is
		/// known to be below V9.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Redirect")]
		[PropertyChange(true)]
		[PropertyOrder(7)]
		public NoYesEnum Redirect { get; set; }

		/// <summary>
		/// Visible only when Redirect is Yes, and the GENERATE SCRIPT clause needs both set to Yes.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Generate Script")]
		[PropertyChange(true)]
		[PropertyOrder(8)]
		public NoYesEnum GenRedirectScript { get; set; }

		/// <summary>
		/// Visible only when GenRedirectScript is Yes; written inside single quotes.
		/// </summary>
		[Required(typeof(RestoreCmdProps)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Redirect Script Name")]
		[PropertyChange	(true)]
		[PropertyOrder	(9)]
		public string RedirectScriptName { get; set; }

		/// <summary>
		/// Yes appends WITHOUT ROLLING FORWARD near the end of the options.
		/// </summary>
		[GlobalizedCategory("\t General")]
		[GlobalizedName("Set Roll Forward Pending")]
		[PropertyChange	(true)]
		[PropertyOrder	(10)]
		public NoYesEnum SetRollForwardState { get; set; }

		[GlobalizedCategory("\t General")]
		[GlobalizedName("Roll Forward")]
		[PropertyChange	(true)]
		[PropertyOrder	(11)]
		public NoYesEnum RollForward { get; set; }

		#endregion
		#region Backup Source

		/// <summary>
		/// FROM and LOAD are written as keywords followed by a quoted path or library; TSM, XBSA
		/// and SNAPSHOT are written after USE.
		/// </summary>
		public enum eDBOutputv97
		{
			[GlobalizedName("Directory")]
			FROM = 0,
			[GlobalizedName("TSM")]
			TSM,
			[GlobalizedName("XBSA")]
			XBSA,
			[GlobalizedName("Vendor")]
			LOAD,
			[GlobalizedName("SNAPSHOT")]
			SNAPSHOT
		}

		/// <summary>
		/// Drives the visibility of most source and target properties; SNAPSHOT is offered only
		/// when DBOutputFilter allows it.
		/// </summary>
		[TypeConverter(typeof(EnumFilteredConverter))]
		[EnumFilter("DBOutputFilter")]
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Image Method")]
		[GlobalizedDescription("Specify the type of restore source")]
		[PropertyChange	(true)]
		[PropertyOrder	(20)]
		public eDBOutputv97 ImageMethod { get; set; }

		/// <summary>
		/// Shown only for FROM; the TakenAtOnline setter can overwrite it with a history location.
		/// </summary>
		[Required(typeof(FTPFolderEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Image path")]
		[PropertyOrder(21)]
		[PropertyChange(true)]
		public string BackupImagePath { get; set; }

		/// <summary>
		/// Shown only for LOAD and written as LOAD '&lt;library&gt;'.
		/// </summary>
		[Required(typeof(FTPFolderEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Library")]
		[PropertyOrder(22)]
		[PropertyChange(true)]
		public string LoadLib { get; set; }

		/// <summary>
		/// Shown for SNAPSHOT on V9 or unknown versions; a LIBRARY clause is added only when it is
		/// not blank.
		/// </summary>
		[Required(typeof(FTPFolderEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Library")]
		[PropertyOrder(23)]
		[PropertyChange(true)]
		public string SnapshotLoadLib { get; set; }

		/// <summary>
		/// Shown for TSM or LOAD; the OPEN n SESSIONS clause is written only when the value is
		/// above zero.
		/// </summary>
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Open Sessions")]
		[PropertyOrder(24)]
		[PropertyChange(true)]
		public int OpenSessions { get; set; }

		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Options")]
		[PropertyOrder(25)]
		[PropertyChange(true)]
		public string Options { get; set; }

		/// <summary>
		/// Used as the TAKEN AT value when Connection is null, and only shown then.
		/// </summary>
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Taken At Time")]
		[GlobalizedDescription("Timestamp of backup to use as input specified in the form yyyymmddhhmmss. \r\nA partial time stamp can also be specified.")]
		[PropertyOrder(26)]
		[PropertyChange(true)]
		public string TakenAtOffline { get; set; }

		[Browsable(false)]
		public ITrl BackupHistoryList
		{
			get
			{
				// A new history list is built on each read, so the TakenAtOnline setter queries it
				// afresh each time.
				return new BackupHistoryList(this.Connection.TypeTrl.Location + "BackupHistoryList/QUEST_SCHEMA_PLACE_HOLDER", this.Connection);
			}
		}

		private ITrl takenAtTrl;
		/// <summary>
		/// When connected, GetRestoreOptions writes this item's Description after TAKEN AT.
		/// </summary>
		[TrlEditor("BackupHistoryList", TrlDisplayType.Natural, true)]
		[Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\tBackup Source")]
		[GlobalizedName("Taken At Time")]
		[PropertyOrder(26)]
		[PropertyChange(true)]
		public ITrl TakenAtOnline
		{
			get
			{
				return takenAtTrl;
			}
			set
			{
				// Stored first so the lookup below compares against the new selection.
				takenAtTrl = value;

				// Only a BaseSqlTrl result is searched; any other type leaves BackupImagePath
				// unchanged.
				BaseSqlTrl trl = this.BackupHistoryList as BaseSqlTrl;
				if (trl != null)
				{
					Quest.FastData.FastTable oFTLocations = (Quest.FastData.FastTable)((CachedTrl)trl).Data;
					// Copies LOCATION from the first row whose START_TIME text equals the selected
					// item's Name; with no match the path is left unchanged.
					foreach (Quest.FastData.FastRow row in oFTLocations)
					{
						if(row["START_TIME"].ToString() == takenAtTrl.Name)
						{
							BackupImagePath = row["LOCATION"].ToString();
							break;
						}
					}
				}
			}
		}

		#endregion
		#region Target
		/// <summary>
		/// None adds no target clause; TO is written by member name, DBPATHON and AUTOPATHLIST use
		/// GlobalString texts.
		/// </summary>
		public enum eTargetPathType
		{
			[GlobalizedName("")]
			None = 0,
			[GlobalizedName("To Directory")]
			TO = 1,
			[GlobalizedName("Database Path")]
			DBPATHON,
			[GlobalizedName("Automatic Storage Path")]
			AUTOPATHLIST
		}

		/// <summary>
		/// INCLUDE or EXCLUDE is written after LOGTARGET only when LogTargetDir is blank.
		/// </summary>
		public enum eLogDirVolumes
		{
			[GlobalizedName("")]
			None = 0,
			[GlobalizedName("Include")]
			INCLUDE = 1,
			[GlobalizedName("Exclude")]
			EXCLUDE = 2
		}

		/// <summary>
		/// Hidden when connected; below V9 only TO is offered.
		/// </summary>
		[TypeConverter(typeof(EnumFilteredConverter))]
		[EnumFilter("TargetPathTypeFilter")]
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Target Path Type")]
		[GlobalizedDescription("Specify the type of restore output")]
		[PropertyOrder(27)]
		[PropertyChange(true)]
		public eTargetPathType TargetPathType { get; set; }

		/// <summary>
		/// Shown offline when TargetPathType is not None; for AUTOPATHLIST it holds comma-separated
		/// paths.
		/// </summary>
		[Required(typeof(FTPFolderEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Target Path")]
		[PropertyOrder(28)]
		[PropertyChange(true)]
		public string TargetPath { get; set; }

		/// <summary>
		/// Shown and written as TRANSPORT USING STOGROUP only for V10 or unknown versions.
		/// </summary>
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Target Storage Group")]
		[PropertyOrder(29)]
		[PropertyChange(true)]
		public string StorageGroup { get; set; }

		/// <summary>
		/// Hidden when connected or for SNAPSHOT; trimmed and written after INTO.
		/// </summary>
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Target DB Alias")]
		[PropertyOrder(31)]
		[PropertyChange(true)]
		public string IntoDBAlias { get; set; }

		/// <summary>
		/// Shown for non-SNAPSHOT sources on V9 or unknown versions; when not blank it takes
		/// precedence over LogTargetSnapShot.
		/// </summary>
		[Editor(typeof(FTPFolderEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Log Target Directory")]
		[PropertyOrder(32)]
		[PropertyChange(true)]
		public string LogTargetDir { get; set; }

		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Log Directory Volumes")]
		[PropertyOrder(33)]
		[PropertyChange(true)]
		public eLogDirVolumes LogTargetSnapShot { get; set; }

		/// <summary>
		/// FORCE is appended only on the LogTargetSnapShot branch, so it has no effect when
		/// LogTargetDir is set.
		/// </summary>
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("Force Log Target Directory")]
		[PropertyOrder(34)]
		[PropertyChange(true)]
		public NoYesEnum ForceLogTarget { get; set; }

		[Editor(typeof(FTPFolderEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\t Target")]
		[GlobalizedName("New Log Path")]
		[PropertyOrder(35)]
		[PropertyChange(true)]
		public string NewLogPath { get; set; }

		#endregion
		#region PERFORMANCE

		/// <summary>
		/// Any non-blank text is inserted trimmed, as WITH &lt;text&gt; BUFFERS.
		/// </summary>
		[GlobalizedCategory("\t Performance")]
		[GlobalizedName("Number of buffers")]
		[GlobalizedDescription("Specify the number of buffers to use")]
		[PropertyChange	(true)]
		[PropertyOrder	(40)]
		public string NumBuffers { get; set; }

		/// <summary>
		/// Any non-blank text is inserted trimmed after BUFFER.
		/// </summary>
		[GlobalizedCategory("\t Performance")]
		[GlobalizedName("Buffer size")]
		[GlobalizedDescription("Specify the buffer size")]
		[PropertyChange	(true)]
		[PropertyOrder	(41)]
		public string BuffSize { get; set; }

		/// <summary>
		/// Any non-blank text is inserted trimmed after PARALLELISM.
		/// </summary>
		[GlobalizedCategory("\t Performance")]
		[GlobalizedName("Parallelism")]
		[GlobalizedDescription("Specify the number of table spaces to process in parallel")]
		[PropertyChange	(true)]
		[PropertyOrder	(42)]
		public string ParallelNum { get; set; }

		/// <summary>
		/// A non-blank value adds COMPRLIB and makes CompressOpts visible on V9 or unknown
		/// versions.
		/// </summary>
		[Editor(typeof(FTPFolderEditor), typeof(UITypeEditor))]
		[GlobalizedCategory("\t Performance")]
		[GlobalizedName("Compress library")]
		[GlobalizedDescription("Specify the compression library")]
		[PropertyOrder	(43)]
		[PropertyChange(true)]
		public string CompressLib { get; set; }

		/// <summary>
		/// Written only when CompressLib is also non-blank.
		/// </summary>
		[GlobalizedCategory("\t Performance")]
		[GlobalizedName("Compress options")]
		[GlobalizedDescription("Specify the compression options to be passed to compression initialization")]
		[PropertyOrder	(44)]
		[PropertyChange(true)]
		public string CompressOpts { get; set; }

		#endregion

		#endregion

		public RestoreCmdProps()
		{
			// Database type makes GetRestoreOptions emit an object clause; Tablespace would emit a
			// marker token instead.
			this.ObjectType = DB2ObjTypeEnum.Database;
		}

		#region Property Filter

		/// <summary>
		/// Hides SNAPSHOT only when the version is known and below V97; every other member is
		/// always offered.
		/// </summary>
		public bool DBOutputFilter(eDBOutputv97 eType)
		{
			if (eType == eDBOutputv97.SNAPSHOT)
			{
				if (DB2InstanceVersion != null && DB2InstanceVersion < Constants.Versions.V97)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// With a known version below V9 only TO is offered, so None is hidden too; otherwise every
		/// member is offered.
		/// </summary>
		public bool TargetPathTypeFilter(eTargetPathType eType)
		{
			if (DB2InstanceVersion != null && DB2InstanceVersion < Constants.Versions.V9)
			{
				if (eType == eTargetPathType.TO)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Requires Connection; each call replaces the partition control with the first column of
		/// every DBPARTITIONNODES row and records the row count.
		/// </summary>
		public void SetUpPartitionList()
		{
			DBPartitionGroupNodeTrl partitionsTrl = new DBPartitionGroupNodeTrl(Connection.TypeTrl.Location + "DBPARTITIONNODES", Connection);

			partitions = new PartitionControl();

			foreach (Quest.FastData.FastRow dr in partitionsTrl.FastTable)
			{
				partitions.Add(dr[0].ToString());
			}

			iPartsCount = partitionsTrl.FastTable.Count;
		}

		#endregion

		#region overrides
		/// <summary>
		/// Returns true to show a property; names not matched by any case are always shown.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			bool acceptProp = true;

			switch (oProp.Name)
			{
				case "RestoreObject":
					if((DB2InstanceVersion != null && DB2InstanceVersion < Constants.Versions.V9)
						|| Connection != null)
					{
						acceptProp = false;
					}
					break;
				case "TakenAtOffline":
					if (Connection != null)
					{
						acceptProp = false;
					}
					break;
				case "TakenAtOnline":
				case "TSOnline":
					if (Connection == null)
					{
						acceptProp = false;
					}
					break;
				case "IncrType":
					if (RestoreType == eRestoreType.FULL)
					{
						acceptProp = false;
					}
					break;
				case "OpenSessions":
					if (ImageMethod == eDBOutputv97.TSM || ImageMethod == eDBOutputv97.LOAD)
					{

					}
					else
					{
						acceptProp = false;
					}
					break;
				case "Options":
					if (ImageMethod == eDBOutputv97.TSM || ImageMethod == eDBOutputv97.LOAD)
					{

					}
					else
					{
						acceptProp = false;
					}
					break;
				case "LoadLib":
					if (ImageMethod == eDBOutputv97.LOAD)
					{

					}
					else
					{
						acceptProp = false;
					}
					break;
				case "SnapshotLoadLib":
					if (ImageMethod == eDBOutputv97.SNAPSHOT
						&& (DB2InstanceVersion == null || DB2InstanceVersion >= Constants.Versions.V9))
					{

					}
					else
					{
						acceptProp = false;
					}
					break;
				case "BackupImagePath":
					if (ImageMethod == eDBOutputv97.FROM)
					{
					}
					else
					{
						acceptProp = false;
					}
					break;
				// These names are hidden whenever ImageMethod is SNAPSHOT.
				case "RestoreType":
				case "NumBuffers":
				case "BuffSize":
				case "ParallelNum":
				case "Comprlib":
				case "Parallelism":
				case "TO":
				case "ReplaceHistFile":
				case "CompressionLibrary":
				case "LOGS":
				case "HistoryFile":
					if (this.ImageMethod == eDBOutputv97.SNAPSHOT)
					{
						acceptProp = false;
					}
					break;
				case "IntoDBAlias":
				case "NewLogPath":
					if (Connection != null || this.ImageMethod == eDBOutputv97.SNAPSHOT)
					{
						acceptProp = false;
					}
					break;
				case "TargetPathType":
					if (this.Connection != null)
					{
						acceptProp = false;
					}
					break;
				case "TargetPath":
					if (Connection != null)
					{
						acceptProp = false;
					}
					else
					{
						acceptProp = TargetPathType != eTargetPathType.None;
					}
					break;
				case "StorageGroup":
					// Starts hidden and is shown only for V10 or unknown versions.
					acceptProp = false;
					if (DB2InstanceVersion == null || DB2InstanceVersion >= Constants.Versions.V10)
					{
						acceptProp = true;
					}
					break;
				case "LogTargetSnapShot":
					if (ImageMethod == eDBOutputv97.SNAPSHOT && (DB2InstanceVersion == null ||
						DB2InstanceVersion >= Constants.Versions.V9))
					{
					}
					else
					{
						acceptProp = false;
					}
					break;
				case "ForceLogTarget":
					// Shown only once an INCLUDE or EXCLUDE volume choice is made, on V9 or
					// unknown versions.
					if (LogTargetSnapShot != eLogDirVolumes.None && (DB2InstanceVersion == null ||
						DB2InstanceVersion >= Constants.Versions.V9))
					{
					}
					else
					{
						acceptProp = false;
					}
					break;
				case "Redirect":
					if (DB2InstanceVersion != null && DB2InstanceVersion < Constants.Versions.V9)
					{
						acceptProp = false;
					}
					break;
				case "GenRedirectScript":
					acceptProp = (Redirect == NoYesEnum.Yes) ? true : false;
					break;
				case "RedirectScriptName":
					acceptProp = (GenRedirectScript == NoYesEnum.Yes) ? true : false;
					break;

				case "CompressOpts":
					if (CompressLib != null &&
						!CompressLib.Trim().Equals(String.Empty) && (DB2InstanceVersion == null ||
						DB2InstanceVersion >= Constants.Versions.V9))
					{
					}
					else
					{
						acceptProp = false;
					}
					break;

				case "LogTargetDir":
					if (ImageMethod != eDBOutputv97.SNAPSHOT && (DB2InstanceVersion == null || DB2InstanceVersion >= Constants.Versions.V9))
					{
					}
					else
					{
						acceptProp = false;
					}
					break;

				// Checked in order: hidden online, then below V9, then unless RestoreObject is a
				// rebuild-all choice.
				case "ExceptionListOffline":
					if (Connection != null)
					{
						acceptProp = false;
					}
					else if (this.DB2InstanceVersion != null && this.DB2InstanceVersion < Constants.Versions.V9)
					{
						acceptProp = false;
					}
					else if ((this.RestoreObject == eRestoreObjDB.RebuildAllinImage || this.RestoreObject == eRestoreObjDB.RebuildAllinDB) == false)
					{
						acceptProp = false;
					}
					break;

				case "PartitionsOffline":
					if (this.Connection != null)
					{
						acceptProp = false;
					}
					break;

			}

			return acceptProp;
		}

		#endregion

		#region From v7.3 area
		/// <summary>
		/// Clauses are appended in a fixed order, each starting a new line; for example, offline
		/// with ImageMethod FROM, BackupImagePath /bk, every NoYesEnum property No and other
		/// strings blank, the result is a line FROM '/bk' followed by WITHOUT PROMPTING.
		/// </summary>
		public string GetRestoreOptions()
		{
			StringBuilder sb = new StringBuilder();
			string takenAt;
			// ABORT and CONTINUE stand alone, so no other clause and no WITHOUT PROMPTING is
			// written.
			if (RestoreType == eRestoreType.ABORT || RestoreType == eRestoreType.CONTINUE)
			{
				sb.Append(strNL + Indent2);
				sb.Append(RestoreType.ToString());
				return sb.ToString();
			}

			if (ObjectType == DB2ObjTypeEnum.Tablespace)
			{
				// The marker token is left in the returned text as is.
				sb.Append("###TOADTSLIST###");
			}
			else if (DB2InstanceVersion != null && DB2InstanceVersion >= Constants.Versions.V9)
			{
				eRestoreObjDB retObj = RestoreObject;
				switch (retObj)
				{
					case eRestoreObjDB.RebuildAllinDB:
						sb.Append(strNL + Indent2 + GlobalString.RebuildAllinDB);
						sb.Append(BuildExceptionList());
						break;

					case eRestoreObjDB.RebuildAllinImage:
						sb.Append(strNL + Indent2 + GlobalString.RebuildAllinImage);
						sb.Append(BuildExceptionList());
						break;
					case eRestoreObjDB.CompressionLibrary:
						sb.Append(strNL + Indent2 + GlobalString.CompressionLibrary);
						break;
					case eRestoreObjDB.HistoryFile:
						sb.Append(strNL + Indent2 + GlobalString.HistoryFile);
						break;
					case eRestoreObjDB.LOGS:
						sb.Append(strNL + Indent2 + eRestoreObjDB.LOGS.ToString());
						break;

				}
			}

			// Only INCREMENTAL adds text; FULL writes nothing here.
			switch (RestoreType)
			{
				case eRestoreType.INCREMENTAL:
					sb.Append(strNL + Indent2);
					sb.Append(RestoreType.ToString());
					if (IncrType != eIncrType.Manual)
					{
						sb.Append(" " + IncrType.ToString());
					}
					break;
			}

			switch (this.ImageMethod)
			{
				case eDBOutputv97.FROM:
					// A null path skips the clause, but an empty one still writes FROM ''.
					if(this.BackupImagePath != null)
					{
						sb.Append(strNL + ImageMethod.ToString() + " '" + BackupImagePath + "'");	
					}
					break;
				case eDBOutputv97.LOAD:
					sb.Append(strNL + ImageMethod.ToString() + " '" + LoadLib + "'");
					break;
				case eDBOutputv97.SNAPSHOT:
					sb.Append(strNL + " USE " + ImageMethod.ToString());
					if (this.SnapshotLoadLib != null && this.SnapshotLoadLib.Trim() != string.Empty)
					{
						sb.Append(" LIBRARY '" + SnapshotLoadLib + "'");
					}
					break;
				default:
					// TSM and XBSA end up here as USE TSM or USE XBSA.
					sb.Append(strNL + " USE " + ImageMethod.ToString() + " ");
					break;

			}

			if (ImageMethod == eDBOutputv97.TSM || ImageMethod == eDBOutputv97.LOAD)
			{
				if (OpenSessions > 0)
				{
					sb.Append(strNL + " OPEN " + OpenSessions.ToString() + " SESSIONS");
					if (Options != null && Options.Trim() != string.Empty)
					{
						sb.Append(strNL + " OPTIONS ");
						if (Options.StartsWith("\""))
						{
							sb.Append(this.Options);
						}
						else
						{
							sb.Append("@" + this.Options);
						}
					}
				}
			}

			// timestamp
			if (this.Connection == null)
			{
				takenAt = this.TakenAtOffline;
			}
			else
			{
				// Online mode reads the selected history item, so TakenAtOnline must have been set
				// before this call.
				takenAt = this.TakenAtOnline.Description;
			}
			if (takenAt!= null && takenAt.Trim() != string.Empty)
			{
				sb.Append(strNL + Indent2 + "TAKEN AT " + takenAt);
			}

			switch (this.TargetPathType)
			{
				case eTargetPathType.TO:
					sb.Append(strNL + Indent2 + TargetPathType.ToString());
					sb.Append(" '" + TargetPath + "'");
					break;

				case eTargetPathType.DBPATHON:
					sb.Append(strNL + Indent2 + GlobalString.DBPathOn);
					sb.Append(" '" + TargetPath + "'");
					break;

				case eTargetPathType.AUTOPATHLIST:
					sb.Append(strNL + Indent2 + GlobalString.On.ToUpper());
				
					// Each comma-separated path is trimmed, quoted and put on its own line, with
					// the comma ending the previous line; /d1, /d2 gives '/d1', then '/d2'.
					string[] targetPath = TargetPath.Split(new char[] { ',' });
				
					StringBuilder sbText = new StringBuilder();
					
					foreach (string tpstring in targetPath)
					{
						if (sbText.Length > 0)
						{
							sbText.Append(",");
						}
						sbText.Append(strNL + Indent2 + " '" + tpstring.Trim() + "'");
					}

					if(sbText != null)
					{
						sb.Append(sbText);
					}
					break;

			}

			if(!string.IsNullOrEmpty(StorageGroup))
			{
				if(DB2InstanceVersion == null || DB2InstanceVersion >= Constants.Versions.V10)
				{
					sb.Append(strNL + Indent2 + string.Format("TRANSPORT USING STOGROUP {0}", this.StorageGroup));
				}
			}

			if (IntoDBAlias != null && IntoDBAlias.Trim() != string.Empty)
			{
				sb.Append(strNL + Indent2 + "INTO " + IntoDBAlias.Trim());
			}

			// A directory wins; the INCLUDE or EXCLUDE form is written only when LogTargetDir is
			// blank.
			if (LogTargetDir != null && LogTargetDir.Trim() != string.Empty)
			{
				sb.Append(strNL + Indent2 + "LOGTARGET  '" + LogTargetDir + "'");
			}
			else if (LogTargetSnapShot != eLogDirVolumes.None)
			{
				sb.Append(strNL + Indent2 + "LOGTARGET " + LogTargetSnapShot.ToString());
				if (ForceLogTarget == NoYesEnum.Yes)
				{
					sb.Append(" FORCE ");
				}
			}

			if (NewLogPath != null && NewLogPath.Trim() != string.Empty)
			{
				sb.Append(strNL + Indent2 + "NEWLOGPATH  '" + NewLogPath + "'");
			}

			if (NumBuffers != null && NumBuffers.Trim().Length > 0)
			{
				sb.Append(strNL + Indent2 + "WITH " + NumBuffers.Trim() + " BUFFERS");
			}

			if (BuffSize != null && BuffSize.Trim().Length > 0)
			{
				sb.Append(strNL + Indent2 + "BUFFER " + BuffSize.Trim());
			}

			if (ReplaceHistFile == NoYesEnum.Yes)
			{
				sb.Append(strNL + Indent2 + "REPLACE HISTORY FILE");
			}

			if (Redirect == NoYesEnum.Yes)
			{
				sb.Append(strNL + Indent2 + "REDIRECT");
			}

			// The GENERATE SCRIPT clause is only written together with REDIRECT.
			if (Redirect == NoYesEnum.Yes && GenRedirectScript == NoYesEnum.Yes)
			{
				sb.Append(strNL + Indent2 + Indent2 + "GENERATE SCRIPT '" + this.RedirectScriptName + "'");
			}

			if (ParallelNum != null && ParallelNum.Trim().Length > 0)
			{
				sb.Append(strNL + Indent2 + "PARALLELISM " + ParallelNum.Trim());
			}

			if (CompressLib != null && CompressLib.Trim() != string.Empty)
			{
				sb.Append(strNL + Indent2 + "COMPRLIB " + CompressLib);
				if (CompressOpts != null && CompressOpts.Trim() != string.Empty)
				{
					sb.Append(strNL + Indent2 + "COMPROPTS '" + CompressOpts + "'");
				}
			}

			if (SetRollForwardState == NoYesEnum.Yes)
			{
				sb.Append(strNL + "WITHOUT ROLLING FORWARD");
			}

			sb.Append(strNL + Prompting);
			return sb.ToString();
		}

		/// <summary>
		/// Returns an empty string when connected or when the offline list is blank, so callers can
		/// append it unconditionally.
		/// </summary>
		public string BuildExceptionList()
		{
			StringBuilder sb = new StringBuilder();

			// offline
			if (Connection == null && (this.ExceptionListOffline != null && this.ExceptionListOffline.Trim()!= string.Empty))
			{
				sb.Append(strNL + Indent2 + "EXCEPT" + strNL + Indent2 + Indent2);
				sb.Append(BuildTSClause());
			}
			return sb.ToString();
		}

		
		/// <summary>
		/// Expects ExceptionListOffline to be non-null when offline, which BuildExceptionList
		/// checks first; entries are trimmed and uppercased, so ts1, ts2 becomes TABLESPACE ( TS1,
		/// TS2 ) spread over indented lines.
		/// </summary>
		public string BuildTSClause()
		{
			StringBuilder sb = new StringBuilder();
			// offline
			if (this.Connection == null)
			{
				string[] tsStringList = this.ExceptionListOffline.Split(new char[] {','});
				foreach (string tsString in tsStringList)
				{
					// The first entry opens TABLESPACE (, each later one is prefixed by a comma
					// and newline.
					if (sb.ToString() != null && (sb.ToString().Trim() != string.Empty))
					{
						sb.Append("," + strNL + Indent2 + Indent2 + Indent2 + tsString.Trim().ToUpper());
					}
					else
					{
						sb.Append("TABLESPACE " +
							strNL + Indent2 + Indent2 + "(" +
							strNL + Indent2 + Indent2 + Indent2 + tsString.Trim().ToUpper());
					}
				}
			}
			// The closing parenthesis is added only if something was written, so online calls
			// return an empty string.
			if (sb.Length > 0)
			{
				sb.Append(strNL + Indent2 + Indent2 + ")");
			}
			
			return sb.ToString();
		}
		#endregion

		#region IFTPContext members
		[Browsable(false)]
		public string FTPHostName { get; set; }

		/// <summary>
		/// These getters return an empty string instead of null.
		/// </summary>
		[Browsable(false)]
		public string FTPUserID
		{
			get
			{
				return (!string.IsNullOrEmpty(ftpUserid)) ? ftpUserid : string.Empty;
			}
			set
			{
				ftpUserid = value;
			}
		}
		[Browsable(false)]
		public string FTPPassword
		{
			get
			{
				return (!string.IsNullOrEmpty(ftpPassword)) ? ftpPassword : string.Empty;
			}
			set
			{
				ftpPassword = value;
			}
		}
		private ToadFTPConnection ftp;

		[Browsable(false)]
		public ToadFTPConnection FTPConnection
		{
			get
			{
				return ftp;
			}
			set
			{
				ftp = value;
			}
		}
		[Browsable(false)]
		public string FTPSelectedDirectory
		{
			get
			{
				return (!string.IsNullOrEmpty(ftpSelectedDirectory)) ? ftpSelectedDirectory : string.Empty;
			}
			set
			{
				ftpSelectedDirectory = value;
			}
		}
		private string	ftpUserid;
		private string	ftpPassword;
		private string	ftpSelectedDirectory;
		#endregion

		#region IDisposable members
		/// <summary>
		/// A connected FTP session is closed asynchronously with no callback, and the reference is
		/// dropped either way.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (ftp != null)
				{
					if (ftp.IsConnected)
						ftp.BeginClose(null, null);
					ftp = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Filled by SetUpPartitionList, which also sets iPartsCount to the number of partition
		/// rows read.
		/// </summary>
		PartitionControl partitions = null;
		private int iPartsCount;
	}
}
