/*
 * Holds the options of a DB2 backup directive as a property-grid object, and decides which options
 * are visible from the connection's version, the object type and the current choices. Setting
 * Method also sets IncLogs. The chosen output method decides which of OutputPath, LoadLib,
 * SnapshotLoadLib, OpenSessions and Options appear; that choice is OutputMethod or DBOutputMethod,
 * depending on version and object type. With no Connection, a separate set of rules that reads
 * DBOutputMethod instead of version and object type is applied. The FTP members, kept out of the
 * grid, hold the host, credentials, directory and connection for IFTPContext, and Dispose closes
 * that connection.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.FTP;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.FTP;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Backup
{
    /// <summary>
    /// Structure used to hold the backup utility directive's properties
    /// </summary>
    public sealed class BackupCmdProps : DB2BaseUtilObject, IFTPContext
    {
        #region Enumerations

        /// <summary>
        /// backup methods
        /// </summary>
        public enum eBackupMethod
        {
            [GlobalizedName("Offline")]
            OFFLINE,
            [GlobalizedName("Online")]
            ONLINE
        }

        /// <summary>
        /// Image types
        /// </summary>
        public enum eImageType
        {
            /// <summary>
            /// Member order sets the values, so FULL is 0 and is the value ImageType starts with.
            /// </summary>
            [GlobalizedName("Full")]
            FULL,
            [GlobalizedName("Incremental")]
            INCREMENTAL,
            [GlobalizedName("Incremental Delta")]
            DELTA
        }

        /// <summary>
        /// Output methods(v9.7)
        /// </summary>
        public enum eDBOutputv97
        {
            /// <summary>
            /// File
            /// </summary>
            [GlobalizedName("Directory")]
            TO,
            /// <summary>
            /// IBM Tivoli
            /// </summary>
            [GlobalizedName("TSM")]
            TSM,
            /// <summary>
            /// IBM DB2 Archive Server
            /// </summary>
            [GlobalizedName("XBSA")]
            XBSA,
            /// <summary>
            /// storage device vendor's copy utility
            /// </summary>
            [GlobalizedName("Vendor")]
            LOAD,

            /// <summary>
            /// SNAPSHOT is the only member this enum has beyond eOutputTS, and the first four
            /// members line up in both enums (TO 0, TSM 1, XBSA 2, LOAD 3), so both output
            /// properties start at TO. DBOutputFilter decides whether SNAPSHOT is offered.
            /// </summary>
            [GlobalizedName("SNAPSHOT")]
            SNAPSHOT
        }

        /// <summary>
        /// output methods
        /// </summary>
        public enum eOutputTS
        {
            /// <summary>
            /// File
            /// </summary>
            [GlobalizedName("Directory")]
            TO,
            /// <summary>
            /// IBM Tivoli
            /// </summary>
            [GlobalizedName("TSM")]
            TSM,
            /// <summary>
            /// IBM DB2 Archive Server
            /// </summary>
            [GlobalizedName("XBSA")]
            XBSA,
            /// <summary>
            /// storage device vendor's copy utility
            /// </summary>
            [GlobalizedName("Vendor")]
            LOAD
        }

        #endregion Enumerations

        /// <summary>
        /// Exposed through FTPConnection; Dispose starts closing it if it is connected and then
        /// clears the reference.
        /// </summary>
        private ToadFTPConnection ftp;
        /// <summary>
        /// Backing fields for the IFTPContext strings; their getters turn a null or empty value
        /// into string.Empty.
        /// </summary>
        private string ftpUserid;
        private string ftpPassword;
        private string ftpSelectedDirectory;
        /// <summary>
        /// Backing field for Method; only the Method setter writes it, and that setter also
        /// overwrites IncLogs.
        /// </summary>
        private eBackupMethod method;
        public bool UseDB2All;

        public BackupCmdProps()
        {
            // A new object starts as a database backup, and the base setter calls
            // OnPropertiesUpdated already during construction; a tablespace backup needs
            // ObjectType set afterwards.
            ObjectType = DB2ObjTypeEnum.Database; // default to Database value
        }

        #region Properties displayed in property grid - backup utility

        /// <summary>
        /// Method - online / offline
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Method")]
        [GlobalizedDescription("Specify if the backup is online")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(1)]
        public eBackupMethod Method
        {
            get { return method; }

            set
            {
                method = value;

                // Setting Method overwrites IncLogs: ONLINE makes it true and OFFLINE makes it
                // false. A caller that wants a different IncLogs must therefore set it after
                // Method, not before.
                if (method == eBackupMethod.ONLINE)
                {
                    IncLogs = true;
                }
                else
                {
                    IncLogs = false;
                }
            }
        }

        ///<summary>
        /// Backup image type - full or incremental
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Image type")]
        [GlobalizedDescription("Specify cumulative or non-cumulative backup")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(1)]
        public eImageType ImageType { get; set; }

        /// <summary>
        /// The EnumFilter attribute on DBOutputMethod names this method, and it answers per enum
        /// member whether that value is offered. Only SNAPSHOT can be refused, and only when
        /// DB2InstanceVersion is set and below V97. With a null version every member, SNAPSHOT
        /// included, is offered; a V97 or later instance also keeps all five.
        /// </summary>
        public bool DBOutputFilter(eDBOutputv97 eType)
        {
            if (eType == eDBOutputv97.SNAPSHOT)
            {
                if (((DB2InstanceVersion) != null) && (DB2InstanceVersion < Constants.Versions.V97))
                {
                    return false; // don't show it (snapshot output method is coming with 9.7)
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
        /// Specify whether to include logs in image
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Include logs in image")]
        [PropertyOrder(2)]
        public bool IncLogs { get; set; }

        /// <summary>
        /// Specify num of the node to be backed up
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Database Partitions")]
        [GlobalizedDescription("Enter partition numbers to be backed up, separated by commas")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(3)]
        public string PartitionsOffline { get; set; }

        /// <summary>
        /// Exclude tablespaces from backup
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("No Tablespace")]
        [GlobalizedDescription("If set to YES then backup won't contain tablespaces")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(4)]
        public bool NoTablespace { get; set; }

        /// <summary>
        /// Number of buffers
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Number of buffers")]
        [GlobalizedDescription("Specify the number of buffers to use")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(4)]
        public string NumBuffers { get; set; }

        /// <summary>
        /// Buffer size
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Buffer size")]
        [GlobalizedDescription("Specify the buffer size")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(5)]
        public string BuffSize { get; set; }

        /// <summary>
        /// Degree of parallelism the backup
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Parallelism")]
        [GlobalizedDescription("Specify the number of table spaces to process in parallel")]
        [PropertyChangeAttribute(true)]
        [PropertyOrder(6)]
        public string ParallelNum { get; set; }

        /// <summary>
        /// Compress backup
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Compress")]
        [GlobalizedDescription("Select whether to use compression")]
        [PropertyOrder(7)]
        [PropertyChangeAttribute(true)]
        public bool Compress { get; set; }

        /// <summary>
        /// path to a shared library containing the compression routines
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Compress library")]
        [GlobalizedDescription("Specify the compression library")]
        [Editor(typeof(FTPFolderEditor), typeof(UITypeEditor))]
        [PropertyOrder(8)]
        [PropertyChangeAttribute(true)]
        public string CompressLib { get; set; }

        /// <summary>
        /// passed to initialization of the compression library
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Compress options")]
        [GlobalizedDescription("Specify the compression options to be passed to compression initialization")]
        [PropertyOrder(9)]
        [PropertyChangeAttribute(true)]
        public string CompressOpts { get; set; }

        /// <summary>
        /// Include the compress library in the image
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Include compress library in image")]
        [GlobalizedDescription("Select whether to include compression logs in the backup")]
        [PropertyOrder(10)]
        [PropertyChangeAttribute(true)]
        public bool CompressInclLib { get; set; }

        /// <summary>
        /// Specify whether the backup should be throttled or not
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Utility impact")]
        [GlobalizedDescription("Specify if the backup will run in throttle mode")]
        [PropertyOrder(11)]
        [PropertyChangeAttribute(true)]
        public bool UtilityImpact { get; set; }

        /// <summary>
        /// Specify the backup priority (the higher the value - the more prority)
        /// </summary>
        [GlobalizedCategory("\t Performance")]
        [GlobalizedName("Utility impact level")]
        [GlobalizedDescription("Specify the priority of the throttle mode")]
        [PropertyOrder(12)]
        [PropertyChangeAttribute(true)]
        public int UtilityImpactLevel { get; set; }

        /// <summary>
        /// Output method
        /// </summary>
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Output method")]
        [GlobalizedDescription("Select the output method to use")]
        [PropertyOrder(13)]
        [PropertyChangeAttribute(true)]
        public eOutputTS OutputMethod { get; set; }

        /// <summary>
        /// Output method
        /// </summary>
        [TypeConverter(typeof(EnumFilteredConverter))]
        [GlobalizedDescription("Select the output method to use")]
        [EnumFilter("DBOutputFilter")]
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Output method")]
        [PropertyOrder(13)]
        [PropertyChangeAttribute(true)]
        public eDBOutputv97 DBOutputMethod { get; set; }

        /// <summary>
        /// Path to the directory where the backup would be outputted to
        /// </summary>
        [Required(typeof(FTPFolderEditor))]
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Output path")]
        [GlobalizedDescription("Specify the backup path")]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [PropertyOrder(14)]
        [PropertyChangeAttribute(true)]
        public string OutputPath { get; set; }

        /// <summary>
        /// Library for vendor (LOAD) output. It shares the display name "Library" and order 15 with
        /// SnapshotLoadLib, and the filters tie this one to LOAD output for databases and
        /// tablespaces.
        /// </summary>
        [Required(typeof(FTPFolderEditor))]
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Library")]
        [PropertyOrder(15)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [PropertyChangeAttribute(true)]
        public string LoadLib { get; set; }

        /// <summary>
        /// Library for SNAPSHOT output. It is shown only when DBOutputMethod is SNAPSHOT, and while
        /// connected only for a database object.
        /// </summary>
        [Required(typeof(FTPFolderEditor))]
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Library")]
        [PropertyOrder(15)]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [PropertyChangeAttribute(true)]
        public string SnapshotLoadLib { get; set; }

        /// <summary>
        /// Number of open sessions
        /// </summary>
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Open Sessions")]
        [PropertyOrder(16)]
        [PropertyChangeAttribute(true)]
        public int OpenSessions { get; set; }

        /// <summary>
        /// Options that are passed to the device driver.
        /// </summary>
        [GlobalizedCategory("\t Output")]
        [GlobalizedName("Options")]
        [GlobalizedDescription("Specify quoted options or a file-name")]
        [PropertyOrder(17)]
        [PropertyChangeAttribute(true)]
        public string Options { get; set; }

        #endregion Properties displayed in property grid - backup utility

        /// <summary>
        /// Returns true to keep a property in the grid. Every case starts from showProp true, and
        /// only the listed conditions change it. Any property not named stays visible, as does any
        /// object type other than Database or Tablespace in the branches that test only those two.
        /// Most cases read Connection.Version, so a null Connection is handed to
        /// PropertyFilterDisconnected first.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool showProp = true;

            if (Connection == null)
            {
                showProp = PropertyFilterDisconnected(oProp);
                return showProp;
            }

            switch (oProp.Name)
            {
                // While connected, exactly one of OutputMethod and DBOutputMethod shows. A
                // database on V97 or later gets DBOutputMethod, which can offer SNAPSHOT, and
                // every other case gets OutputMethod.
                case "OutputMethod":
                    if (Connection.Version >= Constants.Versions.V97
                         && this.ObjectType == DB2ObjTypeEnum.Database)
                    {
                        showProp = false;
                    }
                    break;

                case "DBOutputMethod":
                    if (this.ObjectType == DB2ObjTypeEnum.Database
                        && !(Connection.Version < Constants.Versions.V97))
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false;
                    }
                    break;

                // The three compression details appear only while Compress is true.
                case "CompressLib":
                case "CompressOpts":
                case "CompressInclLib":
                    if (!Compress)
                    {
                        showProp = false;
                    }
                    break;

                // Hidden when throttling is off. It is also hidden for a V97-or-later database
                // with SNAPSHOT output, where UtilityImpact itself is hidden too.
                case "UtilityImpactLevel":
                    if ((!UtilityImpact)
                        || (Connection.Version >= Constants.Versions.V97
                            && ObjectType == DB2ObjTypeEnum.Database
                            && DBOutputMethod == eDBOutputv97.SNAPSHOT))
                    {
                        showProp = false;
                    }
                    break;

                // Open sessions are shown only for TSM or vendor (LOAD) output. Before V97,
                // OutputMethod decides. From V97 a tablespace checks OutputMethod and a database
                // checks DBOutputMethod, the one visible for it. Example: a V97 database with
                // DBOutputMethod TSM shows the property, and one with TO hides it.
                case "OpenSessions":
                    if (Connection.Version >= Constants.Versions.V97)
                    {
                        if (this.ObjectType == DB2ObjTypeEnum.Tablespace)
                        {
                            if (OutputMethod == eOutputTS.TSM || OutputMethod == eOutputTS.LOAD)
                            {
                                showProp = true;
                            }
                            else
                            {
                                showProp = false; // don't show it (open sess not relevant)
                            }
                        }
                        else if (this.ObjectType == DB2ObjTypeEnum.Database)
                        {
                            if (DBOutputMethod == eDBOutputv97.TSM || DBOutputMethod == eDBOutputv97.LOAD)
                            {
                                showProp = true;
                            }
                            else
                            {
                                showProp = false; // don't show it (open sess not relevant)
                            }
                        }
                    }
                    else
                    {
                        if (OutputMethod == eOutputTS.TSM || OutputMethod == eOutputTS.LOAD)
                        {
                            showProp = true;
                        }
                        else
                        {
                            showProp = false; // don't show it (open sess not relevant)
                        }
                    }
                    break;

                // Same TSM/LOAD rule as OpenSessions, split the same way by version and object
                // type.
                case "Options":
                    if (Connection.Version < Constants.Versions.V97)
                    {// for older database versions
                        if (OutputMethod == eOutputTS.TSM || OutputMethod == eOutputTS.LOAD)
                        {
                            showProp = true;
                        }
                        else
                        {
                            showProp = false; // don't show it (options not relevant)
                        }
                    }
                    else //for 9.7
                    {
                        if (this.ObjectType == DB2ObjTypeEnum.Tablespace)
                        {
                            if (OutputMethod == eOutputTS.TSM || OutputMethod == eOutputTS.LOAD)
                            {
                                showProp = true;
                            }
                            else
                            {
                                showProp = false; // don't show it (options not relevant) for TS
                            }
                        }
                        else if (this.ObjectType == DB2ObjTypeEnum.Database)
                        {
                            if (DBOutputMethod == eDBOutputv97.TSM || DBOutputMethod == eDBOutputv97.LOAD)
                            {
                                showProp = true;
                            }
                            else
                            {
                                showProp = false; // don't show it (options not relevant) for DB
                            }
                        }
                    }
                    break;

                // Before V97 it is shown only for OutputMethod LOAD. From V97 a database hides it
                // unless DBOutputMethod is LOAD, a tablespace needs OutputMethod LOAD, and any
                // other object type keeps the default true.
                case "LoadLib":
                    if (Connection.Version < Constants.Versions.V97)
                    {
                        if (OutputMethod == eOutputTS.LOAD)
                        {
                            showProp = true;
                        }
                        else
                        {
                            showProp = false; // don't show it
                        }
                    }
                    else //for 9.7
                    {
                        if (this.ObjectType == DB2ObjTypeEnum.Database
                            && DBOutputMethod != eDBOutputv97.LOAD)
                        {
                            showProp = false; // don't show it
                        }
                        else if (this.ObjectType == DB2ObjTypeEnum.Tablespace)
                        {
                            if (OutputMethod == eOutputTS.LOAD)
                            {
                                showProp = true;
                            }
                            else
                            {
                                showProp = false; // don't show it
                            }
                        }
                    }
                    break;

                // Snapshot output is offered only on DBOutputMethod, so any object type other than
                // Database hides this whatever DBOutputMethod holds.
                case "SnapshotLoadLib":
                    if (this.ObjectType == DB2ObjTypeEnum.Database)
                    {
                        if (DBOutputMethod == eDBOutputv97.SNAPSHOT)
                        {
                            showProp = true;
                        }
                        else
                        {
                            showProp = false;
                        }
                    }
                    else
                    {
                        showProp = false;
                    }
                    break;

                // Shown only for directory (TO) output. From V97 the two ifs are independent, but
                // ObjectType holds one value, so at most one of them applies; a type that is
                // neither keeps true.
                case "OutputPath":
                    if (Connection.Version < Constants.Versions.V97)
                    {
                        if (OutputMethod != eOutputTS.TO)
                        {
                            showProp = false; // don't show it
                        }
                        else
                        {
                            showProp = true; //show it
                        }
                    }
                    else
                    {
                        if (this.ObjectType == DB2ObjTypeEnum.Tablespace)
                        {
                            if (OutputMethod != eOutputTS.TO)
                            {
                                showProp = false; // don't show it the outputpath
                            }
                        }
                        if (this.ObjectType == DB2ObjTypeEnum.Database)
                        {
                            if (DBOutputMethod != eDBOutputv97.TO)
                            {
                                showProp = false; // don't show it
                            }
                        }
                    }
                    break;

                // Tuning and image-type options are hidden only for a V97-or-later database that
                // uses SNAPSHOT output.
                case "ImageType":
                case "NumBuffers":
                case "BuffSize":
                case "ParallelNum":
                case "Compress":
                case "UtilityImpact":
                    if (Connection.Version >= Constants.Versions.V97
                        && this.ObjectType == DB2ObjTypeEnum.Database
                        && (DBOutputMethod == eDBOutputv97.SNAPSHOT))
                    {
                        showProp = false;
                    }
                    break;

                // This tests DBOutputMethod whatever the version or object type. Example: OFFLINE
                // with DBOutputMethod still at its starting value TO hides IncLogs, OFFLINE with
                // SNAPSHOT shows it, and ONLINE always shows it.
                case "IncLogs":
                    if (this.Method == eBackupMethod.OFFLINE
                        && (DBOutputMethod != eDBOutputv97.SNAPSHOT))
                    {
                        showProp = false;  //In case of offline backup, do not display inclogs option, instead we need to set offline logretain for it
                    }
                    break;

                // Always hidden while connected; the disconnected filter has no case for it, so it
                // shows there.
                case "PartitionsOffline":
                    showProp = false;
                    break;

                // While connected it is shown only from V11 on; the disconnected filter has no
                // case for it, so it stays visible there.
                case "NoTablespace":
                    if (Connection.Version < Constants.Versions.V11)
                    {
                        showProp = false;
                    }
                    break;

                default:  //Returning true for rest all the properties
                    break;
            }

            return showProp;
        }

        /// <summary>
        /// Rules used when Connection is null, with no version to test. They mostly mirror
        /// PropertyFilter's V97-or-later database branches: DBOutputMethod selects the output and
        /// OutputMethod is always hidden. Properties with no case here, such as PartitionsOffline
        /// and NoTablespace, stay visible.
        /// </summary>
        private bool PropertyFilterDisconnected(PropertyDescriptor oProp)
        {
            bool showProp = true;

            switch (oProp.Name)
            {
                case "OutputMethod":
                    {
                        showProp = false;
                    }
                    break;

                case "CompressLib":
                case "CompressOpts":
                case "CompressInclLib":
                    if (!Compress)
                    {
                        showProp = false;
                    }
                    break;

                // Unlike PropertyFilter, SNAPSHOT output hides the level here without checking
                // version or object type.
                case "UtilityImpactLevel":
                    if ((!UtilityImpact)
                        || (DBOutputMethod == eDBOutputv97.SNAPSHOT))
                    {
                        showProp = false;
                    }
                    break;

                case "OpenSessions":
                    if (DBOutputMethod == eDBOutputv97.TSM || DBOutputMethod == eDBOutputv97.LOAD)
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false; // don't show it (open sess not relevant)
                    }
                    break;

                case "Options":
                    if (DBOutputMethod == eDBOutputv97.TSM || DBOutputMethod == eDBOutputv97.LOAD)
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false; // don't show it (options not relevant)
                    }
                    break;

                case "LoadLib":
                    if (DBOutputMethod == eDBOutputv97.LOAD)
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false;
                    }
                    break;

                case "SnapshotLoadLib":
                    if (DBOutputMethod == eDBOutputv97.SNAPSHOT)
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false;
                    }
                    break;

                // Shown only for directory (TO) output, which is also DBOutputMethod's starting
                // value.
                case "OutputPath":
                    if (DBOutputMethod == eDBOutputv97.TO)
                    {
                        showProp = true;
                    }
                    else
                    {
                        showProp = false; // don't show it
                    }
                    break;

                case "ImageType":
                case "NumBuffers":
                case "BuffSize":
                case "ParallelNum":
                case "Compress":
                case "UtilityImpact":
                    if (DBOutputMethod == eDBOutputv97.SNAPSHOT)
                    {
                        showProp = false;
                    }
                    break;

                case "IncLogs":
                    if (this.Method == eBackupMethod.OFFLINE
                       && (DBOutputMethod != eDBOutputv97.SNAPSHOT))
                    {
                        showProp = false;
                    }
                    break;
            }

            return showProp;
        }

        /// <summary>
        /// The FTP members below implement IFTPContext and are kept out of the grid by
        /// Browsable(false). FTPHostName stores and returns its value as given, with no null
        /// mapping.
        /// </summary>
        [Browsable(false)]
        public string FTPHostName
        {
            get;
            set;
        }

        [Browsable(false)]
        public string FTPUserID
        {
            get
            {
                // A null or empty stored value comes back as string.Empty, so readers never get
                // null; FTPPassword and FTPSelectedDirectory follow the same rule.
                if (!(string.IsNullOrEmpty(ftpUserid)))
                    return ftpUserid;
                else
                    return string.Empty;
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
                if (!(string.IsNullOrEmpty(ftpPassword)))
                    return ftpPassword;
                else
                    return string.Empty;
            }
            set
            {
                ftpPassword = value;
            }
        }

        [Browsable(false)]
        public ToadFTPConnection FTPConnection
        {
            get
            {
                return ftp;
            }
            // The setter only stores the reference; closing is left to Dispose, which acts on
            // whatever connection is held when it runs.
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
                if (!(string.IsNullOrEmpty(ftpSelectedDirectory)))
                    return ftpSelectedDirectory;
                else
                    return string.Empty;
            }

            set
            {
                ftpSelectedDirectory = value;
            }
        }

        /// <summary>
        /// Only on explicit disposal, and only if a connection is held, does this start closing a
        /// connected FTP session, passing no callback and no state. It then drops the reference so
        /// a later call skips it; the base class is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ftp != null)
            {
                if (ftp.IsConnected)
                {
                    // The close is started and not waited for, so it may still be running when
                    // Dispose returns.
                    ftp.BeginClose(null, null);
                }
                ftp = null;
            }
            base.Dispose(disposing);
        }
    }
}
