/*
 * Represents a project file built from a root manager's configuration. FillProperties copies that
 * state, Save writes it to disk, and DeserializeProject reads it back. The file is a fixed
 * sequence: header string, version, manage mode, options, two connections, two DB types, two
 * optional snapshot blocks, then filter, node list, mapper and settings as the option flags allow.
 * Since optional sections carry no markers of their own, Save clears a flag for each absent part
 * before writing the options, and the reader relies on those flags to know what follows.
 */
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
namespace DorleRia.Schema.Common.Pl {
	public abstract partial class CNSRootManager : ICNSRootManager, ISerializationSurrogate {
#region Serialized project implemetation
		protected class SerializedProject: ICNSProject {
			private const string PROJECT_HEADER_STRING = "CNS Project File";
			/// <summary>
			/// Written after the header string. Files carrying a lower number are rejected, while
			/// equal or higher numbers are read.
			/// </summary>
			private const int PROJECT_VERSION = 55;
			private ManageModeInd m_indManageMode;
			private CNSProjectOptions m_PrjOptions = new CNSProjectOptions();
			private ConnectionOptions m_Connection1;
			private ConnectionOptions m_Connection2;
			private DBInd m_indDBType1;
			private DBInd m_indDBType2;
			private IFilterComponent m_iFilter;
			private ICNSMapper m_iMapper;
			private ICNSPLSettings m_iPLSettings;
			private IList<INodeMigrationInfo> m_ilistNodes;
			/// <summary>
			/// Taken from the manager in FillProperties and excluded from formatter serialization.
			/// </summary>
			[NonSerialized]
			private ICNSPLLogger m_iPLogger;
			public CNSProjectOptions ProjectOptions {
				get {
					return m_PrjOptions;
				}
				set {
					m_PrjOptions = value;
				}
			}
			public ManageModeInd ManageMode {
				get {
					return m_indManageMode;
				}
				set {
					m_indManageMode = value;
				}
			}
			public ConnectionOptions Connection1 {
				get {
					return m_Connection1;
				}
				set {
					m_Connection1 = value;
				}
			}
			public ConnectionOptions Connection2 {
				get {
					return m_Connection2;
				}
				set {
					m_Connection2 = value;
				}
			}
			public void SetConnectionType1(ConnectionTypeInd indType) {
				m_Connection1.ConnectionType = indType;
			}
			public void SetConnectionType2(ConnectionTypeInd indType) {
				m_Connection2.ConnectionType = indType;
			}
			public DBInd DBType1 {
				get {
					return m_indDBType1;
				}
				set {
					m_indDBType1 = value;
				}
			}
			public DBInd DBType2 {
				get {
					return m_indDBType2;
				}
				set {
					m_indDBType2 = value;
				}
			}
			public IFilterComponent Filter {
				get {
					return m_iFilter;
				}
				set {
					m_iFilter = value;
				}
			}
			public ICNSMapper Mapper {
				get {
					return m_iMapper;
				}
				set {
					m_iMapper = value;
				}
			}
			public ICNSPLSettings PLSettings {
				get {
					return m_iPLSettings;
				}
				set {
					m_iPLSettings = value;
				}
			}
			public IList<INodeMigrationInfo> MigrationNodesList {
				get {
					return m_ilistNodes;
				}
				set {
					m_ilistNodes = value;
				}
			}
			/// <summary>
			/// Both servers of the manager must be set. The filter is copied only when
			/// HasFilterComponent is true, because the base FilterComponent throws. The node list
			/// needs IncludeNodesList to be set before this call.
			/// </summary>
			public void FillProperties(ICNSRootManager iRootMngr) {
				ManageMode = iRootMngr.ManageMode;
				Connection1 = iRootMngr.ServerFirst.Connection.Parameters;
				Connection2 = iRootMngr.ServerSecond.Connection.Parameters;
				DBType1 = iRootMngr.ServerFirst.DBType;
				DBType2 = iRootMngr.ServerSecond.DBType;
				if (((CNSRootManager)iRootMngr).HasFilterComponent) Filter = iRootMngr.FilterComponent;
				Mapper = iRootMngr.Mapper;
				PLSettings = iRootMngr.PLSettings;
				if (ProjectOptions.IncludeNodesList && iRootMngr.FilterComponent != null)
					MigrationNodesList = iRootMngr.FilterComponent.GetIDsListPreview();
				m_iPLogger = iRootMngr.PLLogger;
			}
			/// <summary>
			/// Mixes BinaryWriter values and BinaryFormatter objects on the same stream;
			/// DeserializeProject reads them in exactly this order.
			/// </summary>
			public void Save(string path) {
				FileStream fs = null;
				BinaryWriter bw = null;
				try {
					// Open file to write
					fs = File.Open(path, FileMode.Create, FileAccess.Write,
						FileShare.None);
					bw = new BinaryWriter(fs, System.Text.Encoding.Unicode);
					BinaryFormatter bf = new BinaryFormatter();
					// Write header info
					bw.Write(PROJECT_HEADER_STRING);
					bw.Write(PROJECT_VERSION);
					// Serialize and write project options
					bf.Serialize(fs, ManageMode);
					// Options must describe only the sections actually written below
					if (Filter == null)
						ProjectOptions.IncludeFilter = false;
					if (MigrationNodesList == null)
						ProjectOptions.IncludeNodesList = false;
					if (Mapper == null)
						ProjectOptions.IncludeMapping = false;
					if (PLSettings == null)
						ProjectOptions.IncludePLSettings = false;
					bf.Serialize(fs, ProjectOptions);
					CNSRootManager.Prj_SaveConnection(bw, Connection1, ProjectOptions.NoConnections);
					CNSRootManager.Prj_SaveConnection(bw, Connection2, ProjectOptions.NoConnections);
					bf.Serialize(fs, DBType1);
					bf.Serialize(fs, DBType2);
					// Write snapshots
					CNSRootManager.Prj_SaveSnap(ProjectOptions, Connection1, bw);
					CNSRootManager.Prj_SaveSnap(ProjectOptions, Connection2, bw);
					// Serialize and write filter
					if (ProjectOptions.IncludeFilter && (Filter != null)) {
						// Paired with AfterDeserilization, which DeserializeProject calls after
						// reading the filter back.
						Filter.BeforeSerilization();
						bf.Serialize(fs, Filter);
					}
					// Serialize and write nodes list
					if (ProjectOptions.IncludeNodesList && MigrationNodesList != null)
						bf.Serialize(fs, MigrationNodesList);
					// Serialize and write mapper
					if (ProjectOptions.IncludeMapping && Mapper != null)
						bf.Serialize(fs, Mapper);
					// Serialize and write PL Settings
					if (ProjectOptions.IncludePLSettings && (PLSettings != null))
						bf.Serialize(fs, PLSettings);
				}
				finally {
					if (bw != null)
						bw.Close();
					if (fs != null)
						fs.Close();
				}
			}
			public static SerializedProject DeserializeProject(string path, ICNSPLLogger iPLLogger, SerializationBinder oBinder, bool bFilterOnly) {
				return DeserializeProject(path, iPLLogger, oBinder, bFilterOnly, false);
			}
			public static SerializedProject DeserializeProject(string path, ICNSPLLogger iPLLogger, SerializationBinder oBinder, bool bFilterOnly, bool bDescriptionOnly) {
				return DeserializeProject(path, iPLLogger, oBinder, bFilterOnly, bDescriptionOnly, null);
			}
			/// <summary>
			/// Both short modes together are rejected. A missing file throws FileNotFoundException
			/// before the try block, so it is not wrapped. Any failure inside the try, including a
			/// bad version or a disallowed type, is logged and rethrown as FileLoadException.
			/// </summary>
			public static SerializedProject DeserializeProject(string path, ICNSPLLogger iPLLogger, SerializationBinder oBinder, bool bFilterOnly, bool bDescriptionOnly, ISerializationSurrogate surrogate) {
				if (bFilterOnly & bDescriptionOnly)
					throw new ArgumentException("You cannot pass true in both bool parameters.");
				if (iPLLogger == null)
					iPLLogger = new CNSPLLogger();
				SerializedProject sp = new SerializedProject();
				bool bShort = bFilterOnly | bDescriptionOnly;
				iPLLogger.LogInfo(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__PrjLoading_Started);
				// Check file exist
				if (!File.Exists(path)) {
					iPLLogger.LogError(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__FileNotFound);
					throw new FileNotFoundException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_FileNotExists);
				}
				FileStream fs = null;
				BinaryReader br = null;
				try {
					// Open file
					fs = File.Open(path, FileMode.Open, FileAccess.Read,
						FileShare.Read);
					br = new BinaryReader(fs, System.Text.Encoding.Unicode);
					SurrogateSelector selector = new SurrogateSelector();
					StreamingContext context = new StreamingContext();
					// A surrogate, when given, is registered only for the filter component type
					// resolved through oBinder.
					if (surrogate != null)
						selector.AddSurrogate(oBinder.BindToType("DorleRia.Schema.DB2.DBModel", "DorleRia.Schema.DB2.DBModel.CNS2FilterComponent"), context, surrogate);
					BinaryFormatter bf = new BinaryFormatter(selector, context);
					bf.Binder = oBinder;
					// Read and check header info
					br.ReadString();
					int nVersion = br.ReadInt32();
					if (nVersion < PROJECT_VERSION)
						throw new SerializationException();
					// Deserialize header info
					sp.ManageMode = (ManageModeInd)bf.Deserialize(fs);
					sp.ProjectOptions = (CNSProjectOptions)bf.Deserialize(fs);
					sp.Connection1 = CNSRootManager.Prj_LoadConnection(br, oBinder);
					sp.Connection2 = CNSRootManager.Prj_LoadConnection(br, oBinder);
					sp.DBType1 = (DBInd)bf.Deserialize(fs);
					sp.DBType2 = (DBInd)bf.Deserialize(fs);
					// Get snapshots
					if (bShort) {
						CNSRootManager.Prj_SkipSnap(ref sp.m_Connection1, br, sp.ProjectOptions);
						CNSRootManager.Prj_SkipSnap(ref sp.m_Connection2, br, sp.ProjectOptions);
					} else {
						CNSRootManager.Prj_LoadSnap(ref sp.m_Connection1, br, sp.ProjectOptions);
						CNSRootManager.Prj_LoadSnap(ref sp.m_Connection2, br, sp.ProjectOptions);
					}
					// Deserialize filter
					if (sp.ProjectOptions.IncludeFilter) {
						sp.m_iFilter = (IFilterComponent)bf.Deserialize(fs);
						if (sp.m_iFilter != null)
							sp.m_iFilter.AfterDeserilization();
					}
					// Filter-only loading returns here, after the filter and before the remaining
					// sections and the completion log. The finally block still closes the streams.
					if (bFilterOnly)
						return sp;
					// Deserialize nodes list
					if (sp.ProjectOptions.IncludeNodesList)
						sp.m_ilistNodes = (IList<INodeMigrationInfo>)bf.Deserialize(fs);
					// Deserialize mapper
					if (sp.ProjectOptions.IncludeMapping)
						sp.m_iMapper = (ICNSMapper)bf.Deserialize(fs);
					// Deserialize PL Settings
					if (sp.ProjectOptions.IncludePLSettings)
						sp.m_iPLSettings = (ICNSPLSettings)bf.Deserialize(fs);
					iPLLogger.LogInfo(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__PrjLoading_Completed);
				}
				catch (Exception e) {
					iPLLogger.LogError(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__PrjWrongFileFormat);
					iPLLogger.LogException(e);
					throw new FileLoadException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_WrongFileFormat, e);
				}
				finally {
					if (br != null)
						br.Close();
					if (fs != null)
						fs.Close();
				}
				return sp;
			}
		}
#endregion
	}
}
