/*
 * Holds the editable bind and rebind options for a z/OS package and decides, per database version
 * and per create or alter mode, which of them a property grid shows or locks. Every public
 * constructor reaches the Connection setter, which derives the version flags; the trl constructor
 * then loads current values from the catalog in InitProperties. DisableProperties rebuilds the
 * visibility and enabled tables from the static parameter lists, and CheckPropertyValues refines
 * them from the current content type, action, reoptimize and encoding choices. The PropertyFilter
 * and ForceReadOnly overrides read those tables by property name, and setters that change the
 * package name call SetPackageName, which pushes it to the editor form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using Quest.Toad.AccessManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Collection;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Utility;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
    /// <summary>
    /// Implements a property object for Package zOS.
    /// </summary>

    public sealed class PackageZOSProperties : FilteredObject
    {
        #region === PropertyParam ===

        /// <summary>
        /// Indexes the bParamVisible and bParamEnabled tables by casting a member to int. MaxParam
        /// is not a property but the count of the members before it (48), so it sizes both arrays
        /// and bounds the reset loop in DisableProperties. A new parameter must be placed before
        /// MaxParam and also given a PropertyDictionary entry, or the overrides will never hide or
        /// lock its property.
        /// </summary>
        private enum PropertyParamEnum
        {
            ActionParam,
            APCompareParam,
            APRetainDupParam,
            APReuseParam,
            ContentTypeParamV8,
            ContentTypeParamV9,
            CopyCollectionParam,
            CopyOptionsParam,
            CopyPackageParam,
            ConcurrentAccessResolutionParam,
            CurrentDataParam,
            DBProtocolParam,
            DBProtocolParamV10,
            DeferPrepareParam,
            DegreeParam,
            DeployCollectionParam,
            DeployPackageParam,
            DynamicRulesParam,
            EncodingParam,
            EncodingCCSIDParam,
            ExplainParam,
            ExtendedIndicatorParam,
            ImmedWriteParam,
            IsolationParam,
            KeepDynamicParam,
            LibraryParam,
            MemberParam,
            OptHintParam,
            OwnerParam,
            PathParam,
            PathDefaultParam,
            QualifierParam,
            ReleaseParam,
            ReplaceVersionParam,
            ReoptParamV8,
            ReoptParamV9,
            RoundingParam,
            SQLErrorParam,
            ValidateParam,
            VersionParam,
            PlanmgmtParam,
            SwitchParam,
            ApplicationCompatibilityParam,
            ArchiveSensitiveParam,
            BustimeSensitiveParam,
            SystimeSensitiveParam,
            DescStatParam,
            ConcStmtParam,
            MaxParam
        }

        /// <summary>
        /// Maps a property name, as PropertyDescriptor.Name reports it, to its table index. Keys
        /// must equal the public property names exactly, which is why some differ from the enum
        /// members: TypeV8 maps to ContentTypeParamV8, PkgSwitch to SwitchParam, ArchTimeSensitive
        /// to ArchiveSensitiveParam and ConcentrateStmt to ConcStmtParam. Properties absent from
        /// this map, such as Flag or Comment, are always shown and never forced read-only by the
        /// overrides.
        /// </summary>
        private static readonly Dictionary<string, PropertyParamEnum> PropertyDictionary = new Dictionary<string, PropertyParamEnum> {
            {"Action", PropertyParamEnum.ActionParam},
            {"TypeV8", PropertyParamEnum.ContentTypeParamV8},
            {"TypeV9", PropertyParamEnum.ContentTypeParamV9},
            {"CopyCollection", PropertyParamEnum.CopyCollectionParam},
            {"CopyOptions", PropertyParamEnum.CopyOptionsParam},
            {"CopyPackage", PropertyParamEnum.CopyPackageParam},
            {"CurrentData", PropertyParamEnum.CurrentDataParam},
            {"DBProtocol", PropertyParamEnum.DBProtocolParam},
            {"DBProtocolV10", PropertyParamEnum.DBProtocolParamV10},
            {"DeferPrepare", PropertyParamEnum.DeferPrepareParam},
            {"Degree", PropertyParamEnum.DegreeParam},
            {"DeployCollection", PropertyParamEnum.DeployCollectionParam},
            {"DeployPackage", PropertyParamEnum.DeployPackageParam},
            {"DynamicRules", PropertyParamEnum.DynamicRulesParam},
            {"Encoding", PropertyParamEnum.EncodingParam},
            {"EncodingCCSID", PropertyParamEnum.EncodingCCSIDParam},
            {"Explain", PropertyParamEnum.ExplainParam},
            {"ExtendedIndicator", PropertyParamEnum.ExtendedIndicatorParam},
            {"ImmedWrite", PropertyParamEnum.ImmedWriteParam},
            {"Isolation", PropertyParamEnum.IsolationParam},
            {"KeepDynamic", PropertyParamEnum.KeepDynamicParam},
            {"Library", PropertyParamEnum.LibraryParam},
            {"Member", PropertyParamEnum.MemberParam},
            {"OptHint", PropertyParamEnum.OptHintParam},
            {"Owner", PropertyParamEnum.OwnerParam},
            {"Path", PropertyParamEnum.PathParam},
            {"PathDefault", PropertyParamEnum.PathDefaultParam},
            {"Qualifier", PropertyParamEnum.QualifierParam},
            {"Release", PropertyParamEnum.ReleaseParam},
            {"ReplaceVersion", PropertyParamEnum.ReplaceVersionParam},
            {"ReoptV8", PropertyParamEnum.ReoptParamV8},
            {"ReoptV9", PropertyParamEnum.ReoptParamV9},
            {"Rounding", PropertyParamEnum.RoundingParam},
            {"SQLError", PropertyParamEnum.SQLErrorParam},
            {"Validate", PropertyParamEnum.ValidateParam},
            {"Version", PropertyParamEnum.VersionParam},
            {"PkgSwitch", PropertyParamEnum.SwitchParam},
            {"Planmgmt", PropertyParamEnum.PlanmgmtParam},
            {"ConcurrentAccessResolution", PropertyParamEnum.ConcurrentAccessResolutionParam},
            {"APCompare", PropertyParamEnum.APCompareParam},
            {"APRetainDup", PropertyParamEnum.APRetainDupParam},
            {"APReuse", PropertyParamEnum.APReuseParam},
            {"ApplicationCompatibility", PropertyParamEnum.ApplicationCompatibilityParam},
            {"ArchTimeSensitive", PropertyParamEnum.ArchiveSensitiveParam},
            {"BusTimeSensitive", PropertyParamEnum.BustimeSensitiveParam},
            {"SysTimeSensitive", PropertyParamEnum.SystimeSensitiveParam},
            {"DescStat", PropertyParamEnum.DescStatParam},
            {"ConcentrateStmt", PropertyParamEnum.ConcStmtParam}
        };

        /// <summary>
        /// Parameters hidden and locked when creating a package whose content is not a V9+ deploy;
        /// DisableProperties applies this list in its create branch. Version, PathDefault, plan
        /// management, switch and APRetainDup therefore only appear when altering.
        /// </summary>
        private static readonly PropertyParamEnum[] NotBindVisible = { 
            PropertyParamEnum.PathDefaultParam, 
            PropertyParamEnum.PlanmgmtParam, 
            PropertyParamEnum.SwitchParam, 
            PropertyParamEnum.VersionParam,
            PropertyParamEnum.APRetainDupParam
        };

        /// <summary>
        /// Parameters hidden and locked when creating on V9 or later with Deploy content;
        /// DisableProperties picks this list instead of NotBindVisible in that case, so a deploy
        /// shows little beyond content, owner, qualifier, action and the version-specific extras.
        /// </summary>
        private static readonly PropertyParamEnum[] NotBindDeploy = { 
            PropertyParamEnum.CurrentDataParam, 
            PropertyParamEnum.DBProtocolParam, 
            PropertyParamEnum.DBProtocolParamV10, 
            PropertyParamEnum.DeferPrepareParam, 
            PropertyParamEnum.DegreeParam, 
            PropertyParamEnum.DynamicRulesParam, 
            PropertyParamEnum.EncodingParam, 
            PropertyParamEnum.EncodingCCSIDParam, 
            PropertyParamEnum.ExplainParam, 
            PropertyParamEnum.ImmedWriteParam, 
            PropertyParamEnum.IsolationParam, 
            PropertyParamEnum.KeepDynamicParam, 
            PropertyParamEnum.OptHintParam, 
            PropertyParamEnum.PathParam, 
            PropertyParamEnum.PathDefaultParam, 
            PropertyParamEnum.ReleaseParam, 
            PropertyParamEnum.ReoptParamV8, 
            PropertyParamEnum.ReoptParamV9, 
            PropertyParamEnum.RoundingParam, 
            PropertyParamEnum.PlanmgmtParam, 
            PropertyParamEnum.SQLErrorParam, 
            PropertyParamEnum.SwitchParam, 
            PropertyParamEnum.ValidateParam, 
            PropertyParamEnum.VersionParam,
            PropertyParamEnum.APRetainDupParam
        };

        /// <summary>
        /// Parameters hidden and locked in alter mode: the content-source choices (type, copy,
        /// deploy, action, replace version) plus rounding and SQL error handling.
        /// </summary>
        private static readonly PropertyParamEnum[] NotRebindVisible = { 
            PropertyParamEnum.ActionParam, 
            PropertyParamEnum.ReplaceVersionParam, 
            PropertyParamEnum.ContentTypeParamV8, 
            PropertyParamEnum.ContentTypeParamV9, 
            PropertyParamEnum.CopyCollectionParam, 
            PropertyParamEnum.CopyOptionsParam, 
            PropertyParamEnum.CopyPackageParam, 
            PropertyParamEnum.DeployCollectionParam, 
            PropertyParamEnum.DeployPackageParam, 
            PropertyParamEnum.RoundingParam, 
            PropertyParamEnum.SQLErrorParam
        };

        /// <summary>
        /// Parameters left visible but forced read-only in alter mode when the package type is
        /// Trigger; DisableProperties only marks these disabled and does not hide them.
        /// </summary>
        private static readonly PropertyParamEnum[] NotForRebindTrigger = { 
            PropertyParamEnum.ContentTypeParamV8, 
            PropertyParamEnum.ContentTypeParamV9, 
            PropertyParamEnum.DBProtocolParam, 
            PropertyParamEnum.DBProtocolParamV10, 
            PropertyParamEnum.DeferPrepareParam, 
            PropertyParamEnum.DegreeParam, 
            PropertyParamEnum.DynamicRulesParam, 
            PropertyParamEnum.EncodingParam, 
            PropertyParamEnum.EncodingCCSIDParam, 
            PropertyParamEnum.KeepDynamicParam, 
            PropertyParamEnum.MemberParam, 
            PropertyParamEnum.OptHintParam, 
            PropertyParamEnum.OwnerParam, 
            PropertyParamEnum.PathParam, 
            PropertyParamEnum.PathDefaultParam, 
            PropertyParamEnum.QualifierParam, 
            PropertyParamEnum.ReoptParamV8, 
            PropertyParamEnum.ReoptParamV9, 
            PropertyParamEnum.ValidateParam
        };

        /// <summary>
        /// Like NotForRebindTrigger but for native SQL packages, a longer list that also locks
        /// current data, isolation, release, immediate write, plan management and switch. Plan
        /// management and switch are additionally hidden for native SQL by DisableProperties.
        /// </summary>
        private static readonly PropertyParamEnum[] NotForRebindNativeSQL = { 
            PropertyParamEnum.ContentTypeParamV8, 
            PropertyParamEnum.ContentTypeParamV9, 
            PropertyParamEnum.CurrentDataParam, 
            PropertyParamEnum.DBProtocolParam, 
            PropertyParamEnum.DBProtocolParamV10, 
            PropertyParamEnum.DeferPrepareParam, 
            PropertyParamEnum.DegreeParam, 
            PropertyParamEnum.DynamicRulesParam, 
            PropertyParamEnum.EncodingParam, 
            PropertyParamEnum.EncodingCCSIDParam, 
            PropertyParamEnum.ImmedWriteParam, 
            PropertyParamEnum.IsolationParam, 
            PropertyParamEnum.KeepDynamicParam, 
            PropertyParamEnum.MemberParam, 
            PropertyParamEnum.OptHintParam, 
            PropertyParamEnum.OwnerParam, 
            PropertyParamEnum.PathParam, 
            PropertyParamEnum.PathDefaultParam, 
            PropertyParamEnum.QualifierParam, 
            PropertyParamEnum.ReleaseParam, 
            PropertyParamEnum.ReoptParamV8, 
            PropertyParamEnum.ReoptParamV9, 
            PropertyParamEnum.PlanmgmtParam, 
            PropertyParamEnum.SwitchParam, 
            PropertyParamEnum.ValidateParam
        };

        /// <summary>
        /// Parameters that exist only below V9; DisableProperties hides them whenever isV9 is true.
        /// </summary>
        private static readonly PropertyParamEnum[] OnlyV8 = { 
            PropertyParamEnum.ContentTypeParamV8, 
            PropertyParamEnum.ReoptParamV8
        };

        /// <summary>
        /// Parameters that need V9 or later; DisableProperties hides them when isV9 is false.
        /// Because the check is a simple either-or against OnlyV8, these stay visible on V10, V11
        /// and V12 too.
        /// </summary>
        private static readonly PropertyParamEnum[] OnlyV9 = { 
            PropertyParamEnum.ContentTypeParamV9, 
            PropertyParamEnum.DeployCollectionParam, 
            PropertyParamEnum.DeployPackageParam, 
            PropertyParamEnum.PlanmgmtParam, 
            PropertyParamEnum.ReoptParamV9, 
            PropertyParamEnum.RoundingParam,
            PropertyParamEnum.SwitchParam
        };

        /// <summary>
        /// Parameters that need V10 or later; hidden when isV10 is false.
        /// </summary>
        private static readonly PropertyParamEnum[] OnlyV10 = { 
            PropertyParamEnum.ConcurrentAccessResolutionParam, 
            PropertyParamEnum.APCompareParam,
            PropertyParamEnum.APRetainDupParam,
            PropertyParamEnum.APReuseParam,
            PropertyParamEnum.DBProtocolParamV10,
            PropertyParamEnum.ExtendedIndicatorParam
        };
        /// <summary>
        /// The pre-V10 protocol option, hidden on V10 or later where DBProtocolParamV10 replaces
        /// it, so exactly one of the two protocol properties is visible for any connection.
        /// </summary>
        private static readonly PropertyParamEnum[] NotV10 = { PropertyParamEnum.DBProtocolParam };

        /// <summary>
        /// Parameters that need V11 or later; hidden when IsV11 is false.
        /// </summary>
        private static readonly PropertyParamEnum[] OnlyV11 = { 
            PropertyParamEnum.ArchiveSensitiveParam, 
            PropertyParamEnum.BustimeSensitiveParam, 
            PropertyParamEnum.SystimeSensitiveParam,
            PropertyParamEnum.DescStatParam
        };

        /// <summary>
        /// Parameters that need V12 or later; hidden when IsV12 is false.
        /// </summary>
        private static readonly PropertyParamEnum[] OnlyV12 = {
            PropertyParamEnum.ConcStmtParam
        };
        #endregion

        #region === Fields ===

        /// <summary>
        /// Starts true and is set false only by InitProperties when the package cannot be read from
        /// the catalog.
        /// </summary>
        private bool isValid = true;

        /// <summary>
        /// The hosting form; kept as object and tested with "as PackageZOSEditorForm" wherever
        /// form-specific calls are made, so other owners simply skip those calls.
        /// </summary>
        private object owningForm;

        /// <summary>
        /// Set only through the Connection property so the version flags stay derived from it; most
        /// list and load members dereference it without a null check.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// Lazily created by the Factory property; null until first use.
        /// </summary>
        private DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory factory;
        /// <summary>
        /// Populated by InitProperties only in alter mode; stays null when creating.
        /// </summary>
        private CNS2Package_ZOS packageObject;

        /// <summary>
        /// Mean "version is at least N", not "exactly N": on a V12 connection all four are true.
        /// </summary>
        private bool isV9;
        private bool isV10;
        private bool isV11;
        private bool isV12;
        private bool isAlter;
        /// <summary>
        /// Readonly and set only by the trl constructor before InitProperties runs, because
        /// DisableProperties and CheckPropertyValues read them to decide rebind restrictions.
        /// </summary>
        private readonly bool isTrigger;
        private readonly bool isNativeSQL;

        private ContentEnumV8 contentTypeV8;
        private ContentEnumV9 contentTypeV9;
        private string member;
        private string name = string.Empty;
        private string location = string.Empty;
        private string collection = string.Empty;
        /// <summary>
        /// Loaded from the catalog only in alter mode; on create it stays null unless the grid sets
        /// it.
        /// </summary>
        private string version;
        private string library;
        private ITrl copyCollection;
        private ITrl copyPackage;
        private OptionsEnum copyOptions;
        private ITrl deployCollection;
        private ITrl deployPackage;
        /// <summary>
        /// Owns the per-environment connection choices; InitConnections fills it when an editor
        /// form is present, and the Form setter keeps its Form in step with owningForm.
        /// </summary>
        private ConnectionProperties connections = new ConnectionProperties();
        /// <summary>
        /// Defaults to Add for a new package; InitProperties switches it to Replace when loading an
        /// existing one.
        /// </summary>
        private ActionEnum action = ActionEnum.Add;
        private string replaceVersion = string.Empty;
        private ITrl owner;
        private ITrl qualifier;
        private DBProtocolEnum dbProtocol;
        private DBProtocolEnumV10 dbProtocolV10;
        private DeferPrepareEnum deferPrepare;
        private DegreeEnum degree;
        private DynamicRulesEnum dynamicRules;
        private CCSIDEnum encoding;
        /// <summary>
        /// Defaults here differ per option (Yes for current data, No for explain, immediate write
        /// and keep dynamic); they matter for a new package since nothing overwrites them until the
        /// user edits.
        /// </summary>
        private DefaultYesNoEnum currentData = DefaultYesNoEnum.Yes;
        private string encodingCCSID = string.Empty;
        private ExplainEnum explain = ExplainEnum.No;
        private FlagEnum flag;
        private ImmedWriteEnum immedWrite = ImmedWriteEnum.No;
        private IsolationEnum isolation;
        private DefaultYesNoEnum keepDynamic = DefaultYesNoEnum.No;
        private ReoptEnumV8 reoptV8;
        private ReoptEnumV9 reoptV9;
        /// <summary>
        /// A single space rather than an empty string; InitProperties replaces it with the catalog
        /// value when loading.
        /// </summary>
        private string optHint = " ";
        private string path = string.Empty;
        private bool pathDefault;
        private ReleaseEnum release;
        private SQLErrorEnum sqlError;
        private ValidateEnum validate;
        private PlanmgmtEnum planmgmt;
        private SwitchEnum pkgSwitch;
        private RoundingEnum rounding;
        private ConcurrentAccessResolutionEnum concurrentAccessResolution;
        private AccessPathCompareEnum aPCompare;
        private AccessPathReuseEnum aPReuse;
        private DefaultYesNoEnum busTimeSensitive;
        private DefaultYesNoEnum sysTimeSensitive;
        private DefaultYesNoEnum archiveSensitive;
        private DefaultYesNoEnum descStat;
        /// <summary>
        /// V11R1 is also the fallback that InitApplicationCompatibility uses for any value other
        /// than V10R1.
        /// </summary>
        private ApplicationCompatibilityEnum applicationCompatibility = ApplicationCompatibilityEnum.V11R1;
        private string comment = string.Empty;
        private DefaultYesNoEnum aPRetainDup = DefaultYesNoEnum.Yes;
        private DefaultYesNoEnum extendedIndicator = DefaultYesNoEnum.No;
        private DefaultYesNoEnum concentrateStmt = DefaultYesNoEnum.No;

        /// <summary>
        /// Both arrays have MaxParam entries and stay null until DisableProperties allocates them;
        /// PropertyFilter, ForceReadOnly and CheckPropertyValues index them without a null check,
        /// so DisableProperties must run first.
        /// </summary>
        private bool[] bParamVisible;
        private bool[] bParamEnabled;

        #endregion

        #region === Constructors ===

        /// <summary>
        /// Constructor; Sets all properties with default values.
        /// </summary>

        public PackageZOSProperties() { }

        /// <summary>
        /// Constructor; sets information needed to determine settings for the default platform of the connection.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="connection"></param>

        public PackageZOSProperties(object form, IConnection connection)
        {
            // Form and connections.Form are kept equal here as in the Form setter; assigning
            // through Connection rather than the field is what computes the version flags, so the
            // connection must be non-null.
            owningForm = form;
            connections.Form = form;
            Connection = connection;
        }

        /// <summary>
        /// Constructor; reads the property values from the given trl.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="trl"></param>
        /// <param name="isAlter"></param>
        
        public PackageZOSProperties(object form, PackageTrl trl, bool isAlter)
            : this(form, trl.Connection)
        {
            // Chaining to the (form, connection) constructor sets the version flags before this
            // body runs; InitProperties relies on them to decide which catalog values to read and
            // which tables to build.
            this.isAlter = isAlter;
            // A package type that is neither Trigger nor Native leaves both flags false, which
            // DisableProperties treats as an ordinary bound package.
            if (trl.Type == PackageTrl.PackageType.Trigger)
            {
                isTrigger = true;
            }
            else if (trl.Type == PackageTrl.PackageType.Native)
            {
                isNativeSQL = true;
            }
            // Must come after isAlter and the type flags, because InitProperties calls
            // DisableProperties, which reads them.
            InitProperties(trl);
        }

        private PackageZOSProperties(object form, IConnection connection, string name)
            : this(form, connection)
        {
            // Runs after the chained constructor, so the version flags are already derived when
            // name is stored.
            this.name = name;
        }

        #endregion

        #region === Properties ===

        /// <summary>
        /// Hides the Form from the ObjectInspector.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public object Form
        {
            get { return owningForm; }
            set
            {
                // Both assignments are needed: ConnectionProperties keeps its own Form reference,
                // and SetPackageName and TypeV9 read owningForm.
                owningForm = value;
                connections.Form = value;
            }
        }

        /// <summary>
        /// Hides the Connection from the ObjectInspector.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public IConnection Connection
        {
            get { return connection; }
            set
            {
                // Example: a connection whose Version.Major is 10 gives isV9 and isV10 true and
                // isV11 and isV12 false. The flags are not recomputed elsewhere, so the IsV*
                // setters can later override them independently of the connection.
                connection = value;
                isV9 = connection.Version.Major >= 9;
                isV10 = connection.Version.Major >= 10;
                isV11 = connection.Version.Major >= 11;
                isV12 = connection.Version.Major >= 12;
            }
        }

        /// <summary>
        /// Hides the IsV9 from the ObjectInspector.
        /// Indicates whether the database version is V9 or higher.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public bool IsV9
        {
            // Writing this directly does not rebuild the visibility tables; DisableProperties must
            // be called afterwards for the grid to reflect the change.
            get { return isV9; }
            set { isV9 = value; }
        }

        /// <summary>
        /// Hides the IsV10 from the ObjectInspector.
        /// Indicates whether the database version is V10 or higher.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public bool IsV10
        {
            get { return isV10; }
            set { isV10 = value; }
        }

        /// <summary>
        /// Hides the IsV11 from the ObjectInspector.
        /// Indicates whether the database version is V11 or higher.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public bool IsV11
        {
            get { return isV11; }
            set { isV11 = value; }
        }

        /// <summary>
        /// Hides the IsV12 from the ObjectInspector.
        /// Indicates whether the database version is V12 or higher.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public bool IsV12
        {
            get { return isV12; }
            set { isV12 = value; }
        }

        /// <summary>
        /// Hides the IsValid from the ObjectInspector.
        /// Indicates whether the properties are valid.
        /// </summary>

        [Browsable(false)]
        [XmlIgnore]
        public bool IsValid
        {
            // Callers can check this after the trl constructor: false means the package was not
            // found and the property tables were never built.
            get { return isValid; }
            set { isValid = value; }
        }

        /// <summary>
        /// Hides the IsAlter from the ObjectInspector.
        /// Indicates whether the properties used in an alter package;
        /// otherwise the properties are used in a create package.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public bool IsAlter
        {
            get { return isAlter; }
            set { isAlter = value; }
        }

        /// <summary>
        /// Creates a Factory or return a Factory.
        /// If a Factory is not created, a new Factory will be created.
        /// The Factory will have the StatementTerminator set to the default
        /// and EnableExtendedFormat set to true.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory Factory
        {
            get
            {
                // Created once and reused, so the statement terminator from the shared settings is
                // captured at first access; later changes to that setting do not reach an existing
                // factory.
                if (factory == null)
                {
                    factory = new DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory();
                    factory.PLSettings.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.StatementTerminator,
                        DB2Settings.Instance.StatementTerminator);
                    factory.PLSettings.SetOption(DorleRia.Schema.Common.PlInterfaces.Scripter.ScripterOptionInd.EnableExtendedFormat, true);
                }
                return factory;
            }
        }

        /// <summary>
        /// Hides the PackageObject from the ObjectInspector.
        /// Gets the CNS2Package_ZOS for an alter package.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public CNS2Package_ZOS PackageObject
        {
            get { return packageObject; }
        }

        /// <summary>
        /// Hides the Name from the ObjectInspector.
        /// The Full3Part name for this package.
        /// </summary>
        
        [Browsable(false)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Hides the Location from the ObjectInspector.
        /// The location of this package.
        /// </summary>
        
        [Browsable(false)]
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Hides the Collection from the ObjectInspector.
        /// The collection of this package.
        /// </summary>
        
        [Browsable(false)]
        public string Collection
        {
            get { return collection; }
            set { collection = value; }
        }

        /// <summary>
        /// Provides connection objects configuration
        /// </summary>
        
        [Browsable(false)]
        public ConnectionProperties Connections
        {
            get { return connections; }
            set { connections = value; }
        }

        //=== User Interface Properties ===

        /// <summary>
        /// Gets or sets the Type option (V8).
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(1)]
        [GlobalizedDescription("Whether the package content is taken from a DBRM member or copied from an existing package.")]
        public ContentEnumV8 TypeV8
        {
            get { return contentTypeV8; }
            set
            {
                // The equality guard keeps SetPackageName from running, and the form from being
                // updated, when the grid reassigns the same value.
                if (contentTypeV8 != value)
                {
                    contentTypeV8 = value;
                    SetPackageName();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Type option (V9).
        /// </summary>
        [GlobalizedName("Type")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(2)]
        [GlobalizedDescription("Whether the package content is taken from a DBRM member or copied/deployed from an existing package.")]
        public ContentEnumV9 TypeV9
        {
            get { return contentTypeV9; }
            set
            {
                // Changing the V9 type resets all filtering: the connections page is hidden for
                // Deploy, both tables are dropped and rebuilt by DisableProperties from scratch,
                // and the package name is recomputed from the new content source.
                if (contentTypeV9 != value)
                {
                    contentTypeV9 = value;
                    PackageZOSEditorForm form = owningForm as PackageZOSEditorForm;
                    if (form != null)
                    {
                        form.ShowConnectionsPage = contentTypeV9 != ContentEnumV9.Deploy;
                    }
                    // Nulling both arrays makes DisableProperties allocate new ones; any
                    // refinements made earlier by CheckPropertyValues are lost until it is called
                    // again.
                    bParamVisible = bParamEnabled = null;
                    DisableProperties();
                    SetPackageName();
                }
            }
        }

        /// <summary>
        /// Gets or sets a string value that is the name of the DBRM member from which to bind the package.
        /// </summary>
        [Required]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("DBRM member name")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: MEMBER")]
        public string Member
        {
            get { return member; }
            set
            {
                // Only a real change reaches SetPackageName, which uses member as the package name
                // when the content type is Member.
                if (member != value)
                {
                    member = value;
                    SetPackageName();
                }
            }
        }

        /// <summary>
        /// Gets or sets a string value that is the package version to be bound.
        /// </summary>
        [GlobalizedName("DBRM member version")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyOrder(4)]
        [GlobalizedDescription("The package version to be rebound.")]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Gets or sets a string value that is the DBRM library name of the DBRM member.
        /// </summary>
        [GlobalizedName("DBRM library name")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: LIBRARY")]
        public string Library
        {
            get { return library; }
            set { library = value; }
        }

        /// <summary>
        /// Gets the Collection List TRL.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public ITrl CollectionList
        {
            get
            {
                // Builds the list location by appending the literal COLLECTION to the connection's
                // type location; a new TRL object is created on every read.
                return new CollectionListTrl(
                    connection.TypeTrl.Location + "COLLECTION", connection);
            }
        }

        /// <summary>
        /// Gets or sets an ITrl that is the collection from which to copy a package.
        /// </summary>
        [TrlEditor("CollectionList", TrlDisplayType.Table)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Copy from collection")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: COPY")]
        [XmlIgnore]
        public ITrl CopyCollection
        {
            get { return copyCollection; }
            set
            {
                // Choosing a different collection clears the package through the CopyPackage
                // setter, so the package name is recomputed and a package from the old collection
                // cannot remain selected.
                if (copyCollection != value)
                {
                    copyCollection = value;
                    CopyPackage = null;
                }
            }
        }

        /// <summary>
        /// Hides the CopyCollectionLocation from the ObjectInspector.
        /// Gets or sets the location of the Copy From collection.
        /// </summary>
        
        [Browsable(false)]
        public string CopyCollectionLocation { get; set; }

        /// <summary>
        /// Gets the Copy Package List TRL.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public ITrl CopyPackageList
        {
            get
            {
                // Returns null until a collection is chosen; CheckPropertyValues likewise keeps
                // CopyPackage read-only while copyCollection is null. The list path joins the type
                // location, the parser type, a slash and the encoded collection name.
                if (copyCollection != null)
                {
                    return new CollectionPackageListTrl(
                        connection.TypeTrl.Location + CollectionPackageListTrl.ParserType +
                            "/" + TrlParser.Encode(copyCollection.Parser.DatabaseObject), connection);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets an ITrl that is the package from which to copy a package.
        /// </summary>
        [TrlEditor("CopyPackageList", TrlDisplayType.Table)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Copy from package")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(7)]
        [GlobalizedDescription("Keyword: COPY")]
        [XmlIgnore]
        public ITrl CopyPackage
        {
            get { return copyPackage; }
            set
            {
                // Like TypeV8, only a real change recomputes the package name, here from the
                // selected package's database object name.
                if (copyPackage != value)
                {
                    copyPackage = value;
                    SetPackageName();
                }
            }
        }

        /// <summary>
        /// Hides the CopyPackageLocation from the ObjectInspector.
        /// Gets or sets the location of the copy from package.
        /// </summary>
        
        [Browsable(false)]
        public string CopyPackageLocation { get; set; }

        /// <summary>
        /// Gets or sets the Copy Options.
        /// </summary>
        [GlobalizedName("Options")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Keyword: OPTIONS")]
        public OptionsEnum CopyOptions
        {
            get { return copyOptions; }
            set { copyOptions = value; }
        }

        /// <summary>
        /// Gets or sets an ITrl that is the collection from which to deploy a package.
        /// </summary>
        [TrlEditor("CollectionList", TrlDisplayType.Table)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Deploy from collection")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: DEPLOY")]
        [XmlIgnore]
        public ITrl DeployCollection
        {
            get { return deployCollection; }
            set
            {
                if (deployCollection != value)
                {
                    deployCollection = value;
                    DeployPackage = null;
                }
            }
        }

        /// <summary>
        /// Hides the DeployCollectionLocation from the ObjectInspector.
        /// Gets or sets the location of the Deploy From collection.
        /// </summary>
        
        [Browsable(false)]
        public string DeployCollectionLocation { get; set; }

        /// <summary>
        /// Gets the Deploy Package List TRL.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public ITrl DeployPackageList
        {
            get
            {
                // Null until a deploy collection is chosen, matching the read-only state
                // CheckPropertyValues gives DeployPackage in that case; the path is built the same
                // way as CopyPackageList with the deploy list's parser type.
                if (deployCollection != null)
                {
                    return new DeployCollectionPackageListTrl(connection.TypeTrl.Location +
                        DeployCollectionPackageListTrl.ParserType + "/" +
                        TrlParser.Encode(deployCollection.Parser.DatabaseObject), connection);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets an ITrl that is the package from which to deploy a package.
        /// </summary>
        [TrlEditor("DeployPackageList", TrlDisplayType.Table)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Deploy from package")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(11)]
        [GlobalizedDescription("Keyword: DEPLOY")]
        [XmlIgnore]
        public ITrl DeployPackage
        {
            get { return deployPackage; }
            set
            {
                // Recomputes the package name only when the selection changes; CheckPropertyValues
                // later reads this package's version into replaceVersion.
                if (deployPackage != value)
                {
                    deployPackage = value;
                    SetPackageName();
                }
            }
        }

        /// <summary>
        /// Hides the DeployPackageLocation from the ObjectInspector.
        /// Gets or sets the location of the Deploy From package.
        /// </summary>
        
        [Browsable(false)]
        public string DeployPackageLocation { get; set; }

        /// <summary>
        /// Gets or sets the action that will be performed for this package.
        /// </summary>
        [GlobalizedName("Action")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyChange]
        [PropertyOrder(13)]
        [GlobalizedDescription("Keyword: ACTION")]
        public ActionEnum Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Gets or sets a string value that is the package version to replace.
        /// </summary>
        [GlobalizedName("Replace version")]
        [GlobalizedCategory("\t\t\tContent")]
        [PropertyOrder(14)]
        [GlobalizedDescription("Keyword: REPLVER")]
        public string ReplaceVersion
        {
            get { return replaceVersion; }
            set { replaceVersion = value; }
        }

        /// <summary>
        /// Gets the Schema List TRL.
        /// </summary>
        
        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaList
        {
            // Served straight from the connection; it backs the TrlEditor lists for Owner and
            // Qualifier.
            get { return connection.SchemaTrl; }
        }

        /// <summary>
        /// Gets or sets an ITrl that is the alternate authorization ID to use for qualifying 
        /// unqualified database object names.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.Table, false, true)]
        [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Owner")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Keyword: OWNER")]
        [XmlIgnore]
        public ITrl Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Hides the OwnerLocation from the ObjectInspector.
        /// Gets or sets the location of the owner.
        /// </summary>
        
        [Browsable(false)]
        public string OwnerLocation { get; set; }

        /// <summary>
        /// Gets or sets an ExplainEnum value that indicates whether Explain will be run for the package.
        /// </summary>
        [GlobalizedName("Explain")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: EXPLAIN")]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ExplainFilter")]
        public ExplainEnum Explain
        {
            get { return explain; }
            set
            {
                // Default is stored as No, so the getter never returns Default for a value set
                // here. Example: setting Default leaves explain equal to No. InitProperties writes
                // the field directly and can still leave Default.
                switch (value)
                {
                    case ExplainEnum.Yes:
                        explain = ExplainEnum.Yes;
                        break;
                    case ExplainEnum.Default:
                    case ExplainEnum.No:
                        explain = ExplainEnum.No;
                        break;
                    case ExplainEnum.Only:
                        explain = ExplainEnum.Only;
                        break;
                }
            }
        }
        /// <summary>
        /// Referenced by name from the EnumFilter attribute on Explain; returning false removes an
        /// enum value from the choices. Below V10 the Only value is removed, while V10 or later
        /// offers every value.
        /// </summary>
        public bool ExplainFilter(ExplainEnum explainProp)
        {
            if (!isV10)
            {
                return (explainProp != ExplainEnum.Only);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets a FlagEnum value that is the information messages to receive.
        /// </summary>
        [GlobalizedName("Message level")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: FLAG")]
        public FlagEnum Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        /// <summary>
        /// Gets or sets a bool value that determines whether the value of the PATH will be 
        /// empty when the program runs.
        /// </summary>
        [GlobalizedName("Default path")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyChange]
        [PropertyOrder(4)]
        [GlobalizedDescription("Keyword: PATHDEFAULT")]
        public bool PathDefault
        {
            get { return pathDefault; }
            set { pathDefault = value; }
        }

        /// <summary>
        /// Gets or sets the optimization hint.
        /// </summary>
        [GlobalizedName("Optimization hint")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: OPTHINT")]
        public string OptHint
        {
            get { return optHint; }
            set { optHint = value; }
        }

        /// <summary>
        /// Gets or sets the SQLErrorEnum option.
        /// </summary>
        [GlobalizedName("On SQL error")]
        [GlobalizedCategory("\t\tGeneral")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: SQLERROR")]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("SQLErrorFilter")]
        public SQLErrorEnum SQLError
        {
            get { return sqlError; }
            set { sqlError = value; }
        }
        /// <summary>
        /// Referenced by name from the EnumFilter attribute on SQLError; below V10 the Check value
        /// is not offered, and V10 or later offers all values.
        /// </summary>
        public bool SQLErrorFilter(SQLErrorEnum sqlErrorProp)
        {
            if (!isV10)
            {
                return (sqlErrorProp != SQLErrorEnum.Check);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets an ITrl that is the qualifier name to use for all unqualified names.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.Table, false, true)]
        [Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Qualifier")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Keyword: QUALIFIER")]
        [XmlIgnore]
        public ITrl Qualifier
        {
            get { return qualifier; }
            set { qualifier = value; }
        }

        /// <summary>
        /// Hides the QualifierLocation from the ObjectInspector.
        /// Gets or sets the location of the qualifier.
        /// </summary>
        
        [Browsable(false)]
        public string QualifierLocation { get; set; }

        /// <summary>
        /// Gets or sets the schemas to be searched for unqualified names in an SQL statement.
        /// </summary>
        [PropertyEditorType(typeof(PathPropertyControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Path")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: PATH")]
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Gets or sets the APCompareEnum option.
        /// </summary>
        [GlobalizedName("Access path comparison")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: APCOMPARE")]
        public AccessPathCompareEnum APCompare
        {
            get { return aPCompare; }
            set
            {
                // Only None, Warn and Error are stored; any other value leaves aPCompare unchanged
                // instead of throwing.
                switch (value)
                {
                    case AccessPathCompareEnum.None:
                        aPCompare = AccessPathCompareEnum.None;
                        break;
                    case AccessPathCompareEnum.Warn:
                        aPCompare = AccessPathCompareEnum.Warn;
                        break;
                    case AccessPathCompareEnum.Error:
                        aPCompare = AccessPathCompareEnum.Error;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the APRetainDup option.
        /// </summary>
        [GlobalizedName("Access path retain old package")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: APRETAINDUP")]
        public DefaultYesNoEnum APRetainDup
        {
            get { return aPRetainDup; }
            set
            {
                // Default is stored as Yes, so after this setter the field is always Yes or No;
                // any value outside the three cases is ignored.
                switch (value)
                {
                    case DefaultYesNoEnum.Yes:
                    case DefaultYesNoEnum.Default:
                        aPRetainDup = DefaultYesNoEnum.Yes;
                        break;
                    case DefaultYesNoEnum.No:
                        aPRetainDup = DefaultYesNoEnum.No;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the APReuse option.
        /// </summary>
        [GlobalizedName("Access path reuse")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: APREUSE")]
        public AccessPathReuseEnum APReuse
        {
            get { return aPReuse; }
            set
            {
                // Only None and Error are stored; any other AccessPathReuseEnum value is ignored
                // and the previous value kept.
                switch (value)
                {
                    case AccessPathReuseEnum.None:
                        aPReuse = AccessPathReuseEnum.None;
                        break;
                    case AccessPathReuseEnum.Error:
                        aPReuse = AccessPathReuseEnum.Error;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CurrentData option.
        /// </summary>
        [GlobalizedName("Current data")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: CURRENTDATA")]
        public DefaultYesNoEnum CurrentData
        {
            get { return currentData; }
            set
            {
                // Default collapses to Yes, the same rule as APRetainDup; other values leave
                // currentData unchanged.
                switch (value)
                {
                    case DefaultYesNoEnum.Yes:
                    case DefaultYesNoEnum.Default:
                        currentData = DefaultYesNoEnum.Yes;
                        break;
                    case DefaultYesNoEnum.No:
                        currentData = DefaultYesNoEnum.No;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ConcurrentAccessResolutionn option.
        /// </summary>
        [GlobalizedName("Concurrent access resolution")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: CONCURRENTACCESSRESOLUTION")]
        public ConcurrentAccessResolutionEnum ConcurrentAccessResolution
        {
            get { return concurrentAccessResolution; }
            set
            {
                // Each of the three known values is stored as is; anything else is ignored.
                switch (value)
                {
                    case ConcurrentAccessResolutionEnum.Blank:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.Blank;
                        break;
                    case ConcurrentAccessResolutionEnum.WaitForOutcome:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.WaitForOutcome;
                        break;
                    case ConcurrentAccessResolutionEnum.UseCurrentlyCommitted:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.UseCurrentlyCommitted;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the DBProtocol option.
        /// </summary>
        [GlobalizedName("Database protocol")]
        [GlobalizedCategory("\tBehavior")]
        [GlobalizedDescription("Keyword: DBPROTOCOL")]
        [PropertyOrder(4)]
        public DBProtocolEnum DBProtocol
        {
            // Pre-V10 form of the option; DisableProperties hides it on V10 or later through
            // NotV10, where DBProtocolV10 is shown instead.
            get { return dbProtocol; }
            set { dbProtocol = value; }
        }

        /// <summary>
        /// Gets or sets the DBProtocol option.
        /// </summary>
        [GlobalizedName("Database protocol")]
        [GlobalizedCategory("\tBehavior")]
        [GlobalizedDescription("Keyword: DBPROTOCOL")]
        [PropertyOrder(4)]
        public DBProtocolEnumV10 DBProtocolV10
        {
            // Shown only on V10 or later through OnlyV10; InitProperties does not load it from the
            // catalog, so it keeps its default when altering.
            get { return dbProtocolV10; }
            set { dbProtocolV10 = value; }
        }

        /// <summary>
        /// Gets or sets the DeferPrepare option.
        /// </summary>
        [GlobalizedName("Defer prepare")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyChange]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: DEFER, NODEFER")]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("DeferPrepareFilter")]
        public DeferPrepareEnum DeferPrepare
        {
            get { return deferPrepare; }
            set { deferPrepare = value; }
        }
        /// <summary>
        /// Referenced by name from the EnumFilter attribute on DeferPrepare; below V10 the
        /// InheritFromPlan value is not offered. CheckPropertyValues may also force deferPrepare to
        /// Yes depending on the reoptimize choice.
        /// </summary>
        public bool DeferPrepareFilter(DeferPrepareEnum deferPrepareProp)
        {
            if (!isV10)
            {
                return (deferPrepareProp != DeferPrepareEnum.InheritFromPlan);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the Degree option.
        /// </summary>
        [GlobalizedName("Degree")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: DEGREE")]
        public DegreeEnum Degree
        {
            get { return degree; }
            set { degree = value; }
        }

        /// <summary>
        /// Gets or sets the DynamicRules option.
        /// </summary>
        [GlobalizedName("Dynamic rules")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Keyword: DYNAMICRULES")]
        public DynamicRulesEnum DynamicRules
        {
            get { return dynamicRules; }
            set { dynamicRules = value; }
        }

        /// <summary>
        /// Gets or sets the encoding (CCSID) option.
        /// </summary>
        [GlobalizedName("Encoding")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyChange]
        [PropertyOrder(8)]
        [GlobalizedDescription("Keyword: ENCODING")]
        public CCSIDEnum Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        /// <summary>
        /// Gets or sets a string value that is the encoding scheme to use.
        /// </summary>
        [Required]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Encoding CCSID")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Keyword: ENCODING")]
        public string EncodingCCSID
        {
            get { return encodingCCSID; }
            set { encodingCCSID = value; }
        }

        /// <summary>
        /// Gets or sets the DefaultYesNoEnum option.
        /// </summary>
        [GlobalizedName("Recognize extended indicator variables")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Keyword: EXTENDEDINDICATOR")]
        public DefaultYesNoEnum ExtendedIndicator
        {
            get { return extendedIndicator; }
            set
            {
                // Default collapses to No here, the opposite direction from CurrentData and
                // APRetainDup; other values are ignored.
                switch (value)
                {
                    case DefaultYesNoEnum.Yes:
                        extendedIndicator = DefaultYesNoEnum.Yes;
                        break;
                    case DefaultYesNoEnum.No:
                    case DefaultYesNoEnum.Default:
                        extendedIndicator = DefaultYesNoEnum.No;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ImmedWrite option.
        /// </summary>
        [GlobalizedName("Immediate write")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: IMMEDWRITE")]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ImmedWriteFilter")]
        public ImmedWriteEnum ImmedWrite
        {
            get { return immedWrite; }
            set { immedWrite = value; }
        }
        /// <summary>
        /// Referenced by name from the EnumFilter attribute on ImmedWrite; below V10 the
        /// InheritFromPlan value is not offered.
        /// </summary>
        public bool ImmedWriteFilter(ImmedWriteEnum ImmedWrite)
        {
            if (!isV10)
            {
                return (ImmedWrite != ImmedWriteEnum.InheritFromPlan);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the Isolation option.
        /// </summary>
        [GlobalizedName("Isolation")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Keyword: ISOLATION")]
        public IsolationEnum Isolation
        {
            get { return isolation; }
            set { isolation = value; }
        }

        /// <summary>
        /// Gets or sets the DefaultYesNoEnum option.
        /// </summary>
        [GlobalizedName("Keep dynamic")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(12)]
        [GlobalizedDescription("Keyword: KEEPDYNAMIC")]
        public DefaultYesNoEnum KeepDynamic
        {
            // CheckPropertyValues can overwrite this to No and lock it when reoptimize is Always.
            get { return keepDynamic; }
            set { keepDynamic = value; }
        }

        /// <summary>
        /// Gets or sets the PlanmgmtEnum option.
        /// </summary>
        [GlobalizedName("Plan management behavior")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(13)]
        [GlobalizedDescription("Keyword: PLANMGMT")]
        public PlanmgmtEnum Planmgmt
        {
            get { return planmgmt; }
            set { planmgmt = value; }
        }

        /// <summary>
        /// Gets or sets the Release option.
        /// </summary>
        [GlobalizedName("Release")]
        [GlobalizedCategory("\tBehavior")]
        [GlobalizedDescription("Keyword: RELEASE")]
        [PropertyOrder(14)]
        [TypeConverter(typeof(EnumFilteredConverter))]
        [EnumFilter("ReleaseFilter")]
        public ReleaseEnum Release
        {
            get { return release; }
            set { release = value; }
        }
        /// <summary>
        /// Referenced by name from the EnumFilter attribute on Release; below V10 the
        /// InheritFromPlan value is not offered.
        /// </summary>
        public bool ReleaseFilter(ReleaseEnum ReleaseProp)
        {
            if (!isV10)
            {
                return (ReleaseProp != ReleaseEnum.InheritFromPlan);
            }
            return true;
        }

        /// <summary>
        /// Gets or sets the ReoptEnumV8 option.
        /// </summary>
        [GlobalizedName("Reoptimize")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyChange]
        [PropertyOrder(15)]
        [GlobalizedDescription("Keyword: REOPT")]
        public ReoptEnumV8 ReoptV8
        {
            // Only one of ReoptV8 and ReoptV9 is visible for a connection; CheckPropertyValues
            // reads whichever matches the version to set keep dynamic and defer prepare.
            get { return reoptV8; }
            set { reoptV8 = value; }
        }

        /// <summary>
        /// Gets or sets the ReoptEnumV9 option.
        /// </summary>
        [GlobalizedName("Reoptimize")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyChange]
        [PropertyOrder(15)]
        [GlobalizedDescription("Keyword: REOPT")]
        public ReoptEnumV9 ReoptV9
        {
            get { return reoptV9; }
            set { reoptV9 = value; }
        }

        /// <summary>
        /// Gets or sets the Rounding option.
        /// </summary>
        [GlobalizedName("Rounding")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(16)]
        [GlobalizedDescription("Keyword: ROUNDING")]
        public RoundingEnum Rounding
        {
            get { return rounding; }
            set { rounding = value; }
        }

        /// <summary>
        /// Gets or sets the SwitchEnum option.
        /// </summary>
        [GlobalizedName("Switch to package version")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(17)]
        [GlobalizedDescription("Keyword: SWITCH")]
        public SwitchEnum PkgSwitch
        {
            get { return pkgSwitch; }
            set { pkgSwitch = value; }
        }

        /// <summary>
        /// Gets or sets the ValidateEnum option.
        /// </summary>
        [GlobalizedName("Validate")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(18)]
        [GlobalizedDescription("Keyword: VALIDATE")]
        public ValidateEnum Validate
        {
            get { return validate; }
            set { validate = value; }
        }
        
        /// <summary>
        /// Gets or sets the ArchSensitive enum
        /// </summary>
        [GlobalizedName("Archive sensitivity")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(19)]
        [GlobalizedDescription("Keyword: ARCHIVESENSITIVE")]
        public DefaultYesNoEnum ArchTimeSensitive
        {
            get { return archiveSensitive; }
            set { archiveSensitive = value; }
        }

        /// <summary>
        /// Gets or sets the BusSensitive enum
        /// </summary>
        [GlobalizedName("Business time sensitivity")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(20)]
        [GlobalizedDescription("Keyword: BUSTIMESENSITIVE")]
        public DefaultYesNoEnum BusTimeSensitive
        {
            get { return busTimeSensitive; }
            set { busTimeSensitive = value; }
        }

        /// <summary>
        /// Gets or sets the SysSensitive enum
        /// </summary>
        [GlobalizedName("System time sensitivity")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(21)]
        [GlobalizedDescription("Keyword: SYSTIMESENSITIVE")]
        public DefaultYesNoEnum SysTimeSensitive
        {
            get { return sysTimeSensitive; }
            set { sysTimeSensitive = value; }
        }

        /// <summary>
        /// Gets or sets the DescStat enum
        /// </summary>
        [GlobalizedName("Allow DESCRIBE requests")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(22)]
        [GlobalizedDescription("Keyword: DESCSTAT")]
        public DefaultYesNoEnum DescStat
        {
            get { return descStat; }
            set { descStat = value; }
        }

        /// <summary>
        /// Gets or sets the ConcentrateStmt enum
        /// </summary>
        [GlobalizedName("Enforce statement concentration")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(23)]
        [GlobalizedDescription("Keyword: CONCENTRATESTMT")]
        public DefaultYesNoEnum ConcentrateStmt
        {
            get { return concentrateStmt; }
            set { concentrateStmt = value; }
        }

        /// <summary>
        /// Gets or sets the ApplicationCompatibility enum
        /// </summary>
        [GlobalizedName("Application compatibility")]
        [GlobalizedCategory("\tBehavior")]
        [PropertyOrder(24)]
        [GlobalizedDescription("Keyword: APPLCOMPAT")]
        public ApplicationCompatibilityEnum ApplicationCompatibility
        {
            get { return applicationCompatibility; }
            set { applicationCompatibility = value; }
        }

        /// <summary>
        /// Gets or sets the package comment.
        /// </summary>
        [GlobalizedName("Comment")]
        [GlobalizedCategory("Comment")]
        [GlobalizedDescription("Package comment.")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        #endregion

        #region === FilteredObject Overrides ===

        /// <summary>
        /// Disables filtered properties.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>

        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            // Hides a property only when its name is in PropertyDictionary and its visibility slot
            // is false; unmapped names always pass. Needs bParamVisible allocated by
            // DisableProperties, otherwise a mapped name throws NullReferenceException.
            return !(PropertyDictionary.ContainsKey(property.Name) && !bParamVisible[(int)PropertyDictionary[property.Name]]);
        }

        /// <summary>
        /// Disables filtered properties.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            // Locks a property only when its name is mapped and its enabled slot is false; like
            // PropertyFilter it needs bParamEnabled allocated first.
            return (PropertyDictionary.ContainsKey(property.Name) && !bParamEnabled[(int)PropertyDictionary[property.Name]]);
        }

        #endregion

        #region === Methods ===

        /// <summary>
        /// Checks the validity of the package properties
        /// </summary>
        public void CheckPropertyValues()
        {
            // Assigned in the create branch only; it is not read in the alter branch.
            bool isDeploy; 
            
            // visibility with respect to package type
            if (!isAlter)
            {
                bool isMember;
                bool isCopy;
                // The content type is read from whichever enum matches the version, since only one
                // Type property is visible. Below V9 there is no Deploy choice, so isDeploy is
                // always false there.
                if (!isV9)
                {
                    isMember = contentTypeV8 == ContentEnumV8.Member;
                    isCopy = contentTypeV8 == ContentEnumV8.Copy;
                    isDeploy = false;
                    // Normalizes an unset member: it becomes null when the content comes from a
                    // member and an empty string otherwise, so the same blank value is stored
                    // differently depending on the content type.
                    if (string.IsNullOrEmpty(member))
                    {
                        member = contentTypeV8 == ContentEnumV8.Member ? null : string.Empty;
                    }
                }
                else
                {
                    isMember = contentTypeV9 == ContentEnumV9.Member;
                    isCopy = contentTypeV9 == ContentEnumV9.Copy;
                    isDeploy = contentTypeV9 == ContentEnumV9.Deploy;
                    if (string.IsNullOrEmpty(member))
                    {
                        member = contentTypeV9 == ContentEnumV9.Member ? null : string.Empty;
                    }
                }
                // Member and library are shown and editable only for member content; this reverses
                // the blanket read-only on Member that DisableProperties sets in create mode.
                bParamVisible[(int)PropertyParamEnum.MemberParam] = isMember;
                bParamEnabled[(int)PropertyParamEnum.MemberParam] = isMember;
                bParamVisible[(int)PropertyParamEnum.LibraryParam] = isMember;
                bParamEnabled[(int)PropertyParamEnum.LibraryParam] = isMember;

                bParamVisible[(int)PropertyParamEnum.CopyCollectionParam] = isCopy;
                bParamEnabled[(int)PropertyParamEnum.CopyCollectionParam] = isCopy;
                bParamVisible[(int)PropertyParamEnum.CopyPackageParam] = isCopy;
                // CopyPackage stays visible but read-only until a collection is chosen, because
                // CopyPackageList returns null without one.
                bParamEnabled[(int)PropertyParamEnum.CopyPackageParam] = isCopy && copyCollection != null;
                bParamVisible[(int)PropertyParamEnum.CopyOptionsParam] = isCopy;
                bParamEnabled[(int)PropertyParamEnum.CopyOptionsParam] = isCopy;
                
                bParamVisible[(int)PropertyParamEnum.DeployCollectionParam] = isDeploy;
                bParamEnabled[(int)PropertyParamEnum.DeployCollectionParam] = isDeploy;
                
                bParamVisible[(int)PropertyParamEnum.DeployPackageParam] = isDeploy;
                // Same rule for deploy: the package picker is enabled only after a deploy
                // collection exists.
                bParamEnabled[(int)PropertyParamEnum.DeployPackageParam] = isDeploy && deployCollection != null;
                
                // visibility of action parm
                if (action == ActionEnum.Add)
                {
                    // With action Add the replace-version field is shown, and enabled unless the
                    // content is a V9+ deploy. Any other action hides and locks it.
                    bParamVisible[(int)PropertyParamEnum.ReplaceVersionParam] = true;
                    // do not allow replacing an explicit version/timestamp for a package.
                    bParamEnabled[(int)PropertyParamEnum.ReplaceVersionParam] = !(isV9 && contentTypeV9 == ContentEnumV9.Deploy);
                    // For a deploy, replace version is taken from the chosen package rather than
                    // from the user. The cast requires deployPackage to be a PackageTrl; another
                    // ITrl would throw InvalidCastException here.
                    if (isDeploy && deployPackage != null)
                    {
                        replaceVersion = ((PackageTrl)deployPackage).Version;
                    }
                }
                else
                {
                    bParamVisible[(int)PropertyParamEnum.ReplaceVersionParam] = false;
                    bParamEnabled[(int)PropertyParamEnum.ReplaceVersionParam] = false;
                }
            }
            else
            {
                // Alter mode: choosing the default path hides the explicit path. Clearing it shows
                // the path again only for packages that are neither trigger nor native SQL; for
                // those, the earlier state from DisableProperties is left as is.
                if (pathDefault)
                {
                    bParamVisible[(int)PropertyParamEnum.PathParam] = false;
                    bParamEnabled[(int)PropertyParamEnum.PathParam] = false;
                }
                else if (!isTrigger && !isNativeSQL)
                {
                    bParamVisible[(int)PropertyParamEnum.PathParam] = true;
                    bParamEnabled[(int)PropertyParamEnum.PathParam] = true;
                }
            }

            // access to keepdynamic and deffer prepare, deffer prepare and keepdynamic account for one value to connect V8 and V9. 
            if (!isAlter || (!isTrigger && !isNativeSQL))
            {
                // Example: a V8 connection with reoptV8 Once leaves keepDynamic as set but makes
                // deferPrepare Yes and read-only, even if it was No before.
                if (!isV9)
                {
                    switch (reoptV8)
                    {
                        case ReoptEnumV8.Always:
                            keepDynamic = DefaultYesNoEnum.No;
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = false;
                            deferPrepare = DeferPrepareEnum.Yes;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = false;
                            break;
                        case ReoptEnumV8.Once:
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = true;
                            deferPrepare = DeferPrepareEnum.Yes;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = false;
                            break;
                        default:
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = true;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = true;
                            break;
                    }
                }
                else
                {
                    switch (reoptV9)
                    {
                        case ReoptEnumV9.Always:
                            keepDynamic = DefaultYesNoEnum.No;
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = false;
                            deferPrepare = DeferPrepareEnum.Yes;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = false;
                            break;
                        case ReoptEnumV9.Once:
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = true;
                            deferPrepare = DeferPrepareEnum.Yes;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = false;
                            break;
                        default:
                            bParamEnabled[(int)PropertyParamEnum.KeepDynamicParam] = true;
                            bParamEnabled[(int)PropertyParamEnum.DeferPrepareParam] = true;
                            break;
                    }
                }
            }

            // CCSID text appears only when encoding is Specified, and is editable only for
            // ordinary packages. An empty string becomes null when shown and null becomes an empty
            // string when hidden, so a hidden field never holds null.
            if (encoding == CCSIDEnum.Specified)
            {
                bParamVisible[(int)PropertyParamEnum.EncodingCCSIDParam] = true;
                bParamEnabled[(int)PropertyParamEnum.EncodingCCSIDParam] = !isTrigger && !isNativeSQL;
                if (encodingCCSID == string.Empty)
                {
                    encodingCCSID = null;
                }
            }
            else
            {
                bParamVisible[(int)PropertyParamEnum.EncodingCCSIDParam] = false;
                bParamEnabled[(int)PropertyParamEnum.EncodingCCSIDParam] = false;
                if (encodingCCSID == null)
                {
                    encodingCCSID = string.Empty;
                }
            }
            // Only visibility is set; the enabled slot keeps the value DisableProperties gave it.
            bParamVisible[(int)PropertyParamEnum.ApplicationCompatibilityParam] = isV11;
        }

        /// <summary>
        /// Enables and disable the properties of the Package Properties Form
        /// </summary>
        
        public void DisableProperties()
        {
            // Arrays are allocated only when missing, so the same instances are reused across
            // calls; the TypeV9 setter nulls them to force fresh ones.
            if (bParamVisible == null)
            {
                bParamVisible = new bool[(int)PropertyParamEnum.MaxParam];
            }
            if (bParamEnabled == null)
            {
                bParamEnabled = new bool[(int)PropertyParamEnum.MaxParam];
            }
            int i;
            // Every call starts from all visible and all enabled, so the result depends only on
            // the current flags and content type, not on earlier calls or on CheckPropertyValues.
            for (i = 0; i < (int)PropertyParamEnum.MaxParam; ++i)
            {
                bParamVisible[i] = true;
                bParamEnabled[i] = true;
            }
            PropertyParamEnum[] onlyDisable;
            // Picks the opposite generation's list: V9 or later hides the V8-only options,
            // anything earlier hides the V9-only ones.
            onlyDisable = isV9 ? OnlyV8 : OnlyV9;
            for (i = 0; i < onlyDisable.Length; ++i)
            {
                bParamVisible[(int)onlyDisable[i]] = false;
                bParamEnabled[(int)onlyDisable[i]] = false;
            }
            // Below V10 the V10-only options are hidden; from V10 the old protocol option is
            // hidden instead.
            if (!isV10)
            {
                onlyDisable = OnlyV10;
                for (i = 0; i < onlyDisable.Length; ++i)
                {
                    bParamVisible[(int)onlyDisable[i]] = false;
                    bParamEnabled[(int)onlyDisable[i]] = false;
                }
            }
            else
            {
                onlyDisable = NotV10;
                for (i = 0; i < onlyDisable.Length; ++i)
                {
                    bParamVisible[(int)onlyDisable[i]] = false;
                    bParamEnabled[(int)onlyDisable[i]] = false;
                }
            }
            if (!IsV11)
            {
                onlyDisable = OnlyV11;
                for (i = 0; i < onlyDisable.Length; ++i)
                {
                    bParamVisible[(int)onlyDisable[i]] = false;
                    bParamEnabled[(int)onlyDisable[i]] = false;
                }
            }
            // Example for a V10 connection creating from a member: V8-only and DBProtocol are
            // hidden, the V11 and V12 lists are hidden, and NotBindVisible then hides PathDefault,
            // Planmgmt, PkgSwitch, Version and APRetainDup.
            if (!IsV12)
            {
                onlyDisable = OnlyV12;
                for (i = 0; i < onlyDisable.Length; ++i)
                {
                    bParamVisible[(int)onlyDisable[i]] = false;
                    bParamEnabled[(int)onlyDisable[i]] = false;
                }
            }
            // Alter mode: member, library and version become read-only but stay visible, the
            // content-source options are hidden, and trigger or native packages get their extra
            // read-only list.
            if (isAlter)
            {
                bParamEnabled[(int)PropertyParamEnum.MemberParam] = false;
                bParamEnabled[(int)PropertyParamEnum.LibraryParam] = false;
                bParamEnabled[(int)PropertyParamEnum.VersionParam] = false;
                for (i = 0; i < NotRebindVisible.Length; ++i)
                {
                    bParamVisible[(int)NotRebindVisible[i]] = false;
                    bParamEnabled[(int)NotRebindVisible[i]] = false;
                }
                PropertyParamEnum[] notForRebind = null;
                if (isTrigger)
                {
                    notForRebind = NotForRebindTrigger;
                }
                else if (isNativeSQL)
                {
                    notForRebind = NotForRebindNativeSQL;
                }
                if (notForRebind != null)
                {
                    for (i = 0; i < notForRebind.Length; ++i)
                    {
                        bParamEnabled[(int)notForRebind[i]] = false;
                    }
                }
                // Native SQL packages additionally hide plan management and switch, which
                // NotForRebindNativeSQL only disabled.
                if (isNativeSQL)
                {
                    bParamVisible[(int)PropertyParamEnum.PlanmgmtParam] = false;
                    bParamVisible[(int)PropertyParamEnum.SwitchParam] = false;
                }
            }
            else
            {
                // Create mode: Member starts read-only here, and CheckPropertyValues enables it
                // again when the content type is Member.
                bParamEnabled[(int)PropertyParamEnum.MemberParam] = false;
                PropertyParamEnum[] notForBind;
                // Deploy content on V9 or later hides the wider NotBindDeploy list; every other
                // create case hides the shorter NotBindVisible list.
                notForBind = isV9 && contentTypeV9 == ContentEnumV9.Deploy ? NotBindDeploy : NotBindVisible;
                for (i = 0; i < notForBind.Length; ++i)
                {
                    bParamVisible[(int)notForBind[i]] = false;
                    bParamEnabled[(int)notForBind[i]] = false;
                }
            }
        }

        /// <summary>
        /// Loads the current settings of an existing package from the catalog into the fields,
        /// mapping each catalog indicator to the matching grid enum. It runs only from the trl
        /// constructor, after the version and type flags are set.
        /// </summary>
        private void InitProperties(PackageTrl trl)
        {
            // Loading an existing package always uses Replace; collection and name come from the
            // trl's schema and object segments.
            action = ActionEnum.Replace;
            collection = trl.Parser.Schema;
            name = trl.Parser.DatabaseObject;
            CNS2Package_ZOS cnsPackageZOS = null;
            DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory xfactory = Factory;
            // A non-transactional connection is taken and rolled back first; it is released in the
            // finally block whether or not the lookup throws.
            IDbConnection dbConn = connection.DbWithoutTransaction();
            connection.RollbackConnection(dbConn);
            PackageZOSEditorForm editorForm = owningForm as PackageZOSEditorForm;
            NodeId nodeId = CNSScripterAdapter.GetCnsIdentifier(trl);
            try
            {
                xfactory.SetConnection(dbConn, false);
                // A missing object raises UnableToFindSqlObjectException, which is caught so
                // cnsPackageZOS stays null and the check below handles it; other exceptions still
                // propagate after the release.
                cnsPackageZOS = (CNS2Package_ZOS)xfactory.GetNode(nodeId, false);
            }
            catch (DorleRia.Schema.Common.Pl.UnableToFindSqlObjectException)
            {
            }
            finally
            {
                connection.Release(dbConn);
            }
            // On failure the method returns before DisableProperties, so the visibility arrays are
            // never allocated and isValid tells the caller the object is unusable.
            if (cnsPackageZOS == null)
            {
                isValid = false;
                return;
            }
            // Only alter mode keeps the catalog object for later use through PackageObject.
            if (isAlter)
            {
                packageObject = cnsPackageZOS;
            }
            // Tables are built here, before any field is loaded; CheckPropertyValues must still
            // run later to apply content, reoptimize and encoding rules.
            DisableProperties();
            // Owner is copied only for alter, while qualifier is copied in both modes. Each is
            // wrapped in a SchemaTrl whose path joins the schema base trl, the encoded word
            // SCHEMA, a fixed literal segment and the encoded name.
            if (!string.IsNullOrEmpty(cnsPackageZOS.Owner) && isAlter)
            {
                owner = new SchemaTrl(connection.SchemaTrl.Parser.BaseTrl + 
                    "/" + TrlParser.Encode("SCHEMA") +
                    "/QUEST_SCHEMA_PLACE_HOLDER/" +
                    TrlParser.Encode(cnsPackageZOS.Owner), connection);
            }
            if (!string.IsNullOrEmpty(cnsPackageZOS.Qualifier))
            {
                qualifier = new SchemaTrl(connection.SchemaTrl.Parser.BaseTrl + 
                    "/" + TrlParser.Encode("SCHEMA") + 
                    "/QUEST_SCHEMA_PLACE_HOLDER/" +
                    TrlParser.Encode(cnsPackageZOS.Qualifier ), connection);
            }
            // location and library are written to fields directly, but Member goes through its
            // setter, so SetPackageName runs and may rewrite name and the form's package name
            // according to the current content type.
            location = cnsPackageZOS.Location;
            Member = name;
            library = cnsPackageZOS.Library;
            if (isAlter)
            {
                version = cnsPackageZOS.Version;
            }
            // A CCSID of 0 means no encoding was specified. Any other value selects Specified and
            // stores the number as text, e.g. 1208 becomes the string "1208".
            if (cnsPackageZOS.CCSID == 0)
            {
                encoding = CCSIDEnum.Default;
            }
            else
            {
                encoding = CCSIDEnum.Specified;
                encodingCCSID = cnsPackageZOS.CCSID.ToString();
            }
            // Boolean catalog flags map straight to Yes or No; these never yield Default.
            currentData = cnsPackageZOS.CurrentData ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
            // Indicator values outside the listed cases leave dbProtocol and deferPrepare at their
            // previous values, since these switches have no default branch.
            switch (cnsPackageZOS.DBProtocolDRDA)
            {
                case DB2ZOSEnvironment.DBProtocolInd.DRDA:
                    dbProtocol = DBProtocolEnum.DRDA;
                    break;
                case DB2ZOSEnvironment.DBProtocolInd.PRIVATE:
                    dbProtocol = DBProtocolEnum.Private;
                    break;
                case DB2ZOSEnvironment.DBProtocolInd.NOT_SPECIFIED:
                    dbProtocol = DBProtocolEnum.Default;
                    break;
            }
            switch (cnsPackageZOS.DeferedPrep)
            {
                case DB2ZOSEnvironment.DeferPrepareInd.DEFER:
                    deferPrepare = DeferPrepareEnum.Yes;
                    break;
                case DB2ZOSEnvironment.DeferPrepareInd.NODEFER:
                    deferPrepare = DeferPrepareEnum.No;
                    break;
                case DB2ZOSEnvironment.DeferPrepareInd.INHERITFROMPLAN:
                    deferPrepare = DeferPrepareEnum.InheritFromPlan;
                    break;
                case DB2ZOSEnvironment.DeferPrepareInd.NOT_SPECIFIED:
                    deferPrepare = DeferPrepareEnum.Default;
                    break;
            }
            // Only the character '1' maps to Default; any other degree character maps to Any.
            degree = cnsPackageZOS.Degree == '1' ? DegreeEnum.Default : DegreeEnum.Any;
            // The field is written directly, so an unrecognized indicator can leave Default here,
            // a value the Explain setter would turn into No.
            switch (cnsPackageZOS.Explained)
            {
                case ExplainInd.YES:
                    explain = ExplainEnum.Yes;
                    break;
                case ExplainInd.NO:
                    explain = ExplainEnum.No;
                    break;
                case ExplainInd.ONLY:
                    explain = ExplainEnum.Only;
                    break;
                default:
                    explain = ExplainEnum.Default;
                    break;
            }
            keepDynamic = cnsPackageZOS.KeepDynamic ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
            // Both values are copied as returned, so a null from the catalog replaces the non-null
            // defaults of these fields.
            optHint = cnsPackageZOS.OptHint;
            path = cnsPackageZOS.FuncPath;
            switch (cnsPackageZOS.ReleaseAtCommit)
            {
                case DB2ZOSEnvironment.ReleaseInd.COMMIT:
                    release = ReleaseEnum.Commit;
                    break;
                case DB2ZOSEnvironment.ReleaseInd.DEALLOCATE:
                    release = ReleaseEnum.Deallocate;
                    break;
                case DB2ZOSEnvironment.ReleaseInd.INHERITFROMPLAN:
                    release = ReleaseEnum.InheritFromPlan;
                    break;
                case DB2ZOSEnvironment.ReleaseInd.NOT_SPECIFIED:
                    release = ReleaseEnum.Default;
                    break;
            }
            validate = cnsPackageZOS.ValidateOnBind ? ValidateEnum.Yes : ValidateEnum.No;
            // The helpers below each map one catalog indicator to a field, with their own
            // fallbacks for unknown values.
            InitDynamicRules(cnsPackageZOS.DynamicRules);
            InitImmedWrite(cnsPackageZOS.ImmediateWrite);
            InitIsolation(cnsPackageZOS.Isolation);
            InitReopt(cnsPackageZOS.Reopt);
            // Rounding is read only on V9 or later, matching the OnlyV9 list that hides it on
            // older versions.
            if (isV9)
            {
                InitRounding(cnsPackageZOS.Roundings);
            }
            // The V10 options are loaded only on V10 or later. Access path comparison is not read
            // from the catalog; it is always reset to None.
            if (isV10)
            {
                switch (cnsPackageZOS.ConcurrAccessRes)
                {
                    case CNS2Package_ZOS.ConcurrentAccessResolution.USE:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.UseCurrentlyCommitted;
                        break;
                    case CNS2Package_ZOS.ConcurrentAccessResolution.WAIT:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.WaitForOutcome;
                        break;
                    default:
                        concurrentAccessResolution = ConcurrentAccessResolutionEnum.Blank;
                        break;
                }
                aPCompare = AccessPathCompareEnum.None;
                aPRetainDup = cnsPackageZOS.APRetainDup ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
                aPReuse = cnsPackageZOS.APReuse == CNS2Package_ZOS.AccessPathReuse.ERROR ? AccessPathReuseEnum.Error : AccessPathReuseEnum.None;
                extendedIndicator = cnsPackageZOS.ExtendedIndicator ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
            }
            // The V11 and V12 options go through their property setters, which store the value
            // unchanged.
            if (IsV11)
            {
                ArchTimeSensitive = cnsPackageZOS.ArchTimeSensitive ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
                BusTimeSensitive = cnsPackageZOS.BusTimeSensitive ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
                SysTimeSensitive = cnsPackageZOS.SysTimeSensitive ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
                DescStat = cnsPackageZOS.DescStat ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
            }
            if (IsV12)
            {
                ConcentrateStmt = cnsPackageZOS.ConcStmt ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;
            }
            InitApplicationCompatibility(cnsPackageZOS.ApplicationCompatibility);
            // Connection selections need the editor form to map environments to connection types,
            // so without one the connections object keeps its defaults.
            if (editorForm != null)
            {
                InitConnections(cnsPackageZOS.Environments, editorForm);
            }
            // A null comment from the catalog leaves the initial empty string in place.
            if (cnsPackageZOS.Comments != null)
            {
                comment = cnsPackageZOS.Comments;
            }
        }

        /// <summary>
        /// Turns the catalog's per-environment enable records into the form's enable mode and
        /// selected connections. A first pass picks the mode, the form is told about it, and a
        /// second pass marks the environments that match that mode.
        /// </summary>
        private void InitConnections(IList<DB2ZOSEnvironment> envValues, PackageZOSEditorForm editorForm)
        {
            PackageZOSEditorForm.EnableButtonIndex index = PackageZOSEditorForm.EnableButtonIndex.EnableAll;
            int altEnableCount = 0;
            // determine which button should appear selected.
            int altDisableCount = 0;
            // The first environment of known kind that lists explicit connections decides the mode
            // from its Enabled flag and ends the scan. Environments without connections only add
            // to the enabled or disabled counts.
            if (envValues != null && envValues.Count > 0)
            {
                foreach (DB2ZOSEnvironment env in envValues)
                {
                    if (env.Id == DB2ZOSEnvironment.EnvironmentInd.Unknown)
                    {
                        continue;
                    }
                    //If there is something in the array and it has values of itself, then set the Button to Enable or Disable the selection
                    if (env.Connections != null && env.Connections.Count > 0)
                    {
                        if (env.Enabled)
                        {
                            index = PackageZOSEditorForm.EnableButtonIndex.EnableSelected;
                        }
                        else
                        {
                            index = PackageZOSEditorForm.EnableButtonIndex.DisableSelected;
                        }
                        break;
                    }
                    if (env.Enabled)
                    {
                        ++altEnableCount;
                    }
                    else
                    {
                        ++altDisableCount;
                    }
                }
                // if index has not been set, the none of the environments has value which means user either wants to have
                // the entire package enabled like traditional, so set the buttons to enable all or disable all whichever has
                // the majority.
                if (index == PackageZOSEditorForm.EnableButtonIndex.EnableAll && altDisableCount + altEnableCount > 0)
                {
                    if (altEnableCount > 0 && (altDisableCount == 0 || altDisableCount >= altEnableCount))
                    {
                        index = PackageZOSEditorForm.EnableButtonIndex.EnableSelected;
                    }
                    else
                    {
                        index = PackageZOSEditorForm.EnableButtonIndex.DisableSelected;
                    }
                }
            }
            // The form is updated in every case, including EnableAll when envValues is null, empty
            // or holds only unknown entries.
            editorForm.SetConnEnable(index);
            // select the buttons based on the selection
            if (index == PackageZOSEditorForm.EnableButtonIndex.EnableSelected)
            {
                connections.EnableAction = ConnectionProperties.EnableActionEnum.EnableSelected;
            }
            else if (index == PackageZOSEditorForm.EnableButtonIndex.DisableSelected)
            {
                connections.EnableAction = ConnectionProperties.EnableActionEnum.DisableSelected;
            }
            
            // only look for the exceptions as all the values are already decided and no values means select all or deselect all.
            if (envValues != null && envValues.Count > 0)
            {
                foreach (DB2ZOSEnvironment env in envValues)
                {
                    if (env.Id == DB2ZOSEnvironment.EnvironmentInd.Unknown)
                    {
                        continue;
                    }
                    //There are some specific exceptions that need to be handled, If Enabled and search result is for enabling the structure or
                    //If Disabled and the search result is for disabling the structure
                    if ((index == PackageZOSEditorForm.EnableButtonIndex.EnableSelected && env.Enabled) || (index == PackageZOSEditorForm.EnableButtonIndex.DisableSelected && !env.Enabled))
                    {
                        //Get the Generic Environment
                        ConnectionTypeEnum constValue = editorForm.SetSelectedConnection(env.Id);
                        connections.SetSelected(constValue, true);
                        if (env.Connections != null && env.Connections.Count > 0)
                        {
                            connections.SetNames(constValue, env.Connections);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each known dynamic rules indicator maps to its enum counterpart; any other value,
        /// including unset, becomes Default.
        /// </summary>
        private void InitDynamicRules(DynamicRulesInd CNSDynamicRules)
        {
            switch (CNSDynamicRules)
            {
                case DynamicRulesInd.BIND:
                    dynamicRules = DynamicRulesEnum.Bind;
                    break;
                case DynamicRulesInd.DEFINEBIND:
                    dynamicRules = DynamicRulesEnum.DefineBind;
                    break;
                case DynamicRulesInd.DEFINERUN:
                    dynamicRules = DynamicRulesEnum.DefineRun;
                    break;
                case DynamicRulesInd.INVOKEBIND:
                    dynamicRules = DynamicRulesEnum.InvokeBind;
                    break;
                case DynamicRulesInd.INVOKERUN:
                    dynamicRules = DynamicRulesEnum.InvokeRun;
                    break;
                case DynamicRulesInd.RUN:
                    dynamicRules = DynamicRulesEnum.Run;
                    break;
                default:
                    dynamicRules = DynamicRulesEnum.Default;
                    break;
            }
        }

        /// <summary>
        /// Unrecognized immediate write indicators fall back to No, the same value the field starts
        /// with.
        /// </summary>
        private void InitImmedWrite(ImmedWriteInd CNSImmedWrite)
        {
            switch (CNSImmedWrite)
            {
                case ImmedWriteInd.NO:
                    immedWrite = ImmedWriteEnum.No;
                    break;
                case ImmedWriteInd.PH1:
                    immedWrite = ImmedWriteEnum.PH1;
                    break;
                case ImmedWriteInd.YES:
                    immedWrite = ImmedWriteEnum.Yes;
                    break;
                case ImmedWriteInd.INHERITFROMPLAN:
                    immedWrite = ImmedWriteEnum.InheritFromPlan;
                    break;
                default:
                    immedWrite = ImmedWriteEnum.No;
                    break;
            }
        }

        /// <summary>
        /// NOT_SPECIFIED maps to Default, while any indicator not listed falls to NC rather than
        /// Default.
        /// </summary>
        private void InitIsolation(IsolationInd CNSIsolation)
        {
            switch (CNSIsolation)
            {
                case IsolationInd.NOT_SPECIFIED:
                    isolation = IsolationEnum.Default;
                    break;
                case IsolationInd.CS:
                    isolation = IsolationEnum.CS;
                    break;
                case IsolationInd.RR:
                    isolation = IsolationEnum.RR;
                    break;
                case IsolationInd.RS:
                    isolation = IsolationEnum.RS;
                    break;
                case IsolationInd.UR:
                    isolation = IsolationEnum.UR;
                    break;
                default:
                    isolation = IsolationEnum.NC;
                    break;
            }
        }

        /// <summary>
        /// Both version fields are updated together so whichever Reopt property is visible shows
        /// the catalog value. AUTO sets only reoptV9, leaving reoptV8 unchanged, and an unlisted
        /// indicator changes neither.
        /// </summary>
        private void InitReopt(ReoptVarInd CNSReopt)
        {
            switch (CNSReopt)
            {
                case ReoptVarInd.ALWAYS:
                    reoptV8 = ReoptEnumV8.Always;
                    reoptV9 = ReoptEnumV9.Always;
                    break;
                case ReoptVarInd.NONE:
                    reoptV8 = ReoptEnumV8.None;
                    reoptV9 = ReoptEnumV9.None;
                    break;
                case ReoptVarInd.ONCE:
                    reoptV8 = ReoptEnumV8.Once;
                    reoptV9 = ReoptEnumV9.Once;
                    break;
                case ReoptVarInd.AUTO:
                    reoptV9 = ReoptEnumV9.Auto;
                    break;
            }
        }

        /// <summary>
        /// Both the NULL indicator and any unlisted value map to Default.
        /// </summary>
        private void InitRounding(DorleRia.Schema.DB2.DBModel.Rounding CNSRounding)
        {
            switch (CNSRounding)
            {
                case DorleRia.Schema.DB2.DBModel.Rounding.CEILING:
                    rounding = RoundingEnum.Ceiling;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.DOWN:
                    rounding = RoundingEnum.Down;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.FLOOR:
                    rounding = RoundingEnum.Floor;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.HALF_DOWN:
                    rounding = RoundingEnum.HalfDown;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.HALF_EVEN:
                    rounding = RoundingEnum.HalfEven;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.HALF_UP:
                    rounding = RoundingEnum.HalfUp;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.UP:
                    rounding = RoundingEnum.Up;
                    break;
                case DorleRia.Schema.DB2.DBModel.Rounding.NULL:
                    rounding = RoundingEnum.Default;
                    break;
                default:
                    rounding = RoundingEnum.Default;
                    break;
            }
        }

        /// <summary>
        /// Derives the package name from the active content source: the member name for member
        /// content, otherwise the chosen copy or deploy package's object name. If no source is set
        /// the name stays empty. The result is pushed to an editor form whenever the owner is one.
        /// </summary>
        private void SetPackageName()
        {
            name = string.Empty;
            // Below V9 any type other than Member uses the copy package, without checking for Copy
            // explicitly; on V9 or later the type is matched against Copy and Deploy separately.
            if (!isV9)
            {
                if (contentTypeV8 == ContentEnumV8.Member)
                {
                    name = member;
                }
                else if (copyPackage != null)
                {
                    name = copyPackage.Parser.DatabaseObject;
                }
            }
            else
            {
                if (contentTypeV9 == ContentEnumV9.Member)
                {
                    name = member;
                }
                else if (contentTypeV9 == ContentEnumV9.Copy && copyPackage != null)
                {
                    name = copyPackage.Parser.DatabaseObject;
                }
                else if (contentTypeV9 == ContentEnumV9.Deploy && deployPackage != null)
                {
                    name = deployPackage.Parser.DatabaseObject;
                }
            }
            if (owningForm is PackageZOSEditorForm)
            {
                ((PackageZOSEditorForm)owningForm).PackageName = name;
            }
        }

        /// <summary>
        /// Only V10R1 is kept as is; V11R1 and every other indicator map to V11R1, so later levels
        /// collapse to that value.
        /// </summary>
        private void InitApplicationCompatibility(ApplicationCompatibilityInd CNSApplicationCompatibility)
        {
            switch (CNSApplicationCompatibility)
            {
                case ApplicationCompatibilityInd.V10R1:
                    applicationCompatibility = ApplicationCompatibilityEnum.V10R1;
                    break;
                case ApplicationCompatibilityInd.V11R1:
                    applicationCompatibility = ApplicationCompatibilityEnum.V11R1;
                    break;
                default:
                    applicationCompatibility = ApplicationCompatibilityEnum.V11R1;
                    break;
            }
        }

        #endregion
    }
}
