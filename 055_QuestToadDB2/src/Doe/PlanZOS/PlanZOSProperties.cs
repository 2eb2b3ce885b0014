/*
 * Holds the editable bind settings of a DB2 for z/OS plan for a property grid, either as defaults
 * for a new plan or loaded from an existing plan. The constructor taking a PlanTrl reads the plan
 * through the scripter Factory. InitProperties and its Init helpers map each catalog value to a
 * grid enum, and they push DBRMs, packages and connection choices into the owning
 * PlanZOSEditorForm. Two flag arrays, indexed as in PropertyParamEnum, decide which properties
 * PropertyFilter shows and which ForceReadOnly locks. DisableProperties must create those arrays
 * before the grid queries them, and CheckPropertyValues then recomputes them from the server
 * version, alter mode, Action, Reopt and Encoding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Xml.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.PackageZOS;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Collection;
using Quest.Toad.DB2.Trl.Plan;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Db;
using Quest.Toad.Db.Locking;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Mvp.Model;
using Quest.Toad.Trl;
using RoundingInd = DorleRia.Schema.DB2.DBModel.Rounding;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public sealed class PlanZOSProperties : FilteredObject, ICloneable
	{
		/// <summary>
		/// Positions in bParamVisible and bParamEnabled. The code indexes the arrays with the
		/// matching literal numbers, and MaxParam equals their length of 9.
		/// </summary>
		private enum PropertyParamEnum
		{
			RetainParam = 0,
			DeferPrepareParam = 1,
			EncodingCCSIDParam = 2,
			KeepDynamicParam = 3,
			ReoptParamV8 = 4,
			ReoptParamV9 = 5,
			RoundingParam = 6,
			DbProtocolParam = 7,
			DbProtocolV10Param = 8,
			MaxParam = 9
		}

		/// <summary>
		/// Editor that owns this object. InitProperties fills DBRMs, packages and connections only
		/// when this is a PlanZOSEditorForm.
		/// </summary>
		private object owningForm;

		private IConnection connection;

		private DB2Scripter.Factory factory;

		private CNS2Plan_ZOS planObject;

		/// <summary>
		/// Cleared by InitProperties when the plan cannot be read, so callers can tell a failed
		/// load from a loaded plan.
		/// </summary>
		private bool isValid = true;

		/// <summary>
		/// Derived by the Connection setter. A version of 9 or later sets it, and isV10 being true
		/// always implies this is true as well.
		/// </summary>
		private bool isV9;

		private bool isV10;

		/// <summary>
		/// True when editing an existing plan. It hides Action, shows PathDefault, hides Retain and
		/// Rounding, and keeps planObject and the owner on load.
		/// </summary>
		private bool isAlter;

		private string name = string.Empty;

		private ITrl owner;

		private ITrl qualifier;

		private AcquireEnum acquire;

		private CacheSizeEnum cacheSize;

		private YesNoEnum currentData;

		private ITrl currentServer;

		private DBProtocolEnum dbProtocol;

		private DBProtocolEnumV10 dbProtocolV10;

		private DegreeEnum degree;

		private DisconnectEnum disconnect;

		private DynamicRulesEnum dynamicRules;

		private CCSIDEnum encoding;

		private FlagEnum flag;

		private IsolationEnum isolation;

		private ReoptEnumV8 reoptV8;

		private ReoptEnumV9 reoptV9;

		private RoundingEnum rounding;

		private bool pathDefault;

		private ReleaseEnum release;

		private SQLRulesEnum sqlRules;

		private ValidateEnum validate;

		private ConcurrentAccessResolutionEnum concurrentAccessResolution;

		private ConnectionProperties connections = new ConnectionProperties();

		private ActionEnum action = ActionEnum.Add;

		private YesNoEnum deferPrepare = YesNoEnum.No;

		private string encodingCCSID = string.Empty;

		private ExplainEnum explain = ExplainEnum.No;

		private ImmedWriteEnum immedWrite = ImmedWriteEnum.No;

		private YesNoEnum keepDynamic = YesNoEnum.No;

		/// <summary>
		/// Starts as a single space; InitProperties replaces it with the plan's stored hint.
		/// </summary>
		private string optHint = " ";

		private string path = string.Empty;

		private string comment = string.Empty;

		/// <summary>
		/// Per-parameter visibility, null until DisableProperties runs. PropertyFilter and
		/// CheckPropertyValues index it without a null check.
		/// </summary>
		private bool[] bParamVisible;

		/// <summary>
		/// Per-parameter editability, with the same lifetime and indexing as bParamVisible;
		/// ForceReadOnly returns its negation.
		/// </summary>
		private bool[] bParamEnabled;

		[Browsable(false)]
		[XmlIgnore]
		public object Form
		{
			get
			{
				return owningForm;
			}
			set
			{
				owningForm = value;
				// Passes the form on to the connection settings so both refer to the same editor.
				connections.Form = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public IConnection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
				// Version flags follow the major version: 8 gives both false, 9 gives only isV9,
				// 10 and later give both. A null connection throws here.
				isV9 = connection.Version.Major >= 9;
				isV10 = connection.Version.Major >= 10;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsV9
		{
			get
			{
				return isV9;
			}
			// Overrides the value the Connection setter derived; the next Connection assignment
			// recomputes it.
			set
			{
				isV9 = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsV10
		{
			get
			{
				return isV10;
			}
			set
			{
				isV10 = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsValid
		{
			get
			{
				return isValid;
			}
			set
			{
				isValid = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool IsAlter
		{
			get
			{
				return isAlter;
			}
			set
			{
				isAlter = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public DB2Scripter.Factory Factory
		{
			get
			{
				// Created on first use and then reused, so InitProperties and any later scripting
				// share one factory and its terminator and dependency options.
				if (factory == null)
				{
					factory = new DB2Scripter.Factory();
					factory.PLSettings.SetOption(ScripterOptionInd.TerminatorInd, DB2Settings.Instance.StatementTerminator);
					factory.PLSettings.SetOption(ScripterOptionInd.IncludeDependObjInd, true);
				}
				return factory;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public NodeId ObjParms => NodeId.Create(name, SQLObject.Plan, null);

		[Browsable(false)]
		[XmlIgnore]
		public CNS2Plan_ZOS PlanObject => planObject;

		[Browsable(false)]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		[Browsable(false)]
		public List<string> DBRMs { get; set; }

		[Browsable(false)]
		public List<string> Libraries { get; set; }

		[Browsable(false)]
		public List<PlanPackage> Packages { get; set; }

		[Browsable(false)]
		public ConnectionProperties Connections
		{
			get
			{
				return connections;
			}
			set
			{
				connections = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public ITrl CollectionList => new CollectionListTrl(connection.TypeTrl.Location + "COLLECTION", connection);

		[GlobalizedName("Action")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Whether to add a plan or replace an existing plan.")]
		public ActionEnum Action
		{
			get
			{
				return action;
			}
			set
			{
				action = value;
			}
		}

		[GlobalizedName("Retain")]
		[PropertyOrder(2)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Whether or not to retain execute privileges on the target plan.")]
		public bool Retain { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public ITrl SchemaList => connection.SchemaTrl;

		[GlobalizedName("Owner")]
		[PropertyOrder(3)]
		[XmlIgnore]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("The authorization ID of the plan owner.")]
		[TrlEditor("SchemaList", TrlDisplayType.Owner, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl Owner
		{
			get
			{
				return owner;
			}
			set
			{
				owner = value;
			}
		}

		[Browsable(false)]
		public string OwnerLocation { get; set; }

		[GlobalizedName("Qualifier")]
		[PropertyOrder(4)]
		[XmlIgnore]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("The default qualifier for unqualified object names.")]
		[TrlEditor("SchemaList", TrlDisplayType.Owner, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl Qualifier
		{
			get
			{
				return qualifier;
			}
			set
			{
				qualifier = value;
			}
		}

		[Browsable(false)]
		public string QualifierLocation { get; set; }

		[GlobalizedName("Explain")]
		[PropertyOrder(5)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Generate explain information at bind time.")]
		[TypeConverter(typeof(EnumFilteredConverter))]
		[EnumFilter("ExplainFilter")]
		public ExplainEnum Explain
		{
			get
			{
				return explain;
			}
			set
			{
				// Default is folded into No, and any value outside these four cases leaves the
				// field unchanged. InitProperties writes the field directly, so a loaded Default
				// survives.
				switch (value)
				{
				case ExplainEnum.No:
				case ExplainEnum.Default:
					explain = ExplainEnum.No;
					break;
				case ExplainEnum.Yes:
					explain = ExplainEnum.Yes;
					break;
				case ExplainEnum.Only:
					explain = ExplainEnum.Only;
					break;
				}
			}
		}

		/// <summary>
		/// Enum filter named by EnumFilter on Explain. Before V10 the Only choice is hidden; every
		/// other choice is always offered.
		/// </summary>
		public bool ExplainFilter(ExplainEnum explainProp)
		{
			if (!isV10)
			{
				if (explainProp == ExplainEnum.Only)
				{
					return false;
				}
				return true;
			}
			return true;
		}

		[GlobalizedName("Message Level")]
		[PropertyOrder(6)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Specifies the type(s) of bind messages returned.")]
		public FlagEnum Flag
		{
			get
			{
				return flag;
			}
			set
			{
				flag = value;
			}
		}

		[GlobalizedName("Default Path")]
		[PropertyOrder(7)]
		[PropertyChange(true)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Whether to reset the pacakge path to the default value.")]
		public bool PathDefault
		{
			get
			{
				return pathDefault;
			}
			set
			{
				pathDefault = value;
			}
		}

		[GlobalizedName("Path")]
		[PropertyOrder(8)]
		[PropertyEditorType(typeof(PathPropertyControl))]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Path used to resolve unqualified UDTs, functions, and procedures.")]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		public string Path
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

		[GlobalizedName("Optimization Hint")]
		[PropertyOrder(9)]
		[GlobalizedCategory(" General")]
		[GlobalizedDescription("Optimization hint to used in selecting PLAN_TABLE rows.")]
		public string Opthint
		{
			get
			{
				return optHint;
			}
			set
			{
				optHint = value;
			}
		}

		[GlobalizedName("Acquire")]
		[PropertyOrder(1)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Whether DBRM resources are acquired at plan allocation or resource use time.")]
		public AcquireEnum Acquire
		{
			get
			{
				return acquire;
			}
			set
			{
				acquire = value;
			}
		}

		[GlobalizedName("Authorization Cache Size")]
		[PropertyOrder(2)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Size of the authorization cache acquires.")]
		public CacheSizeEnum CacheSize
		{
			get
			{
				return cacheSize;
			}
			set
			{
				cacheSize = value;
			}
		}

		[GlobalizedName("Concurrent Access Resolution")]
		[PropertyOrder(3)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Concurrent Access Resolution")]
		public ConcurrentAccessResolutionEnum ConcurrentAccessResolution
		{
			get
			{
				return concurrentAccessResolution;
			}
			set
			{
				// Values other than these three are ignored and the previous setting is kept.
				if (value == ConcurrentAccessResolutionEnum.Blank || value == ConcurrentAccessResolutionEnum.UseCurrentlyCommitted || value == ConcurrentAccessResolutionEnum.WaitForOutcome)
				{
					concurrentAccessResolution = value;
				}
			}
		}

		[GlobalizedName("Current Data")]
		[PropertyOrder(3)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Whether data currency is required for read-only and ambiguous cursors.")]
		public YesNoEnum CurrentData
		{
			get
			{
				return currentData;
			}
			set
			{
				currentData = value;
			}
		}

		[Browsable(false)]
		[XmlIgnore]
		public ITrl CurrentServerList => new LocationListTrl(connection.TypeTrlPath + "LOCATION/QUEST_SCHEMA_PLACE_HOLDER", connection);

		[GlobalizedName("Current Server")]
		[PropertyOrder(4)]
		[XmlIgnore]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("The server to connect to before running this plan.")]
		[TrlEditor("CurrentServerList", TrlDisplayType.Owner, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl CurrentServer
		{
			get
			{
				return currentServer;
			}
			set
			{
				currentServer = value;
			}
		}

		[Browsable(false)]
		public string CurrentServerLocation { get; set; }

		[GlobalizedName("Database Protocol")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Remote site connection protocol.")]
		[PropertyOrder(5)]
		public DBProtocolEnum DBProtocol
		{
			get
			{
				return dbProtocol;
			}
			set
			{
				dbProtocol = value;
			}
		}

		[GlobalizedName("Database Protocol")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Remote site connection protocol.")]
		[PropertyOrder(5)]
		public DBProtocolEnumV10 DBProtocolV10
		{
			get
			{
				return dbProtocolV10;
			}
			set
			{
				dbProtocolV10 = value;
			}
		}

		[PropertyOrder(6)]
		[GlobalizedName("Defer Prepare")]
		[PropertyChange(true)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Whether or not to defer preparation of dynamic SQL that contains references to remote objects.")]
		public YesNoEnum DeferPrepare
		{
			get
			{
				return deferPrepare;
			}
			set
			{
				deferPrepare = value;
			}
		}

		[GlobalizedName("Degree")]
		[PropertyOrder(7)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Allowed degree of parallel processing for queries.")]
		public DegreeEnum Degree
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

		[GlobalizedName("Disconnect")]
		[PropertyOrder(8)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Connection disposal behavior at commit.")]
		public DisconnectEnum Disconnect
		{
			get
			{
				return disconnect;
			}
			set
			{
				disconnect = value;
			}
		}

		[GlobalizedName("Dynamic Rules")]
		[PropertyOrder(9)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Determines rules for dynamic SQL at run time.")]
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

		[PropertyOrder(10)]
		[PropertyChange(true)]
		[GlobalizedName("Encoding")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Host variables, return information, and column name encoding.")]
		public CCSIDEnum Encoding
		{
			get
			{
				return encoding;
			}
			set
			{
				encoding = value;
			}
		}

		[PropertyOrder(11)]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Encoding CCSID")]
		[Required(null)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Host variables, return information, and column name encoding.")]
		public string EncodingCCSID
		{
			get
			{
				return encodingCCSID;
			}
			set
			{
				encodingCCSID = value;
			}
		}

		[GlobalizedName("Immediate Write")]
		[PropertyOrder(12)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Immediate write updated group bufferpool dependent pages.")]
		public ImmedWriteEnum ImmedWrite
		{
			get
			{
				return immedWrite;
			}
			set
			{
				immedWrite = value;
			}
		}

		[PropertyOrder(13)]
		[GlobalizedName("Isolation")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Specifies the plan application isolation level.")]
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

		[PropertyOrder(14)]
		[GlobalizedName("Keep Dynamic")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Keep dynamic SQL after commit.")]
		public YesNoEnum KeepDynamic
		{
			get
			{
				return keepDynamic;
			}
			set
			{
				keepDynamic = value;
			}
		}

		[GlobalizedName("Release")]
		[PropertyOrder(15)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Specifies when to release database resources.")]
		public ReleaseEnum Release
		{
			get
			{
				return release;
			}
			set
			{
				release = value;
			}
		}

		[PropertyOrder(16)]
		[GlobalizedName("Reoptimize")]
		[PropertyChange(true)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Specifies when to generate an access path at run time.")]
		public ReoptEnumV8 ReoptV8
		{
			get
			{
				return reoptV8;
			}
			set
			{
				reoptV8 = value;
			}
		}

		[PropertyOrder(16)]
		[GlobalizedName("Reoptimize")]
		[PropertyChange(true)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Specifies when to generate an access path at run time.")]
		public ReoptEnumV9 ReoptV9
		{
			get
			{
				return reoptV9;
			}
			set
			{
				reoptV9 = value;
			}
		}

		[PropertyOrder(17)]
		[GlobalizedName("Rounding")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Keyword: ROUNDING")]
		public RoundingEnum Rounding
		{
			get
			{
				return rounding;
			}
			set
			{
				rounding = value;
			}
		}

		[GlobalizedName("SQL Rules")]
		[PropertyOrder(18)]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Specifies plan type 2 connect behavior.")]
		public SQLRulesEnum SQLRules
		{
			get
			{
				return sqlRules;
			}
			set
			{
				sqlRules = value;
			}
		}

		[PropertyOrder(19)]
		[GlobalizedName("Validate")]
		[GlobalizedCategory("Behavior")]
		[GlobalizedDescription("Whether to recheck bind plan errors at run time.")]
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

		[GlobalizedName("Comment")]
		[GlobalizedCategory("Comment")]
		[GlobalizedDescription("Plan comment.")]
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

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// Visibility per grid property, and unlisted properties are always shown. It needs the
			// arrays created by DisableProperties.
			switch (property.Name)
			{
			case "Action":
				return !isAlter;
			case "Retain":
				return bParamVisible[0];
			case "EncodingCCSID":
				return bParamVisible[2];
			case "PathDefault":
				return isAlter;
			case "Path":
				// Path is hidden only when altering with the default path chosen; for example,
				// isAlter true and pathDefault true give false.
				if (!isAlter || !pathDefault)
				{
					return true;
				}
				return false;
			case "ReoptV8":
				return bParamVisible[4];
			case "ReoptV9":
				return bParamVisible[5];
			case "Rounding":
				return bParamVisible[6];
			case "DBProtocol":
				return bParamVisible[7];
			case "DBProtocolV10":
				return bParamVisible[8];
			default:
				return true;
			}
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			// Unlisted properties stay editable. Listed ones become read-only when their enabled
			// flag is false.
			switch (property.Name)
			{
			case "DeferPrepare":
				return !bParamEnabled[1];
			case "EncodingCCSID":
				return !bParamEnabled[2];
			case "KeepDynamic":
				return !bParamEnabled[3];
			case "Retain":
				return !bParamEnabled[0];
			case "ReoptV8":
				return !bParamEnabled[4];
			case "ReoptV9":
				return !bParamEnabled[5];
			case "Rounding":
				return !bParamEnabled[6];
			case "DBProtocol":
				return !bParamEnabled[7];
			case "DBProtocolV10":
				return !bParamEnabled[8];
			default:
				return false;
			}
		}

		/// <summary>
		/// Recomputes visibility and editability and forces dependent values. It writes into the
		/// arrays from DisableProperties, so that method must run first.
		/// </summary>
		public void CheckPropertyValues()
		{
			// Retain applies only to a new plan being added; Replace or alter mode hides and locks
			// it.
			if (!isAlter && action == ActionEnum.Add)
			{
				bParamVisible[0] = true;
				bParamEnabled[0] = true;
			}
			else
			{
				bParamVisible[0] = false;
				bParamEnabled[0] = false;
			}
			// Exactly one of ReoptV8 and ReoptV9 is shown and editable, chosen by isV9. Rounding
			// is offered only on V9 or later when not altering.
			bParamVisible[4] = (bParamEnabled[4] = !isV9);
			bParamVisible[5] = (bParamEnabled[5] = isV9);
			bParamVisible[6] = (bParamEnabled[6] = (isV9 && !isAlter));
			// The protocol is split the same way: DBProtocol before V10, DBProtocolV10 from V10
			// on.
			if (!isV10)
			{
				bParamVisible[7] = (bParamEnabled[7] = true);
				bParamVisible[8] = (bParamEnabled[8] = false);
			}
			else
			{
				bParamVisible[7] = (bParamEnabled[7] = false);
				bParamVisible[8] = (bParamEnabled[8] = true);
			}
			if (!isV9)
			{
				// Reopt Always forces KeepDynamic to No and DeferPrepare to Yes and locks both.
				// Once forces DeferPrepare to Yes and locks it but leaves KeepDynamic editable.
				// Other values unlock both without changing them.
				switch (reoptV8)
				{
				case ReoptEnumV8.Always:
					keepDynamic = YesNoEnum.No;
					bParamEnabled[3] = false;
					deferPrepare = YesNoEnum.Yes;
					bParamEnabled[1] = false;
					break;
				case ReoptEnumV8.Once:
					bParamEnabled[3] = true;
					deferPrepare = YesNoEnum.Yes;
					bParamEnabled[1] = false;
					break;
				default:
					bParamEnabled[3] = true;
					bParamEnabled[1] = true;
					break;
				}
			}
			else
			{
				switch (reoptV9)
				{
				case ReoptEnumV9.Always:
					keepDynamic = YesNoEnum.No;
					bParamEnabled[3] = false;
					deferPrepare = YesNoEnum.Yes;
					bParamEnabled[1] = false;
					break;
				case ReoptEnumV9.Once:
					bParamEnabled[3] = true;
					deferPrepare = YesNoEnum.Yes;
					bParamEnabled[1] = false;
					break;
				default:
					bParamEnabled[3] = true;
					bParamEnabled[1] = true;
					break;
				}
			}
			// A specified encoding shows and enables the CCSID field and turns an empty value into
			// null. Any other encoding hides it and turns null back into an empty string, so the
			// value switches form as the choice changes.
			if (encoding == CCSIDEnum.Specified)
			{
				bParamVisible[2] = true;
				bParamEnabled[2] = true;
				if (encodingCCSID == string.Empty)
				{
					encodingCCSID = null;
				}
			}
			else
			{
				bParamVisible[2] = false;
				bParamEnabled[2] = false;
				if (encodingCCSID == null)
				{
					encodingCCSID = string.Empty;
				}
			}
		}

		/// <summary>
		/// Public parameterless constructor, as XmlSerializer requires. No connection or form is
		/// set, so the version flags stay false and the flag arrays stay null.
		/// </summary>
		public PlanZOSProperties()
		{
		}

		/// <summary>
		/// Assigns through the Connection property so the version flags are derived. The flag
		/// arrays are still null afterwards.
		/// </summary>
		public PlanZOSProperties(object form, IConnection connection)
		{
			owningForm = form;
			connections.Form = form;
			Connection = connection;
		}

		/// <summary>
		/// Loads an existing plan. isAlter is set before InitProperties because that method reads
		/// it to decide whether to keep planObject and the owner.
		/// </summary>
		public PlanZOSProperties(object form, PlanTrl trl, bool isAlter)
			: this(form, trl.Connection)
		{
			this.isAlter = isAlter;
			InitProperties(trl);
		}

		private PlanZOSProperties(object form, IConnection connection, string name)
			: this(form, connection)
		{
			this.name = name;
		}

		/// <summary>
		/// Creates the nine-entry arrays when missing and marks every parameter visible and
		/// enabled; CheckPropertyValues narrows this afterwards.
		/// </summary>
		public void DisableProperties()
		{
			if (bParamVisible == null)
			{
				bParamVisible = new bool[9];
			}
			if (bParamEnabled == null)
			{
				bParamEnabled = new bool[9];
			}
			for (int i = 0; i < 9; i++)
			{
				bParamVisible[i] = true;
				bParamEnabled[i] = true;
			}
		}

		private void InitProperties(PlanTrl trl)
		{
			// The plan already exists, so Action starts as Replace.
			action = ActionEnum.Replace;
			name = trl.Parser.DatabaseObject;
			CNS2Plan_ZOS plan = null;
			NodeId nodeId = CNSScripterAdapter.GetCnsIdentifier(trl);
			DB2Scripter.Factory factory = Factory;
			// The connection is rolled back before use and released in finally, whether or not the
			// read succeeds.
			IDbConnection dbConnection = connection.DbWithoutTransaction();
			connection.RollbackConnection(dbConnection);
			PlanZOSEditorForm planZOSEditorForm = owningForm as PlanZOSEditorForm;
			try
			{
				factory.SetConnection(dbConnection, false);
				// A missing plan raises UnableToFindSqlObjectException. It is caught so plan stays
				// null and the following check handles it.
				plan = (CNS2Plan_ZOS)factory.GetNode(nodeId, false);
			}
			catch (UnableToFindSqlObjectException)
			{
			}
			finally
			{
				connection.Release(dbConnection);
			}
			// On failure the object is marked invalid and returns before DisableProperties,
			// leaving the flag arrays null.
			if (plan == null)
			{
				isValid = false;
				return;
			}
			// Only alter mode keeps the catalog object for later use through PlanObject.
			if (isAlter)
			{
				planObject = plan;
			}
			DisableProperties();
			if (planZOSEditorForm != null)
			{
				InitMembers(plan, planZOSEditorForm);
				InitPackages(plan, planZOSEditorForm);
			}
			// The owner is rebuilt only in alter mode. The qualifier and current server are
			// rebuilt whenever the catalog value is non-empty, and the server has trailing blanks
			// removed.
			if (!string.IsNullOrEmpty(plan.Owner) && isAlter)
			{
				owner = new SchemaTrl(connection.SchemaTrl.Parser.BaseTrl + "/" + TrlParser.Encode("SCHEMA") + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(plan.Owner), connection);
			}
			if (!string.IsNullOrEmpty(plan.Qualifier))
			{
				qualifier = new SchemaTrl(connection.SchemaTrl.Parser.BaseTrl + "/" + TrlParser.Encode("SCHEMA") + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(plan.Qualifier), connection);
			}
			if (!string.IsNullOrEmpty(plan.CurrentServer))
			{
				currentServer = new BaseTrl(connection.SchemaTrl.Parser.BaseTrl + "/" + TrlParser.Encode("LOCATION") + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(plan.CurrentServer.TrimEnd()), connection);
			}
			acquire = (AcquireEnum)(plan.AquiredAtAllocation ? 1 : 0);
			currentData = (plan.CurrentData ? YesNoEnum.Yes : YesNoEnum.No);
			// Before V10 the protocol comes from the catalog flag, where 1 gives DRDA and any
			// other value gives Private. From V10 it is always DRDA.
			if (!isV10)
			{
				dbProtocol = (((int)plan.DBProtocolDRDA == 1) ? DBProtocolEnum.DRDA : DBProtocolEnum.Private);
			}
			else
			{
				dbProtocolV10 = DBProtocolEnumV10.DRDA;
			}
			deferPrepare = (((int)plan.DeferedPrep == 1) ? YesNoEnum.Yes : YesNoEnum.No);
			// A degree of '1' maps to None and any other character to Any. A dynamic rules value
			// of 2 maps to Bind and anything else to Run.
			degree = ((plan.Degree != '1') ? DegreeEnum.Any : DegreeEnum.None);
			dynamicRules = (((int)plan.DynamicRulesOnBind == 2) ? DynamicRulesEnum.Bind : DynamicRulesEnum.Run);
			// A CCSID of 0 means Default. Any other value, such as 500, gives Specified with the
			// text "500".
			if (plan.CCSID == 0)
			{
				encoding = CCSIDEnum.Default;
			}
			else
			{
				encoding = CCSIDEnum.Specified;
				encodingCCSID = plan.CCSID.ToString();
			}
			switch (plan.Explained)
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
			keepDynamic = (plan.KeepDynamic ? YesNoEnum.Yes : YesNoEnum.No);
			optHint = plan.OptHint;
			path = plan.FuncPath;
			release = (((int)plan.ReleaseAtCommit == 1) ? ReleaseEnum.Commit : ReleaseEnum.Deallocate);
			sqlRules = (plan.SQLRulesDB2 ? SQLRulesEnum.DB2 : SQLRulesEnum.STD);
			validate = (plan.ValidateOnBind ? ValidateEnum.Bind : ValidateEnum.Run);
			InitCacheSize(plan.CacheSize);
			InitDisconnect(plan.Disconnect);
			InitImmedWrite(plan.ImmediateWrite);
			InitIsolation(plan.Isolation);
			InitReopt(plan.Reopt);
			// Rounding is read only on V9 or later and concurrent access only on V10; otherwise
			// those fields keep their defaults.
			if (isV9)
			{
				InitRounding(plan.Roundings);
			}
			if (isV10)
			{
				switch (plan.ConcurrAccessRes)
				{
				case CNS2Plan_ZOS.ConcurrentAccessResolution.USE:
					concurrentAccessResolution = ConcurrentAccessResolutionEnum.UseCurrentlyCommitted;
					break;
				case CNS2Plan_ZOS.ConcurrentAccessResolution.WAIT:
					concurrentAccessResolution = ConcurrentAccessResolutionEnum.WaitForOutcome;
					break;
				default:
					concurrentAccessResolution = ConcurrentAccessResolutionEnum.Blank;
					break;
				}
			}
			if (planZOSEditorForm != null)
			{
				InitConnections(plan.Environments, planZOSEditorForm);
			}
			// A null comment leaves the empty-string default in place.
			if (plan.Comments != null)
			{
				comment = plan.Comments;
			}
		}

		/// <summary>
		/// Each DBRM adds its name and its library separately, skipping empty values, so the
		/// editor's two lists can differ in length. A null or empty list adds nothing.
		/// </summary>
		private void InitMembers(CNS2Plan_ZOS plan, PlanZOSEditorForm editorForm)
		{
			if (plan.DBRMList == null || plan.DBRMList.Count <= 0)
			{
				return;
			}
			foreach (CNS2Plan_ZOS.DBRM dbrm in plan.DBRMList)
			{
				if (!string.IsNullOrEmpty(dbrm.Name))
				{
					editorForm.AddDBRMName(dbrm.Name);
				}
				if (!string.IsNullOrEmpty(dbrm.PDSName))
				{
					editorForm.AddDBRMLibrary(dbrm.PDSName);
				}
			}
		}

		/// <summary>
		/// For each package, an empty location is shown as the local DBMS label. An empty
		/// collection is replaced by the name of the plan's parent schema.
		/// </summary>
		private void InitPackages(CNS2Plan_ZOS plan, PlanZOSEditorForm editorForm)
		{
			if (plan.PackageList == null || plan.PackageList.Count <= 0)
			{
				return;
			}
			foreach (CNS2Plan_ZOS.PackageId package in plan.PackageList)
			{
				string location = package.Location;
				if (string.IsNullOrEmpty(location))
				{
					location = GlobalString.LocalDBMS;
				}
				string owner;
				if (!string.IsNullOrEmpty(package.Collection))
				{
					owner = package.Collection;
				}
				else
				{
					owner = plan.ParentSchema.Name;
				}
				string name = package.Name;
				editorForm.AddPackage(location, owner, name);
			}
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer with ties to even; for example, 1024 gives
		/// the name "Cache1024". Enum.Parse throws ArgumentException when no member has that name.
		/// </summary>
		private void InitCacheSize(decimal size)
		{
			int roundedSize = Convert.ToInt32(size);
			cacheSize = (CacheSizeEnum)Enum.Parse(typeof(CacheSizeEnum), "Cache" + roundedSize);
		}

		/// <summary>
		/// Unrecognised catalog values fall back to Explicit.
		/// </summary>
		private void InitDisconnect(CNS2Plan_ZOS.DisconnectInd CNSDisconnect)
		{
			switch (CNSDisconnect)
			{
			case CNS2Plan_ZOS.DisconnectInd.CONDITIONAL:
				disconnect = DisconnectEnum.Conditional;
				break;
			case CNS2Plan_ZOS.DisconnectInd.EXPLICIT:
				disconnect = DisconnectEnum.Explicit;
				break;
			case CNS2Plan_ZOS.DisconnectInd.AUTOMATIC:
				disconnect = DisconnectEnum.Automatic;
				break;
			default:
				disconnect = DisconnectEnum.Explicit;
				break;
			}
		}

		/// <summary>
		/// Picks one enable or disable mode for the editor from the plan's environments. It then
		/// marks the environments that match that mode as selected and copies their connection
		/// names.
		/// </summary>
		private void InitConnections(IList<DB2ZOSEnvironment> envValues, PlanZOSEditorForm editorForm)
		{
			PlanZOSEditorForm.EnableButtonIndex enableButtonIndex = PlanZOSEditorForm.EnableButtonIndex.EnableAll;
			int enabledCount = 0;
			int disabledCount = 0;
			if (envValues != null && envValues.Count > 0)
			{
				foreach (DB2ZOSEnvironment envValue in envValues)
				{
					// Environments of unknown kind take no part in choosing the mode.
					if (envValue.Id == DB2ZOSEnvironment.EnvironmentInd.Unknown)
					{
						continue;
					}
					// The first environment with named connections decides the mode from its
					// Enabled flag and ends the scan.
					if (envValue.Connections != null && envValue.Connections.Count > 0)
					{
						enableButtonIndex = envValue.Enabled ? PlanZOSEditorForm.EnableButtonIndex.EnableSelected : PlanZOSEditorForm.EnableButtonIndex.DisableSelected;
						break;
					}
					if (envValue.Enabled)
					{
						enabledCount++;
					}
					else
					{
						disabledCount++;
					}
				}
				// Otherwise the counts decide: 2 enabled and 3 disabled give EnableSelected, 3
				// enabled and 1 disabled give DisableSelected, and 0 enabled gives
				// DisableSelected. With nothing counted, EnableAll stays and EnableAction is left
				// untouched.
				if (enableButtonIndex == PlanZOSEditorForm.EnableButtonIndex.EnableAll && disabledCount + enabledCount > 0)
				{
					if (enabledCount > 0 && (disabledCount == 0 || disabledCount >= enabledCount))
					{
						enableButtonIndex = PlanZOSEditorForm.EnableButtonIndex.EnableSelected;
					}
					else
					{
						enableButtonIndex = PlanZOSEditorForm.EnableButtonIndex.DisableSelected;
					}
				}
			}
			editorForm.SetConnEnable(enableButtonIndex);
			if (enableButtonIndex == PlanZOSEditorForm.EnableButtonIndex.EnableSelected)
			{
				connections.EnableAction = ConnectionProperties.EnableActionEnum.EnableSelected;
			}
			else if (enableButtonIndex == PlanZOSEditorForm.EnableButtonIndex.DisableSelected)
			{
				connections.EnableAction = ConnectionProperties.EnableActionEnum.DisableSelected;
			}
			if (envValues == null || envValues.Count <= 0)
			{
				return;
			}
			foreach (DB2ZOSEnvironment environment in envValues)
			{
				// Under EnableSelected only enabled environments with a nonzero Id are selected,
				// and under DisableSelected only disabled ones; EnableAll selects none. Connection
				// names are copied only when present.
				if (environment.Id != 0 && ((enableButtonIndex == PlanZOSEditorForm.EnableButtonIndex.EnableSelected && environment.Enabled) || (enableButtonIndex == PlanZOSEditorForm.EnableButtonIndex.DisableSelected && !environment.Enabled)))
				{
					ConnectionTypeEnum connectionTypeEnum = editorForm.SetSelectedConnection(environment.Id);
					connections.SetSelected(connectionTypeEnum, selected: true);
					if (environment.Connections != null && environment.Connections.Count > 0)
					{
						connections.SetNames(connectionTypeEnum, environment.Connections);
					}
				}
			}
		}

		/// <summary>
		/// Unrecognised catalog values fall back to No.
		/// </summary>
		private void InitImmedWrite(ImmedWriteInd CNSImmedWrite)
		{
			switch (CNSImmedWrite)
			{
			case ImmedWriteInd.YES:
				immedWrite = ImmedWriteEnum.Yes;
				break;
			case ImmedWriteInd.PH1:
				immedWrite = ImmedWriteEnum.PH1;
				break;
			case ImmedWriteInd.NO:
				immedWrite = ImmedWriteEnum.No;
				break;
			default:
				immedWrite = ImmedWriteEnum.No;
				break;
			}
		}

		/// <summary>
		/// Any value other than the four listed maps to NC.
		/// </summary>
		private void InitIsolation(IsolationInd CNSIsolation)
		{
			switch (CNSIsolation)
			{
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
		/// One catalog value feeds both version fields. AUTO sets only the V9 field, leaving the V8
		/// field as it was, and unlisted values change neither.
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
		/// Both NULL and unrecognised values map to Default.
		/// </summary>
		private void InitRounding(RoundingInd CNSRounding)
		{
			switch (CNSRounding)
			{
			case RoundingInd.CEILING:
				rounding = RoundingEnum.Ceiling;
				break;
			case RoundingInd.DOWN:
				rounding = RoundingEnum.Down;
				break;
			case RoundingInd.FLOOR:
				rounding = RoundingEnum.Floor;
				break;
			case RoundingInd.HALF_DOWN:
				rounding = RoundingEnum.HalfDown;
				break;
			case RoundingInd.HALF_EVEN:
				rounding = RoundingEnum.HalfEven;
				break;
			case RoundingInd.HALF_UP:
				rounding = RoundingEnum.HalfUp;
				break;
			case RoundingInd.UP:
				rounding = RoundingEnum.Up;
				break;
			case RoundingInd.NULL:
				rounding = RoundingEnum.Default;
				break;
			default:
				rounding = RoundingEnum.Default;
				break;
			}
		}

		/// <summary>
		/// Sets the fields directly, bypassing the Connection setter, so the version flags stay
		/// false and no form is attached.
		/// </summary>
		public PlanZOSProperties(IConnection connection, string name)
		{
			this.connection = connection;
			this.name = name;
		}

		/// <summary>
		/// The copy carries only the connection and the name; every other setting starts at its
		/// field default.
		/// </summary>
		public object Clone()
		{
			return new PlanZOSProperties(connection, name);
		}

		object ICloneable.Clone()
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
