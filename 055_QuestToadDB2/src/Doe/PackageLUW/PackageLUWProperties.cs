/*
 * Holds the bind and rebind options of a DB2 LUW package as a property-grid object, and fills them
 * from an existing package read over the current connection. The usual path is the constructor
 * that takes a PackageTrl. It sets Connection, which records the server version and puts
 * placeholder optimization-profile trls in place. It then calls InitProperties, which fetches the
 * package node through the scripter factory and turns each package attribute into an editor enum
 * or trl with the private xlate helpers. PropertyFilter hides rows by server version and by
 * current values, and ForceReadOnly locks rows in alter mode. Members that read connection need it
 * set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Xml.Serialization;

using AG = Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.Compare;
using Quest.Toad.DB2.Doe.PackageZOS;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.Compare.Adapter;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using DorleRia.Schema.Common.PlInterfaces.Scripter;

namespace Quest.Toad.DB2.Doe.PackageLUW
{
	/// <summary>
	/// Grid model for one package; the PropertyFilter and ForceReadOnly overrides decide row
	/// visibility and editability, and each Trl-valued property is paired with a string Location
	/// property.
	/// </summary>
	public sealed class PackageLUWProperties : FilteredObject, System.ICloneable
	{
		/// <summary>
		/// Starts true and is cleared by InitProperties only when the package node cannot be
		/// loaded; callers read it through IsValid to tell whether the other fields came from a
		/// real package.
		/// </summary>
		private bool isValid = true;
		/// <summary>
		/// Static, so every instance shares the one Sql object that SchemaList builds on first use
		/// and attaches to each new schema SqlTrl.
		/// </summary>
		private static Sql schemaSql;
		/// <summary>
		/// Built lazily by SchemaList and kept per instance; later reads only invalidate its cache.
		/// </summary>
		private Quest.Toad.Trl.SqlTrl schemaListTrl;
		private Quest.Toad.Trl.SqlTrl transformGroupListTrl;
		/// <summary>
		/// Opaque owner reference; SetPackageName uses it only when it is a PackageLUWEditorForm,
		/// and other types are ignored.
		/// </summary>
		private object owningForm;
		private IConnection connection;
		/// <summary>
		/// Copied from connection.Version in the Connection setter; PropertyFilter treats null as
		/// "hide every version-gated row".
		/// </summary>
		private DatabaseVersion dbVersion;
		private DB2Scripter.Factory factory;
		/// <summary>
		/// Assigned only by InitProperties in alter mode after the package node was found, so it is
		/// null when creating or when loading failed.
		/// </summary>
		private CNS2Package_UDB packageObject;
		/// <summary>
		/// Drives create versus alter behaviour: InitProperties takes the name and owner from the
		/// existing package only in alter mode, and ForceReadOnly locks Action when it is set.
		/// </summary>
		private bool isAlter;
		private string collection;
		private string name = string.Empty;
		private string bindFile = string.Empty;
		private string msgFile = string.Empty;
		private string version = string.Empty;
		private ActionEnum action;
		private BlockingEnum blocking;
		private DateTimeEnum dateTime;
		/// <summary>
		/// Degree and federated asynchrony are free-text values that start at GlobalString.Default
		/// rather than empty, matching what InitProperties writes when the package has no
		/// asynchrony value.
		/// </summary>
		private string degree = GlobalString.Default;
		private DynamicRulesEnum dynamicRules;
		private ExplainEnum explain;
		private ExplainEnum explSnap;
		private DefaultYesNoEnum federated;
		private string federatedAsync = GlobalString.Default;
		private string path = string.Empty;
		private DefaultYesNoEnum insert;
		private IsolationEnum isolation;
		private OptProfileEnum optProfile;
		/// <summary>
		/// When no profile is specified these hold placeholder trls made by DummyTrl instead of
		/// null; the OptimizationProfile setter swaps between placeholder and null.
		/// </summary>
		private ITrl optProfileSchema;
		private ITrl optProfileName;
		/// <summary>
		/// Owner, qualifier and transform group are trls that cannot be serialized, so each has a
		/// companion Location string that the public setters keep in step.
		/// </summary>
		private ITrl owner;
		private string ownerLocation;
		private ITrl qualifier;
		private string qualifierLocation;
		private QueryOptEnum queryOptimization;
		private ReoptEnum reopt;
		private SQLErrorEnum sqlError;
		private DefaultYesNoEnum sqlWarn;
		private DefaultYesNoEnum staticReadonly;
		private ValidateEnum validate;
		private ITrl transformGroup;
		private string transformGroupLocation;
		private ResolveEnum resolve;
		private DefaultYesNoEnum apreuse;
		private ConcurrentAccessResolutionEnum concurrAccessResolution;

        private string comment = string.Empty;

		[Browsable(false), XmlIgnore]
		public object Form {
			get {
				return owningForm;
			}
			set {
				owningForm = value;
			}
		}

		[Browsable(false), XmlIgnore]
		public IConnection Connection {
			get {
				return connection;
			}
			set {
				connection = value;
				// Cleared first so that assigning null also drops the old version, which makes
				// PropertyFilter hide all version-gated rows.
				dbVersion = null;
				if (connection != null)
				{
					dbVersion = connection.Version;

					// Without a specified profile, empty profile trls get placeholders; existing
					// non-null trls are left alone.
					if (optProfile == OptProfileEnum.None)
					{
						if (optProfileSchema == null)
						{
							optProfileSchema = DummyTrl;
						}
						if (optProfileName == null)
						{
							optProfileName = DummyTrl;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a new BaseTrl from connection.TypeTrlPath on every read, so it needs a non-null
		/// connection. The OptimizationProfile setter spots placeholders by comparing with a fresh
		/// instance through Equals.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public ITrl DummyTrl {
			get {
				return new BaseTrl(connection.TypeTrlPath);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool IsValid {
			get {
				return isValid;
			}
			set {
				isValid = value;
			}
		}

		[Browsable(false), XmlIgnore]
		public bool IsAlter {
			get {
				return isAlter;
			}
			set {
				isAlter = value;
			}
		}

		[Browsable(false), XmlIgnore]
		public DB2Scripter.Factory Factory {
			get {
				// Created on first access with the statement terminator from DB2Settings and
				// orphan-privilege scripting turned on; InitProperties uses this same instance to
				// fetch the package.
				if (factory == null)
				{
					factory = new DB2Scripter.Factory();
					factory.PLSettings.SetOption(ScripterOptionInd.Terminator, DB2Settings.Instance.StatementTerminator);
					factory.PLSettings.SetOption(ScripterOptionInd.ShowOrphanPrivileges, true);
				}
				return factory;
			}
		}

		/// <summary>
		/// Read-only to callers; see packageObject for when it is set.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public CNS2Package_UDB PackageObject {
			get {
				return packageObject;
			}
		}

		[Browsable(false)]
		public string Collection {
			get {
				return collection;
			}
			set {
				collection = value;
			}
		}

		[Browsable(false)]
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		[Browsable(false)]
		public string BindFile {
			get {
				return bindFile;
			}
			set {
				bindFile = value;
			}
		}

		[Browsable(false)]
		public string MessageFile {
			get {
				return msgFile;
			}
			set {
				msgFile = value;
			}
		}

		public string GetBindFile()
		{
			string rc = bindFile;
			if (!string.IsNullOrEmpty(rc) && !rc.EndsWith(".bnd", System.StringComparison.InvariantCultureIgnoreCase))
			{
				// The file name starts just after the last backslash, or at index 0 when there is
				// none.
				int pos = rc.LastIndexOf('\\');
				if (pos < 0)
				{
					pos = 0;
				}
				else
				{
					++pos;
				}
				//add at to allow special characters in bind path/member name
				if (rc.Length > pos && rc[pos] != '@')
				{
					// Reached only when a character follows the last backslash and it is not
					// already '@', so a second call adds no second '@' and a path ending in a
					// backslash is returned unchanged.
					rc = rc.Insert(pos, "@");
				}
			}
			return rc;
		}

		public string GetDefaultPkgName()
		{
			string rc = string.Empty;
			if (!string.IsNullOrEmpty(bindFile))
			{
				int pos = bindFile.LastIndexOf('\\');
				if (pos < 0)
				{
					pos = 0;
				}
				else
				{
					++pos;
				}
				int endpos = bindFile.LastIndexOf('.');
				// A dot that comes before the file-name part, as in "C:\my.dir\PKG", is not an
				// extension, so the name runs to the end of the string.
				if (endpos < pos)
				{
					endpos = bindFile.Length;
				}
				rc = bindFile.Substring(pos, endpos-pos);
				//trim off at to get the name right
				if (rc.StartsWith("@"))
				{
					rc = rc.Substring(1);
				}
			}
			return rc;
		}

		[Browsable(false), XmlIgnore]
		public ITrl UserList
		{
			get
			{
				// A new UserListTrl on each read; Owner's TrlEditor names this property as its
				// source of choices.
				return new UserListTrl(connection);
			}
		}

		[Browsable(false), XmlIgnore]
		public ITrl SchemaList
		{
			get
			{
				// The first read builds a trl under the connection's PKGQUALIFIERS location using
				// the schema placeholder; later reads reuse it and only invalidate its cache, so
				// each open of the Qualifier editor queries again.
				if (schemaListTrl == null)
				{
					//This is unusual in that it will use any connection (SVT) but the QUEST_SCHEMA_PLACE_HOLDER lexer
					//is required by the CachedTrl to avoid each connection creating its own trl.
					string location = Connection.TypeTrl.Location + "PKGQUALIFIERS/" + Constants.QUEST_SCHEMA_PLACE_HOLDER;
					schemaListTrl = new SqlTrl(location, Connection);
					// The shared query lists distinct, right-trimmed schema names from
					// syscat.schemata, leaving out those starting with SYS, and reads uncommitted
					// data.
					if (schemaSql == null)
					{
                        schemaSql = new Sql(typeof(SqlTrl), "ListQualifierSchemasForPackages", "List Qualifier Schemas for Packages",
                        "SELECT Distinct SYSIBM.RTRIM(SchemaName) from syscat.schemata WHERE SchemaName NOT LIKE('SYS%') ORDER BY 1 FOR FETCH ONLY WITH UR", "DB2", "8.1");
					}
					schemaListTrl.Sql = schemaSql;
					schemaListTrl.Description = Global.GetString("Qualifier schemas");
				}
				else
				{
					schemaListTrl.InvalidateCache();
				}
				return schemaListTrl;
			}
		}

		/// <summary>
		/// PropertyFilter shows ReplaceVersion only while this is Replace, and ForceReadOnly locks
		/// it in alter mode.
		/// </summary>
		[GlobalizedName("Action")]
		[GlobalizedCategory("\t\t\t\tContent")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.ACTION)]
		public ActionEnum Action {
			get {
				return action;
			}
			set {
				action = value;
			}
		}

		/// <summary>
		/// Shown only in alter mode, and read-only there, because ForceReadOnly returns true for
		/// Version whatever the mode.
		/// </summary>
		[GlobalizedName("Version")]
		[GlobalizedCategory("\t\t\t\tContent")]
		[PropertyOrder(2)]
		[XmlIgnore]
		public string Version {
			get {
				return version;
			}
			set {
				version = value;
			}
		}

		/// <summary>
		/// Visible only when Action is Replace; see PropertyFilter.
		/// </summary>
		[PropertyEditorType(typeof(VersionPropertyControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		[GlobalizedName("Replace version")]
		[GlobalizedCategory("\t\t\t\tContent")]
		[PropertyOrder(3)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.REPLVER)]
		public string ReplaceVersion { get; set; }

		/// <summary>
		/// Serializable string form of Owner. Setting it directly does not rebuild the Owner trl.
		/// </summary>
		[Browsable(false)]
		public string OwnerLocation
		{
			get
			{
				return ownerLocation;
			}
			set
			{
				ownerLocation = value;
			}
		}

		/// <summary>
		/// Its choices come from the UserList property named in the TrlEditor attribute; XmlIgnore
		/// keeps the trl out of XML, and OwnerLocation carries it instead.
		/// </summary>
		[TrlEditor("UserList", TrlDisplayType.Value, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Owner")]
		[GlobalizedCategory("\t\t\tGeneral")]
		[PropertyOrder(1)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.OWNER)]
		[XmlIgnore]
		public ITrl Owner
		{
			get
			{
				return owner;
			}
			// Any assignment rewrites ownerLocation, so null leaves an empty location rather than
			// the old one.
			set
			{
				owner = value;
				ownerLocation = string.Empty;
				if (owner != null)
				{
					ownerLocation = owner.Location;
				}
			}
		}

		/// <summary>
		/// Visible only on version 8.7 and later; GrantToProperty.ToString supplies the text shown
		/// in the grid.
		/// </summary>
		[PropertyEditorType(typeof(GrantPropertyControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		[GlobalizedName("Grant to")]
		[GlobalizedCategory("\t\t\tGeneral")]
		[PropertyOrder(2)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.GRANT)]
		public GrantToProperty GrantTo { get; set; }

        [GlobalizedNullAs("Default")]
        [GlobalizedName("CLI large packages")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.CLIPKG)]
        public Int16? CLIPkg { get; set; }

        /// <summary>
        /// Referenced by name from the EnumFilter attribute on Explain; it drops the Only value on
        /// servers older than Constants.Versions.V97 and keeps every other value. It reads
        /// connection.Version, so the connection must be set.
        /// </summary>
        public Boolean FilterExplain(ExplainEnum explainValue)
        {
            if (explainValue == ExplainEnum.Only && connection.Version < Constants.Versions.V97)
                return false;
            return true;
        }
        [TypeConverter(typeof(AG.EnumFilteredConverter))]
        [AG.EnumFilter("FilterExplain")]
        [GlobalizedName("Explain")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(4)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.EXPLAIN)]
        public ExplainEnum Explain
        {
            get
            {
                return explain;
            }
            set
            {
                explain = value;
            }
        }

        [GlobalizedName("Explain Snapshot")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.EXPLSNAP)]
        public ExplainEnum ExplainSnap
        {
            get
            {
                return explSnap;
            }
            set
            {
                explSnap = value;
            }
        }

        [GlobalizedName("Federated")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.FEDERATED)]
        public DefaultYesNoEnum Federated
        {
            get
            {
                return federated;
            }
            set
            {
                federated = value;
            }
        }

        /// <summary>
        /// EnumFilter callback for OptimizationProfile: every value except Specified is offered,
        /// and Specified only when the connection, cast to DB2ToadConnection, reports that
        /// optimization profiles exist.
        /// </summary>
        public Boolean FilterOptProfileEnum(OptProfileEnum optProfile)
        {
            return optProfile != OptProfileEnum.Specified || ((DB2ToadConnection)connection).OptimizationProfilesExist();
        }

        [TypeConverter(typeof(AG.EnumFilteredConverter))]
        [AG.EnumFilter("FilterOptProfileEnum")]
        [GlobalizedName("Optimization profile")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.OPTPROFILE)]
        public OptProfileEnum OptimizationProfile
        {
            get
            {
                return optProfile;
            }
            // Choosing Specified turns placeholder schema and name trls into null while keeping
            // real selections; any other value refills null ones with placeholders. Example: None
            // with placeholders switched to Specified leaves both null, and switching back to None
            // restores placeholders.
            set
            {
                optProfile = value;
                if (optProfile == OptProfileEnum.Specified) 
                {
                    if (optProfileSchema != null && optProfileSchema.Equals(DummyTrl))
						{
							optProfileSchema = null;
						}
						if (optProfileName != null && optProfileName.Equals(DummyTrl))
						{
							optProfileName = null;
						}
					
				}
				else
				{
					if (optProfileSchema == null)
						{
							optProfileSchema = DummyTrl;
						}
						if (optProfileName == null)
						{
							optProfileName = DummyTrl;
						}
				}
			}
		}

		/// <summary>
		/// A new list trl under the OPTIMIZATIONPROFILE location on each read, with its cache
		/// invalidated so the choices are fetched fresh.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public ITrl OptimizationProfileSchemaList {
			get {
				OptimizationProfileSchemaListTrl trl = new OptimizationProfileSchemaListTrl(connection.TypeTrl.Location + "OPTIMIZATIONPROFILE", connection);
				trl.InvalidateCache();
				return trl;
			}
		}

		[Browsable(false)]
		public string OptimizationProfileSchemaLocation
		{
			get;
			set;
		}

		/// <summary>
		/// Shown only when OptimizationProfile is Specified, through PropertyFilter, and marked
		/// required with the RequiredEditor.
		/// </summary>
		[TrlEditor("OptimizationProfileSchemaList", TrlDisplayType.Value)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Optimization profile schema")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.OPTPROFILE)]
        [XmlIgnore]
        public ITrl OptimizationProfileSchema
        {
            get
            {
                return optProfileSchema;
            }
            set
            {
                optProfileSchema = value;
            }
        }

        [Browsable(false)]
        public string OptimizationProfileNameLocation
        {
            get;
            set;
        }
        /// <summary>
        /// Its TrlEditor names OptimizationProfileSchema as its source, the same way Owner names
        /// UserList, so the name is chosen against the selected schema trl.
        /// </summary>
        [TrlEditor("OptimizationProfileSchema", TrlDisplayType.Value)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Optimization profile name")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.OPTPROFILE)]
        [XmlIgnore]
        public ITrl OptimizationProfileName
        {
            get
            {
                return optProfileName;
            }
            set
            {
                optProfileName = value;
            }
        }

        [GlobalizedName("Query optimization level")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.QUERYOPT)]
        public QueryOptEnum QueryOptimization
		{
			get
			{
				return queryOptimization;
			}
			set
			{
				queryOptimization = value;
			}
		}

		[GlobalizedName("On SQL error")]
		[GlobalizedCategory("\t\t\tGeneral")]
		[PropertyOrder(11)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.SQLERROR)]
        public SQLErrorEnum SQLError
		{
			get
			{
				return sqlError;
			}
			set
			{
				sqlError = value;
			}
		}

        [GlobalizedName("Return SQL warnings")]
        [GlobalizedCategory("\t\t\tGeneral")]
        [PropertyOrder(12)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.SQLWARN)]
        public DefaultYesNoEnum SQLWarn
		{
			get
			{
				return sqlWarn;
			}
			set
			{
				sqlWarn = value;
			}
		}

		[Browsable(false)]
		public string QualifierLocation
		{
			get
			{
				return qualifierLocation;
			}
			set
			{
				qualifierLocation = value;
			}
		}

		/// <summary>
		/// Choices come from SchemaList; stored in XML through QualifierLocation.
		/// </summary>
		[TrlEditor("SchemaList", TrlDisplayType.Value, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Qualifier")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.QUALIFIER)]
        [XmlIgnore]
        public ITrl Qualifier
        {
            get
            {
                return qualifier;
            }
            // Keeps qualifierLocation in step with the trl, empty when null.
            set
            {
                qualifier = value;
                qualifierLocation = string.Empty;
                if (qualifier != null)
                {
                    qualifierLocation = qualifier.Location;
                }
            }
        }

        [PropertyEditorType(typeof(PathPropertyControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Path")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.FUNCPATH)]
        public string FuncPath
		{
			get
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		[GlobalizedName("Buffer inserts")]
		[GlobalizedCategory("\t\tBehavior")]
		[PropertyOrder(3)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.INSERT)]
		public DefaultYesNoEnum Insert
		{
			get
			{
				return insert;
			}
			set
			{
				insert = value;
			}
		}

		[GlobalizedName("Date and time format")]
		[GlobalizedCategory("\t\tBehavior")]
		[PropertyOrder(4)]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.DATETIME)]
		public DateTimeEnum DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				dateTime = value;
			}
		}

		[PropertyEditorType(typeof(DegreePropertyControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Degree")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.DEGREE)]
        public string Degree
        {
            get
            {
                return degree;
            }
            set
            {
                degree = value;
            }
        }

        [GlobalizedName("Dynamic rules")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.DYNAMICRULES)]
        public DynamicRulesEnum DynamicRules
        {
            get
            {
                return dynamicRules;
            }
            set
            {
                dynamicRules = value;
            }
        }

        [PropertyEditorType(typeof(FederatedAsyncPropertyControl))]
        [Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Federated asynchrony")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.FEDERATED_ASYNCHRONY)]
        public string FederatedAsynchrony
        {
            get
            {
                return federatedAsync;
            }
            set
            {
                federatedAsync = value;
            }
        }

        [GlobalizedName("Isolation")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.ISOLATION)]
        public IsolationEnum Isolation
        {
            get
            {
                return isolation;
            }
            set
            {
                isolation = value;
            }
        }

        [GlobalizedName("Reoptimize")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.REOPT)]
        public ReoptEnum Reopt
        {
            get
            {
                return reopt;
            }
            set
            {
                reopt = value;
            }
        }

        [GlobalizedName("Row blocking")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.BLOCKING)]
        public BlockingEnum Blocking
        {
            get
            {
                return blocking;
            }
            set
            {
                blocking = value;
            }
        }

        [GlobalizedName("Static cursors as read only")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.STATICREADONLY)]
        public DefaultYesNoEnum StaticReadonly
        {
            get
            {
                return staticReadonly;
            }
            set
            {
                staticReadonly = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl TransformGroupList
        {
            get
            {
                if (transformGroupListTrl == null)
                {
                    transformGroupListTrl = new TransformGroupListTrl(Connection.TypeTrl.Location + "TRANSFORMGROUP/" + Constants.QUEST_SCHEMA_PLACE_HOLDER, Connection);
                }
                // Built once per instance under the TRANSFORMGROUP location with the schema
                // placeholder, then invalidated on every read, including the first.
                transformGroupListTrl.InvalidateCache();
                return transformGroupListTrl;
            }
        }

        /// <summary>
        /// Choices come from TransformGroupList; stored in XML through TransformGroupLocation.
        /// </summary>
        [TrlEditor("TransformGroupList", TrlDisplayType.Value, false, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Transform group")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(12)]
        [GlobalizedDescription("Keyword: TRANSFORM GROUP")]
        [XmlIgnore]
        public ITrl TransformGroup
        {
            get
            {
                return transformGroup;
            }
            set
            {
                transformGroup = value;
                transformGroupLocation = string.Empty;
                if (transformGroup != null)
                {
                    transformGroupLocation = transformGroup.Location;
                }
            }
        }
		
		/// <summary>
		/// Serializable string form of TransformGroup; setting it does not rebuild the trl.
		/// </summary>
		[Browsable(false)]
		public string TransformGroupLocation
		{
			get
			{
				return transformGroupLocation;
			}
			set
			{
				transformGroupLocation = value;
			}
		}

        [GlobalizedName("Validate authorization and objects")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(13)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.VALIDATE)]
        public ValidateEnum Validate
        {
            get
            {
                return validate;
            }
            set
            {
                validate = value;
            }
        }

        [GlobalizedName("Reuse static access plans")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(14)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.APREUSE)]
        public DefaultYesNoEnum Apreuse
        {
            get
            {
                return apreuse;
            }
            set
            {
                apreuse = value;
            }
        }

        [GlobalizedName("Concurrent access resolution for statements")]
        [GlobalizedCategory("\t\tBehavior")]
        [PropertyOrder(15)]
        [GlobalizedDescription("Keyword: " + Constants.Keywords.CONCURRENTACCESSRESOLUTION)]
        public ConcurrentAccessResolutionEnum ConcurrAccessResolution
        {
            get
            {
                return concurrAccessResolution;
            }
            set
            {
                concurrAccessResolution = value;
            }
        }

		[GlobalizedName("Resolve")]
		[GlobalizedCategory("\tRebind")]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.RESOLVE)]
		public ResolveEnum Resolve
		{
			get
			{
				return resolve;
			}
			set
			{
				resolve = value;
			}
		}

		[GlobalizedName("Comment")]
		[GlobalizedCategory("Comment")]
		[GlobalizedDescription("Keyword: " + Constants.Keywords.COMMENT)]
		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		}

		/// <summary>
		/// Returns false to hide a row and true for every name not listed. Version-gated rows
		/// compare dbVersion Major and Minor. Example: version 8.2 hides Explain, ExplainSnap,
		/// GrantTo and FederatedAsynchrony; 9.5 hides Apreuse and ConcurrAccessResolution; 9.7
		/// shows all of them.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			string name = property.Name;
			switch (name)
			{
				case "Version":
					return isAlter;

				case "ReplaceVersion":
					return action == ActionEnum.Replace;

				case "Explain":
				case "ExplainSnap":
					if (dbVersion == null || (dbVersion.Major == 8 && dbVersion.Minor < 7))
						return false;
					return true;

				case "FederatedAsynchrony":
					if (dbVersion == null || dbVersion.Major <= 8)
						return false;
					return true;

				case "GrantTo":
					if (dbVersion == null || dbVersion.Major < 8 || (dbVersion.Major == 8 && dbVersion.Minor < 7))
						return false;
					return true;

				case "OptProfile":
					if (dbVersion == null || dbVersion.Major < 9)
						return false;
					return true;

				case "OptimizationProfileSchema":
				case "OptimizationProfileName":
					return optProfile == OptProfileEnum.Specified;

				case "Apreuse":
					if (dbVersion == null || dbVersion.Major < 9 || (dbVersion.Major == 9 && dbVersion.Minor < 7))
						return false;
					return true;

				case "ConcurrAccessResolution":
					if (dbVersion == null || dbVersion.Major < 9 || (dbVersion.Major == 9 && dbVersion.Minor < 7))
						return false;
					return true;
			}
			return true;
		}

		/// <summary>
		/// Version is read-only in every case, and Action only in alter mode; all other rows stay
		/// editable.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			string name = property.Name;
			switch (name)
			{
				case "Version":
					return true;

				case "Action":
					if (isAlter)
						return true;
					break;
			}
			return false;
		}

		/// <summary>
		/// Leaves connection null, so Connection must be assigned before anything that reads it,
		/// such as DummyTrl, SchemaList or the enum filters.
		/// </summary>
		public PackageLUWProperties() : base()
		{
		}

		public PackageLUWProperties(object form, IConnection connection) : base()
		{
			this.owningForm = form;
			// Goes through the Connection property rather than the field so dbVersion and the
			// placeholder profile trls are set up.
			this.Connection = connection;
		}

		/// <summary>
		/// Main entry point: isAlter must be stored before InitProperties runs, because loading
		/// branches on it.
		/// </summary>
		public PackageLUWProperties(object form, PackageTrl trl, bool isAlter) : this(form, trl.Connection)
		{
			this.isAlter = isAlter;
			InitProperties(trl);
		}

		/// <summary>
		/// Runs the form-and-connection constructor first, then stores the given name.
		/// </summary>
		private PackageLUWProperties(object form, IConnection connection, string name) : this(form, connection)
		{
			this.name = name;
		}
		
		/// <summary>
		/// Loads the package named by the trl and copies its attributes into the fields. On failure
		/// it marks the object invalid and returns, leaving defaults in place. Owner, qualifier and
		/// transform group are written to their fields directly, so their Location strings are not
		/// updated here.
		/// </summary>
		private void InitProperties(PackageTrl trl)
		{
			// The collection comes from the trl's schema in both modes.
			collection = trl.Parser.Schema;
			CNS2Package_UDB pkg = null;
			NodeId id = CNSScripterAdapter.GetCnsIdentifier(trl);
			// Only alter mode takes the package name from the node id and pushes it to the editor
			// form; in create mode the name keeps its current value.
			if (isAlter)
			{
				name = id.Name;
				SetPackageName();
			}
			DB2Scripter.Factory f = Factory;
			// Uses a connection outside any transaction, rolled back before use, and releases it
			// in finally so it is returned even when GetNode throws.
			IDbConnection conn = (IDbConnection)connection.DbWithoutTransaction();
			connection.RollbackConnection(conn);
			try
			{
				f.SetConnection(conn, false);
				pkg = (CNS2Package_UDB)f.GetNode(id, false);
			}
			catch(UnableToFindSqlObjectException)
			{
			}
			finally
			{
				connection.Release(conn);
			}
			// A missing package raises UnableToFindSqlObjectException, which the empty catch
			// absorbs, leaving pkg null; any other exception still propagates after the connection
			// is released.
			if (pkg == null)
			{
				isValid = false;
				return;
			}

			if (isAlter)
			{
				this.packageObject = pkg;
			}

            // The owner is read only when altering; when creating, Owner stays unset even though
            // the package was loaded.
            if (!string.IsNullOrEmpty(pkg.Owner) && isAlter)
            {
                owner = new UserTrl(connection.TypeTrl.Location + "USER/" + Constants.QUEST_SCHEMA_PLACE_HOLDER + "/" + 
                    TrlParser.Encode(pkg.Owner), connection);
            }

            // Unlike the owner, the qualifier is copied in both modes, so a new package starts
            // with the source package's qualifier.
            if (!string.IsNullOrEmpty(pkg.Qualifier))
            {
                qualifier = new BaseTrl(connection.TypeTrl.Location + "PKGQUALIFIERS/" + Constants.QUEST_SCHEMA_PLACE_HOLDER + "/" + 
                    TrlParser.Encode(pkg.Qualifier), connection);
            }
                    
            version = pkg.Version;

            blocking = xlateBlocking(pkg.RowBlocking);

            dateTime = xlateDateTime(pkg.Datetime);

            degree = pkg.Degree;

            dynamicRules = xlateDynamicRules(pkg.DynamicRules);
		explain = xlateExplain(pkg.ExplainMode);

		explSnap = xlateExplain(pkg.ExplainSnap);

		federated = xlateBool(pkg.Federated);

            // A null asynchrony value maps to the Default text; any other value is stored as its
            // string form.
            if (pkg.FederatedAsynchrony == null)
            {
                federatedAsync = GlobalString.Default;
            }
            else
            {
                federatedAsync = pkg.FederatedAsynchrony.ToString();
            }
            path = pkg.FuncPath;
            insert = xlateBool(pkg.InsertBuffered);
            isolation = xlateIsolation(pkg.Isolation);

            // Assigns through the OptimizationProfile property so the placeholder-to-null swap
            // runs before the real trls are built.
            if (string.IsNullOrEmpty(pkg.Optprofile))
            {
                OptimizationProfile = OptProfileEnum.None;
            }
            else
            {
                OptimizationProfile = OptProfileEnum.Specified;
                // Splits the stored profile name. An unqualified name takes the schema of the
                // package's trl; the schema trl is built with DatabaseObject cleared, and the name
                // trl with it restored. If parsing fails, both trls stay as the setter left them.
                TrlParser parsedValue = new TrlParser(connection.TypeTrlPath);
                if (TrlUtil.ParseObjectName(pkg.Optprofile, parsedValue))
                {
                    if (string.IsNullOrEmpty(parsedValue.Schema))
                    {
                        parsedValue.Schema = trl.Parser.Schema;
                    }
                    parsedValue.Type = "OPTIMIZATIONPROFILE";
                    string dbo = parsedValue.DatabaseObject;
                    parsedValue.DatabaseObject = null;
                    optProfileSchema = new OptimizationProfileListTrl(parsedValue.ToString(), connection);
                    parsedValue.DatabaseObject = dbo;
                    optProfileName = new BaseTrl(parsedValue.ToString(), connection);
                }
            }

            queryOptimization = xlateQueryOpt(pkg.Queryopt);

            reopt = xlateReopt(pkg.ReoptOpt);

            sqlError = xlateSQLError(pkg.SqlError);

            // Only a true value gives Yes; null and false both give No, unlike xlateBool, which
            // maps null to Default.
            sqlWarn = pkg.WarningsReturned == true ? DefaultYesNoEnum.Yes : DefaultYesNoEnum.No;

            staticReadonly = xlateBool(pkg.StaticReadonly);

            if (!string.IsNullOrEmpty(pkg.TransformGroup))
            {
                transformGroup = new BaseTrl(Connection.TypeTrl.Location + "PKGTRANSFORMGROUPS/" + Constants.QUEST_SCHEMA_PLACE_HOLDER + "/" +
                    TrlParser.Encode(pkg.TransformGroup), connection);
            }

            validate = xlateValidate(pkg.Validate);

            apreuse = xlateBool(pkg.Apreuse);

            concurrAccessResolution = xlateConAccRes(pkg.ConcurrAccessRes);

            // A null comment keeps the empty-string default.
            if (pkg.Comments != null)
                comment = pkg.Comments;
		}

        /// <summary>
        /// Each xlate helper maps one package attribute to its editor enum; values with no case,
        /// and Undefined, fall through to that enum's Default.
        /// </summary>
        private BlockingEnum xlateBlocking(CNS2Package_UDB.PkgRowBlocking pkgRowBlocking)
        {
            switch (pkgRowBlocking)
            {
                case CNS2Package_UDB.PkgRowBlocking.Undefined:
                    return BlockingEnum.Default;

                case CNS2Package_UDB.PkgRowBlocking.UNAMBIG:
                    return BlockingEnum.Unambig;

                case CNS2Package_UDB.PkgRowBlocking.ALL:
                    return BlockingEnum.All;

                case CNS2Package_UDB.PkgRowBlocking.NO:
                    return BlockingEnum.No;
            }
            return BlockingEnum.Default;
        }

        private DateTimeEnum xlateDateTime(CNS2Package_UDB.PkgDatetimeFormat pkgDatetimeFormat)
        {
            switch (pkgDatetimeFormat)
            {
                case CNS2Package_UDB.PkgDatetimeFormat.DEF:
                    return DateTimeEnum.DEF;

                case CNS2Package_UDB.PkgDatetimeFormat.EUR:
                    return DateTimeEnum.EUR;

                case CNS2Package_UDB.PkgDatetimeFormat.ISO:
                    return DateTimeEnum.ISO;

                case CNS2Package_UDB.PkgDatetimeFormat.JIS:
                    return DateTimeEnum.JIS;

                case CNS2Package_UDB.PkgDatetimeFormat.LOC:
                    return DateTimeEnum.LOC;

                case CNS2Package_UDB.PkgDatetimeFormat.USA:
                    return DateTimeEnum.USA;
            }
            return DateTimeEnum.Default;
        }

        private DynamicRulesEnum xlateDynamicRules(DynamicRulesInd pkgDynamicRules)
        {
            switch (pkgDynamicRules)
            {
                case DynamicRulesInd.BIND:
                    return DynamicRulesEnum.Bind;

                case DynamicRulesInd.DEFINEBIND:
                    return DynamicRulesEnum.DefineBind;

                case DynamicRulesInd.DEFINERUN:
                    return DynamicRulesEnum.DefineRun;

                case DynamicRulesInd.INVOKEBIND:
                    return DynamicRulesEnum.InvokeBind;

                case DynamicRulesInd.INVOKERUN:
                    return DynamicRulesEnum.InvokeRun;
                
                case DynamicRulesInd.RUN:
                    return DynamicRulesEnum.Run;
            }
            return DynamicRulesEnum.Default;
        }

        /// <summary>
        /// The package's ALL mode maps to Only and EXPALLREOPT to All; an unmatched mode gives No
        /// rather than a Default value.
        /// </summary>
        private ExplainEnum xlateExplain(CNS2Package_UDB.PkgExplainMode pkgExplainMode)
        {
            switch (pkgExplainMode)
            {
                case CNS2Package_UDB.PkgExplainMode.ALL:
                    return ExplainEnum.Only;

                case CNS2Package_UDB.PkgExplainMode.EXPALLREOPT:
                    return ExplainEnum.All;

                case CNS2Package_UDB.PkgExplainMode.NO:
                    return ExplainEnum.No;

                case CNS2Package_UDB.PkgExplainMode.REOPT:
                    return ExplainEnum.Reopt;

                case CNS2Package_UDB.PkgExplainMode.YES:
                    return ExplainEnum.Yes;
            }
            return ExplainEnum.No;
        }

        private IsolationEnum xlateIsolation(IsolationInd pkgIsolation)
        {
            switch (pkgIsolation)
            {
                case IsolationInd.CS:
                    return IsolationEnum.CS;

                case IsolationInd.RR:
                    return IsolationEnum.RR;

                case IsolationInd.RS:
                    return IsolationEnum.RS;

                case IsolationInd.UR:
                    return IsolationEnum.UR;
            }
            return IsolationEnum.Default;
        }

        private DefaultYesNoEnum xlateBool(bool? pkgBool)
        {
            if (pkgBool == null)
            {
                return DefaultYesNoEnum.Default;
            }
            if (pkgBool == true)
            {
                return DefaultYesNoEnum.Yes;
            }
            return DefaultYesNoEnum.No;
        }

        /// <summary>
        /// Only levels 0, 1, 2, 3, 5, 7 and 9 have their own values; null or any other level, such
        /// as 4, gives Default.
        /// </summary>
        private QueryOptEnum xlateQueryOpt(int? pkgQueryopt)
        {
            if (pkgQueryopt == null)
            {
                return QueryOptEnum.Default;
            }
            switch (pkgQueryopt)
            {
                case 0:
                    return QueryOptEnum.queryOpt0;

                case 1:
                    return QueryOptEnum.queryOpt1;

                case 2:
                    return QueryOptEnum.queryOpt2;

                case 3:
                    return QueryOptEnum.queryOpt3;

                case 5:
                    return QueryOptEnum.queryOpt5;

                case 7:
                    return QueryOptEnum.queryOpt7;

                case 9:
                    return QueryOptEnum.queryOpt9;

                default:
                    return QueryOptEnum.Default;
            }
        }

        private ReoptEnum xlateReopt(CNS2Package_UDB.PkgReoptOpt pkgReopt)
        {
            switch (pkgReopt)
            {
                case CNS2Package_UDB.PkgReoptOpt.ALWAYS:
                    return ReoptEnum.Always;

                case CNS2Package_UDB.PkgReoptOpt.NONE:
                    return ReoptEnum.None;

                case CNS2Package_UDB.PkgReoptOpt.ONCE:
                    return ReoptEnum.Once;
            }
            return ReoptEnum.Default;
        }

        private SQLErrorEnum xlateSQLError(CNS2Package.SQLErrorInd pkgSQLError)
        {
            switch (pkgSQLError)
            {
                case CNS2Package.SQLErrorInd.CHECK:
                    return SQLErrorEnum.Check;

                case CNS2Package.SQLErrorInd.CONTINUE:
                    return SQLErrorEnum.Continue;

                case CNS2Package.SQLErrorInd.NOPACKAGE:
                    return SQLErrorEnum.NoPackage;
            }
            return SQLErrorEnum.Default;
        }
        
        private ValidateEnum xlateValidate(CNS2Package_UDB.PkgValidationMode pkgValidate)
        {
            switch (pkgValidate)
            {
                case CNS2Package_UDB.PkgValidationMode.Undefined:
                    return ValidateEnum.Default;

                case CNS2Package_UDB.PkgValidationMode.BIND:
                    return ValidateEnum.Bind;

                case CNS2Package_UDB.PkgValidationMode.RUN:
                    return ValidateEnum.Run;
            }
            return ValidateEnum.Default;
        }

        private ConcurrentAccessResolutionEnum xlateConAccRes(CNS2Package.ConcurrentAccessResolution conAccessRes)
        {
            switch (conAccessRes)
            {
                case CNS2Package.ConcurrentAccessResolution.Undefined:
                    return ConcurrentAccessResolutionEnum.Default;

                case CNS2Package.ConcurrentAccessResolution.USE:
                    return ConcurrentAccessResolutionEnum.Use;

                case CNS2Package.ConcurrentAccessResolution.WAIT:
                    return ConcurrentAccessResolutionEnum.Wait;
            }
            return ConcurrentAccessResolutionEnum.Default;
        }

        /// <summary>
        /// Pushes the name to the owning editor form when there is one; any other form object is
        /// ignored.
        /// </summary>
        private void SetPackageName()
		{
			PackageLUWEditorForm form = owningForm as PackageLUWEditorForm;
			if (form != null)
			{
				form.PackageName = name;
			}
		}

		#region class GrantToProperty
		/// <summary>
		/// Value holder for the Grant to row; ToString gives its grid text. Example: ("GROUP",
		/// "DEV") shows "Group DEV", ("AUTHID", "X") or an unknown type shows "X", and an empty
		/// name shows an empty string whatever the type.
		/// </summary>
		public sealed class GrantToProperty
		{
			private string grantToType;

            public GrantToProperty()
            {
            }
            public GrantToProperty(string type, string name)
            {
                grantToType = type;
                grantToName = name;
            }

			public string GrantToType
			{
				get { return grantToType; }
				set { grantToType = value; }
			}

			private string grantToName;
			public string GrantToName
			{
				get { return grantToName; }
				set { grantToName = value; }
			}

			public override string ToString()
			{
				if (string.IsNullOrEmpty(grantToName))
					return string.Empty;
				if (string.IsNullOrEmpty(grantToType) || grantToType == "AUTHID")
					return grantToName;
				if (grantToType == "USER")
					return "User " + grantToName;
				if (grantToType == "GROUP")
					return "Group " + grantToName;
				if (grantToType == "ROLE")
					return "Role " + grantToName;
                return grantToName;
            }
		}
		#endregion


		#region SVT Support

		/// <summary>
		/// Sets the fields directly and skips the Connection setter, so dbVersion stays null,
		/// PropertyFilter hides every version-gated row, and no placeholder profile trls are made.
		/// </summary>
		public PackageLUWProperties(IConnection connection, string name, string collection)
		{
			this.connection = connection;
			this.name = name;
			this.collection = collection;
		}

		/// <summary>
		/// Copies only connection, name and collection through the constructor above; all other
		/// options return to their field defaults.
		/// </summary>
		public object Clone()
		{
			return new PackageLUWProperties(this.connection, this.name, this.collection);
		}

		object ICloneable.Clone()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
	}
}
