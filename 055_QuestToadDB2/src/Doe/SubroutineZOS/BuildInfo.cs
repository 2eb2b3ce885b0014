/*
 * Holds the build settings for a DB2 for z/OS SQL procedure and turns them into a CALL of the
 * SYSPROC.DSNTPSMP build utility. The settings come either from the stored build record of an
 * existing procedure (the TRL constructor) or from the SYSPROC.DSNTPSMP defaults (InitBuildInfo).
 * A property grid edits them, with PropertyFilter and ForceReadOnly choosing what is shown and
 * editable for the current action and function. SetInfo copies the edited values into the wrapped
 * DBSQLProcedure_ZOS and stamps the build date and time, WriteInfo stores that record, and
 * ToString renders the CALL text.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Subroutine;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public sealed class BuildInfo : GlobalizedObject, ICloneable
    {
        public enum BuildAction
		{
			Create,
			Alter,
			Compile,
			// names the DB2 plug-in uses
			ALTER = Alter,
			CREATE = Create,
		}

		/// <summary>
		/// The build function values shared by the create (ProcCreateBuildEnum) and alter
		/// (ProcAlterBuildEnum) choices: None, the first member of both, is 0 and compares with
		/// either.
		/// </summary>
		public static class BuildFunction
		{
			public const int None = 0;
		}

		/// <summary>
		/// Opening text of the statement ToString builds; the argument list is appended after it.
		/// </summary>
		private const string baseCompile = "CALL SYSPROC.DSNTPSMP(";
		/// <summary>
		/// Passed as the build utility argument near the end of the CALL.
		/// </summary>
		private const string buildUtility = "SYSPROC.DSNTPSMP";
		/// <summary>
		/// Default build procedure schema and name, used by InitBuildInfo and by SetInfo when no
		/// build schema or name is chosen.
		/// </summary>
		private const string defaultBuildSchema = "SYSPROC";
		private const string defaultBuildProcedure = "DSNTPSMP";

		private IConnection connection;
		private BuildAction buildType;

		private string procSchema = string.Empty;
		private string procName = string.Empty;
		/// <summary>
		/// Wraps the stored build record; stays null unless the SQL branch of the TRL constructor,
		/// InitBuildInfo or Clone has run, and SetInfo and WriteInfo need it.
		/// </summary>
		private DBSQLProcedure_ZOS sqlProcedure;

		/// <summary>
		/// Only one of the three function fields matters at a time: ToString, PropertyFilter and
		/// ForceReadOnly pick it by buildType.
		/// </summary>
		private ProcCreateBuildEnum createFunction = ProcCreateBuildEnum.BUILD;
		private ProcAlterBuildEnum alterFunction = ProcAlterBuildEnum.ALTER;
		private ProcCompileBuildEnum compileFunction;

		private string buildDate = string.Empty;
		private string buildTime = string.Empty;

		private ITrl buildSchema = null;
		private ITrl buildName = null;

		private string bindOptions = string.Empty;
		private string compilerOptions = string.Empty;
		private string precompilerOptions = string.Empty;
		private string prelinkOptions = string.Empty;
		private string linkOptions = string.Empty;
		private bool buildDebug = false;
		private ITrl buildOwner = null;

		public BuildInfo(BuildAction buildType, SubroutineTrl trl, IConnection connection)
		{
			this.buildType = buildType;
			this.connection = connection;

			// Only SQL-language procedures have a stored build record to load; any other TRL, or
			// null, keeps the field defaults and leaves sqlProcedure and connection-derived TRLs
			// unset.
			if (trl != null && trl.SubroutineType == SubroutineTrl.Type.Procedure && trl.Language == "SQL")
			{
				procSchema = trl.Parser.Schema;
				procName = trl.Parser.DatabaseObject;
				sqlProcedure = new DBSQLProcedure_ZOS(procSchema, procName, connection);
				// Loads the stored options first, because every assignment below reads from what
				// this call filled in.
				sqlProcedure.ReadBuildInfo('C', DBSQLProcedure_ZOS.ReadWhat.Options);
				// Builds the schema TRL as the connection's schema location, a slash, then the
				// encoded build schema name.
				buildSchema = new SchemaTrl(connection.SchemaTrl.Location + "/" + TrlParser.Encode(sqlProcedure.BuildSchema), connection);
				buildName = findBuildProcedure(sqlProcedure.BuildSchema, sqlProcedure.BuildName);
				buildDebug = sqlProcedure.Debug;
				bindOptions = sqlProcedure.BindOptions;
				compilerOptions = sqlProcedure.CompileOptions;
				precompilerOptions = sqlProcedure.PreCompileOptions;
				prelinkOptions = sqlProcedure.PreLinkOptions;
				linkOptions = sqlProcedure.LinkOptions;
				// TrimEnd with an empty array strips trailing white space, so a padded owner such
				// as "ADMIN   " becomes "ADMIN" and an all-blank owner leaves buildOwner null.
				string owner = sqlProcedure.BuildOwner.TrimEnd(new char[] { });
				if (!string.IsNullOrEmpty(owner)) {
					buildOwner = new SchemaTrl(connection.SchemaTrl.Location + "/" + TrlParser.Encode(owner), connection);
				}
			}
		}

		/// <summary>
		/// Leaves connection and sqlProcedure null; InitBuildInfo must run before any member that
		/// uses them.
		/// </summary>
		public BuildInfo()
		{
		}

		public BuildInfo(string schema, IConnection connection)
		{
			InitBuildInfo(schema, connection);
		}

		/// <summary>
		/// Resets the object to a Create against the default build procedure SYSPROC.DSNTPSMP, with
		/// the procedure's own schema as the build owner. procName keeps its current value, which
		/// is empty on a new object.
		/// </summary>
		public void InitBuildInfo(string schema, IConnection connection)
		{
			buildType = BuildAction.Create;
			this.connection = connection;
			procSchema = schema;
			sqlProcedure = new DBSQLProcedure_ZOS(procSchema, procName, connection);
			SubroutineTrl supposedBuildProcedure = findBuildProcedure(sqlProcedure.BuildSchema, sqlProcedure.BuildName);
			// The defaults are written into sqlProcedure as well as into the TRL fields, so
			// SetInfo and WriteInfo see the same build procedure the grid shows.
			sqlProcedure.BuildSchema = defaultBuildSchema;
			sqlProcedure.BuildName = defaultBuildProcedure;
			buildSchema = new SchemaTrl(connection.SchemaTrl.Location + "/" + defaultBuildSchema, connection);
			supposedBuildProcedure = findBuildProcedure(defaultBuildSchema, defaultBuildProcedure);
			buildName = supposedBuildProcedure;
			// An empty schema leaves buildOwner null, which ToString renders as an empty owner
			// argument.
			if (!string.IsNullOrEmpty(procSchema)) {
				buildOwner = new SchemaTrl(connection.SchemaTrl.Location + "/" + TrlParser.Encode(procSchema), connection);
			}
		}

		/// <summary>
		/// Used only by Clone. buildProcedureSchema and buildProcedureName may be null; a non-null
		/// name must be a SubroutineTrl, or the cast throws. Options are
		/// copied, but procSchema, procName, debug, the dates and the function selections are not.
		/// </summary>
		private BuildInfo(IConnection connection, BuildAction buildType, string bindOptions, string compilerOptions, string precompilerOptions, string prelinkOptions, string linkOptions, ITrl buildProcedureSchema, ITrl buildProcedureName, ITrl buildOwner)
		{
			this.connection = connection;
			this.buildType = buildType;
			this.bindOptions = bindOptions;
			this.compilerOptions = compilerOptions;
			this.precompilerOptions = precompilerOptions;
			this.prelinkOptions = prelinkOptions;
			this.linkOptions = linkOptions;
			this.buildSchema = buildProcedureSchema;
			this.buildName = buildProcedureName;
			this.buildOwner = buildOwner;
			this.sqlProcedure = new DBSQLProcedure_ZOS(string.Empty, string.Empty, connection);
			this.sqlProcedure.BuildSchema = buildProcedureSchema?.Parser.DatabaseObject;
			this.sqlProcedure.BuildName = ((SubroutineTrl)buildProcedureName)?.TrueName;
		}

		/// <summary>
		/// The copy reuses the same schema, name and owner TRL objects and falls back to the
		/// default function values.
		/// </summary>
		public object Clone()
		{
			return new BuildInfo(connection, buildType, bindOptions, compilerOptions, precompilerOptions, prelinkOptions, linkOptions, buildSchema, buildName, buildOwner);
		}

		[XmlIgnore]
		[Browsable(false)]
        public BuildAction BuildType => buildType;

		[XmlIgnore]
		[Browsable(false)]
		public string Schema => procSchema;

		[XmlIgnore]
		[Browsable(false)]
		public string Name => procName;

		[XmlIgnore]
		[Browsable(false)]
		public string BuildDate
		{
			get => buildDate;
			set => buildDate = value;
		}

		[XmlIgnore]
		[Browsable(false)]
		public string BuildTime
		{
			get => buildTime;
			set => buildTime = value;
		}

		/// <summary>
		/// CreateFunction, AlterFunction and CompileFunction share the display name "Function";
		/// PropertyFilter shows only the one matching buildType, so the grid shows one Function
		/// row.
		/// </summary>
		[
			GlobalizedCategory("Build"),
			GlobalizedName("Function"),
			PropertyChange(true),
			PropertyOrder(1),
			GlobalizedDescription("SQL Procedure create -  build function type.")
			]
		public ProcCreateBuildEnum CreateFunction
		{
			get => createFunction;
			set => createFunction = value;
		}

		[
			GlobalizedCategory("Build"),
			GlobalizedName("Function"),
			PropertyChange(true),
			PropertyOrder(2),
			GlobalizedDescription("SQL Procedure alter -  build function type."),
			XmlIgnore
			]
		public ProcAlterBuildEnum AlterFunction
		{
			get => alterFunction;
			set => alterFunction = value;
		}

		[
			GlobalizedCategory("Build"),
			GlobalizedName("Function"),
			PropertyChange(true),
			PropertyOrder(3),
			GlobalizedDescription("SQL Procedure compile/rebind type."),
			XmlIgnore
			]
		public ProcCompileBuildEnum CompileFunction
		{
			get => compileFunction;
			set => compileFunction = value;
		}

		[
			GlobalizedCategory("Build"),
			GlobalizedName("Debug"),
			PropertyOrder(4),
			GlobalizedDescription("SQL Procedure build type.")
			]
		public bool BuildDebug
		{
			get => buildDebug;
			set => buildDebug = value;
		}

		[
			Editor(typeof(TrlEditor), typeof(UITypeEditor)),
			TrlEditor("SchemaList", TrlDisplayType.Schema, false, true),
			GlobalizedCategory("Build"),
			GlobalizedName("Owner"),
			PropertyOrder(5),
			GlobalizedDescription("SQL Procedure build owner."),
			XmlIgnore
			]
		public ITrl BuildOwner
		{
			get => buildOwner;
			set => buildOwner = value;
		}

		[Browsable(false)]
		public string BuildOwnerLocation { get; set; }

		[
			Editor(typeof(TrlEditor), typeof(UITypeEditor)),
			TrlEditor("SchemaList", TrlDisplayType.Schema, false, true),
			GlobalizedCategory("Build"),
			GlobalizedName("Schema"),
			PropertyOrder(6),
			GlobalizedDescription("SQL Procedure builder schema."),
			XmlIgnore
			]
		public ITrl BuildSchema
		{
			get => buildSchema;
			// Changing the schema drops the chosen build name, because a procedure picked under
			// the old schema no longer belongs to the new one; setting the same instance again
			// keeps it.
			set
			{
				if (buildSchema != value)
				{
					buildSchema = value;
					buildName = null;
				}
			}
		}

		[Browsable(false)]
		public string BuildSchemaLocation { get; set; }

		[
			Editor(typeof(TrlEditor), typeof(UITypeEditor)),
			TrlEditor("ProcedureList", TrlDisplayType.Schema, false, false),
			GlobalizedCategory("Build"),
			GlobalizedName("Name"),
			PropertyOrder(7),
			GlobalizedDescription("SQL Procedure builder name."),
			XmlIgnore
			]
		public ITrl BuildName
		{
			get => buildName;
			set => buildName = value;
		}

		[Browsable(false)]
		public string BuildNameLocation { get; set; }

		[
			GlobalizedCategory("Options"),
			GlobalizedName("Bind"),
			PropertyOrder(1),
			GlobalizedDescription("SQL Procedure bind options.")
			]
		public string BindOptions
		{
			get => bindOptions;
            set => bindOptions = value;
		}

		[
			GlobalizedCategory("Options"),
			GlobalizedName("Compiler"),
			PropertyOrder(2),
			GlobalizedDescription("SQL Procedure compiler options.")
			]
		public string CompilerOptions
		{
            get => compilerOptions;
            set => compilerOptions = value;
		}

		[
			GlobalizedCategory("Options"),
			GlobalizedName("Precompiler"),
			PropertyOrder(3),
			GlobalizedDescription("SQL Procedure precompiler options.")
			]
		public string PrecompilerOptions
		{
			get => precompilerOptions;
			set => precompilerOptions = value;
		}

		[
			GlobalizedCategory("Options"),
			GlobalizedName("Prelink"),
			PropertyOrder(4),
			GlobalizedDescription("SQL Procedure prelink options.")
			]
		public string PrelinkOptions
		{
			get => prelinkOptions;
            set => prelinkOptions = value;
		}

		[
			GlobalizedCategory("Options"),
			GlobalizedName("Link"),
			PropertyOrder(5),
			GlobalizedDescription("SQL Procedure link options.")
			]
		public string LinkOptions
		{
			get => linkOptions;
            set => linkOptions = value;
		}

        [XmlIgnore] [Browsable(false)] public ITrl SchemaList => connection.SchemaTrl;

        /// <summary>
        /// Source list for the BuildName editor: procedures under the chosen build schema, or null
        /// while no schema is set.
        /// </summary>
        [XmlIgnore] [Browsable(false)] public ITrl ProcedureList => buildSchema == null ? null : new SubroutineListTrl(connection.TypeTrl.Location + "PROCEDURE/" + TrlParser.Encode(buildSchema.Parser.DatabaseObject), connection);

        /// <summary>
        /// Returning false hides the property; every name not listed here stays visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "CreateFunction":
					if (buildType != BuildAction.Create)
						return false;
					break;
				case "AlterFunction":
					if (buildType != BuildAction.Alter)
						return false;
					break;
				case "CompileFunction":
					if (buildType != BuildAction.Compile)
						return false;
					break;
				case "Debug":
					// Debug is hidden when the active function is NONE, or for an Alter whose
					// compileFunction is REBIND.
					if (buildType == BuildAction.Create && createFunction == ProcCreateBuildEnum.NONE ||
						buildType == BuildAction.Alter && alterFunction == ProcAlterBuildEnum.NONE ||
						(buildType == BuildAction.Alter && compileFunction == ProcCompileBuildEnum.REBIND))
						return false;
					break;
			}
			return true;
		}

        /// <summary>
        /// The order of checks matters: the Create and Alter function selectors return editable
        /// before the NONE rule, so a user can still leave NONE once it is chosen.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "CreateFunction":
                case "AlterFunction":
                    return false;


                case "CompileFunction":
                    return true;

                default:
                    // With function NONE every other property is read-only, so no build settings
                    // can be edited.
                    if ((buildType == BuildAction.Create && createFunction == ProcCreateBuildEnum.NONE) ||
                        (buildType == BuildAction.Alter && alterFunction == ProcAlterBuildEnum.NONE))
                        return true;


                    // A Compile REBIND leaves only BindOptions editable.
                    if (buildType == BuildAction.Compile &&
                        compileFunction == ProcCompileBuildEnum.REBIND &&
                        property.Name != "BindOptions")
                        return true;

                    switch (property.Name)
                    {
                        case "BuildDebug":
                            return true;

                        // A build name can only be picked once a build schema exists, since
                        // ProcedureList is null without one.
                        case "BuildName":
                            return (buildSchema == null);

                        // The owner can be changed only when creating.
                        case "BuildOwner":
                            return (buildType != BuildAction.Create);

                        default:
                            return false;
                    }
            }
        }

        /// <summary>
        /// Renders the DSNTPSMP call with thirteen arguments: function, qualified procedure name,
        /// source, bind, compiler, precompiler, prelink and link options, alter source, an empty
        /// argument, owner, utility name and a final parameter marker. For example, a Create with
        /// BUILD starts CALL SYSPROC.DSNTPSMP( followed by the quoted word BUILD, the quoted name
        /// and a ? in the source slot.
        /// </summary>
        public override string ToString()
		{
			string tmpCreate = string.Empty;
			// Without a schema the name is left unqualified.
			if (!string.IsNullOrEmpty(procSchema))
			{
				tmpCreate += DB2TrlParser.DoubleQuote(procSchema) + ".";
			}
			tmpCreate += DB2TrlParser.DoubleQuote(procName);

			// Quoted empty string used for every argument that is not supplied.
			string fToEmpty = DB2TrlParser.SingleQuote(string.Empty);

			string tmpStr = baseCompile;
			switch (buildType)
			{
				case BuildAction.Create:
					tmpStr += DB2TrlParser.SingleQuote(createFunction.ToString());
					break;

				case BuildAction.Alter:
					tmpStr += DB2TrlParser.SingleQuote(alterFunction.ToString());
					break;

				case BuildAction.Compile:
					tmpStr += DB2TrlParser.SingleQuote(compileFunction.ToString());
					break;
			}
			tmpStr += "," + DB2TrlParser.SingleQuote(tmpCreate) + ",";

			// ALTER and ALTER_REBIND, and a Compile REBIND, pass an empty source; every other case
			// leaves a ? parameter marker for the procedure text.
			if (buildType == BuildAction.Alter &&
				(alterFunction == ProcAlterBuildEnum.ALTER || alterFunction == ProcAlterBuildEnum.ALTER_REBIND))
				tmpStr += fToEmpty;
			else if (buildType == BuildAction.Compile && compileFunction == ProcCompileBuildEnum.REBIND)
				tmpStr += fToEmpty;
			else
				tmpStr += "?";

			tmpStr += "," + DB2TrlParser.SingleQuote(bindOptions) + ",";
			tmpStr += DB2TrlParser.SingleQuote(compilerOptions) + ",";
			tmpStr += DB2TrlParser.SingleQuote(precompilerOptions) + ",";
			tmpStr += DB2TrlParser.SingleQuote(prelinkOptions) + ",";
			tmpStr += DB2TrlParser.SingleQuote(linkOptions) + ",";

			// Only ALTER and ALTER_REBIND put a ? marker in the alter source slot, so for them the
			// marker moves from the third argument to the ninth.
			if (buildType == BuildAction.Alter &&
				(alterFunction == ProcAlterBuildEnum.ALTER || alterFunction == ProcAlterBuildEnum.ALTER_REBIND))
				tmpStr += "?";
			else
				tmpStr += fToEmpty;
			tmpStr += "," + fToEmpty + ",";

			if (buildOwner != null)
				tmpStr += DB2TrlParser.SingleQuote(buildOwner.Parser.Schema);
			else
				tmpStr += fToEmpty;

			tmpStr += "," + DB2TrlParser.SingleQuote(buildUtility) + ",?)";

			// Uses the connection's own statement terminator when it is a DB2ToadConnection, and a
			// semicolon otherwise.
			DB2ToadConnection tmpConn = connection as DB2ToadConnection;
			if (tmpConn != null)
			{
				tmpStr += tmpConn.StatementTerminator;
			}
			else
			{
				tmpStr += ";";
			}

			return tmpStr;
		}

		/// <summary>
		/// Lists the procedures of the given schema and returns the first whose TrueName equals
		/// name exactly with ==; returns null when none matches.
		/// </summary>
		public SubroutineTrl findBuildProcedure(string schema, string name)
		{
			SubroutineListTrl procedures = new SubroutineListTrl(connection.TypeTrl.Location + "PROCEDURE/" + TrlParser.Encode(schema), connection);
			foreach (SubroutineTrl row in procedures.GetTrls())
			{
				if (row.TrueName == name)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Takes the procedure name from the first Extra part of the location and matches it
		/// against Name, not TrueName; a location without Extra parts returns null.
		/// </summary>
		public SubroutineTrl findBuildProcedure(string location)
		{
			TrlParser parser = new TrlParser(location);
			if (parser.Extra == null || parser.Extra.Length < 1)
				return null;

			SubroutineListTrl procedures = new SubroutineListTrl(connection.TypeTrl.Location + "PROCEDURE/" + TrlParser.Encode(parser.Schema), connection);
			foreach (SubroutineTrl row in procedures.GetTrls())
			{
				if (row.Name == parser.Extra[0])
					return row;
			}
			return null;
		}

		/// <summary>
		/// Stages every edited value into sqlProcedure before a build. WriteInfo later stores
		/// whatever was staged here.
		/// </summary>
		public void SetInfo(string schema, string name, string createProcedure, IDbConnection dbConnection)
		{
			procSchema = schema;
			procName = name;
			sqlProcedure.BindOptions = bindOptions;
			// Build procedure choice: a chosen name wins and supplies its own schema; a schema
			// alone keeps the previous BuildName; with neither, SYSPROC.DSNTPSMP is used.
			if (buildName != null)
			{
				sqlProcedure.BuildSchema = buildName.Parser.Schema;
				sqlProcedure.BuildName = ((SubroutineTrl)buildName).TrueName;
			}
			else if (buildSchema != null)
			{
				sqlProcedure.BuildSchema = buildSchema.Parser.DatabaseObject;
			}
			else
			{
				sqlProcedure.BuildSchema = defaultBuildSchema;
				sqlProcedure.BuildName = defaultBuildProcedure;
			}
			if (buildOwner != null)
			{
				sqlProcedure.BuildOwner = buildOwner.Parser.Schema;
			}
			else
			{
				// A missing owner is stored as an empty string.
				sqlProcedure.BuildOwner = string.Empty;
			}
			sqlProcedure.CompileOptions = compilerOptions;
			sqlProcedure.CreateStatement = createProcedure;
			sqlProcedure.Debug = buildDebug;
			sqlProcedure.LinkOptions = linkOptions;
			sqlProcedure.PreCompileOptions = precompilerOptions;
			sqlProcedure.PreLinkOptions = prelinkOptions;
			// The connection is attached only for SetDateTime and detached right after, so
			// sqlProcedure does not keep the caller's connection.
			sqlProcedure.DBConnection = dbConnection;

			sqlProcedure.SetDateTime();
			// The date and time sqlProcedure stamped are copied back so BuildDate and BuildTime
			// match the staged record.
			buildDate = sqlProcedure.BuildDate;
			buildTime = sqlProcedure.BuildTime;
			sqlProcedure.DBConnection = null;
		}

		/// <summary>
		/// Stores the record with the same 'C' type the TRL constructor reads, attaching the
		/// connection only for that call, then copies back the date and time the store left.
		/// </summary>
		public void WriteInfo(IDbConnection dbConnection)
		{
			sqlProcedure.DBConnection = dbConnection;
			sqlProcedure.StoreBuildInfo('C');
			sqlProcedure.DBConnection = null;
			buildTime = sqlProcedure.BuildTime;
			buildDate = sqlProcedure.BuildDate;
		}

		/// <summary>
		/// Compares only the five option strings and the schema, name and owner TRLs, the latter
		/// with !=; action, procedure name, debug, functions and dates are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is BuildInfo tmpInfo)
			{
				if (tmpInfo.BindOptions != BindOptions) return false;
				if (tmpInfo.CompilerOptions != CompilerOptions) return false;
				if (tmpInfo.PrecompilerOptions != PrecompilerOptions) return false;
				if (tmpInfo.PrelinkOptions != PrelinkOptions) return false;
				if (tmpInfo.LinkOptions != LinkOptions) return false;
				if (tmpInfo.BuildSchema != BuildSchema) return false;
				if (tmpInfo.BuildName != BuildName) return false;
				if (tmpInfo.BuildOwner != BuildOwner) return false;
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		object ICloneable.Clone()
		{
			return Clone();
		}
	}
}
