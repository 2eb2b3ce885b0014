/*
 * Holds the browser layout for one ODBC database type: the object types shown in the tree, the
 * tabs each type carries, SQL text per database version, and the quoting and terminator settings.
 * A definition is read from a .tsd XML file in the scheme folder. When no file exists for the
 * connection's type, the connection constructor builds a default instead. CheckDefinitionOnline
 * can download a matching file into that same folder. GetDefinition caches one definition per
 * sanitized type name, and the connection constructor adds itself to that cache. UpdateTypes must
 * run after the type list changes so ids and the id lookup stay in step, and SetSqlDictionary
 * copies the stored SQL into the shared Sql registry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Lex;
using Quest.Toad.Notification;
using Quest.Toad.Odbc.Scheme.ColumnTab;
using Quest.Toad.Odbc.Scheme.DataTab;
using Quest.Toad.Odbc.Scheme.ForeignKeysTab;
using Quest.Toad.Odbc.Scheme.FunctionList;
using Quest.Toad.Odbc.Scheme.IndexTab;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Odbc.Scheme.PrimaryKeysTab;
using Quest.Toad.Odbc.Scheme.PrivilegesTab;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Odbc.Scheme.ProjectionList;
using Quest.Toad.Odbc.Scheme.QueryList;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Odbc.Scheme.SynonymList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Scheme.ViewList;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Quest.Toad.WebBrowser;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// Clone returns a deep copy through the private copy constructor, so edits to the copy's types
	/// or SQL leave the cached instance untouched until AssignDefinition installs it.
	/// </summary>
	public class SchemeDefinition : ICloneable
	{
		/// <summary>
		/// Tree node whose children are the scheme's object types, built fresh on each GetTrls call
		/// from the scheme's current Types list.
		/// </summary>
		public class TypeListTrl : BaseTrl, ITrlList
		{
			protected readonly SchemeDefinition scheme;

			public TypeListTrl(SchemeDefinition scheme, System.String path, IConnection connection)
				: base(path, connection)
			{
				this.scheme = scheme;
			}

			/// <summary>
			/// Adds one child per type whose CanHandle accepts this connection, in Types order.
			/// Each child's location is this node's Location with the type's Id appended, so ids
			/// must already be assigned by UpdateTypes. Types rejected by CanHandle are simply left
			/// out.
			/// </summary>
			public virtual TrlCollection GetTrls()
			{
				TrlCollection trls = new TrlCollection();
				foreach (TypeTrlDefinition type in scheme.Types)
				{
					if (type.CanHandle(Connection))
					{
						string loc = Location + type.Id;
						trls.Add(type.BaseTrlImplementation.CreateTrl(Connection, loc, type));
					}
				}

				return trls;
			}
		}

		/// <summary>
		/// Creates the Templates folder and its Scheme subfolder on every read if they are missing,
		/// so callers can build file paths from it without checking first.
		/// </summary>
		public static string DefinitionDirectory
		{
			get
			{
				string defdir = Path.Combine(Global.ApplicationDataDirectory, "Templates");
				if (!Directory.Exists(defdir))
					Directory.CreateDirectory(defdir);

				string odbcdir = Path.Combine(defdir, "Scheme");
				if (!Directory.Exists(odbcdir))
					Directory.CreateDirectory(odbcdir);

				return odbcdir;
			}
		}

		/// <summary>
		/// Runs the online check against the application's current connection.
		/// </summary>
		public static void CheckDefinitionOnline()
		{
			CheckDefinitionOnline(Global.CurrentConnection);
		}

		/// <summary>
		/// Fetches the remote list of scheme definitions and keeps those whose Type equals the
		/// connection's raw OdbcDBType and whose version range covers the connection's version. It
		/// lets the user pick one, downloads the choice and saves it as &lt;sanitized type&gt;.tsd,
		/// the file the connection constructor loads. Web failures are reported through
		/// NotificationManager rather than thrown. Without an internet connection, nothing happens.
		/// </summary>
		public static void CheckDefinitionOnline(Connection connection)
		{
			try
			{
				if (!Internet.IsConnectedToInternet())
					return;

				// Matched unsanitized against the list's Type attribute, while the saved file name
				// uses SanitizeType of the same value.
				string type = ((OdbcToadConnection)connection).OdbcDBType;

				WebRequest webrequest = WebRequest.Create(ToadResolver.ResolveLink("toad://toadodbcclient/"));
				webrequest.Proxy = WebRequest.DefaultWebProxy;
				WebResponse webresp = webrequest.GetResponse();
				// A response of any other content type is ignored silently; only the later
				// download raises an error for a wrong type.
				if ((string)webresp.ContentType == "text/xml")
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(webresp.GetResponseStream());
					// The combo is not placed on a form; it is passed to ConfirmationForm as the
					// control the user picks from.
					ComboBoxEdit combo = new ComboBoxEdit();
					combo.Properties.Sorted = true;
					combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
					foreach (XmlElement item in doc.SelectNodes("/Schemes/Scheme"))
					{
						if (item.GetAttribute("Type") == type)
						{
							// A bound is applied only when its parsed Major is non-negative. A
							// minimum above the connection version, or a maximum below it, skips
							// the entry.
							DatabaseVersion version = new DatabaseVersion(item.GetAttribute("MinimumVersion"));
							if (version.Major >= 0 && version.CompareTo(connection.Version) > 0)
								continue;
							version = new DatabaseVersion(item.GetAttribute("MaximumVersion"));
							if (version.Major >= 0 && version.CompareTo(connection.Version) < 0)
								continue;
							combo.Properties.Items.Add(new SchemeDefinitionItem(item));
						}
					}
					if (combo.Properties.Items.Count > 0)
					{
						// Preselects the first item, so pressing OK without choosing still
						// downloads a definition.
						combo.EditValue = combo.Properties.Items[0];
						if (ConfirmationForm.Show(Confirmations.InformationMessage, ConfirmationButtons.OKCancel, SystemIcons.Question, Global.ApplicationTitle, Global.GetString("Select the browser definition you want to use from the list below:"), null, combo) == DialogResult.OK)
						{
							try
							{
								// The download replaces any existing file for this type. The
								// cached definition for the type is not reloaded here.
								string filename = Path.Combine(DefinitionDirectory, SanitizeType(type) + ".tsd");
								// The item's Id is URL-encoded by SchemeDefinitionItem before
								// being appended to the download link.
								webrequest = WebRequest.Create(ToadResolver.ResolveLink("toad://toadodbcdownload/" + ((SchemeDefinitionItem)combo.EditValue).Id));
								webresp = webrequest.GetResponse();
								// The body is parsed as XML before saving, so a malformed document
								// throws from Load instead of leaving a partial file.
								if ((string)webresp.ContentType == "x-application/toad-scheme-definition")
								{
									doc = new XmlDocument();
									doc.Load(webresp.GetResponseStream());
									doc.Save(filename);
								}
								else
									throw new WebException("Unknown content type of response");
							}
							catch (WebException ex)
							{
								NotificationManager.Exception(null, new InformationException(SystemIcons.Warning, Global.GetString("Communication error while checking for browser definitions"), ex));
							}
						}
					}
					else
						ConfirmationForm.Show(Global.GetString("No compatible definition available"));
				}
			}
			catch (WebException ex)
			{
				NotificationManager.Exception(null, new InformationException(SystemIcons.Warning, Global.GetString("Communication error while checking for browser definitions"), ex));
			}
		}

		private string type;
		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		private SchemeUserType userType;
		public SchemeUserType UserType
		{
			get { return userType; }
			set { userType = value; }
		}

		private readonly List<TypeTrlDefinition> types = new List<TypeTrlDefinition>();
		/// <summary>
		/// Maps ids produced by UpdateTypes to their definitions and is rebuilt whole on each
		/// UpdateTypes call; GetType reads only this map.
		/// </summary>
		private readonly Dictionary<string, TypeTrlDefinition> typeMap = new Dictionary<string, TypeTrlDefinition>();
		public List<TypeTrlDefinition> Types
		{
			get { return types; }
		}

		/// <summary>
		/// Derives each type's Id from its Name: upper-cased, with one trailing S dropped when the
		/// name is longer than one character. A clash gets the lowest free numeric suffix. For
		/// example, "Tables" becomes "TABLE". If "Views" and "View" both appear, the first is
		/// "VIEW" and the second "VIEW0", and a third would be "VIEW1". Ids depend on list order,
		/// so reordering Types can change them.
		/// </summary>
		public void UpdateTypes()
		{
			typeMap.Clear();
			foreach (TypeTrlDefinition def in types)
			{
				string name = def.Name.ToUpper();
				if (name.EndsWith("S") && name.Length > 1)
					name = name.Substring(0, name.Length - 1);
				if (typeMap.ContainsKey(name))
				{
					int count = 0;
					while (typeMap.ContainsKey(name + count.ToString()))
						count++;
					name += count.ToString();
				}
				def.AssignId(name);
				typeMap[name] = def;
			}
		}

		/// <summary>
		/// Returns null for an unknown id, since TryGetValue leaves ret at its default.
		/// </summary>
		public TypeTrlDefinition GetType(string id)
		{
			TypeTrlDefinition ret;
			typeMap.TryGetValue(id, out ret);
			return ret;
		}

		private DatabaseVersion minimumVersion;
		public DatabaseVersion MinimumVersion
		{
			get { return minimumVersion; }
			set { minimumVersion = value; }
		}

		private DatabaseVersion maximumVersion;
		public DatabaseVersion MaximumVersion
		{
			get { return maximumVersion; }
			set { maximumVersion = value; }
		}

		private DatabaseVersion schemeVersion;
		public DatabaseVersion SchemeVersion
		{
			get { return schemeVersion; }
			set { schemeVersion = value; }
		}

		private string author;
		public string Author
		{
			get { return author; }
			set { author = value; }
		}


		private string locale;
		public string Locale
		{
			get { return locale; }
			set { locale = value; }
		}

		private bool usesOwner;
		public bool UsesOwner
		{
			get { return usesOwner; }
			set { usesOwner = value; }
		}

		/// <summary>
		/// The default for both quotes is a single double-quote character.
		/// </summary>
		private string startQuote				= @"""";
		public string StartQuote
		{
			get { return startQuote; }
			set { startQuote = value; }
		}

		private string endQuote					= @"""";
		public string EndQuote
		{
			get { return endQuote; }
			set { endQuote = value; }
		}

		private string parameterMarker = @"?";
		public string ParameterMarker
		{
			get { return parameterMarker; }
			set { parameterMarker = value; }
		}

		/// <summary>
		/// Blank values are stored as null, so SaveDefinition leaves out the attribute instead of
		/// writing an empty one.
		/// </summary>
		private string statementTerminator		= @";";
		public string StatementTerminator
		{
			get { return statementTerminator; }
			set
			{
				if (!string.IsNullOrEmpty(value))
					statementTerminator = value;
				else
					statementTerminator = null;
			}
		}

		private string batchTerminator;
		public string BatchTerminator
		{
			get { return batchTerminator; }
			set
			{
				if (!string.IsNullOrEmpty(value))
					batchTerminator = value;
				else
					batchTerminator = null;
			}
		}

		/// <summary>
		/// This contains a dictionary of strings indexed by sql name
		/// Each dictionary entry has 1 or more string descriptors which covers one database version and
		/// index at which it should used
		/// </summary>
		private readonly Dictionary<string, DataDefinition> sqlDictionary = new Dictionary<string, DataDefinition>();
		/// <summary>
		/// The live dictionary is returned, so changes to it reach the Sql registry only after
		/// SetSqlDictionary runs, through the connection constructor or AssignDefinition.
		/// </summary>
		public Dictionary<string, DataDefinition> SqlDictionary
		{
			get { return sqlDictionary; }
		}

		#region Instantiate

		/// <summary>
		/// Deep copy: each type is cloned and each SQL entry rewrapped in a new DataDefinition.
		/// UpdateTypes then rebuilds ids and the map before the schema type is looked up by id.
		/// That order makes schemaType point at the clone's own object, not the original's; calling
		/// GetType earlier would find an empty map.
		/// </summary>
		private SchemeDefinition(SchemeDefinition copy)
		{
			type		= copy.type;
			foreach (TypeTrlDefinition type in copy.types)
				types.Add((TypeTrlDefinition)type.Clone());
			foreach (KeyValuePair<string, DataDefinition> kve in copy.sqlDictionary)
				sqlDictionary.Add(kve.Key, new DataDefinition(kve.Value));

			UpdateTypes();

			if (copy.schemaType != null)
				schemaType = GetType(copy.schemaType.Id);
			minimumVersion	= copy.minimumVersion;
			maximumVersion	= copy.maximumVersion;
			schemeVersion	= copy.schemeVersion;
			author			= copy.author;
			userType		= copy.userType;
			locale			= copy.locale;
			startQuote		= copy.startQuote;
			endQuote		= copy.endQuote;
			usesOwner		= copy.usesOwner;
			parameterMarker	= copy.parameterMarker;
			batchTerminator	= copy.batchTerminator;
			statementTerminator	= copy.statementTerminator;
		}

		/// <summary>
		/// Loads from an explicit file only. Unlike the connection constructor, this neither adds
		/// the result to the cache nor registers its SQL.
		/// </summary>
		public SchemeDefinition(string filename)
		{
			LoadDefinition(filename);
		}

		/// <summary>
		/// Cache of definitions keyed by sanitized type name. Access goes through a lock on this
		/// dictionary.
		/// </summary>
		private static readonly Dictionary<string, SchemeDefinition> definitions = new Dictionary<string, SchemeDefinition>();

		/// <summary>
		/// With an existing &lt;sanitized type&gt;.tsd, loads it and requires its Type attribute to
		/// equal the sanitized name, else throws. The file's SQL is then registered. Otherwise it
		/// builds a default tree from standard catalog column names. Tables carry Columns, Data,
		/// Indexes, Primary Keys, Foreign Keys and Privileges tabs. Views, projections, queries,
		/// procedures, functions and synonyms are added depending on the type name and connection
		/// settings, and a Databases list is added last. The columns and data tab objects are
		/// shared between several list types rather than copied.
		/// </summary>
		protected SchemeDefinition(Connection connection)
		{
			if (connection == null)
				throw new ArgumentNullException("connection");

			// The cast means only OdbcToadConnection instances are accepted. The sanitized name is
			// also the cache key and the file name stem.
			string type = SanitizeType(((OdbcToadConnection)connection).OdbcDBType);

			string browserDef = Path.Combine(DefinitionDirectory, type + ".tsd");
			if (File.Exists(browserDef))
			{
				LoadDefinition(browserDef);
				// this.type now holds the file's Type attribute, so a file renamed to another
				// type's name is rejected here.
				if (type != this.type)
					throw new BaseException(string.Format("The connection type does not match the filename of the file ({0} != {1})", type, this.type));

				SetSqlDictionary();
			}
			else
			{
				this.type = type;
				
				bool enableSynonyms = ((OdbcToadConnection)connection).EnableSynonyms;
				
				SchemeVersion = new DatabaseVersion(1, 0);
				Locale = Thread.CurrentThread.CurrentUICulture.Name;
		
				Facility facility = TableListImplementation.Facility;
				ObjectListDefinition tables = new ObjectListDefinition(facility);
				tables.ImageIndex = 111;
				tables.InSchema = true;
				tables.NameColumn = "TABLE_NAME";
				tables.OwnerColumn = "TABLE_SCHEM";
				tables.SystemObjectColumn = "TABLE_TYPE";
				tables.Name = "Tables";
				tables.Description = Global.GetString(@"Tables");
				tables.ObjectDescription = Global.GetString(@"Table");
				tables.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Tables"));
				this.types.Add(tables);
		
				facility = ColumnTabImplementation.Facility;
				ColumnTabDefinition columns = new ColumnTabDefinition(facility);
				columns.Name = "Columns";
				columns.Description = Global.GetString("Columns");
				columns.CardView = false;
				columns.ColumnOrder.Add("COLUMN_NAME");
				columns.ColumnOrder.Add("TYPE_NAME");
				columns.ColumnOrder.Add("BUFFER_LENGTH");
				columns.ColumnOrder.Add("COLUMN_SIZE");
				columns.ColumnOrder.Add("DECIMAL_DIGITS");
				columns.ColumnOrder.Add("NULLABLE");
				columns.ColumnOrder.Add("REMARKS");
				// A type-specific extra column is appended when the type name contains the checked
				// text, compared without regard to case.
				if (this.type.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
					columns.ColumnOrder.Add("DISTSEQNO");
				columns.NameColumn = "COLUMN_NAME";
				columns.DatatypeColumn = "TYPE_NAME";
				columns.AllowNullColumn = "NULLABLE";
				columns.CommentColumn = "REMARKS";
				columns.ColumnSizeColumn = "COLUMN_SIZE";

				columns.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Columns"));
				tables.TabTrls.Add(columns);
				tables.ColumnTab = columns;
		
				facility = DataTabImplementation.Facility;
				BaseTrlDefinition data = new BaseTrlDefinition(facility);
				data.Name = "Data";
				data.Description = Global.GetString("Data");
				tables.TabTrls.Add(data);

				IndexTabDefinition indexes;
				PKTabDefinition pks;
				FKTabDefinition fks;
				PrivilegesTabDefinition privileges;
				// Views are skipped for the types excluded by name. For the type
				// isImpalaWithViewSupport checks, they also depend on its driver version; every
				// other type passes that check.
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase) && isImpalaWithViewSupport(connection,this.type))
				{
					facility = ViewListImplementation.Facility;
					ObjectListDefinition views = new ObjectListDefinition(facility);
					views.ImageIndex = 115;
					views.InSchema = true;
					views.NameColumn = "TABLE_NAME";
					views.OwnerColumn = "TABLE_SCHEM";
					views.SystemObjectColumn = "TABLE_TYPE";
					views.Name = "Views";
					views.Description = Global.GetString("Views");
					views.ObjectDescription = Global.GetString("View");
					views.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Views"));
					views.TabTrls.Add(columns);
					views.ColumnTab = columns;
					views.TabTrls.Add(data);
					this.types.Add(views);
				}

				if (this.type.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					facility = ProjectionListImplementation.Facility;
					ObjectListDefinition projections = new ObjectListDefinition(facility);
					projections.InSchema = true;
					projections.NameColumn = "projection_name";
					projections.OwnerColumn = "projection_schema";
					projections.Name = "Projections";
					projections.Description = Global.GetString("Projections");
					projections.ObjectDescription = Global.GetString("Projection");
					projections.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Projections"));
					this.types.Add(projections);

					// The projection list gets its own column tab class and schema name rather
					// than the shared columns tab.
					facility = ProjectionColumnsTabImplementation.Facility;
					ProjectionColumnsTabDefinition columns2 = new ProjectionColumnsTabDefinition(facility);
					columns2.Name = "Columns";
					columns2.Description = Global.GetString("Columns");
					columns2.CardView = false;
					columns2.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "ProjectionColumns"));
					projections.TabTrls.Add(columns2);
					projections.TabTrls.Add(data);
					projections.UpdateTypes();
				}

				if (this.type.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase))
				{
					facility = QueryListImplementation.Facility;
					ObjectListDefinition queries = new ObjectListDefinition(facility);
					queries.ImageIndex = 197;
					queries.InSchema = true;
					queries.NameColumn = "TABLE_NAME";
					queries.OwnerColumn = "TABLE_SCHEM";
					queries.SystemObjectColumn = "TABLE_TYPE";
					queries.Name = "Query";
					queries.Description = Global.GetString("Queries");
					queries.ObjectDescription = Global.GetString("Queries");
					queries.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Queries"));
					queries.TabTrls.Add(columns);
					queries.ColumnTab = columns;
					queries.TabTrls.Add(data);
					this.types.Add(queries);
				}

				facility = IndexTabImplementation.Facility;
				// The index, key and privilege definitions are created even when they are not
				// configured or attached here, because the synonym list below may attach them.
				indexes = new IndexTabDefinition(facility);
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase))
				{
					indexes.Name = "Indexes";
					indexes.Description = Global.GetString("Indexes");
					indexes.CardView = false;
					indexes.ColumnOrder.Add("INDEX_NAME");
					indexes.ColumnOrder.Add("COLUMN_NAME");
					indexes.ColumnOrder.Add("NON_UNIQUE");
					indexes.ColumnOrder.Add("ORDINAL_POSITION");
					indexes.ColumnOrder.Add("ASC_OR_DESC");
					indexes.ColumnOrder.Add("CARDINALITY");
					indexes.IndexNameColumn = "INDEX_NAME";
					indexes.NonUniqueColumn = "NON_UNIQUE";
					indexes.ColumnNameColumn = "COLUMN_NAME";
					indexes.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Indexes"));
					tables.TabTrls.Add(indexes);
					tables.UpdateTypes();
				}

				facility = PKTabImplementation.Facility;
				pks = new PKTabDefinition(facility);
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase))
				{
					pks.Name = "Primary Keys";
					pks.Description = Global.GetString("Primary Keys");
					pks.CardView = false;
					pks.ColumnOrder.Add("PK_NAME");
					pks.ColumnOrder.Add("COLUMN_NAME");
					pks.NameColumn = "PK_NAME";
					pks.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, @"Primary Keys"));
					tables.TabTrls.Add(pks);
					tables.UpdateTypes();
				}

				facility = FKTabImplementation.Facility;
				fks = new FKTabDefinition(facility);
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase))
				{
					fks.Name = "Foreign Keys";
					fks.Description = Global.GetString("Foreign Keys");
					fks.CardView = false;
					fks.ColumnOrder.Add("FK_NAME");
					fks.ColumnOrder.Add("FKTABLE_NAME");
					fks.ColumnOrder.Add("FKCOLUMN_NAME");
					fks.ColumnOrder.Add("PK_NAME");
					fks.ColumnOrder.Add("PKTABLE_NAME");
					fks.ColumnOrder.Add("PKCOLUMN_NAME");
					fks.NameColumn = "FK_NAME";
					fks.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, @"Foreign Keys"));
					tables.TabTrls.Add(fks);
					tables.UpdateTypes();
				}
				
				facility = PrivilegesTabImplementation.Facility;
				privileges = new PrivilegesTabDefinition(facility);
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase))
				{
					privileges.Name = "Privileges";
					privileges.Description = Global.GetString("Privileges");
					privileges.CardView = false;
					privileges.NameColumn = "TABLE_NAME";
					privileges.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, @"Privileges"));
					tables.TabTrls.Add(privileges);
					tables.UpdateTypes();
				}
								
				facility = ProcedureListImplementation.Facility;
				// From here the tables variable is reused for each new list, so the original table
				// definition is no longer reachable through it.
				if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("TEXT", StringComparison.InvariantCultureIgnoreCase) && !this.type.Equals("Impala", StringComparison.InvariantCultureIgnoreCase))
				{
					tables = new ObjectListDefinition(facility);
					tables.ImageIndex = 96;
					tables.InSchema = true;
					tables.NameColumn = "TABLE_NAME";
					tables.OwnerColumn = "TABLE_SCHEM";
					tables.SystemObjectColumn = "TABLE_TYPE";
					tables.Name = "Procedures";
					tables.Description = Global.GetString(@"Procedures");
					tables.ObjectDescription = Global.GetString(@"Procedure");
					tables.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Procedures"));
					this.types.Add(tables);
					tables.UpdateTypes();

					facility = ProcedureColumnsTabImplementation.Facility;
					ProcedureColumnsTabDefinition columns2 = new ProcedureColumnsTabDefinition(facility);
					columns2.Name = "Parameters";
					columns2.ColumnOrder.Add("COLUMN_NAME");
					// This column name goes through Global.GetString, unlike the other ColumnOrder
					// entries.
					columns2.ColumnOrder.Add(Global.GetString("COLUMN_TYPE_NAME"));
					columns2.ColumnOrder.Add("TYPE_NAME");
					columns2.ColumnOrder.Add("NULLABLE");
					columns2.ColumnOrder.Add("REMARKS");
					columns2.Description = Global.GetString("Parameters");
					columns2.CardView = false;
					columns2.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "ProcedureParameters"));
					tables.TabTrls.Add(columns2);
					tables.UpdateTypes();
				}

				// These names are compared case-sensitively, unlike the earlier checks. Both
				// spellings are listed because SanitizeType turns a slash in the type name into an
				// underscore.
				if (this.type.Equals("AS") || this.type.Equals("DB2/400 SQL") || this.type.Equals("DB2_400 SQL"))
				{
					facility = FunctionListImplementation.Facility;
					tables = new ObjectListDefinition(facility);
					tables.ImageIndex = 87;
					tables.InSchema = true;
					tables.NameColumn = "TABLE_NAME";
					tables.OwnerColumn = "TABLE_SCHEM";
					tables.SystemObjectColumn = "TABLE_TYPE";
					tables.Name = "Functions";
					tables.Description = Global.GetString(@"Functions");
					tables.ObjectDescription = Global.GetString(@"Function");
					tables.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Functions"));
					this.types.Add(tables);
					tables.UpdateTypes();

					facility = FunctionColumnsTabImplementation.Facility;
					FunctionColumnsTabDefinition columns2 = new FunctionColumnsTabDefinition(facility);
					columns2.Name = "Parameters";
					columns2.ColumnOrder.Add("COLUMN_NAME");
					columns2.ColumnOrder.Add(Global.GetString("COLUMN_TYPE_NAME"));
					columns2.ColumnOrder.Add("TYPE_NAME");
					columns2.ColumnOrder.Add("NULLABLE");
					columns2.ColumnOrder.Add("REMARKS");
					columns2.Description = Global.GetString("Parameters");
					columns2.CardView = false;
					columns2.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "FunctionParameters"));
					tables.TabTrls.Add(columns2);
					tables.UpdateTypes();
				}

				if (enableSynonyms)
				{
					facility = SynonymListImplementation.Facility;
					tables = new ObjectListDefinition(facility);
					tables.ImageIndex = 109;
					tables.InSchema = true;
					tables.NameColumn = "TABLE_NAME";
					tables.OwnerColumn = "TABLE_SCHEM";
					tables.SystemObjectColumn = "TABLE_TYPE";
					tables.Name = "Synonyms";
					tables.Description = Global.GetString(@"Synonyms");
					tables.ObjectDescription = Global.GetString(@"Synonym");
					tables.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Synonyms"));
					this.types.Add(tables);
					tables.TabTrls.Add(columns);
					tables.TabTrls.Add(data);
					// For every type but the one excluded here, synonyms get the index, key and
					// privilege tabs, whether or not those were configured above.
					if (!this.type.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase))
					{
						tables.TabTrls.Add(indexes);
						tables.TabTrls.Add(pks);
						tables.TabTrls.Add(fks);
						tables.TabTrls.Add(privileges);
					}
					tables.ColumnTab = columns;
					tables.UpdateTypes();
				}

				// The Databases list is not in a schema and uses the schema column as its
				// system-object column. It becomes SchemaType.
				facility = SchemaListImplementation.Facility;
				tables = new ObjectListDefinition(facility);
				tables.ImageIndex = 206;
				tables.InSchema = false;
				tables.SystemObjectColumn = "TABLE_SCHEM";
				tables.Name = "Databases";
				tables.Description = Global.GetString(@"Databases");
				tables.ObjectDescription = Global.GetString(@"Database");
				tables.Definition.Versions.Add(new DataVersion(null, DataTypeEnum.Schema, "Databases"));
				this.types.Add(tables);
				tables.UpdateTypes();

				SchemaType = tables;
				// Runs last so every top-level type, including the Databases list, gets its Id
				// before the definition is cached.
				UpdateTypes();
			}
			// Whichever branch ran, the cache key and Type end up as the sanitized name, which is
			// also the key GetDefinition looks up.
			this.type = type;
			definitions[this.type] = this;
		}


		/// <summary>
		/// Replaces each run of characters invalid in file names with one underscore, and also
		/// replaces a trailing run of dots, together with any invalid characters before it. For
		/// example, "DB2/400 SQL" becomes "DB2_400 SQL", and "ABC.." becomes "ABC_". The result is
		/// safe to use as a .tsd file name and serves as the cache key.
		/// </summary>
		private static string SanitizeType(string type)
		{
			string invalidFileChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
			string invalidReStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidFileChars);
			return Regex.Replace(type, invalidReStr, "_");
		}

		/// <summary>
		/// Returns true for every type but the one named here. For that type, it returns true only
		/// when the native driver version is at least 2.5.36. A driver version string that Version
		/// cannot parse throws. The native connection is released in the finally block even when
		/// the comparison throws.
		/// </summary>
		private bool isImpalaWithViewSupport(Connection connection, string type)
		{
			bool returnValue = false;
			if (type.Equals("IMPALA", StringComparison.InvariantCultureIgnoreCase))
			{
				Quest.Toad.NativeOdbc.NativeOdbcConnection con = (Quest.Toad.NativeOdbc.NativeOdbcConnection)connection.Db(ConnectionType.General);
				try
				{
					returnValue = new Version(con.DriverInformation.DriverVersion).CompareTo(new Version("2.5.36")) >= 0;
				}
				finally
				{
					connection.Release(con);
				}
			}
			else
			{
				return true;
			}
			return returnValue;
		}

		/// <summary>
		/// Adds each non-empty SQL version to the global Sql entry of the same name, under database
		/// "Odbc" and this scheme's type as category. A missing minimum version is recorded as 0.0,
		/// so it applies to every version. Entries added earlier are not removed here;
		/// AssignDefinition clears them first.
		/// </summary>
		private void SetSqlDictionary()
		{
			foreach (KeyValuePair<string, DataDefinition> kve in sqlDictionary)
			{
				Sql sql = Sql.Get(kve.Key);
				foreach (DataVersion val in kve.Value.Versions)
				{
					if (!string.IsNullOrEmpty(val.SqlOrSchema))
					{
						DatabaseVersion dbVersion = val.MinimumVersion;
						if (dbVersion == null)
							dbVersion = new DatabaseVersion(0, 0);
						sql.Add(val.SqlOrSchema, "Odbc", dbVersion.ToString(), type);
					}
				}
			}
		}

		public void SaveDefinition()
		{
			// Writes to the same path the connection constructor reads, so a saved default is
			// loaded instead of rebuilt next time.
			SaveDefinition(Path.Combine(DefinitionDirectory, type + ".tsd"));
		}

		public void SaveDefinition(System.String filename)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			System.Xml.XmlElement root = doc.CreateElement("Scheme");
			doc.AppendChild(root);
			SaveDefinition(root);
			doc.Save(filename);
		}

		/// <summary>
		/// Reads Type elements through the facility named in each element and Sql elements by their
		/// Name attribute; other elements are ignored. A repeated Sql name makes Dictionary.Add
		/// throw. UpdateTypes must run before the SchemaType attribute is resolved, because GetType
		/// reads the map it fills. Root attributes that are absent keep their field defaults,
		/// except Type, which is always assigned. An unrecognized UserType value makes Enum.Parse
		/// throw.
		/// </summary>
		private void LoadDefinition(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filename);

			foreach (XmlNode child in doc.DocumentElement.ChildNodes)
			{
				if (child is XmlElement)
				{
					XmlElement elem = (XmlElement)child;
					switch (elem.Name)
					{
						case "Type":
							{
								Facility fac = FacilityFactory.GetFacility(elem.GetAttribute("Facility"));
								BaseTrlImplementation impl = (BaseTrlImplementation)fac.Instance;
								TypeTrlDefinition def = (TypeTrlDefinition)impl.CreateDefinition(fac, elem);
								types.Add(def);
								break;
							}
						case "Sql":
								sqlDictionary.Add(elem.GetAttribute("Name"), new DataDefinition(elem));
							break;
					}
				}
			}

			UpdateTypes();
			if (doc.DocumentElement.HasAttribute("SchemaType"))
				schemaType = GetType(doc.DocumentElement.GetAttribute("SchemaType"));
			if (doc.DocumentElement.HasAttribute("MinimumVersion"))
				minimumVersion	= new DatabaseVersion(doc.DocumentElement.GetAttribute("MinimumVersion"));
			if (doc.DocumentElement.HasAttribute("MaximumVersion"))
				maximumVersion	= new DatabaseVersion(doc.DocumentElement.GetAttribute("MaximumVersion"));
			if (doc.DocumentElement.HasAttribute("SchemeVersion"))
				schemeVersion	= new DatabaseVersion(doc.DocumentElement.GetAttribute("SchemeVersion"));
			if (doc.DocumentElement.HasAttribute("Author"))
				author			= doc.DocumentElement.GetAttribute("Author");
			type			= doc.DocumentElement.GetAttribute("Type");
			if (doc.DocumentElement.HasAttribute("UserType"))
				userType		= (SchemeUserType)Enum.Parse(typeof(SchemeUserType), doc.DocumentElement.GetAttribute("UserType"));
			if (doc.DocumentElement.HasAttribute("Locale"))
				locale			= doc.DocumentElement.GetAttribute("Locale");
			if (doc.DocumentElement.HasAttribute("UsesOwner"))
				usesOwner		= GetBooleanValue(doc.DocumentElement.GetAttribute("UsesOwner"));
			if (doc.DocumentElement.HasAttribute("StartQuote"))
				startQuote		= doc.DocumentElement.GetAttribute("StartQuote");
			if (doc.DocumentElement.HasAttribute("EndQuote"))
				endQuote		= doc.DocumentElement.GetAttribute("EndQuote");
			if (doc.DocumentElement.HasAttribute("ParameterMarker"))
				parameterMarker	= doc.DocumentElement.GetAttribute("ParameterMarker");
			if (doc.DocumentElement.HasAttribute("StatementTerminator"))
				statementTerminator	= doc.DocumentElement.GetAttribute("StatementTerminator");
			if (doc.DocumentElement.HasAttribute("BatchTerminator"))
				batchTerminator	= doc.DocumentElement.GetAttribute("BatchTerminator");
		}

		public TypeTrlDefinition SchemaType
		{
			get { return schemaType; }
			set { schemaType = value; }
		}

		private TypeTrlDefinition schemaType;
		/// <summary>
		/// Returns the root node of the object-type tree for this connection, placed at the
		/// connection's TypeTrlPath.
		/// </summary>
		public virtual ITrl CreateTypeTrl(IConnection connection)
		{
			return new TypeListTrl(this, connection.TypeTrlPath, connection);
		}

		/// <summary>
		/// Writes one Type element per type, in list order, so ids rebuilt on load match, and one
		/// Sql element per dictionary entry. Scheme settings go into root attributes. Optional
		/// values are written only when set. UsesOwner is written only when true, as "Yes", which
		/// GetBooleanValue reads back as true.
		/// </summary>
		private void SaveDefinition(XmlElement rootElement)
		{
			foreach (TypeTrlDefinition type in types)
			{
				XmlElement elem = rootElement.OwnerDocument.CreateElement("Type");
				type.SaveDefinition(elem);
				rootElement.AppendChild(elem);
			}

			foreach (KeyValuePair<string, DataDefinition> kve in sqlDictionary)
			{
				XmlElement elem = rootElement.OwnerDocument.CreateElement("Sql");
				kve.Value.Save(elem);
				elem.SetAttribute("Name", kve.Key);
				rootElement.AppendChild(elem);
			}

			if (schemaType != null)
				rootElement.SetAttribute("SchemaType", schemaType.Id);
			if (minimumVersion != null)
				rootElement.SetAttribute("MinimumVersion", minimumVersion.ToString());
			if (maximumVersion != null)
				rootElement.SetAttribute("MaximumVersion", maximumVersion.ToString());
			if (schemeVersion != null)
				rootElement.SetAttribute("SchemeVersion", schemeVersion.ToString());
			if (author != null)
				rootElement.SetAttribute("Author", author);
			rootElement.SetAttribute("UserType", userType.ToString());
			rootElement.SetAttribute("Type", type);
			rootElement.SetAttribute("Locale", locale);
			rootElement.SetAttribute("ParameterMarker", parameterMarker);
			if (startQuote != null)
				rootElement.SetAttribute("StartQuote", startQuote);
			if (endQuote != null)
				rootElement.SetAttribute("EndQuote", endQuote);
			if (statementTerminator != null)
				rootElement.SetAttribute("StatementTerminator", statementTerminator);
			if (batchTerminator != null)
				rootElement.SetAttribute("BatchTerminator", batchTerminator);
			if (usesOwner)
				rootElement.SetAttribute("UsesOwner", "Yes");
		}

		/// <summary>
		/// The lock covers both lookup and construction, so two threads asking for the same type
		/// share one instance. A cache miss builds through the connection constructor, which adds
		/// itself to the cache.
		/// </summary>
		public static SchemeDefinition GetDefinition(Connection connection)
		{
			lock (definitions)
			{
				string type = SanitizeType(((OdbcToadConnection)connection).OdbcDBType);
				if (definitions.ContainsKey(type))
					return definitions[type];
				else
					return new SchemeDefinition(connection);
			}
		}

		/// <summary>
		/// Makes this instance the cached definition for its type. It then deletes every registered
		/// SQL version with database "Odbc" and this type as category, and registers this
		/// definition's SQL. Without the deletion, entries from the previous definition would
		/// remain next to the new ones.
		/// </summary>
		public void AssignDefinition()
		{
			lock (definitions)
			{
				definitions[type] = this;
				//remove all sql that this connection could handle before we create a new list
				foreach (string sqlName in Sql.AvailableSql)
				{
					Sql sql = Sql.Get(sqlName);
					foreach (Sql.SqlVersion var in new IterIsolate(sql.Versions))
					{
						if (var.Category == type && var.Database == "Odbc")
						{
							sql.Versions.Remove(var);
						}
					}
				}
				SetSqlDictionary();
			}
		}

		/// <summary>
		/// Loads every .tsd file in the scheme folder through the file constructor. None are cached
		/// or registered, and a file that fails to parse throws out of the whole call.
		/// </summary>
		public static List<SchemeDefinition> AllDefinitions()
		{
			List<SchemeDefinition> list = new List<SchemeDefinition>();

			DirectoryInfo directory = new DirectoryInfo(DefinitionDirectory);
			foreach (FileInfo fileInfo in directory.GetFiles("*.tsd"))
				list.Add(new SchemeDefinition(fileInfo.FullName));

			return list;
		}

		public object Clone()
		{
			return new SchemeDefinition(this);
		}

		/// <summary>
		/// Converts stored flags. Null or DBNull gives false, and a bool is returned as is. Any
		/// integer text is true when non-zero, and true, yes, false and no are matched without
		/// regard to case. Any other non-empty text counts as true and an empty string as false.
		/// For example, "2" gives true, "No" gives false, and "maybe" gives true.
		/// </summary>
		public static bool GetBooleanValue(object val)
		{
			if (val == null || val is System.DBNull)
				return false;
			if (val is System.Boolean)
				return (bool)val;
			string str = val.ToString();
			int intVal;
			if (int.TryParse(str, out intVal))
				return intVal != 0;
			if (string.Compare(str, "true", true) == 0)
				return true;
			else if (string.Compare(str, "yes", true) == 0)
				return true;
			else if (string.Compare(str, "false", true) == 0)
				return false;
			else if (string.Compare(str, "no", true) == 0)
				return false;
			return str.Length > 0;
		}

		#endregion

		/// <summary>
		/// Wraps one Scheme element of the online list. Its ToString supplies the combo's display
		/// text, and its Id is used in the download link.
		/// </summary>
		private sealed class SchemeDefinitionItem
		{
			private readonly XmlElement elem;

			public string Id
			{
				// URL-encoded because it is appended directly to the download link.
				get { return HttpUtility.UrlEncode(elem.GetAttribute("Id")); }
			}
			public SchemeDefinitionItem(XmlElement elem)
			{
				this.elem = elem;
			}
			public override string ToString()
			{
				return Global.GetString("{0} ({1}) for {2} by {3}", elem.GetAttribute("Type"), elem.GetAttribute("SchemeVersion"), elem.GetAttribute("UserType"), elem.GetAttribute("Author"));
			}
		}
	}
}
