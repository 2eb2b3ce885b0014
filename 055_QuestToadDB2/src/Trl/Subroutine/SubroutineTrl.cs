/*
 * Represents a DB2 routine (function, procedure or method) as a node addressed by a location
 * string, and builds the SQL needed to drop, edit, run and describe it. The public constructor
 * parses the location to fix the routine kind. The private constructors, reached through
 * CreateTrl, then add language, origin and comment taken from a catalog listing.
 * CreateTlrCollection decides which child nodes appear for the connection type. The static Init
 * must run before the grants, build and comment queries are used, because it fills the shared Sql
 * fields they read. To run a routine, GetRunParametersInfo turns parameter catalog rows into
 * DB2Parameter objects, and GetRunBlock or GetProcedureCallCommandLUW turns those into a SELECT or
 * CALL statement.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Editor;

using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Trigger;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.ScriptGeneration;

using Quest.Toad.Exceptions;
using Quest.FastData;

using IBM.Data.DB2;
using Quest.Toad.Trl.Base;
using Quest.Toad.Controls;
using Quest.Toad.VersionControl;
using Quest.Toad.DB2.Doe.Subroutine;
using Quest.Toad.Debugger;
using Quest.Toad.Grid;
using System.Linq;


namespace Quest.Toad.DB2.Trl.Subroutine
{
	/// <summary>
	/// Routine node for both z/OS and LUW connections; most branches test Connection.Type, where
	/// "DB2ZOS" means z/OS and "DB2" means LUW.
	/// </summary>
	public sealed class SubroutineTrl : DB2ObjectTrl, ITrlDrop, ITrlCode, ITrlSource, ITrlDropOption, ITrlComment, ITrlVCName, ICloneable, ITrlDependencies
	{
		/// <summary>
		/// Prefix of the statement built by destroyDDL; the action keyword and the routine name are
		/// appended as its first two arguments.
		/// </summary>
		private const string baseDestroy = "CALL SYSPROC.DSNTPSMP(";
		/// <summary>
		/// Shared query definitions filled by Init; until Init has run they are null, so
		/// CreateSubroutineGrantsTrl, CreateSQLProcedureBuildTrl and Comment depend on that call
		/// having happened.
		/// </summary>
		private static Sql sqlSubroutineGrants, sqlSQLProcedureBuild;
		private static Sql sqlZOSSubroutineComment, sqlLUWSubroutineComment;

		/// <summary>
		/// Routine kind, fixed once by the public constructor from the location's type segment and
		/// read by nearly every branch below.
		/// </summary>
		public enum Type
		{
			Function,
			Procedure,
			Method
		}
	
		public enum FuncType
		{
			Scalar,
			Table,
			Row,
			Aggregate,
			NA,
			Unknown
		}

		public enum FuncOrigin
		{
			UserAggregInterface,	// External aggregate function
			BuiltIn,		// External function contained in DB2
			External,		// External scalar or table function
			SQL,				// SQL scalar function,  table function, row function
			PLSQL,				// PL/SQL function
			Sourced,			// Sourced (using casting)function
			Template,		// Template function
			System,			// System function
			SystemSQL,			// System function-- SQL
			SystemTransform, 	// Transform function-- SQL
			NA			// Not Applicable (ie procedures)
		}

		public enum ProcOrigin
		{
			External,		// External procedure
			Native,			// External native procedure
			SQL,				// SQL stored procedure
			PLSQL,			// PL/SQL procedure
			Sourced,			// Sourced procedure
			NA			// Not Applicable (ie functions)
		}

		/// <summary>
		/// Routine language as given to a private constructor or copied by Clone; when null, the
		/// Language property loads it lazily from the properties row, and it does so for procedures
		/// only.
		/// </summary>
		private string m_Language;

		private readonly Type m_Type;
		/// <summary>
		/// These origin and type fields default to NA and are set only by the matching private
		/// constructor, except that the public constructor may mark a z/OS procedure as Native.
		/// </summary>
		private readonly FuncOrigin m_FunctionOrigin = FuncOrigin.NA;
		private readonly FuncType m_FunctionType = FuncType.NA;
		private readonly ProcOrigin m_ProcedureOrigin = ProcOrigin.NA;
		/// <summary>
		/// Routine name without the parameter signature, as opposed to SpecificName, which comes
		/// from the location; it stays null when only the public constructor runs.
		/// </summary>
		private readonly string m_trueName;
		/// <summary>
		/// Starts true, and the Active setter reacts only to a change, so only a switch to false
		/// adds the inactive overlay.
		/// </summary>
		private bool m_active = true;
		private bool m_compiled = false;
		private string m_typeSummary = string.Empty;
		private string m_owner = string.Empty;

		/// <summary>
		/// z/OS execute grants; the three placeholders are filled by CreateSubroutineGrantsTrl in
		/// the order schema, specific name, routine-type letter, and grantees of type 'R' are left
		/// out.
		/// </summary>
		const string strSubroutineGrants_ZOS = @"Select SYSIBM.RTRIM(Collid) as Collid, SYSIBM.RTRIM(Grantee) as Grantee,GranteeType as TYPE, SYSIBM.RTRIM(Grantor) as Grantor,ExecuteAuth as EXECUTE from sysibm.SysRoutineAuth where Schema = ? and Specificname = ? and RoutineType = ? and GranteeType <> 'R' order by Collid, Grantee, Grantor FOR FETCH ONLY with UR";
		/// <summary>
		/// z/OS build options for SQL procedures, newest build time first within each build date;
		/// CreateSQLProcedureBuildTrl supplies schema and the location's object name.
		/// </summary>
		const string strSQLProcedureBuild_ZOS = @"select builddate, buildtime, buildstatus, debug_mode, buildowner, buildschema, buildname, precompile_opts, compile_opts, prelink_opts, link_opts, bind_opts, sourcedsn from sysibm.sysroutines_opts where schema = ? and routinename = ? order by 1, 2 desc for fetch only with UR";
		/// <summary>
		/// LUW comment lookup keyed on schema and specific name; Comment passes exactly those two
		/// values.
		/// </summary>
		const string strSubroutineComment_LUW = @"select remarks from syscat.routines where RoutineSchema = ? and Specificname = ? for fetch only with UR";
		/// <summary>
		/// z/OS comment lookup; Init registers it for version 8.1 and the variant below for 9.0.
		/// </summary>
		private static string strSubroutineComment_ZOS = @"select remarks from sysibm.sysroutines where Schema = ? and Specificname = ? and RoutineType = ? for fetch only with UR";
		/// <summary>
		/// Adds a Version filter, which is why Comment passes four arguments instead of three on
		/// major version 9 and later.
		/// </summary>
		private static string strSubroutineComment_ZOSV9 = @"select remarks from sysibm.sysroutines where Schema = ? and Specificname = ? and Version = ? and RoutineType = ? for fetch only with UR";

		/// <summary>
		/// Each accepted case returns early, so the throw at the end is reached only for an unknown
		/// type. METHOD is accepted only on LUW ("DB2") connections; on z/OS it falls through to
		/// the exception.
		/// </summary>
		public SubroutineTrl(string trl, IConnection conn) : base(trl, conn)
		{
			string type = this.Parser.Type;
			switch (type)
			{
				case "FUNCTION":
					this.Description = string.Format(Quest.Toad.DB2.Common.GlobalString.Function + " {0}", this.Name);
					this.ImageIndex = 0x57;
					this.m_Type = Type.Function;
					// Routines in a listed system schema are flagged as system objects.
					if (DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(this.Parser.Schema))
						this.SystemObject = true;
					return;

				case "PROCEDURE":
					this.Description = string.Format(Quest.Toad.DB2.Common.GlobalString.Procedure + " {0}", this.Name);
					this.ImageIndex = 0x60;
					this.m_Type = Type.Procedure;

					// On z/OS, a procedure whose location carries a version (Extra[0]) is treated
					// as native here; a private constructor that chains to this one may then
					// overwrite the origin with the value it was given.
					if (this.Connection.Type == "DB2ZOS" && !string.IsNullOrEmpty(this.Version))
						this.m_ProcedureOrigin = ProcOrigin.Native;
					if (DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(this.Parser.Schema))
						this.SystemObject = true;
					return;

				case "METHOD":
					if (this.Connection.Type == "DB2")
					{
						this.Description = string.Format(Quest.Toad.DB2.Common.GlobalString.Method + " {0}", this.Name);
						this.m_Type = Type.Method;
						this.ImageIndex = 0x146;
						return;
					}
					break;
			}
			throw new BaseException(string.Format("Wrong call to SubroutineTrl, unknown type {0}", this.Parser.Type));
		}

		/// <summary>
		/// Two routines are equal when their locations match after removing each '+' that precedes
		/// a '/' and cutting off the final segment. For example, "a/b+/c/d" becomes "a/b/c/d" and
		/// then "a/b/c", which equals "a/b/c/e" cut to "a/b/c".
		/// </summary>
		public override bool Equals(object obj)
		{
			SubroutineTrl otherRoutine = obj as SubroutineTrl;

			if (otherRoutine != null)
			{
				string location = this.Location;
				while (location.IndexOf("+/") != -1)
				{
					// Removes one character at the match position, which is the '+', so the '/'
					// stays; the loop repeats until no "+/" remains.
					location = location.Remove(location.IndexOf("+/"), 1);
				}

				string otherLocation = otherRoutine.Location;
				while (otherLocation.IndexOf("+/") != -1)
				{
					otherLocation = otherLocation.Remove(otherLocation.IndexOf("+/"), 1);
				}

				int index = location.LastIndexOf("/");
				int otherIndex = otherLocation.LastIndexOf("/");
				return location.Substring(0, index) == otherLocation.Substring(0, otherIndex);
			}
			// Objects that are not routines fall back to base equality.
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		protected override object EncapsulateData(object data)
		{
			// Cached query data for this node is wrapped in a SubroutineCache tied to this
			// instance.
			return new SubroutineCache(this, data);
		}

		/// <summary>
		/// The text is rebuilt on every read from the routine kind and DisplayName; the setter
		/// ignores its value, so the text assigned in the constructor is never what callers get.
		/// </summary>
		public override string Description
		{
			get
			{
				string funcType = string.Empty;
				switch (this.m_Type)
				{
					case Type.Function:
						funcType = Quest.Toad.DB2.Common.GlobalString.Function;
						break;

					case Type.Method:
						funcType = Quest.Toad.DB2.Common.GlobalString.Method;
						break;

					case Type.Procedure:
						funcType = Quest.Toad.DB2.Common.GlobalString.Procedure;
						break;
				}
				return funcType + " " + this.DisplayName;
			}
			set
			{
			}
		}

		/// <summary>
		/// Built once on first read and reused afterwards, so later changes to ShowSchema, TrueName
		/// or ParmSignature do not change it.
		/// </summary>
		private string _displayName;
		public override string DisplayName
		{
			get
			{
				// With schema S, true name F and signature "INT" this yields "S.F(INT)"; without a
				// true name it falls back to the specific name, and the signature is then not
				// added.
				if (_displayName == null)
				{
					if (ShowSchema)
						_displayName += this.Parser.Schema + ".";
					if (this.TrueName == null)
						_displayName += this.SpecificName;
					else
					{
						_displayName += this.TrueName;
						if (this.ParmSignature != null)
							_displayName += "(" + this.ParmSignature + ")";
					}
				}
				return _displayName;
			}
		}

		/// <summary>
		/// Child node list. The properties node is always first. Parameters are added unless the
		/// name ends in "()". The privilege, table and build tabs depend on the connection type,
		/// and dependency and script history nodes are added on every connection.
		/// </summary>
		protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection tc = new TrlCollection(new SubroutinePropertyTrl(this.Location + "/PROPERTIES", this.Connection));

			if (!this.Name.EndsWith("()"))
				tc.Add(new SubroutineParamsTrl(this.Location + "/PARAMS", this.Connection));

			if (this.Connection.Type == "DB2")
			{
				if (this.m_Type == Type.Function)
				{
					// On LUW, row functions also get a table tab; on z/OS only table functions do.
					if (this.m_FunctionType == FuncType.Table || this.m_FunctionType == FuncType.Row)
					{
						tc.Add(new SubroutineTableTrl(this.Location + "/TABLE", this.Connection, this.m_FunctionType));
					}
				}

				tc.Add(new SubroutineAuthTrl(this.Location + "/PRIVILEGE", this.Connection));
			}
			else if (this.Connection.Type == "DB2ZOS")
			{
				if (this.m_Type == Type.Function)
				{
					if (this.m_FunctionType == FuncType.Table)
					{
						tc.Add(new SubroutineTableTrl(this.Location + "/TABLE", this.Connection, this.m_FunctionType));
					}
				}
				// z/OS shows privileges through the catalog grants query rather than
				// SubroutineAuthTrl; METHOD cannot reach this line because the constructor rejects
				// it on z/OS.
				tc.Add(CreateSubroutineGrantsTrl(this.Location + "/PRIVILEGE", this.Connection, this.Description));

				// Reads the m_Language field rather than the Language property, so a routine whose
				// language was never set gets no build tab.
				if (this.m_Type == Type.Procedure && this.m_ProcedureOrigin == ProcOrigin.External && this.m_Language == "SQL")
					tc.Add(CreateSQLProcedureBuildTrl(this.Location + "/BUILD", this.Connection, this.Description));
			}

			tc.Add(new SubroutineDependencyTrl(this.Location + "/DEPENDENCY", this.m_Language, this.Connection, this.m_ProcedureOrigin));
			tc.Add( DB2ScriptTrl.GetScriptHistoryTrl(this.Location, this.Connection));

			if (this.Connection.Type == "DB2")
			{
				// The native statement tab appears on LUW only, for SQL-language routines or user
				// aggregate interface functions.
				if (this.m_Language == "SQL" || this.m_FunctionOrigin == FuncOrigin.UserAggregInterface)
					tc.Add(new DB2NativeStatementTrl(this.Location + "/NATIVESTATEMENT", this.Connection));
			}

			return tc;
		}

		public Type SubroutineType
		{
			get { return this.m_Type; }
		}

		/// <summary>
		/// Each of these accessors creates a new child node on every read; none of them is cached.
		/// </summary>
		public SubroutinePropertyTrl SubroutinePropertyTrl
		{
			get { return new SubroutinePropertyTrl(this.Location + "/PROPERTIES", this.Connection); }
		}

		public SubroutineParamsTrl SubroutineParamTrl
		{
			get { return new SubroutineParamsTrl(this.Location + "/PARAMS", this.Connection); }
		}

		public SubroutineAuthTrl SubroutineAuthTrl
		{
			get { return new SubroutineAuthTrl(this.Location + "/PRIVILEGE", this.Connection); }
		}

		public string Schema
		{
			get { return this.Parser.Schema; }
		}

		public string TrueName
		{
			get { return this.m_trueName; }
		}

		public string SpecificName
		{
			get { return this.Parser.DatabaseObject; }
		}

		public System.Nullable<DateTime> LastModifiedTime { get; set; }

		/// <summary>
		/// First extra segment of the location, or null when the location has no extras; a
		/// non-empty value on z/OS marks a procedure as native in the constructor.
		/// </summary>
		public string Version
		{
			get
			{
				if (this.Parser.HasExtra()
						&& this.Parser.Extra.Length > 0)
					return this.Parser.Extra[0];
				else
					return null;
			}
		}

		public bool Active
		{
			get
			{
				return this.m_active;
			}
			set
			{
				if (this.m_active != value)
				{
					this.m_active = value;
					// Because && binds tighter than ||, the version check applies only to the
					// function branch: native procedures always get an overlay, and SQL functions
					// get one only when they have a version. Each flip composes an overlay onto
					// the current ImageIndex.
					if (this.Parser.Type[0] == 'P' && this.m_ProcedureOrigin == ProcOrigin.Native // native stored procedure
						|| this.Parser.Type[0] == 'F' && this.m_FunctionOrigin == FuncOrigin.SQL  // SQL scalar function,  table function, row function
						&& !string.IsNullOrEmpty(this.Version))
					{
						if (this.m_active)
							this.ImageIndex = CompositeImageManager.CompositeImageIndex(0x1a3, this.ImageIndex);
						else
							this.ImageIndex = CompositeImageManager.CompositeImageIndex(0x2a2, this.ImageIndex);
					}
				}
			}
		}

		public bool Compiled
		{
			get { return this.m_compiled; }
			set { this.m_compiled = value; }
		}

		public string TypeSummary
		{
			get { return this.m_typeSummary; }
			set { this.m_typeSummary = value; }
		}

		public string Owner
		{
			get { return this.m_owner; }
			set { this.m_owner = value; }
		}

		/// <summary>
		/// ParmSignature is the args descriptor embedded in the Name. (ex: CustInfo(varchar(32), int).
		/// It is used for funcs or methods. In particular, it is needed as part of the Named Params when
		/// executing.
		/// </summary>
		public string ParmSignature { get; set; }

		/// <summary>
		/// Module name for LUW routines inside a module: the second extra segment. It is null on
		/// other connections or when fewer than two extras exist, which makes dropDDL use the plain
		/// DROP form.
		/// </summary>
		public override string Module
		{
			get
			{
				if (this.Connection == null
						|| !this.Connection.IsLuw()
						|| !this.Parser.HasExtra()
						|| this.Parser.Extra.Length <= 1)
						return null;
				return this.Parser.Extra[1];
			}
		}

		/// <summary>
		/// An options object of another type, or null, gives a plain drop without RESTRICT; the
		/// destroy variant is chosen only when a SubroutineDropOption asks for it.
		/// </summary>
		public string GetDropSql(object options)
		{
			var subRoutineDropOption = options as SubroutineDropOption;
			if (subRoutineDropOption == null || !subRoutineDropOption.Destroy)
			{
				return dropDDL(subRoutineDropOption != null && subRoutineDropOption.Restrict);
			}

			return destroyDDL();
		}

		public object DropOptions
		{
			get
			{
				// On z/OS, SQL procedures that are not native get the destroy choice (sqlif true),
				// and inactive native SQL procedures get no options at all (null). Reading
				// Language may query the properties row.
				bool sqlif = false;
				if (this.Connection.Type == "DB2ZOS"
					&& m_Type == Type.Procedure
					&& Language == "SQL")
				{
					if (this.m_ProcedureOrigin != ProcOrigin.Native) // not a native stored procedure
						sqlif = true;
					else if (!this.m_active)
						return null;
				}
				return new SubroutineDropOption(sqlif);
			}
		}

		/// <summary>
		/// Explicit interface member that forwards to DropOptions.
		/// </summary>
		object ITrlDropOption.GenerateSqlDropOptions => DropOptions;

		/// <summary>
		/// Produces the drop statement. Example on LUW: schema S, specific name SQL1, no module
		/// gives DROP SPECIFIC FUNCTION with "S"."SQL1" followed by the terminator. When a module M
		/// is present, the statement is wrapped in ALTER MODULE "S"."M" and the specific name stays
		/// unqualified.
		/// </summary>
		private string dropDDL(bool restrict)
		{
			string ddl;
			string stTerm = DB2Settings.Instance.StatementTerminator;

			if (this.Connection.IsZos())
			{
				// On z/OS, an inactive version of a native procedure, or of an SQL function on
				// version 10 or later, is dropped by version instead of dropping the whole
				// routine.
				if (this.m_Type == Type.Procedure &&
					m_ProcedureOrigin == ProcOrigin.Native
					|| this.m_Type == Type.Function && this.Connection.Version >= Constants.Versions.V10
						&& this.m_FunctionOrigin == FuncOrigin.SQL)
				{
					if (!this.m_active && !string.IsNullOrEmpty(this.Version))
					{
						// This branch names the routine by its true name, not its specific name,
						// and uses the version as the third quoted identifier.
						ddl = string.Format("ALTER {0} {1}.{2} DROP VERSION {3}{4}",
							Parser.Type,
							this.Parser.Schema.DoubleQuote(),
							m_trueName.DoubleQuote(),
							this.Version.DoubleQuote(),
							DB2Settings.Instance.StatementTerminator);
						return ddl;
					}
				}
			}

			switch (this.m_Type)
			{
				case Type.Function:
					if (!string.IsNullOrEmpty(this.Module))
						ddl = string.Format("ALTER MODULE {0}.{1}\r\n  DROP SPECIFIC FUNCTION ", this.Parser.Schema.Trim().DoubleQuote(), this.Module.DoubleQuote());
					else
						ddl = "DROP SPECIFIC FUNCTION ";
					break;

				case Type.Procedure:
					// z/OS procedures are dropped by schema-qualified specific name without the
					// SPECIFIC keyword.
					if (this.Connection.Type == "DB2ZOS")
						ddl = "DROP PROCEDURE ";
					else if (!string.IsNullOrEmpty(this.Module))
						ddl = string.Format("ALTER MODULE {0}.{1}\r\n  DROP SPECIFIC PROCEDURE ", this.Parser.Schema.Trim().DoubleQuote(), this.Module.DoubleQuote());
					else
						ddl = "DROP SPECIFIC PROCEDURE ";
					break;

				case Type.Method:
					ddl = "DROP SPECIFIC METHOD ";
					break;

				default:
					throw new BaseException(string.Format("Wrong call to SubroutineTrl.DropDDL, unknown type {0}", this.Parser.Type));
			}

			if (string.IsNullOrEmpty(this.Module))
				ddl += this.Parser.Schema.DoubleQuote() + "." + this.SpecificName.DoubleQuote();
			else
				ddl += this.SpecificName.DoubleQuote();

			// RESTRICT is placed before the terminator only when requested; otherwise a single
			// space separates the name from the terminator.
			ddl += restrict ? " RESTRICT " + stTerm : " " + stTerm;

			return ddl;
		}

		/// <summary>
		/// Builds the destroy call: the action keyword and the quoted schema.name as single-quoted
		/// arguments, then ten empty quoted arguments and a trailing ? marker. Unlike dropDDL, it
		/// uses the connection's terminator and ends with a newline.
		/// </summary>
		private string destroyDDL()
		{
			string ddl = baseDestroy + "DESTROY".SingleQuote();
			string routine = Parser.Schema.DoubleQuote() + "." + Parser.DatabaseObject.DoubleQuote();
			ddl += "," + routine.SingleQuote();
			for (int i = 0; i < 10; i++)
			{
				ddl += "," + string.Empty.SingleQuote();
			}
			ddl += ",?)" + this.Connection.StatementTerminator + Environment.NewLine;
			return ddl;
		}

		/// <summary>
		/// Schema and specific name are encoded into the location, while version and module are
		/// passed through as they are; connection is dereferenced without a null check.
		/// </summary>
		internal static string GetTrlLocation(Quest.Toad.Db.IConnection connection, string objectType, string schema, string specificName, string version, string moduleName)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}
			if (specificName == null)
			{
				throw new ArgumentNullException("specificName");
			}
			return TrlUtil.CombineLocation(connection.TypeTrlPath, objectType, TrlParser.Encode(schema), TrlParser.Encode(specificName)
						, version
						, moduleName);
		}

		/// <summary>
		/// Adds the routine name, with "(parameters)" when parameters are given, as a segment
		/// before version and module.
		/// </summary>
		internal static string GetTrlLocation(Quest.Toad.Db.IConnection connection, string objectType, string schema, string name, string specificName, string parameters, string version, string moduleName)
		{
			if (objectType == null)
				throw new ArgumentNullException("objectType");
			if (schema == null)
				throw new ArgumentNullException("schema");
			if (specificName == null)
				throw new ArgumentNullException("specificName");
			return TrlUtil.CombineLocation(connection.TypeTrlPath, objectType, TrlParser.Encode(schema), TrlParser.Encode(specificName)
				, name + (parameters != null ? "(" + parameters + ")" : null)
				, version
				, moduleName );
		}

		/// <summary>
		/// Uses the location overload without the name segment; the name becomes the true name
		/// rather than part of the location.
		/// </summary>
		internal static SubroutineTrl CreateTrl(Quest.Toad.Db.IConnection connection, string objectType, string schema,
			string specificName,
			string name, string parameters, string version, string moduleName,
			string language, string comment)
		{
			var location = GetTrlLocation(connection, objectType, schema, specificName, version, moduleName);
			SubroutineTrl trl = new SubroutineTrl(location, connection, name, language, comment);
			return trl;
		}

		internal static SubroutineTrl CreateTrl(Quest.Toad.Db.IConnection connection, string objectType, string schema,
			string specificName, string name, string parameters, string version, string moduleName,
			string language, string comment, FuncOrigin functionOrigin, FuncType functionType)
		{
			var location = GetTrlLocation(connection, objectType, schema, specificName, version, moduleName);
			SubroutineTrl trl = new SubroutineTrl(location, connection, name, language, functionOrigin, functionType, comment);
			return trl;
		}

		internal static SubroutineTrl CreateTrl(Quest.Toad.Db.IConnection connection, string objectType, string schema, string specificName, string name, string parameters, string version, string moduleName, string language, string comment, ProcOrigin procedureOrigin)
		{
			var location = GetTrlLocation(connection, objectType, schema, specificName, version, moduleName);
			var trl = new SubroutineTrl(location, connection, name, language, procedureOrigin, comment);
			return trl;
		}

		/// <summary>
		/// Each private constructor first chains to the public one, so kind, description, base icon
		/// and system flag are set before the language-specific icon overlay is composed on top.
		/// </summary>
		private SubroutineTrl(string trl, Quest.Toad.Db.IConnection conn, string trueName, string language, string comment) : this(trl, conn)
		{
			this.m_Language = language;
			this.m_trueName = trueName;
			this.CachedComment = comment;
			if (language == "SQL")
			{
				this.ImageIndex = CompositeImageManager.CompositeImageIndex(0x1a3, this.ImageIndex);
			}
		}

		/// <summary>
		/// SQL-origin functions get the composite icon; System origin marks the node as a system
		/// object regardless of schema.
		/// </summary>
		private SubroutineTrl(string trl, Quest.Toad.Db.IConnection conn, string trueName, string language, FuncOrigin functionOrigin, FuncType functionType, string comment) : this(trl, conn)
		{
			this.m_Language = language;
			this.m_FunctionOrigin = functionOrigin;
			this.m_FunctionType = functionType;
			this.CachedComment = comment;
			int i = 0;
			this.m_trueName = trueName;
			if (functionOrigin == FuncOrigin.SQL)
				i = 0x1a3;
			if (functionOrigin == FuncOrigin.System)
				this.SystemObject = true;
			if (i > 0)
				this.ImageIndex = CompositeImageManager.CompositeImageIndex(i, this.ImageIndex);
		}

		/// <summary>
		/// Overwrites the origin the public constructor may have set, so the caller's
		/// procedureOrigin wins, including over a Native guess.
		/// </summary>
		private SubroutineTrl(string trl, Quest.Toad.Db.IConnection conn, string trueName, string language, ProcOrigin procedureOrigin, string comment) : this(trl, conn)
		{
			this.m_Language = language;
			this.m_ProcedureOrigin = procedureOrigin;
			this.CachedComment = comment;
			int i = 0;
			this.m_trueName = trueName;
			if (language == "SQL")
				i = 0x1a3;
			if (i > 0)
				this.ImageIndex = CompositeImageManager.CompositeImageIndex(i, this.ImageIndex);
		}

		/// <summary>
		/// Registers every shared query; it must run before any grants, build or comment query is
		/// built or read.
		/// </summary>
		public static void Init()
		{
			sqlSubroutineGrants = new Sql(typeof(SubroutineTrl), "ShowSubroutineAuth", "Show Subroutine Auth", strSubroutineGrants_ZOS, "DB2ZOS", "8.1");
			sqlSQLProcedureBuild = new Sql(typeof(SubroutineTrl), "ShowSQLProcedureBuild", "Show SQL Procedure Build Information", strSQLProcedureBuild_ZOS, "DB2ZOS", "8.1");
			sqlZOSSubroutineComment = new Sql(typeof(SubroutineTrl), "GetSubroutineComment", "Get Subroutine Comment", strSubroutineComment_ZOS, "DB2ZOS", "8.1");
			sqlZOSSubroutineComment.Add(strSubroutineComment_ZOSV9, "DB2ZOS", "9.0");
			sqlLUWSubroutineComment = new Sql(typeof(SubroutineTrl), "GetLUWSubroutineComment", "Get LUW Subroutine Comment", strSubroutineComment_LUW, "DB2", "8.1");
		}

		/// <summary>
		/// Builds the z/OS privileges tab from the URI: the parsed type picks the routine-type
		/// letter, F or P, that the grants query expects, and any other type throws. The parameter
		/// array order must match the query's placeholders.
		/// </summary>
		public static ITrl CreateSubroutineGrantsTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl tab = new ShowListTrl(uri, conn, CreateGrantsGridControl);
			TrlParser parser = new TrlParser(uri);

			char routineType = 'U';
			switch (parser.Type)
			{
				case "FUNCTION":
					routineType = 'F';
					tab.HelpTopic = "42";
					break;

				case "PROCEDURE":
					routineType = 'P';
					tab.HelpTopic = "70";
					break;

				default:
					throw new BaseException("Wrong call to CreateSubroutineGrantsTrl. Unsupported subroutine type.");
			}
			tab.Sql = sqlSubroutineGrants;
			tab.Name = DB2Captions.Grants;
			tab.Description = description;
			tab.HelpFile = "TS90.chm";
			tab.Parameters = new object[] { parser.Schema, parser.DatabaseObject, routineType};
			// Captions are renamed and grants condensed after each query completes.
			tab.QueryDone += SubroutineGrantsQueryDone;
			return tab;
		}

		/// <summary>
		/// Grants grid with the report-designer and table-browser actions disabled and the
		/// navigator panel hidden.
		/// </summary>
		public static Control CreateGrantsGridControl(ShowTrl trl, Control oldControl)
		{
			Dov.ObjectGrantsViewControl grid = (Dov.ObjectGrantsViewControl)Dov.ObjectGrantsViewControl.CreateControl(trl, oldControl);
			grid.Grid.AllowOpenInReportDesigner = false;
			grid.Grid.AllowOpenInTableBrowser = false;
			grid.Grid.ShowNavigatorPanel = SettingOverride.Hide;
			return grid;
		}

		/// <summary>
		/// z/OS build-information tab for SQL procedures, shown through a property view; captions
		/// are set by SQLProcedureBuildQueryDone.
		/// </summary>
		public static ITrl CreateSQLProcedureBuildTrl(string uri, IConnection conn, string description)
		{
			var listTrl = new ShowListTrl(uri, conn, CreateBuildPropertyControl);
			listTrl.Sql = sqlSQLProcedureBuild;
			listTrl.HelpTopic = "70";
			listTrl.Name = GlobalString.Build;
			listTrl.Description = description;
			listTrl.HelpFile = "TS90.chm";
			var parser = new TrlParser(uri);
			listTrl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			listTrl.QueryDone += new EventHandler(SQLProcedureBuildQueryDone); 
			return listTrl;
		}

		public static Control CreateBuildPropertyControl(ShowTrl trl, Control oldControl)
		{
			// Reuses the existing control when CheckControl allows it, then binds it to this node.
			Quest.Toad.Dov.BasePropertyViewControl control = Quest.Toad.Dov.BasePropertyViewControl.CheckControl(trl, oldControl);
			control.Trl = trl;
			return control;
		}

		/// <summary>
		/// Plain grid with the same restrictions as the grants grid.
		/// </summary>
		public static Control CreateSimpleGridControl(ShowTrl trl, Control oldControl)
		{
			Dov.SimpleGridViewControl grid = (Dov.SimpleGridViewControl)Dov.SimpleGridViewControl.CreateControl(trl, oldControl);
			grid.Grid.AllowOpenInReportDesigner = false;
			grid.Grid.AllowOpenInTableBrowser = false;
			grid.Grid.ShowNavigatorPanel = SettingOverride.Hide;
			return grid;
		}

		private static void createSubroutine(string template)
		{
			// Sends the template text into a new SQL document.
			Quest.Toad.Gui.SqlDocument.NewSqlDocument().ReceiveSql(template);
		}

		private static void createSubroutine(ITrl trl, string sql)
		{
			// Opens an editor bound to the routine node with the given SQL and marks it as a
			// database script.
			var editor = EditorForm.NewEditorForm(trl);
			editor.Editor.Document.Text = sql;
			editor.DatabaseScript = true;
		}

		/// <summary>
		/// Uses the user's "func" or "proc" code template when one exists, else the built-in
		/// fallback; Method, or any exception while reading templates, gives an empty string.
		/// </summary>
		private static string createSubroutineTemplate(Type type)
		{
			string s;
			try
			{
				switch (type)
				{
					case Type.Function:
						s = Editor.EditorTemplates.GetCodeTemplate("func");
						if (s == null)
							s = templateCreateFunction;
						break;

					case Type.Procedure:
						s = Editor.EditorTemplates.GetCodeTemplate("proc");
						if (s == null)
							s = templateCreateProcedure;
						break;
					default:
						s = string.Empty;
						break;
				}
			}
			catch
			{
				s = string.Empty;
			}
			return s;
		}

		/// <summary>
		/// Sets the build tab captions. When no build row exists, one all-empty row is added so the
		/// property view has a row to show. Otherwise DEBUG_MODE values "0" and "1" are shown as No
		/// and Yes.
		/// </summary>
		public static void SQLProcedureBuildQueryDone(object sender, EventArgs e)
		{
			FastTable ft = TrlUtil.GetDataTable(sender);

			if (ft == null)
				return;

			// Set captions

			TrlUtil.SetColumnCaption(ft, "BUILDDATE", DB2Captions.BuildDate);
			TrlUtil.SetColumnCaption(ft, "BUILDTIME", DB2Captions.BuildTime);
			TrlUtil.SetColumnCaption(ft, "BUILDSTATUS", DB2Captions.BuildStatus);
			TrlUtil.SetColumnCaption(ft, "DEBUG_MODE", DB2Captions.DebugMode);
			TrlUtil.SetColumnCaption(ft, "BUILDOWNER", DB2Captions.BuildOwner);
			TrlUtil.SetColumnCaption(ft, "BUILDSCHEMA", DB2Captions.BuildUtilitySchema);
			TrlUtil.SetColumnCaption(ft, "BUILDNAME", DB2Captions.BuildUtilityName);
			TrlUtil.SetColumnCaption(ft, "PRECOMPILE_OPTS", DB2Captions.PrecompileOptions);
			TrlUtil.SetColumnCaption(ft, "COMPILE_OPTS", DB2Captions.CompileOptions);
			TrlUtil.SetColumnCaption(ft, "PRELINK_OPTS", DB2Captions.PrelinkOptions);
			TrlUtil.SetColumnCaption(ft, "LINK_OPTS", DB2Captions.LinkOptions);
			TrlUtil.SetColumnCaption(ft, "BIND_OPTS", DB2Captions.BindOptions);
			TrlUtil.SetColumnCaption(ft, "SOURCEDSN", DB2Captions.SourceDataset);

			if (ft.Rows.Count <= 0)
			{
				string[] strRow = new string[ft.Columns.Count];
				for (int i = 0; i < ft.Columns.Count; i++)
				{
					strRow[i] = string.Empty;
				}
				ft.AddRowAccepted(strRow);
			}
			else
			{
				// replace the debug mode 0/1 with No/Yes

				foreach (FastRow row in ft.Rows)
				{
					DBUtil.ReplaceRowValue(row, "DEBUG_MODE", new string[] { "0", "1" }, new string[] { GlobalString.No, GlobalString.Yes });
				}
			}
		}

		/// <summary>
		/// Localizes grant column captions, then condenses and describes the grant rows through
		/// DBUtil.
		/// </summary>
		public static void SubroutineGrantsQueryDone(object sender, EventArgs e)
		{
			// Table column captions
			FastTable ft = TrlUtil.GetDataTable(sender);

			if (ft == null)
				return;

			FastData.FastUtil.RenameCaption(ft, "COLLID", GlobalString.Collection);
			FastData.FastUtil.RenameCaption(ft, "GRANTEE", DB2Captions.Grantee);
			FastData.FastUtil.RenameCaption(ft, "TYPE", DB2Captions.GranteeType);
			FastData.FastUtil.RenameCaption(ft, "GRANTOR", DB2Captions.Grantor);
			FastData.FastUtil.RenameCaption(ft, "EXECUTE", DB2Captions.Execute);

			DBUtil.CondenseGrants(ft, true);
			DBUtil.DescribeSubroutineGrantColumns(ft);
		}

		public FuncOrigin FunctionOrigin
		{
			get { return this.m_FunctionOrigin; }
		}

		public FuncType FunctionType
		{
			get { return this.m_FunctionType; }
		}

		public ProcOrigin ProcedureOrigin
		{
			get { return this.m_ProcedureOrigin; }
		}

		public static void CreateSubroutine(Type type)
		{
			// Opens a new SQL document with the template for the requested kind.
			createSubroutine(createSubroutineTemplate(type));
		}

		/// <summary>
		/// Only the first node is used. If its properties row is missing, a "does not exist"
		/// message is shown. A non-SQL routine goes to the alter dialog. An SQL routine gets a drop
		/// statement, the regenerated CREATE DDL and a COMMIT in the editor. A node of another
		/// class opens the editor with a null script.
		/// </summary>
		public static void EditSubroutine(ITrl[] trls, Type type)
		{
			if (trls == null || trls.Length == 0)
				return;

			ITrl trl = trls[0];
			string script = null;
			if (trl is SubroutineTrl)
			{
				SubroutinePropertyTrl propTrl = new SubroutinePropertyTrl(trl.Location + "/PROPERTIES", trl.Connection);
				if (propTrl.FastTable.Rows.Count < 1)
				{
					DBUtil.ShowDoesNotExistException(null, true);
					return;
				}
				FastRow fr = propTrl.FastTable.Rows[0];
				if (!propTrl.FastTable.Columns.Contains("LANGUAGE") || fr["LANGUAGE"].ToString().TrimEnd() != "SQL")
				{
					SubroutineEditorForm.AlterSubroutine(null, trls);
					return;
				}

				// Drop SQL
				script = ((SubroutineTrl)trl).dropDDL(false) + Environment.NewLine;

				// Create SQL
				TrlParser parser = new TrlParser(trl);

				script += Environment.NewLine + DDLScriptAdapter.GetDDLScript(trl.Connection, parser, "DB2", false);

				script += Environment.NewLine + "COMMIT" + DB2Settings.Instance.StatementTerminator;

			}
			createSubroutine(trl, script);
		}

		/// <summary>
		/// For SQL methods, opens the existing source plus COMMIT when METHODIMPLEMENTED is YES or
		/// Y (case-insensitive), otherwise a CREATE METHOD skeleton built from catalog columns.
		/// Non-SQL methods return without opening an editor.
		/// </summary>
		public static void CreateMethod(ITrl[] trls)
		{
			if (trls == null || trls.Length == 0)
				return;

			ITrl trl = trls[0];
			string script = string.Empty;
			SubroutinePropertyTrl propTrl = new SubroutinePropertyTrl(trl.Location + "/PROPERTIES", trl.Connection);
			FastRow fr;
			if (trl is SubroutineTrl)
			{
				fr = (propTrl.FastTable.Rows[0]);
				if (fr["LANGUAGE"].ToString().TrimEnd() != "SQL")
				{
					return;
				}

				if (string.Compare(fr["METHODIMPLEMENTED"].ToString().TrimEnd(), "YES", true, CultureInfo.InvariantCulture) == 0 ||
					string.Compare(fr["METHODIMPLEMENTED"].ToString().TrimEnd(), "Y", true, CultureInfo.InvariantCulture) == 0)
				{
					// Already implemented, get the source
					SubroutineSourceTrl sourceTrl = new SubroutineSourceTrl(trl.Location + "/SOURCE", trl.Connection);
					if (sourceTrl.FastTable.Rows.Count > 0)
					{
						fr = sourceTrl.FastTable.Rows[0];
						script = fr["TEXT"].ToString();
					}

					// Add refresh script
					script += Environment.NewLine;
					script += "COMMIT; ";
				}
				else
				{
					// Generate a template
					script = "CREATE METHOD ";

					// Get the parameters
					SubroutineParamsTrl paramsTrl = new SubroutineParamsTrl(trl.Location + "/PARAMS", trl.Connection);
					string paramClause = DBUtil.GetParamsClause(paramsTrl.FastTable);

					fr = propTrl.FastTable.Rows[0];
					// A SYSIBM return type is left unqualified: a single space stands in for the
					// schema prefix, so RETURNS is followed by the bare quoted type name.
					string returnTypeSchema = fr["RETURN_TYPESCHEMA"].ToString().Trim() != "SYSIBM" ? 
						fr["RETURN_TYPESCHEMA"].ToString().Trim().DoubleQuote() + "." : " ";
					script += fr["ROUTINENAME"].ToString().Trim().DoubleQuote();
					script += Environment.NewLine;
					script += paramClause + Environment.NewLine +
						" RETURNS " + returnTypeSchema + fr["RETURN_TYPENAME"].ToString().Trim().DoubleQuote();
					script += " FOR " + fr["SUBJECT_TYPESCHEMA"].ToString().Trim().DoubleQuote() + "." +
					          fr["SUBJECT_TYPENAME"].ToString().Trim().DoubleQuote();

					script += Environment.NewLine;
					script += "BEGIN ATOMIC";
					script += Environment.NewLine;
					script += "SQL-method-body ;";
					script += Environment.NewLine;
					script += "END; ";

					// Add refresh script
					script += Environment.NewLine;
					script += Environment.NewLine;
					script += "COMMIT; ";
				}

			}

			// Open it
			createSubroutine(trl, script);
		}

		/// <summary>
		/// Returns an empty string for anything but a procedure, even when m_Language is set. For
		/// procedures it loads LANGUAGE from the properties row with background processing off. If
		/// no row or column is found, it stays null and the next read queries again.
		/// </summary>
		public string Language
		{
			get
			{
				TrlParser parser = new TrlParser(this);
				if (parser.Type != "PROCEDURE")
					return string.Empty;

				if (m_Language == null)
				{
					var spTrl = SubroutinePropertyTrl;
					spTrl.BackgroundProcessing = false;
					FastTable ft = spTrl.FastTable;
					if (ft.Rows.Count > 0 && ft.Columns.Contains("LANGUAGE"))
					{
						m_Language = ft.Rows[0]["LANGUAGE"].ToString().Trim();
					}
				}
				return m_Language;
			}
		}

		/// <summary>
		/// Procedures with language SQL can be debugged.
		/// </summary>
		/// <returns></returns>
		public bool CanDebugInformation()
		{
			// Because Language is empty for non-procedures, only SQL procedures return true.
			if (this.Language == "SQL")
			{
				return true;
			}
			return false;
		}

		public string TextFromServer
		{
			get
			{
				// The cache is invalidated on every read, so each call queries the server again;
				// the result is null when there is no row or no TEXT column.
				SubroutineSourceTrl source = new SubroutineSourceTrl(this.Location + "/SOURCE", this.Connection);
				source.BackgroundProcessing = false;
				source.InvalidateCache();
				FastTable ft = source.FastTable;

				if (ft != null && ft.Count > 0)
				{
					int index = ft.Columns.IndexOf("TEXT");
					if (index >= 0)
						return ft.Rows[0]["TEXT"].ToString();
				}
				return null;
			}
		}

		public override string Source
		{
			get
			{
				// The script is generated for the resolved node, so a bare location still gets the
				// script of the matching catalog routine.
				ITrl trl = this.ResolveCorrectTrl();
				DB2ScriptTrl dst = new DB2ScriptTrl(trl.Location + "/SCRIPT", this.Connection);
				return dst.Script;
			}
		}

		public bool OverrideFileName
		{
			get { return true; }
		}

		/// <summary>
		/// Fills the file-name format's schema, object and application placeholders. The object
		/// part is the base name, the parameter count in parentheses, and then either the specific
		/// name (for a function whose specific name differs from its true name) or, for a z/OS
		/// native procedure, its version or "V1".
		/// </summary>
		public string GetFileName(string fileFormat)
		{
			StringBuilder b = new StringBuilder(fileFormat);
			string schemaPlaceHolder = Connection.Scheme.ResolveDisplayName(Connection, Connection.SchemaTrl.Parser.Type);
			string opPlaceHolder = BaseVersionControlExtension.VC_OBJECT_NAME;
			string appPlaceHolder = BaseVersionControlExtension.VC_APPLICATION;
			b.Replace("{" + schemaPlaceHolder + "}", Schema);
			string opName = this.Name;
			int i = opName.IndexOf('(');
			if (i > 0)
				opName = opName.Substring(0, i);

			List<string> parms = ChunkParams(i > 0 ? this.Name.Substring(i) : string.Empty);
			SubroutineTrl tsrtn = this.ResolveCorrectTrl();
			if (!String.IsNullOrEmpty(opName))
			{
				// Example: Name "F(INT, CHAR(10))" with specific name SQL123 and true name F gives
				// "F(2).SQL123"; a name without parameters gives "F()".
				opName += "(" + (parms.Count == 0 ? string.Empty : parms.Count.ToString()) + ")";

				if (tsrtn.m_Type == Type.Function
					&& !string.IsNullOrEmpty(tsrtn.SpecificName)
					&& tsrtn.SpecificName != tsrtn.TrueName)
					opName += "." + tsrtn.SpecificName;
				else if (tsrtn.Connection.Type == "DB2ZOS"
						&& tsrtn.m_Type == Type.Procedure
						&& tsrtn.ProcedureOrigin == ProcOrigin.Native)
					opName += "." + (String.IsNullOrEmpty(tsrtn.Version) ? "V1" : tsrtn.Version);
			}
			b.Replace("{" + opPlaceHolder + "}", opName);

			b.Replace("{" + appPlaceHolder + "}", Util.Global.ApplicationTitle);

			return b.ToString();
		}

		/// <summary>
		/// When this node lacks a specific or true name, it lists the routines of the same type and
		/// schema and returns the first whose name is this base name followed by '(' with the same
		/// parameter count. Procedures must also be non-native or share the version, and other
		/// routines must have the same type names in order. Otherwise it returns this node.
		/// </summary>
		internal SubroutineTrl ResolveCorrectTrl()
		{
			if (string.IsNullOrEmpty(this.SpecificName) || string.IsNullOrEmpty(this.TrueName))
			{
				string mySrtnsName = this.Name;
				string myVersion = this.Version;

				int i = mySrtnsName.IndexOf('(');
				if (i > 0)
					mySrtnsName = mySrtnsName.Substring(0, i);

				List<string> myParmNames = ChunkParams(i > 0 ? this.Name.Substring(i) : string.Empty);
				bool rtnFound;
				var tprct = new TrlParser(this.Connection.TypeTrl);
				tprct.Type = this.Parser.Type;
				tprct.Schema = this.Parser.Schema;
				SubroutineListTrl sltrl = new SubroutineListTrl(tprct.Trl, this.Connection);
				foreach (var t in sltrl.GetTrls())
				{
					var nestedSrtnTrl = (SubroutineTrl)t;

					string itsSrtnsName = nestedSrtnTrl.Name;
					// The '(' check right after the prefix stops base name F from matching a
					// routine named FOO(...).
					if (itsSrtnsName.StartsWith(mySrtnsName)
						&& itsSrtnsName.Length > mySrtnsName.Length
						&& itsSrtnsName[mySrtnsName.Length] == '(')
					{
						List<string> itsParmNames = ChunkParams(itsSrtnsName.Substring(mySrtnsName.Length));
						if (myParmNames.Count == itsParmNames.Count)
						{
							if (nestedSrtnTrl.m_Type == SubroutineTrl.Type.Procedure)
							{
								rtnFound = (nestedSrtnTrl.ProcedureOrigin != ProcOrigin.Native
									|| nestedSrtnTrl.Version == myVersion);
							}
							else if (myParmNames.Count == 0)
							{
								rtnFound = true;
							}
							else
							{
								rtnFound = true;
								for (int p = 0; p < myParmNames.Count; p++)
								{
									if (myParmNames[p] != itsParmNames[p])
									{
										rtnFound = false;
										break;
									}
								}
							}
							if (rtnFound)
								return nestedSrtnTrl;
						}
					}
				}
			}
			return this;
		}

		internal static RunParameterInfo[] GetRunParametersInfo(SubroutineTrl subrtnTrl)
		{
			return GetRunParametersInfo(subrtnTrl, false, false);
		}

		internal static DB2Parameter[] GetRunParameters(SubroutineTrl subrtnTrl, bool invalidateCache)
		{
			return GetRunParameters(subrtnTrl, false, invalidateCache);
		}

		/// <summary>
		/// Same information as GetRunParametersInfo, reduced to the DB2Parameter objects in catalog
		/// order.
		/// </summary>
		private static DB2Parameter[] GetRunParameters(SubroutineTrl subrtnTrl, bool retDistinctName, bool invalidateCache)
		{
			return GetRunParametersInfo(subrtnTrl, retDistinctName, invalidateCache).Select(pi => (DB2Parameter)pi.Parameter).ToArray();
		}

		/// <summary>
		/// Turns each parameter catalog row into a DB2Parameter with direction, DB2 type, size,
		/// precision and scale set and value DBNull. Parameter names come from the catalog when
		/// retDistinctName is false; when it is true, the name holds the user-defined type name, or
		/// empty for built-in types.
		/// </summary>
		private static RunParameterInfo[] GetRunParametersInfo(SubroutineTrl subrtnTrl, bool retDistinctName, bool invalidateCache)
		{
			string parmName = null;
			string parmDataType = null;
			string typeSchema = null;
			string paramType = null;
			string codepage = null;

			SubroutineParamsTrl parmsTrl = new SubroutineParamsTrl(subrtnTrl.Location + "/PARAMETER", subrtnTrl.Connection);
			if (invalidateCache)
				parmsTrl.InvalidateCache();
			FastTable ftParams = parmsTrl.FastTable;

			int colParmName = -1;
			int colRoutineType = -1;
			int colTypeSchema = -1;
			int colType = -1;
			int colCodepage = -1;
			int colLength = -1;
			int colScale = -1;
			int rowCount = 0;

			int colDataType = 0;
			// The source type of a user-defined type is read from SOURCETYPEID, a numeric id, on
			// z/OS and from SOURCENAME, a type name, on LUW.
			if (subrtnTrl.Connection.Type == "DB2ZOS")
				colDataType = ftParams.Columns.IndexOf("SOURCETYPEID");
			else
				colDataType = ftParams.Columns.IndexOf("SOURCENAME");

			// rowCount stays zero, and an empty array is returned, unless all six of these columns
			// exist.
			if ((colParmName = ftParams.Columns.IndexOf("PARMNAME")) >= 0)
			if ((colRoutineType = ftParams.Columns.IndexOf("ROWTYPE")) >= 0)
			if ((colTypeSchema = ftParams.Columns.IndexOf("TYPESCHEMA")) >= 0)
			if ((colType = ftParams.Columns.IndexOf("TYPENAME")) >= 0)
			if ((colLength = ftParams.Columns.IndexOf("LENGTH")) >= 0)
			if ((colScale = ftParams.Columns.IndexOf("SCALE")) >= 0)
			{
				rowCount = ftParams.Rows.Count;
			}
			// CODEPAGE is optional; when it is absent, codepage stays null, so CHARACTER and
			// VARCHAR map to Char and VarChar.
			colCodepage = ftParams.Columns.IndexOf("CODEPAGE");

			if (rowCount <= 0)
				return new RunParameterInfo[0];

			// Prepare the execution line
			RunParameterInfo[] retVal = new RunParameterInfo[rowCount];
			var index = 0;
			foreach (FastRow row in ftParams.Rows)
			{
				DB2Parameter dbParm = new IBM.Data.DB2.DB2Parameter();
				dbParm.Value = DBNull.Value;
				var sqlParam = new RunParameterInfo(dbParm);
				retVal[index++] = sqlParam;

				// Direction
				paramType = row[colRoutineType].ToString().TrimEnd();
				if (paramType == DB2Captions.Input)
					dbParm.Direction = ParameterDirection.Input;
				else if (paramType == DB2Captions.InputOutput)
					dbParm.Direction = ParameterDirection.InputOutput;
				else if (paramType == DB2Captions.Output)
					dbParm.Direction = ParameterDirection.Output;
				else
					dbParm.Direction = ParameterDirection.Input;

				// Data Type
				parmDataType = row[colType].ToString().TrimEnd();
				if (colCodepage >= 0)
					codepage = row[colCodepage].ToString().TrimEnd();
				typeSchema = row[colTypeSchema].ToString().TrimEnd();
				var sdf = typeSchema;
				// For a user-defined type, sdf becomes the quoted "SCHEMA"."TYPE" and the type
				// used below is its built-in source type. A missing source gives "Unknown", which
				// the switch rejects.
				if (typeSchema != string.Empty && typeSchema != "SYSIBM")
				{
					sdf = typeSchema.DoubleQuote() + "." + parmDataType.DoubleQuote();
					if (colDataType < 0 || row[colDataType] is DBNull)
						parmDataType = "Unknown";
					else if (subrtnTrl.Connection.Type == "DB2ZOS")
					{
						// These casts unbox, so the z/OS type id and length cells must hold boxed
						// int values or the cast throws.
						parmDataType = DBUtil.GetDB2ZOSBuiltInDT((int)row[colDataType], (int)row[colLength]);
					}
					else
						parmDataType = row[colDataType].ToString().TrimEnd();

					sqlParam.UserDefinedTypeName = sdf;
				}
				else
					sdf = string.Empty;

				// An unlisted type throws ApplicationException, so one unsupported parameter
				// aborts the whole list. LENGTH supplies Size for sized types and precision for
				// DECIMAL, and SCALE must be a boxed short.
				switch (parmDataType)
				{
					case "BIGINT":
						dbParm.DB2Type = DB2Type.BigInt;
						break;
					case "BINARY":
						dbParm.DB2Type = DB2Type.Binary;
						dbParm.Size = (int)row[colLength];
						break;
					case "BLOB":
						dbParm.DB2Type = DB2Type.Blob;
						dbParm.Size = (int)row[colLength];
						break;
					case "CHARACTER":
						// A codepage of "0" marks binary character data, so it is bound as Binary
						// rather than Char; VARCHAR below follows the same rule.
						dbParm.DB2Type = (codepage == "0") ? DB2Type.Binary : DB2Type.Char;
						dbParm.Size = (int)row[colLength];
						break;
					case "CLOB":
						dbParm.DB2Type = DB2Type.Clob;
						dbParm.Size = (int)row[colLength];
						break;
					case "DATE":
						dbParm.DB2Type = DB2Type.Date;
						break;
					case "DBCLOB":
						dbParm.DB2Type = DB2Type.DbClob;
						dbParm.Size = (int)row[colLength];
						break;
					case "DECIMAL":
						dbParm.DB2Type = DB2Type.Decimal;
						dbParm.Precision = (byte)(int)row[colLength];
						dbParm.Scale = (byte)(short)row[colScale];
						break;
					case "DECFLOAT":
						dbParm.DB2Type = DB2Type.DecimalFloat;
						dbParm.Size = (byte)(int)row[colLength];
						break;
					case "DOUBLE":
						dbParm.DB2Type = DB2Type.Double;
						break;
					case "GRAPHIC":
						dbParm.DB2Type = DB2Type.Graphic;
						break;
					case "INTEGER":
						dbParm.DB2Type = DB2Type.Integer;
						break;
					case "LONG VARCHAR":
						dbParm.DB2Type = DB2Type.LongVarChar;
						dbParm.Size = (int)row[colLength];
						break;
					case "LONG VARBINARY":
						dbParm.DB2Type = DB2Type.LongVarBinary;
						dbParm.Size = (int)row[colLength];
						break;
					case "NUMERIC":
						dbParm.DB2Type = DB2Type.Numeric;
						break;
					case "REAL":
						dbParm.DB2Type = DB2Type.Real;
						break;
					case "SMALLINT":
						dbParm.DB2Type = DB2Type.SmallInt;
						break;
					case "TIME":
						dbParm.DB2Type = DB2Type.Time;
						break;
					case "TIMESTAMP":
						dbParm.DB2Type = DB2Type.Timestamp;
						dbParm.Scale = (byte)(short)row[colScale];
						break;
					case "VARBINARY":
						dbParm.DB2Type = DB2Type.VarBinary;
						dbParm.Size = (int)row[colLength];
						break;
					case "VARCHAR":
						dbParm.DB2Type = (codepage == "0") ? DB2Type.Binary : DB2Type.VarChar;
						dbParm.Size = (int)row[colLength];
						break;
					case "VARGRAPHIC":
						dbParm.DB2Type = DB2Type.VarGraphic;
						dbParm.Size = (int)row[colLength];
						break;
					case "XML":
						dbParm.DB2Type = DB2Type.Xml;
						break;
                    case "CURSOR":
                        dbParm.DB2Type = DB2Type.Cursor;
                        break;
                    default:
						throw new ApplicationException("Execution is not supported for subroutines containing parameters of type " + parmDataType);
				}

				if (!retDistinctName)
				{
					// index was already incremented, so a missing or blank name becomes the
					// localized "Parameter" caption followed by the 1-based position. Spaces
					// become underscores and '@' is added when absent, so "MY PARM" becomes
					// "@MY_PARM".
					if ((parmName = row[colParmName] as string) == null)
					{
						parmName = string.Format("{0}{1}", GlobalString.Parameter, index);
					}
					else
					{
						parmName = parmName.TrimEnd();
						if (parmName == string.Empty)
							parmName = string.Format("{0}{1}", GlobalString.Parameter, index);
					}
					string strValue = parmName.Replace(' ', '_');
					dbParm.ParameterName = strValue.StartsWith("@") ? strValue : "@" + strValue;
				}
				else
					dbParm.ParameterName = sdf;
			}

			return retVal;
		}

		/// <summary>
		/// Builds the text that runs the routine. A scalar function becomes SELECT with the call,
		/// then FROM SYSIBM.SYSDUMMY1. A table function becomes SELECT * FROM TABLE(call) AS UDF
		/// FOR FETCH ONLY. A procedure becomes CALL, and on LUW the whole text comes from
		/// GetProcedureCallCommandLUW. A COMMIT line follows, except on the LUW procedure path.
		/// </summary>
		public static string GetRunBlock(SubroutineTrl subrtnTrl, IDataParameter[] parameters)
		{
			StringBuilder sbRun = new StringBuilder();
			StringBuilder sbOut = new StringBuilder();
			int index;

			bool tableFunc = false;
			switch (subrtnTrl.SubroutineType)
			{
				case Type.Function:
					{
						SubroutinePropertyTrl propTrl = new SubroutinePropertyTrl(subrtnTrl.Location + "/PROPERTIES", subrtnTrl.Connection);
						FastTable ft = propTrl.FastTable;

						int typeIdx = -1;
						if (subrtnTrl.Connection.Type == "DB2")
							typeIdx = ft.Columns.IndexOf("FUNCTIONTYPE");
						else if (subrtnTrl.Connection.Type == "DB2ZOS")
							typeIdx = ft.Columns.IndexOf("FUNCTION_TYPE");
						// FUNCTIONTYPE on LUW or FUNCTION_TYPE on z/OS is read from the first
						// properties row; a value starting with "Table" selects the TABLE() form.
						if (typeIdx >= 0 && ft.Rows.Count >= 1 && ft.Rows[0][typeIdx].ToString().StartsWith("Table"))
						{
							tableFunc = true;
							sbRun.Append("SELECT * FROM TABLE(");
						}
						else
							sbRun.Append("SELECT ");
					}
					break;
				case Type.Procedure:
					if (subrtnTrl.Connection.IsLuw())
					{
						sbRun.AppendLine(GetProcedureCallCommandLUW(subrtnTrl, parameters));
						return sbRun.ToString();
					}
					sbRun.Append("CALL ");
					break;
			}

			sbRun.Append(subrtnTrl.Parser.Schema.DoubleQuote() + ".");
			sbRun.Append(subrtnTrl.TrueName.DoubleQuote());

			sbRun.Append("(");
			index = 0;
			// The catalog rebuild uses retDistinctName, so its ParameterName holds the
			// user-defined type name or empty. It is read by position, so parameters must come in
			// catalog order and be no more than the catalog count.
			DB2Parameter[] rebuiltDB2Parms = GetRunParameters(subrtnTrl, true, false);
			foreach (IDataParameter parm in parameters)
			{
				if (++index > 1)
					sbRun.Append(", ");

				// Function arguments are always wrapped in CAST, while procedure arguments are
				// wrapped only when they have a user-defined type. Example: a function with one
				// INTEGER parameter @P1 gives CAST(@P1 AS INTEGER).
				bool c;
				if (subrtnTrl.SubroutineType == Type.Function ||
					rebuiltDB2Parms[index - 1].ParameterName != string.Empty)
					c = true;
				else
					c = false;
			
				if (c)
				{
					// The target type is the user-defined type name when present, else a type
					// string from GetRunDataType, or the DbType name for parameters that are not
					// DB2Parameter.
					sbRun.AppendFormat("CAST({0} AS ", parm.ParameterName);
					if (parm is DB2Parameter)
					{
						if (rebuiltDB2Parms[index - 1].ParameterName != string.Empty)
							sbRun.Append(rebuiltDB2Parms[index - 1].ParameterName);
						else
							sbRun.Append(GetRunDataType((DB2Parameter)parm, index, rebuiltDB2Parms));
					}
					else
						sbRun.Append(parm.DbType.ToString().TrimEnd());
					sbRun.Append(")");
				}
				else
					sbRun.Append(parm.ParameterName);

			}
			sbRun.Append(")");

			if (subrtnTrl.SubroutineType != Type.Procedure)
			{
				// Closes the TABLE( wrapper opened above for table functions.
				if (tableFunc)
					sbRun.Append(") AS UDF FOR FETCH ONLY");
				else
					sbRun.Append(" FROM SYSIBM.SYSDUMMY1");
			}
			sbRun.AppendLine(DB2Settings.Instance.StatementTerminator);

			if (sbOut.Length > 0)
			{
				sbRun.Append(sbOut.ToString());
				sbRun.AppendLine("END" + DB2Settings.Instance.StatementTerminator);
			}
			sbRun.AppendLine();
			// A blank line separates the call from the COMMIT that ends the block.
			sbRun.AppendLine("COMMIT" + DB2Settings.Instance.StatementTerminator);
			return sbRun.ToString();
		}

		/// <summary>
		/// No long versions of Name Parms, and must double quote any identifiers
		/// </summary>
		/// <param name="subrtnTrl"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		private static string GetProcedureCallCommandLUW(SubroutineTrl subrtnTrl, IDataParameter[] parameters)
		{
			// Builds a one-line CALL on "SCHEMA"."NAME" using the same CAST rules as GetRunBlock;
			// callers receive no COMMIT from this path.
			if (subrtnTrl.SubroutineType != Type.Procedure)
				return string.Empty;
			var sb = new StringBuilder();
			DB2Parameter[] rebuiltDB2Parms = GetRunParameters(subrtnTrl, true, false);
			sb.Append("CALL ");

			sb.Append(subrtnTrl.Parser.Schema.DoubleQuote() + ".");

			TrlParser strtnPrsr = new TrlParser(subrtnTrl);
			sb.Append(subrtnTrl.TrueName.DoubleQuote());

			sb.Append("(");
			int index = 0;
			foreach (IDataParameter parm in parameters)
			{
				if (++index > 1)
					sb.Append(", ");

				bool c;
				if (subrtnTrl.SubroutineType == Type.Function ||
					rebuiltDB2Parms[index - 1].ParameterName != string.Empty)
					c = true;
				else
					c = false;

				if (c)
				{
					sb.AppendFormat("CAST({0} AS ", parm.ParameterName);
					if (parm is DB2Parameter)
					{
						if (rebuiltDB2Parms[index - 1].ParameterName != string.Empty)
							sb.Append(rebuiltDB2Parms[index - 1].ParameterName);
						else
							sb.Append(GetRunDataType((DB2Parameter)parm, index, rebuiltDB2Parms));
					}
					else
						sb.Append(parm.DbType.ToString().TrimEnd());
					sb.Append(")");
				}
				else
					sb.Append(parm.ParameterName);
			}
			sb.Append(")");
			sb.Append(DB2Settings.Instance.StatementTerminator);
			return sb.ToString();
		}

		/// <summary>
		/// The type name comes from the caller's parameter, with LONG VARCHAR, LONG VARBINARY and
		/// DECFLOAT spelled out and other names taken from the upper-cased enum name. The length
		/// suffix comes from the catalog parameter at the same 1-based position.
		/// </summary>
		private static string GetRunDataType(DB2Parameter db2Param, int paramNumber,
				DB2Parameter[] rebuiltDB2Parms)
		{
			// get datatype for current param
			string sqlRunDataType = string.Empty;
			if (db2Param != null)
			{
				switch (db2Param.DB2Type)
				{
					case DB2Type.LongVarChar:
						sqlRunDataType = "LONG VARCHAR";
						break;
					case DB2Type.LongVarBinary:
						sqlRunDataType = "LONG VARBINARY";
						break;
					case DB2Type.DecimalFloat:
						sqlRunDataType = "DECFLOAT";
						break;
					default:
						sqlRunDataType = db2Param.DB2Type.ToString().TrimEnd().ToUpperInvariant();
						break;
				}
				if (rebuiltDB2Parms != null)
				{
					db2Param = rebuiltDB2Parms[paramNumber - 1];
					switch (db2Param.DB2Type)
					{
						case DB2Type.Timestamp:
							// Timestamp precision is added only when it is neither 0 nor 6, so
							// TIMESTAMP(12) keeps its suffix while a scale of 6 gives plain
							// TIMESTAMP.
							if (db2Param.Scale != 0 && db2Param.Scale != 6)
								sqlRunDataType += string.Format("({0})", db2Param.Scale);
							break;
						case DB2Type.DecimalFloat:
							// A DECFLOAT size of 8 maps to 16 digits and any other size maps to
							// 34.
							sqlRunDataType += string.Format("({0})", db2Param.Size == 8 ? "16" : "34");
							break;
						case DB2Type.Decimal:
							sqlRunDataType += string.Format("({0},{1})", db2Param.Precision, db2Param.Scale);
							break;
						default:
							// Other types get their size, for example VARCHAR with size 20 becomes
							// VARCHAR(20); a zero size adds no suffix.
							if (db2Param.Size != 0)
								sqlRunDataType += string.Format("({0})", db2Param.Size);
							break;
					}
				}
			}
			return sqlRunDataType;
		}
		
		/// <summary>
		/// Appends the version after a dot when one is present, for example "P.V2", else returns
		/// the plain name.
		/// </summary>
		public string GetDisplayName()
		{
			if (string.IsNullOrEmpty(this.Version))
				return this.Name;
			else
				return this.Name + "." + this.Version;
		}

		public string Comment
		{
			get
			{
				// Runs the comment query once and caches the result; a private constructor may
				// already have supplied the comment.
				if (!this.HasCachedComment)
				{
					IDataReader rd = null;
					if (this.Connection.Type == "DB2ZOS")
					{
						// On z/OS the routine-type letter is F for functions and P otherwise,
						// matching the catalog's RoutineType filter.
						char subRGrantFunction;
						if (this.Parser.Type == "FUNCTION")
							subRGrantFunction = 'F';
						else
							subRGrantFunction = 'P';
						if (this.Connection.Version.Major >= 9)
							rd = this.Connection.Query(sqlZOSSubroutineComment.String(this.Connection), this.Parser.Schema, this.Parser.DatabaseObject, this.Version, subRGrantFunction);
						else
							rd = this.Connection.Query(sqlZOSSubroutineComment.String(this.Connection), this.Parser.Schema, this.Parser.DatabaseObject, subRGrantFunction);
					}
					else if (this.Connection.Type == "DB2")
						rd = this.Connection.Query(sqlLUWSubroutineComment.String(this.Connection), this.Parser.Schema, this.Parser.DatabaseObject);

					// Connection types other than z/OS and LUW get no query and cache a null
					// comment.
					if (rd == null)
						this.CachedComment = null;
					else
					{
						// Only the first column of the first row is read; no row or a database
						// null caches null. The reader is disposed after reading.
						if (rd.Read() && !rd.IsDBNull(0))
							this.CachedComment = rd.GetString(0);
						else
							this.CachedComment = null;
						rd.Dispose();
					}
				}
				return CachedComment;
			}
		}

		/// <summary>
		/// The constructor is chosen by the parsed type so origin and function type carry over;
		/// methods use the basic constructor. Active is set after construction, so the setter adds
		/// the inactive overlay when the source is inactive. Owner is copied only on z/OS, and
		/// Compiled and TypeSummary only on LUW.
		/// </summary>
		public object Clone()
		{
			SubroutineTrl newObj = null;
			if (this.Parser.Type == "FUNCTION")
			{
				newObj = new SubroutineTrl(this.Location, this.Connection, this.m_trueName, this.m_Language, this.m_FunctionOrigin,
													 this.m_FunctionType, this.CachedComment);
				newObj.Active = this.m_active;
			}
			else if (this.Parser.Type == "PROCEDURE")
			{
				newObj = new SubroutineTrl(this.Location, this.Connection, this.m_trueName, this.m_Language, this.m_ProcedureOrigin, this.CachedComment);
				newObj.Active = this.m_active;
			}
			else
			{
				newObj = new SubroutineTrl(this.Location, this.Connection, this.m_trueName, this.m_Language, this.CachedComment);
			}
			if (this.Connection.Type == "DB2ZOS")
			{
				newObj.Owner = this.m_owner;
			}
			else if (this.Connection.Type == "DB2")
			{
				newObj.Compiled = this.m_compiled;
				newObj.TypeSummary = this.m_typeSummary;
			}

			// Language is copied again after construction, keeping whatever value, including null,
			// the source held.
			newObj.m_Language = this.m_Language;
			newObj.ParmSignature = this.ParmSignature;

			return newObj;
		}

		/// <summary>
		/// Splits "(type, type(len), ...)" into top-level type names, dropping the length or
		/// precision in nested parentheses. Example: "(INT, CHAR(10))" gives INT and CHAR. Input
		/// not starting with '(' gives an empty list, and any exception returns what was collected
		/// so far.
		/// </summary>
		public static List<string> ChunkParams(string parameters)
		{
			var newList = new List<string>();
			try
			{
				string input = parameters;
				string accumulator = string.Empty;
				int parenLevel = 0, anchor = 0;
				if (input.Length > 0 && input[0] == '(')
				{
					input = input.Substring(1);
					for (int i = 0; i < input.Length; i++)
					{
						switch (input[i])
						{
							case '*':
							case '+':
								break;
							case '(':
								// At top level, an opening parenthesis ends the type name that
								// precedes the length, so the accumulator takes the text from the
								// anchor up to it.
								if (parenLevel == 0 && anchor < i)
									accumulator = input.Substring(anchor, i - anchor).TrimEnd();
								parenLevel++;
								break;
							case ')':
								// A closing parenthesis at top level ends the last parameter; a
								// nested one only lowers the nesting level. Either way the anchor
								// moves past it.
								if (parenLevel == 0)
								{
									if (string.IsNullOrEmpty(accumulator) && anchor < i)
										accumulator = input.Substring(anchor, i - anchor).TrimEnd();
									if (!string.IsNullOrEmpty(accumulator))
									{
										newList.Add(accumulator);
										accumulator = string.Empty;
									}
								}
								else if (parenLevel > 0)
									parenLevel--;
								anchor = i + 1;
								break;
							case ',':
								// A top-level comma ends a parameter: the accumulated name, or the
								// text since the anchor, is added and the accumulator is cleared.
								if (parenLevel == 0)
								{
									if (string.IsNullOrEmpty(accumulator) && anchor < i)
										accumulator = input.Substring(anchor, i - anchor).TrimEnd();
									if (!string.IsNullOrEmpty(accumulator))
									{
										newList.Add(accumulator);
										accumulator = string.Empty;
									}
								}
								anchor = i + 1;
								break;
							case ' ':
								// Leading spaces after a separator move the anchor forward so they
								// are not part of the next name; inner spaces, as in "DOUBLE
								// PRECISION", are kept.
								if (parenLevel == 0 && anchor == i)
									anchor++;
								break;
							default:
								break;
						} // switch

					} // for (int i
				}
			}
			catch { } // don't bubble-up; just return what we have
			return newList;
		}

		public TrlCollection GetDependUses()
		{
			// Dependency lookups pass the Language property and a NA procedure origin, unlike the
			// dependency child built in CreateTlrCollection.
			return new SubroutineDependencyTrl(Location + "/DEPENDENCY", Language, Connection, ProcOrigin.NA).GetDependUses();
		}

		public TrlCollection GetDependUsedBy()
		{
			return new SubroutineDependencyTrl(Location + "/DEPENDENCY", Language, Connection, ProcOrigin.NA).GetDependUsedBy();
		}

		/// <summary>
		/// Built-in fallback used by createSubroutineTemplate when the user has no "func" code
		/// template.
		/// </summary>
		private static readonly string templateCreateFunction = @"-- Create Function template" + Environment.NewLine +
			"CREATE FUNCTION function-name( parameter-name data-type, ...) " + Environment.NewLine +
			"RETURNS data-type " + Environment.NewLine +
			"LANGUAGE SQL " + Environment.NewLine +
			"BEGIN " + Environment.NewLine +
			"SQL-function-body " + Environment.NewLine +
			"RETURN return-value " + Environment.NewLine +
			"END; " + Environment.NewLine + Environment.NewLine +
			"COMMIT;" + Environment.NewLine;

		/// <summary>
		/// Built-in fallback used when the user has no "proc" code template.
		/// </summary>
		private static readonly string templateCreateProcedure = @"-- Procedure template" + Environment.NewLine +
			"CREATE PROCEDURE procedure-name " + Environment.NewLine +
			"(IN|OUT|INOUT parameter-name data-type, ...) " + Environment.NewLine +
			"LANGUAGE SQL " + Environment.NewLine +
			"BEGIN " + Environment.NewLine +
			"SQL-procedure-body " + Environment.NewLine +
			Environment.NewLine +
			"END; " + Environment.NewLine +
			"COMMIT;" + Environment.NewLine;
	}
}
