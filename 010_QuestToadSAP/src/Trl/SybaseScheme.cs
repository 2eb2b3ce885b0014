/*
 * Turns tree-resource-locator (TRL) strings for Sybase connections into concrete list or
 * single-object TRL instances, and supplies the dialect rules around them: quoting, unquoting,
 * deciding when a name needs quotes, and composing qualified object names. The part-based
 * ImplementTrl unquotes each part into a TrlParser string and passes it to the string overload.
 * That overload parses with SybaseTrlParser and dispatches on the type keyword and the Extra
 * array. NeedsQuoteInSql fills a static reserved-word list once under a lock, and GetObjectName
 * and GetQuotedObjectName depend on it. The remaining members map type keywords to labels, cache
 * code-insight templates, and find and configure an external monitoring launcher through the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Quest.Toad.Db;
using System.Xml;

using Quest.Toad.Trl;
using Quest.Toad.Editor;
using Quest.Toad.Intellisense;
using Quest.Toad.CodeInsight;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Tabs;

using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Constraints;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.EngineGroup;
using Quest.Toad.SAP.Trl.ASE.ExecutionClass;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Java;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Profile;
using Quest.Toad.SAP.Trl.ASE.RemoteServer;
using Quest.Toad.SAP.Trl.ASE.ResourceLimit;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.ASE.Dependency;

using Microsoft.Win32;


namespace Quest.Toad.SAP.Trl
{
	/// <summary>
	/// Sealed scheme used for Sybase-family connections; all state is the two cached XML documents
	/// per instance plus the static reserved-word list shared by every instance.
	/// </summary>
	public sealed class SybaseScheme : TrlScheme
	{
		#region Fields

		/// <summary>
		/// Pattern for identifiers that can stay bare. The first character is a letter, underscore,
		/// # or @; the rest are letters, digits, $, _, # or @. IgnoreCase lets the lowercase first
		/// class accept uppercase too. For example "#tmp1" and "Au_ID" match, while "1abc" and
		/// "order details" do not.
		/// </summary>
		private static readonly Regex notNeedQuotes = new Regex("^[a-z_#@][a-zA-Z0-9$_#@]*$", RegexOptions.IgnoreCase);
		/// <summary>
		/// Built lazily on the first NeedsQuoteInSql call from the lexical patterns of the
		/// connection passed on that call, then reused for every later connection. It stays sorted
		/// case-insensitively so lookups can binary-search it.
		/// </summary>
		private static List<string> reservedWords;
		/// <summary>
		/// Default insight template; loaded together with sybaseDoc by CodeInsight, and both stay
		/// null until a load succeeds.
		/// </summary>
		private XmlDocument doc;
		private XmlDocument sybaseDoc;

		#endregion


		#region Methods

		/// <summary>
		/// Normalizes separate name parts into one TRL string. A null dbName leaves the schema
		/// unset, an empty one takes the connection's default schema, and any other value is
		/// unquoted. A null objName sets neither the object nor Extra. Example: dbName "[pubs2]",
		/// objName "\"authors\"", objOwner null on a Sybase provider gives Schema "pubs2",
		/// DatabaseObject "authors", Extra ["dbo"].
		/// </summary>
		public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
		{
			TrlParser parser = new TrlParser(conn.TypeTrl);
			parser.Type = type;

			if (dbName != null)
				parser.Schema = dbName == string.Empty ? conn.DefaultSchema : Unquote(conn, dbName, true);

			if (objName != null)
			{
				parser.DatabaseObject = Unquote(conn, objName, true);

				//	fix for GFS-11697 - objOwner may be null when running toad from main menu
				if (conn.Provider is SybaseProvider && string.IsNullOrEmpty(objOwner))
					objOwner = "dbo";
				// Extra[0] carries the owner. It stays null only for a null owner on non-Sybase
				// providers, since Sybase providers already got "dbo" above; an empty string
				// passes through Unquote unchanged.
				parser.Extra = new string[] { objOwner == null ? null : Unquote(conn, objOwner, true) };
			}

			// Round-trips through the string form so both overloads share the single dispatch path
			// below.
			return ImplementTrl(parser.ToString(), conn);
		}

		/// <summary>
		/// Central dispatch from a TRL string to a TRL object. Non-Sybase connections get a generic
		/// BaseTrl and a missing type gives the type list. Type keywords are compared ordinally and
		/// case-sensitively, so "table" would not match "TABLE"; only the DATA/COLUMNS checks on
		/// Extra[2] ignore case. Most branches return a single object when a name is present and a
		/// list otherwise. Any keyword not handled here ends in BaseTrl.
		/// </summary>
		public override ITrl ImplementTrl(string trl, IConnection conn)
		{
			if (!(conn is SybaseConnection))
				return new BaseTrl(trl, conn);

			SybaseTrlParser oParser = new SybaseTrlParser(trl);
			if (oParser.Type == null)
				return new TypeListTrl(trl, conn);
			// These Extra[2] checks run before any type test, so they win for every type; for
			// example a TABLE or VIEW TRL whose Extra[2] is "columns" always yields a
			// ColumnListTrl.
			if (oParser.Extra != null && oParser.Extra.Length > 2 && oParser.Extra[2].Equals("DATA", StringComparison.InvariantCultureIgnoreCase))
				return TableDataTab.CreateTrl(trl, conn);
			if (oParser.Extra != null && oParser.Extra.Length > 2 && oParser.Extra[2].Equals("COLUMNS", StringComparison.InvariantCultureIgnoreCase))
				return new ColumnListTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.Type, conn);

			// Server-level types such as LOGIN, PROFILE and REMOTESERVER use Schema as the
			// object's own name rather than a database. The list is constructed even when a single
			// object is returned.
			if (oParser.Type.Equals("LOGIN"))
			{
				LoginListTrl listTrl = new LoginListTrl(conn);
				if (oParser.Schema != null)
					return new LoginTrl(conn, oParser.Schema, null);

				return listTrl;
			}
		   
			if (oParser.Type.Equals("PROFILE"))
			{
				ProfileListTrl listTrl = new ProfileListTrl(conn);
				if (oParser.Schema != null)
					return new ProfileTrl(conn, oParser.Schema, null);

				return listTrl;
			}

			if (oParser.Type.Equals("REMOTESERVER"))
			{
				RemoteServerListTrl listTrl = new RemoteServerListTrl(conn);
				if (oParser.Schema != null)
					return new RemoteServerTrl(conn, oParser.Schema, null);

				return listTrl;
			}
			
			if (oParser.Type.Equals("SCHEDULEDJOB"))
			{
				// Scheduler types build their lists against the "master" database; the
				// single-object branch also passes the object, owner and a typed payload read from
				// the parser.
				SchedJobsListTrl listTrl = new SchedJobsListTrl("master", conn);
				if (oParser.Schema != null)
					return new SchedJobsTrl(oParser.Schema, conn, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<SchedJobData>());

				return listTrl;
			}

			if (oParser.Type.Equals("JOBJSTEMPLATE"))
			{
				JobJSTemplateListTrl listTrl = new JobJSTemplateListTrl("master", conn);
				if (oParser.Schema != null)
					return new JobJSTemplateTrl(oParser.Schema, conn, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<JsTemplate>());

				return listTrl;
			}

			if (oParser.Type.Equals("SCHEDULE"))
			{
				ScheduleListTrl listTrl = new ScheduleListTrl("master", conn);
				if (oParser.Schema != null)
					return new ScheduleTrl(oParser.Schema, conn, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<JsTemplate>());

				return listTrl;
			}
			if (oParser.Type.Equals("JOB"))
			{
				JobListTrl listTrl = new JobListTrl("master", conn);
				if (oParser.Schema != null)
					return new JobTrl(oParser.Schema, conn, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<SchedJobData>());

				return listTrl;
			}

			// Execution classes, engine groups and caches carry a typed payload; resource limits,
			// profiles, logins and server roles pass null data instead.
			if (oParser.Type.Equals("EXECUTIONCLASSES"))
			{
				ExecutionClassListTrl listTrl = new ExecutionClassListTrl(conn);
				if (oParser.Schema != null)
					return new ExecutionClassTrl(conn, oParser.Schema, oParser.ExtraData<ExecutionClassData>());

				return listTrl;
			}
			if (oParser.Type.Equals("ENGINEGROUPS"))
			{
				EngineGroupListTrl listTrl = new EngineGroupListTrl(conn);
				if (oParser.Schema != null)
					return new EngineGroupTrl(conn, oParser.Schema, oParser.ExtraData<EngineGroupData>());

				return listTrl;
				
			}
			if (oParser.Type.Equals("RESOURCELIMIT"))
			{
				ResourceLimitListTrl listTrl = new ResourceLimitListTrl(conn);
				if (oParser.Schema != null)
					return new ResourceLimitTrl(conn, oParser.Schema, null);

				return listTrl;
			}

			// A FULLDEPENDENCES marker in Extra[2] selects the dependency view; otherwise a named
			// procedure gets its own TRL and an unnamed one the per-database list.
			if (oParser.Type == "EXTENDEDSTOREDPROCEDURE")
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2] == "FULLDEPENDENCES")
						return new ESProcedureDependencyTrl(trl, conn);

					return new ExtendedStoredProcedureTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<ExtendedStoredProcedureData>(), conn);
				}
				return new ExtendedStoredProcedureListTrl(oParser.Schema, conn);
			}

			if (oParser.Type == "MATERIALIZEDVIEW")
			{
				if (oParser.DatabaseObject != null)
				{
					// The typed payload is read only when Extra has at least two entries;
					// otherwise the view is created with null data.
					if (oParser.Extra != null && oParser.Extra.Length >= 2)
						return new MaterializedViewTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<MaterializedViewData>(), conn);
					else
						return new MaterializedViewTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, null, conn);
				}
				return new MaterializedViewListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("UserMessages"))
			{
				if (oParser.DatabaseObject != null)
					return new UserMessagesTrl(oParser.Schema, conn, oParser.DatabaseObject, oParser.Extra[0], oParser.ExtraData<UserMessageData>());

				return new UserMessagesListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("CACHE"))
			{
				CacheListTrl listTrl = new CacheListTrl(conn);
				if (oParser.Schema != null)
					return new CacheTrl(conn, oParser.Schema, oParser.ExtraData<ASECacheData>());

				return listTrl;
			}

			if (oParser.Type.Equals("SERVERROLE"))
			{
				ServerRoleListTrl listTrl = new ServerRoleListTrl(conn);
				if (oParser.Schema != null)
					return new ServerRoleTrl(conn, oParser.Schema, null);

				return listTrl;
			}

			if (oParser.Type.Equals("DATABASE"))
			{
				DatabaseListTrl listTrl = new DatabaseListTrl(conn);
				if (oParser.Schema != null)
					return new DatabaseTrl(conn, oParser.Schema, oParser.ExtraData<DatabaseData>(), oParser.Owner);

				return listTrl;					
			}

			// A single device is not constructed here but looked up through the list's FindDevice,
			// so the result is whatever that lookup returns for the name in Schema.
			if (oParser.Type.Equals("DEVICE"))
			{
				DeviceListTrl listTrl = new DeviceListTrl(conn);
				if (oParser.Schema != null)
					return listTrl.FindDevice(oParser.Schema);

				return listTrl;
			}

			// Dependency marker first, then the Extra[1] "COLUMNS" marker drops the payload.
			// Unlike VIEW, fewer than two Extra entries also produce null data here, because the
			// payload needs Length >= 2.
			if (oParser.Type.Equals("TABLE"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2] == "FULLDEPENDENCES")
						return new TableDependencyTrl(trl, conn);
					else
					{
						if (oParser.Extra.Length >= 2 && oParser.Extra[1] != "COLUMNS")
							return new TableTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<TableData>(), conn);
						else
							return new TableTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, null, conn);
					}
				}
				// A null or empty database falls back to the connection default for table, index,
				// foreign-key and trigger lists; the other list types pass Schema through
				// unchanged.
				if (string.IsNullOrEmpty(oParser.Schema))
					return new TableListTrl(conn.DefaultSchema, conn);
				else
					return new TableListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("INDEX"))
			{
				if (oParser.DatabaseObject != null)
				{
					// The table-name argument comes from Extra[2] when present, else null; in the
					// COLUMNS case it is read from the IndexData payload's TableName instead.
					if (oParser.Extra.Length < 2 || !oParser.Extra[1].Equals("COLUMNS"))
						return new IndexTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.Extra.Length > 2 ? oParser.Extra[2] : null, oParser.ExtraData<IndexData>(), conn);
					else
						return new IndexTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<IndexData>().TableName, oParser.ExtraData<IndexData>(), conn);
				}

				if (string.IsNullOrEmpty(oParser.Schema))
					return new IndexListTrl(conn.DefaultSchema, conn);
				else
					return new IndexListTrl(oParser.Schema, conn);
				
			}

			if (oParser.Type.Equals("FOREIGNKEY"))
			{
				if (oParser.DatabaseObject != null)
					return new ForeignKeyTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.Extra.Length > 2 ? oParser.Extra[2] : null, null, conn);
				else
				{
					if (string.IsNullOrEmpty(oParser.Schema))
						return new ForeignKeyListTrl(conn.DefaultSchema, conn);
					else
						return new ForeignKeyListTrl(oParser.Schema, conn);
				}
			}

			if (oParser.Type.Equals("TRIGGER"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2].ToString() == "FULLDEPENDENCES")
						return new TriggerDependencyTrl(trl, conn);
					else
					{
						// A trigger TRL needs the table name in Extra[2]; with fewer than three
						// entries this returns null rather than a TRL, so callers must handle
						// null.
						if (oParser.Extra.Length < 3)
							return null;

						return new TriggerTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.Extra[2], oParser.ExtraData<TriggerData>(), 0, conn);
					}
				}

				if (string.IsNullOrEmpty(oParser.Schema))
					return new TriggerListTrl(conn.DefaultSchema, conn);
				else
					return new TriggerListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("VIEW"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2] == "FULLDEPENDENCES")
						return new ViewDependencyTrl(trl, conn);
					else
					{
						if (oParser.Extra.Length < 2 || oParser.Extra[1] != "COLUMNS")
							return new ViewTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<ViewData>(), conn);
						else
							return new ViewTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, null, conn);
					}
				}
				return new ViewListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("ENCRYPTIONKEY"))
			{
				if (oParser.DatabaseObject != null)
					return new EncryptionKeyTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<EncryptionKeyData>(), conn);

				return new EncryptionKeyListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("JAVAJAR"))
			{
				if (oParser.DatabaseObject != null)
					return new JavaJarTrl(oParser.Schema, oParser.DatabaseObject, conn);

				return new JavaJarListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("ABSTRACTPLAN"))
			{
				if (oParser.DatabaseObject != null)
				{
					// The plan type comes from Extra[1] when there is one; otherwise null is
					// passed.
					string abstractPlanType = null;
					if(oParser.Extra != null && oParser.Extra.Length >= 2)
						abstractPlanType = oParser.Extra[1];

					return new AbstractPlanTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, abstractPlanType, null, conn);
				}

				return new AbstractPlanListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("USER"))
			{
				if (oParser.DatabaseObject != null)
					return new UserTrl(oParser.Schema, oParser.DatabaseObject, oParser.ExtraData<UserData>(), conn);

				return new UserListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("ALIAS"))
			{
				if (oParser.DatabaseObject != null)
					return new AliasTrl(oParser.Schema, oParser.DatabaseObject, oParser.ExtraData<AliasData>(), conn);

				return new AliasListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("GROUP"))
			{
				if (oParser.DatabaseObject != null)
				{
					// Extra[0] is parsed as the group id. TryParse leaves 0 for non-numeric text,
					// so "16384" gives 16384 and "abc" gives 0. A missing or null Extra[0] passes
					// -1 instead.
					if (oParser.Extra != null && oParser.Extra.Length >= 1 && oParser.Extra[0] != null)
					{
						int groupId;
						int.TryParse(oParser.Extra[0],out groupId);
						return new GroupTrl(oParser.Schema, oParser.DatabaseObject, groupId, null, conn);
					}

					return new GroupTrl(oParser.Schema, oParser.DatabaseObject, -1, null, conn);
				}

				return new GroupListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("STOREDPROC"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2] == "FULLDEPENDENCES")
						return new ProcedureDependencyTrl(trl, conn);

					return new ProcedureTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<ProcedureData>(), conn);
				}

				return new ProcedureListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("FUNCTION"))
			{
				if (oParser.DatabaseObject != null)
					return new FunctionTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<FunctionData>(), conn);

				return new FunctionListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("DEFAULT"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra != null && oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2].ToString() == "FULLDEPENDENCES")
						return new DefaultDependencyTrl(trl, conn);
					else
						return new DefaultTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<DefaultData>(), conn);
				}

				return new DefaultListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("SEGMENT"))
			{
				if (oParser.DatabaseObject != null)
					return new SegmentTrl(oParser.Schema, oParser.DatabaseObject, null, conn);
				
				return new SegmentListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("RULE"))
			{
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2].ToString() == "FULLDEPENDENCES")
						return new RuleDependencyTrl(trl, conn);
					else
						return new RuleTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, oParser.ExtraData<RuleData>(), conn);
				}

				return new RuleListTrl(oParser.Schema, conn);
			}

			if (oParser.Type.Equals("UDDT"))
			{
				// The list is built first because single datatypes are found through its
				// FindUserDatatype rather than constructed directly.
				UserDefinedDatatypeListTrl listTrl = new UserDefinedDatatypeListTrl(oParser.Schema, conn);
				if (oParser.DatabaseObject != null)
				{
					if (oParser.Extra.Length >= 3 && !string.IsNullOrEmpty(oParser.Extra[2]) && oParser.Extra[2].ToString() == "FULLDEPENDENCES")
						return new UDDTDependencyTrl(trl, conn);
					else
						return listTrl.FindUserDatatype(oParser.DatabaseObject);
				}

				return listTrl;
			}

			// The column name's position depends on how many Extra entries exist. With four or
			// more, Extra[1] is the name and Extra[3] the datatype, unless Extra[1] is null or
			// contains Datatype, Variable or Precision. In that case the name is Extra[2] and the
			// parser's payload is used. Example: ["dbo","au_id","x","varchar"] gives name "au_id"
			// and Datatype "varchar". With exactly three, Extra[1] is the name and Extra[2] the
			// datatype.
			if (oParser.Type.Equals("COLUMN"))
			{
				if (oParser.Extra != null)
				{
					if (oParser.Extra.Length >= 4)
					{
						if (oParser.Extra[1] != null &&
							!oParser.Extra[1].Contains("Datatype") &&
							!oParser.Extra[1].Contains("Variable") &&
							!oParser.Extra[1].Contains("Precision"))
						{
							ColumnData extData = new ColumnData() { Datatype = oParser.Extra[3] };

							return new ColumnTrl(trl, oParser.DatabaseObject, oParser.Extra[0], oParser.Extra[1], extData, conn);
						}
						else
							return new ColumnTrl(trl, oParser.DatabaseObject, oParser.Extra[0], oParser.Extra[2], oParser.ExtraData<ColumnData>(), conn);

					}
					else if (oParser.Extra.Length == 3)
					{
						ColumnData extData = new ColumnData() { Datatype = oParser.Extra[2] };

						return new ColumnTrl(trl, oParser.DatabaseObject, oParser.Extra[0], oParser.Extra[1], extData, conn);
					}	
					
				}
				// Null Extra or fewer than three entries yield a placeholder column with an empty
				// name and no data.
				return new ColumnTrl(trl, null, string.Empty, null, null, conn);	
			}

			if (oParser.Type.Equals("CONSTRAINT"))
			{

				// Constraints ignore Extra entirely and are built from database, object and owner
				// alone.
				return new ConstraintTrl(oParser.Schema, oParser.DatabaseObject, oParser.Owner, conn);
			}
			return new BaseTrl(trl, conn);
		}

		/// <summary>
		/// Lists of materialized views and synonyms count as sendable in addition to whatever the
		/// base scheme accepts.
		/// </summary>
		public override bool DoesListContainSendableObjects(ITrl listTrl)
		{
			return ((listTrl.Parser.Type == "MATERIALIZEDVIEW")
			   || (listTrl.Parser.Type == "SYNONYM")
			   || base.DoesListContainSendableObjects(listTrl));
		}

		/// <summary>
		/// Mirrors DoesListContainSendableObjects for a single TRL: materialized views and synonyms
		/// are added on top of the base rules.
		/// </summary>
		public override bool IsObjectAbleToBeSent(ITrl trl)
		{
			return (trl.Parser.Type == "MATERIALIZEDVIEW" || trl.Parser.Type == "SYNONYM" || base.IsObjectAbleToBeSent(trl));
		}

		/// <summary>
		/// Object names are unquoted first so already-quoted input is not wrapped twice. Servers at
		/// version 12.5 or lower get double quotes and newer ones get brackets: "[orders]" becomes
		/// "orders" in quotes on 12.5 and "[orders]" on 15.0. String literals double each single
		/// quote and each backslash, so O'Brien\x becomes 'O''Brien\\x'.
		/// </summary>
		public override string Quote(IConnection conn, string name, bool objectName)
		{
			if (objectName)
			{
				string n = Unquote(conn, name, objectName);
				return conn.Version <= new DatabaseVersion("12.5") ? "\"" + n + "\"" : "[" + n + "]";
			}
			else
				return "'" + name.Replace("'", "''").Replace(@"\", @"\\") + "'";
		}

		/// <summary>
		/// Strips quotes only when both ends match, and names shorter than two characters come back
		/// unchanged. Bracketed object names are stripped with no unescaping. Double-quoted ones
		/// also collapse "" to ". Literals accept single or double quotes, collapse the doubled
		/// quote character, and turn \\ back into \. Input like "[abc" or one starting with [ and
		/// ending with " is returned as is.
		/// </summary>
		public override string Unquote(IConnection conn, string name, bool objectName)
		{
			if (name.Length > 1)
			{
				if (objectName)
				{
					if (name.StartsWith("[") && name.EndsWith("]"))
						return name.Substring(1, name.Length - 2);
					else if (name.StartsWith("\"") && name.EndsWith("\""))
						return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
					// Object name is not quoted.
				}
				else
				{
					if (name.StartsWith("'") && name.EndsWith("'"))
						return name.Substring(1, name.Length - 2).Replace("''", "'").Replace(@"\\", @"\");
					else if (name.StartsWith("\"") && name.EndsWith("\""))
						return name.Substring(1, name.Length - 2).Replace("\"\"", "\"").Replace(@"\\", @"\");
				}
			}
			return name;
		}

		/// <summary>
		/// Joins the parts with dots and no quoting. Schema is included only when the connection
		/// reports schema support, then Extra[0], then the object, and empty leading parts get no
		/// dot. Example: Schema "pubs2", Extra ["dbo"], object "titles" gives "pubs2.dbo.titles". A
		/// TRL that is not an ITrlType counts as in-schema; one outside the schema yields only
		/// Schema.
		/// </summary>
		public override string GetObjectNameUnquoted(ITrl trl)
		{
			StringBuilder name = new StringBuilder();
			ITrlType trlType = trl as ITrlType;
			if (trlType == null || trlType.InSchema)
			{
				if (trl.Connection.Capabilities.HasSchema)
					name.Append(trl.Parser.Schema);

				if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
				{
					if (name.Length > 0)
						name.Append(".");
					name.Append(trl.Parser.Extra[0]);
				}

				if (trl.Parser.DatabaseObject != null)
				{
					if (name.Length > 0)
						name.Append(".");
					name.Append(trl.Parser.DatabaseObject);
				}
			}
			else
			{
				name.Append(trl.Parser.Schema);
			}
			return name.ToString();
		}

		/// <summary>
		/// Null or empty names and names already in brackets never need quotes; a double-quoted
		/// name fails the regex and is reported as needing them. Otherwise a case-insensitive
		/// reserved-word hit or a regex mismatch means quoting is needed. For example "au_id" needs
		/// none, while "order details" does because of the space.
		/// </summary>
		public override bool NeedsQuoteInSql(IConnection conn, string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			if (name.StartsWith("[") && name.EndsWith("]"))
				return false;

			// Locks on the static regex so only one thread builds the shared list. Lookups below
			// run outside the lock and depend on the list being complete once it is assigned.
			lock (notNeedQuotes)
			{
				if (reservedWords == null)
				{
					reservedWords = new List<string>();

					foreach (string pattern in EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken"))
						reservedWords.Add(pattern);

					foreach (string pattern in EditorLanguages.GetLexicalPatterns(conn, "OperatorToken"))
						reservedWords.Add(pattern);

					foreach (string pattern in EditorLanguages.GetLexicalPatterns(conn, "FunctionToken"))
						reservedWords.Add(pattern);

					reservedWords.Sort(StringComparer.InvariantCultureIgnoreCase); // to enable usage of BinarySearch, see below

				}
			}
			// The comparer must be the same one used for the Sort, or BinarySearch can miss words
			// that are present.
			if (reservedWords.BinarySearch(name, StringComparer.InvariantCultureIgnoreCase) >= 0)
				return true;

			return !notNeedQuotes.IsMatch(name);
		}

		/// <summary>
		/// Quoting decisions are delegated to quotingSchema, so another dialect's rules can be
		/// applied to these parts. A null Schema gives an empty string. IQ and SQL Anywhere
		/// providers omit the database and produce owner.object. A DATABASE TRL there is just its
		/// quoted name. Other connections produce database[.owner][.object]; for example pubs2, dbo
		/// and the reserved word "order" give pubs2.dbo.[order] on servers newer than 12.5.
		/// </summary>
		public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
		{
			ITrlParser pr = trl.Parser;
			StringBuilder name = new StringBuilder();

			if (pr.Schema == null)
				return string.Empty;

			if (trl.Connection.Provider is IQProvider ||
				trl.Connection.Provider is SQLAnywhereProvider)
			{
				if (pr.Type.Equals("DATABASE"))
					return (quotingSchema.NeedsQuoteInSql(trl.Connection, pr.Schema)) ? quotingSchema.Quote(trl.Connection, pr.Schema, true) : pr.Schema;

				if (pr.Extra != null && !string.IsNullOrEmpty(pr.Extra[0]))
					name.Append((quotingSchema.NeedsQuoteInSql(trl.Connection, pr.Extra[0])) ? quotingSchema.Quote(trl.Connection, pr.Extra[0], true) : pr.Extra[0]);

				if (pr.DatabaseObject != null)
				{
					name.Append(".");
					name.Append((quotingSchema.NeedsQuoteInSql(trl.Connection, pr.DatabaseObject)) ? quotingSchema.Quote(trl.Connection, pr.DatabaseObject, true) : pr.DatabaseObject);
				}

				return name.ToString();
			}
			else
			{
				name.Append((quotingSchema.NeedsQuoteInSql(trl.Connection, pr.Schema)) ? quotingSchema.Quote(trl.Connection, pr.Schema, true) : pr.Schema);
				// For the DATABASE type the database name alone is the full qualified name, so
				// owner and object parts are not appended.
				if (pr.Type.Equals("DATABASE"))
					return name.ToString();

				if (pr.Extra != null && !string.IsNullOrEmpty(pr.Extra[0]))
				{
					name.Append(".");
					name.Append((quotingSchema.NeedsQuoteInSql(trl.Connection, pr.Extra[0])) ? quotingSchema.Quote(trl.Connection, pr.Extra[0], true) : pr.Extra[0]);
				}

				if (pr.DatabaseObject != null)
				{
					name.Append(".");
					if (trl is ProcedureTrl)
						name.Append(pr.DatabaseObject);//Store procedures have a slightly different syntax, so ommiting the quotes is not wrong.
					else
						name.Append((quotingSchema.NeedsQuoteInSql(trl.Connection, pr.DatabaseObject)) ? quotingSchema.Quote(trl.Connection, pr.DatabaseObject, true) : pr.DatabaseObject);
				}
				return name.ToString();
			}
			
		}

		/// <summary>
		/// Quotes only when this scheme's own rules call for it, as an object name; otherwise the
		/// name comes back unchanged.
		/// </summary>
		public string GetQuotedObjectName(IConnection connection, string name)
		{
			return NeedsQuoteInSql(connection, name) ? Quote(connection, name, true) : name;
		}

		/// <summary>
		/// Database and Schema both map to DATABASE because databases take the schema slot in these
		/// TRLs; object types with no mapping return null.
		/// </summary>
		public override string ResolveTrlName(IConnection conn, ToadObjectType type)
		{
			switch (type)
			{
				case ToadObjectType.Database:
				case ToadObjectType.Schema:         
					return "DATABASE";
				case ToadObjectType.Table:          
					return "TABLE";
				case ToadObjectType.View:       
					return "VIEW";
				case ToadObjectType.Index:          
					return "INDEX";
				case ToadObjectType.Function:       
					return "FUNCTION";
				case ToadObjectType.Procedure:      
					return "STOREDPROC";
				case ToadObjectType.Trigger:        
					return "TRIGGER";
				case ToadObjectType.User:       
					return "USER";
				case ToadObjectType.Host:
					return "HOST";
				case ToadObjectType.Session:        
					return "SESSION";
				case ToadObjectType.InstanceVariable:       
					return "VARIABLE";
				case ToadObjectType.Status:         
					return "STATUS";
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns a localized label through Global.GetString for known keywords; null or unknown
		/// keywords are returned unchanged. SYNONYM has a label here even though ResolveTrlName
		/// never produces it.
		/// </summary>
		public override string ResolveDisplayName(IConnection conn, string type)
		{
			if (type != null)
			{
				switch (type)
				{
					case "DATABASE":    
					case "SCHEMA":  
						return Global.GetString("Database");
					case "TABLE":       
						return Global.GetString("Table");
					case "VIEW":    
						return Global.GetString("View");
					case "INDEX":       
						return Global.GetString("Index");
					case "SYNONYM": 
						return Global.GetString("Synonym");
					case "FUNCTION":    
						return Global.GetString("Function");
					case "STOREDPROC":  
						return Global.GetString("Procedure");
					case "TRIGGER":     
						return Global.GetString("Trigger");
					case "USER":    
						return Global.GetString("User");
					case "HOST":
						return Global.GetString("Host");
					case "SESSION": 
						return Global.GetString("Session");
					case "VARIABLE":    
						return Global.GetString("Variable");
					case "STATUS":  
						return Global.GetString("Status");
				}
			}
			return type;
		}

		/// <summary>
		/// Loads both templates from the application's Templates\Insight folder on the first call,
		/// or again after a failed load. On any load error both fields are reset to null and the
		/// exception is rethrown, so the next call retries instead of using a half-loaded pair.
		/// Each call returns a new dialect over the cached documents.
		/// </summary>
		public override LanguageDialect CodeInsight(IConnection conn)
		{
			if (doc == null || sybaseDoc == null)
			{
				try
				{
					doc = new XmlDocument();
					doc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Default.xml"));
					sybaseDoc = new XmlDocument();
					sybaseDoc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Sybase.xml"));
				}
				catch
				{
					doc = null;
					sybaseDoc = null;
					throw;
				}
			}
			return new SybaseLanguageDialect(doc, sybaseDoc);
		}

		/// <summary>
		/// Schemas are presented to the user as databases on this platform.
		/// </summary>
		public override string SchemaLabel
		{
			get { return Global.GetString("Database"); }
		}

		public override string SpotlightProductId
		{
			get { return "SoSyb"; }
		}

		public override string SpotlightUrl
		{
			get { return null; }
		}

		/// <summary>
		/// Builds a comma-separated key=value string; a null connection gives an empty string. The
		/// server name fills both the server and host keys, and the stored password is decrypted
		/// into the string. Example: server "srv1", port 5000, login "sa" gives "ASE
		/// Server=srv1,Host Name=srv1,Port=5000,Login Name=sa,Password=...,Encrypt
		/// Password=false,Monitor OS=false", with no trailing comma.
		/// </summary>
		public override string GetSpotlightConnectString(Connection connection)
		{
			StringBuilder sb = new StringBuilder();
			if (connection != null)
			{
				SybaseConnectMediator mediator = connection.ConnectOptions as SybaseConnectMediator;
				sb.AppendFormat("ASE Server={0},", mediator.Server);
				sb.AppendFormat("Host Name={0},", mediator.Server);
				sb.AppendFormat("Port={0},", mediator.Port);
				sb.AppendFormat("Login Name={0},", mediator.UserName);
				sb.AppendFormat("Password={0},", Encryption.Decrypt(mediator.Password));
				if (mediator.EnableEncryptionPassword)
					sb.AppendFormat("Encrypt Password=true,");
				else
					sb.AppendFormat("Encrypt Password=false,");
				sb.Append("Monitor OS=false");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns null when no install path is found, otherwise a one-element array holding that
		/// path.
		/// </summary>
		public override string[] GetSpotlightInstallations()
		{
			string sPath = GetSpotlightPath();
			if (String.IsNullOrEmpty(sPath))
				return null;

			return new[] { sPath };
		}

		/// <summary>
		/// Reads the 32-bit registry view of HKLM. The product-specific subkey is tried first and
		/// the broader one only when the first is absent; its Path value is the result. Any
		/// exception, including a missing Path value whose ToString fails, makes the method return
		/// null.
		/// </summary>
		internal static string GetSpotlightPath()
		{
			try
			{
				string sPath = null;
				RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
				if (baseKey == null)
					return null;
				RegistryKey oKey = baseKey.OpenSubKey(@"SOFTWARE\Quest Software\Spotlight on SAP ASE");
				if (oKey != null)
				{
					sPath = oKey.GetValue("Path").ToString();
				}
				else
				{
					oKey = baseKey.OpenSubKey(@"SOFTWARE\Quest Software\Spotlight");
					if (oKey != null)
						sPath = oKey.GetValue("Path").ToString();
				}

				return sPath;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// With no candidate consoles the base class does the search. Otherwise only the first
		/// candidate counts: a SpotlightLauncher.exe in the same directory is preferred, else the
		/// candidate itself is used. If that directory does not exist the result is null. The ref
		/// command-line argument is left untouched in this branch.
		/// </summary>
		public override string ShowSpotlightSelectorIfNeed(IConnection iconnection, string sDefaultRunnerFullSpec, string sDefaultSpotlightDisplayName, string[] asFullFileSpecSpotlightConsoles, ref string sRunnerCommnandLineCommands)
		{
			string sSpotlightRunnerPath = null;
			if (asFullFileSpecSpotlightConsoles == null || asFullFileSpecSpotlightConsoles.Length == 0)
			{
				//	Have to search
				sSpotlightRunnerPath = base.ShowSpotlightSelectorIfNeed(iconnection, sDefaultRunnerFullSpec, sDefaultSpotlightDisplayName, asFullFileSpecSpotlightConsoles, ref sRunnerCommnandLineCommands);
			}
			else
			{
				string sSpotlightDirPath = Path.GetDirectoryName(asFullFileSpecSpotlightConsoles[0]);
				if (Directory.Exists(sSpotlightDirPath))
				{
					if (File.Exists(Path.Combine(sSpotlightDirPath, "SpotlightLauncher.exe")))
					{
						sSpotlightRunnerPath = Path.Combine(sSpotlightDirPath, "SpotlightLauncher.exe");
					}
					else
					{
						sSpotlightRunnerPath = asFullFileSpecSpotlightConsoles[0];
					}
				}

			}
			return sSpotlightRunnerPath;
		}
		#endregion

	}
}
