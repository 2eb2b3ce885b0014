/*
 * Holds the user's choice of what a DB2 procedure variable's data type is anchored to: a global
 * variable, a table or view column, a table or view row, or a cursor global variable's row. It is
 * shown in a property grid. The schema, object and column picked are kept as ITrl tree locations,
 * and the editor lists for object and column are built on demand from the anchor kind and the
 * schema. The choice travels through XML as plain location strings, and setting those strings
 * rebuilds the ITrl objects against the current connection. Cloning rebuilds them the same way. A
 * connection must be set first: the list properties dereference it, and the rebuild methods return
 * null without it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Procedure
{
	[ Serializable ]
	public sealed class AnchoredTypeProperties : Quest.Toad.GlobalizedProperties.GlobalizedObject, ICloneable
	{
		/// <summary>
		/// Only the first four values have display names and are handled by TypeListTrl,
		/// RebuildTypeTrl and ToString; the last four fall to those members' default branches and
		/// give null or the bare "ANCHOR DATA TYPE TO " prefix.
		/// </summary>
		public enum AnchoredTypeEnum
		{
			[Quest.Toad.GlobalizedProperties.GlobalizedName("Global Variable value type")]	GlobalVariableValue,
			[Quest.Toad.GlobalizedProperties.GlobalizedName("Table or View column value type")]	TableViewColumnValue,
			[Quest.Toad.GlobalizedProperties.GlobalizedName("Table or View row type")]	TableViewRowType,
			[Quest.Toad.GlobalizedProperties.GlobalizedName("Gloval Variable Cusor row type")] GVCursorRowType,
			// names the DB2 plug-in uses
			Table,
			TableColumn,
			TableRowColumn,
			TableViewColumnRowType,
		}

		#region Static and Constant variables

		/// <summary>
		/// Shown by ToString in place of an object or column that has not been chosen yet.
		/// </summary>
		private static string unknownValue = "???";
		/// <summary>
		/// Lists the table and view names in one schema, with the schema bound to the single
		/// parameter; CreateTableOrViewTrl reads each row's TABNAME and TYPE.
		/// </summary>
		private static string strTableOrView = 
@"Select TabName, Type 
        from syscat.tables
        where TabSchema = ? and
          Type in ('V', 'T')
       for fetch only
       with UR";

		/// <summary>
		/// Built once, on first use, under TableViewSqlLock, and then shared by every instance.
		/// </summary>
		private static Sql TableViewSql = null;
		private static readonly object TableViewSqlLock = new object();
		/// <summary>
		/// Lists the global variables in one schema that belong to no module and whose data type
		/// has MetaType 'C'; CreateCursorGVTrl reads each row's VARNAME.
		/// </summary>
		private static string strCursorGVs = 
@"Select v.Varname
        from syscat.variables v, syscat.datatypes d
        where v.VarSchema = ? and 
              v.VarModuleID is NULL and 
              v.TypeModuleID is null and
              (v.TypeSchema, v.TypeName) = (d.TypeSchema, d.TypeName) and
              d.MetaType = 'C'
        for fetch only
        with UR";
		private static Sql CursorGVSql = null;
		private static readonly object CursorGVSqlLock = new object();
		#endregion
		#region Instance variables
		private IConnection m_conn;

		/// <summary>
		/// A new instance starts on the global variable anchor unless deserialization sets a
		/// different one.
		/// </summary>
		private AnchoredTypeEnum anchorTo = AnchoredTypeEnum.GlobalVariableValue;
		/// <summary>
		/// The selected schema, the selected table, view or variable, and the selected column;
		/// these are what the property grid edits.
		/// </summary>
		private ITrl typeSchemaTrl = null;
		private ITrl typeTrl = null;
		private ITrl typeColumnTrl = null;

		// Variables below are for serializing back the anchored type, since can't serial ITrl
		private string m_typeSchemaTrlLocation = null;
		private string m_typeTrlLocation = null;
		private string m_typeColumnTrlLocation = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Goes through the Connection setter, so the schema defaults to the connection's last
		/// schema.
		/// </summary>
		public AnchoredTypeProperties(IConnection connection)
		{
			Connection = connection;
		}

		/// <summary>
		/// Serves XML deserialization, which needs a parameterless constructor. It takes the
		/// connection of the first open procedure form that is loading a template, so the location
		/// setters that run afterwards can rebuild against it; with no such form, m_conn stays null
		/// and every rebuild returns null.
		/// </summary>
		public AnchoredTypeProperties()
		{
			System.Collections.Generic.List<DB2.Doe.DB2BaseDoeForm> currentForms = DB2.Doe.DB2BaseDoeForm.CurrentForms;
			foreach (DB2.Doe.DB2BaseDoeForm f in currentForms)
			{
				if (f is ProcedureForm && f.LoadingTemplate)
				{
					Connection = f.Connection;
					return;
				}
			}
		}		
		#endregion

		#region Properties
		[Browsable(false), XmlIgnore]
		public IConnection Connection
		{
			get { return m_conn; }
			// Any new non-null connection resets the selection: the schema becomes the
			// connection's LastSchema under its schema list, and the object is cleared.
			set 
			{ 
				m_conn = value; 
				if (m_conn != null)
				{
					string schemaLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_conn.LastSchema);
					typeSchemaTrl = new SchemaTrl(schemaLocation, m_conn);
					typeTrl = null;
					// Follows the same rule as the AnchorTo setter. The column starts empty for
					// column anchoring; other anchors get a BaseTrl at the type root, which
					// PropertyFilter keeps hidden.
					typeColumnTrl = anchorTo == AnchoredTypeEnum.TableViewColumnValue ? null : new BaseTrl( m_conn.TypeTrlPath);
				}
			}
		}

		[Browsable(false), XmlIgnore]
		public ITrl SchemaList
		{
			get { return m_conn.SchemaTrl; }
		}

		[GlobalizedName("Anchor to"), GlobalizedCategory("\tCommon"), PropertyOrder(0), PropertyChange]
		public AnchoredTypeEnum AnchorTo
		{
			get { return anchorTo; }
			set 
			{ 
				// Acts only on a real change and reads m_conn.TypeTrlPath, so a connection must
				// already be set; the chosen object in typeTrl is kept.
				if (anchorTo != value)
				{
					anchorTo = value;
					if (anchorTo == AnchoredTypeEnum.TableViewColumnValue)
					{
						typeColumnTrl = null;
					}
					else
					{
						typeColumnTrl = new BaseTrl(m_conn.TypeTrlPath);
					}
				}
			}
		}

		[GlobalizedName("Schema"), GlobalizedCategory("\tCommon"), PropertyOrder(1), PropertyChange, 
		Editor(typeof( global::Quest.Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor)), global::Quest.Toad.GlobalizedProperties.TrlEditor("SchemaList"), XmlIgnore]
		public ITrl TypeSchema
		{
			get { return typeSchemaTrl; }
			set 
			{ 
				typeSchemaTrl = value; 
			}
		}

		[Browsable(false)]
		public string TypeSchemaTrlLocation
		{
			get { return m_typeSchemaTrlLocation;}
			set 
			{
				m_typeSchemaTrlLocation = value;
				// Rebuilding only on a differing location avoids replacing a schema ITrl that
				// already points at the same place.
				if (typeSchemaTrl == null || typeSchemaTrl.Location != m_typeSchemaTrlLocation)
				{
					typeSchemaTrl = RebuildSchemaTrl(m_typeSchemaTrlLocation);
				}
			}
		}

		[Browsable(false), XmlIgnore]
		public ITrl TypeListTrl
		{
			get 
			{
				// Builds a new list object on every read. Each list's location is keyed by the
				// schema name, so schema "S" gives TypeTrlPath + "ANCHOREDTYPETABLESORVIEWS/" +
				// encoded "S". typeSchemaTrl must not be null here.
				switch (anchorTo)
				{
					case AnchoredTypeEnum.TableViewColumnValue:
					case AnchoredTypeEnum.TableViewRowType:
						// The lock makes threads that race on the first read create and store a
						// single Sql instance.
						lock (TableViewSqlLock)
						{
							if (TableViewSql == null)
							{
								TableViewSql = new Sql( typeof( AnchoredTypeProperties ), "AnchoredTypeTablesOrViews", "Show Tables or Views for Anchored Types", strTableOrView, "DB2", "9.7"  );
							}
						}
						// CreateTableOrViewTrl turns each result row into a child, and the schema
						// name is the query's only parameter.
						ShowListTrl stlTrl = new ShowListTrl( m_conn.TypeTrlPath + "ANCHOREDTYPETABLESORVIEWS/" + TrlParser.Encode(typeSchemaTrl.Parser.DatabaseObject), m_conn, null, CreateTableOrViewTrl );
						stlTrl.Sql = TableViewSql;
						stlTrl.Parameters = new object[]{ typeSchemaTrl.Parser.DatabaseObject };
						return stlTrl;
					case AnchoredTypeEnum.GlobalVariableValue:
						return new DB2.Trl.GlobalVariable.GlobalVariableListTrl( m_conn.TypeTrlPath + "GLOBALVARIABLE/" + TrlParser.Encode(typeSchemaTrl.Parser.DatabaseObject),
							m_conn );
					case AnchoredTypeEnum.GVCursorRowType:
						lock (CursorGVSqlLock)
						{
							if (CursorGVSql == null)
							{
								CursorGVSql = new Sql( typeof( AnchoredTypeProperties ), "AnchoredTypeTablesOrViews", "Show Tables or Views for Anchored Types", strCursorGVs, "DB2", "9.7"  );
							}
						}
						ShowListTrl cgvTrl = new ShowListTrl( m_conn.TypeTrlPath + "ANCHOREDTYPECURSORGV/" + TrlParser.Encode(typeSchemaTrl.Parser.DatabaseObject), m_conn, null, CreateCursorGVTrl );
						cgvTrl.Sql = CursorGVSql;
						cgvTrl.Parameters = new object[]{ typeSchemaTrl.Parser.DatabaseObject };
						return cgvTrl;
					default:
						return null;
				}
			}
		}

		[GlobalizedName("Name"), GlobalizedCategory("\tCommon"), PropertyOrder(2), 
		Required(typeof( global::Quest.Toad.GlobalizedProperties.TrlEditor)), Editor(typeof( global::Quest.Toad.GlobalizedProperties.RequiredEditor), typeof( System.Drawing.Design.UITypeEditor ) ), global::Quest.Toad.GlobalizedProperties.TrlEditor("TypeListTrl"), XmlIgnore]
		public ITrl TypeTrl
		{
			get { return typeTrl; }
			set 
			{ 
				typeTrl = value; 
			}
		}

		[Browsable(false)]
		public string TypeTrlLocation
		{
			get { return m_typeTrlLocation; }
			set 
			{ 
				m_typeTrlLocation = value;
				// Rebuilding uses the current anchorTo, so in deserialization AnchorTo must be set
				// before this location for the right ITrl class to be chosen.
				if (typeTrl == null || typeTrl.Location != m_typeTrlLocation)
				{
					typeTrl = RebuildTypeTrl( anchorTo, m_typeTrlLocation);
				}
			}
		}

		[Browsable(false), XmlIgnore]
		public ITrl ColumnListTrl
		{
			get 
			{ 
				// The column list depends on the parsed type of the chosen object, so a global
				// variable, or an object whose parsed type is neither TABLE nor VIEW, gives no
				// column list.
				if (typeTrl == null) return null;

				if (typeTrl.Parser.Type == "TABLE")
				{
					return DB2.Trl.Table.TableTrl.TableColumnsTrl(typeTrl.Location, Connection, string.Empty);
				}
				else if (typeTrl.Parser.Type == "VIEW")
				{
					return DB2.Trl.View.ViewTrl.CreateViewColumnsTrl(typeTrl.Location, Connection, string.Empty);
				}
				return null;
			}
		}
		[GlobalizedName("Column"), GlobalizedCategory("\tCommon"), PropertyOrder(3), 
		Required(typeof( global::Quest.Toad.GlobalizedProperties.TrlEditor)), Editor(typeof( global::Quest.Toad.GlobalizedProperties.RequiredEditor), typeof( System.Drawing.Design.UITypeEditor ) ), global::Quest.Toad.GlobalizedProperties.TrlEditor("ColumnListTrl"), XmlIgnore]
		public ITrl TypeColumnTrl
		{
			get { return typeColumnTrl; }
			set { typeColumnTrl = value; }
		}

		[Browsable(false)]
		public string TypeColumnTrlLocation
		{
			get 
			{ 
				// Returns null for other anchors, so no column location is written out for them.
				if (anchorTo != AnchoredTypeEnum.TableViewColumnValue)
					return null;
				else
					return m_typeColumnTrlLocation;
			}
			set 
			{ 
				m_typeColumnTrlLocation = value; 
				// A rebuild happens only when the stored location differs from the current
				// column's location.
				if (typeColumnTrl == null || typeColumnTrl.Location != m_typeColumnTrlLocation)
				{
					typeColumnTrl = RebuildTypeColumnTrl( m_typeColumnTrlLocation);
				}
			}
		}
		#endregion

		#region Event Handlers
		[Browsable(false)]
		public event EventHandler CommonUpdated
		{
			add 
			{ 
				// Handlers are stored in the shared Events list under the static
				// commonUpdatedEvent key.
				Events.AddHandler(commonUpdatedEvent, value); 
			}
			remove { Events.RemoveHandler(commonUpdatedEvent, value); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Keeps only the object name parsed from the saved location and re-roots it under the
		/// current connection's schema list. A saved location ending in schema "S" becomes
		/// SchemaTrl.Location + "/" + encoded "S", so a template saved elsewhere resolves on this
		/// connection.
		/// </summary>
		private ITrl RebuildSchemaTrl( string templateLocation )
		{
			if (string.IsNullOrEmpty(templateLocation) || m_conn == null) return null;

			TrlParser parser = new TrlParser(templateLocation);

			if (parser.DatabaseObject == null) return null;

			string tempLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(parser.DatabaseObject);
			return new SchemaTrl(tempLocation, m_conn);
		}

		private ITrl RebuildTypeTrl( AnchoredTypeEnum anchorType, string templateLocation )
		{
			if (string.IsNullOrEmpty(templateLocation) || m_conn == null) return null;

			TrlParser parser = new TrlParser(templateLocation);

			if (parser.DatabaseObject == null) return null;

			// Rebuilt as TypeTrlPath + Type + "/" + schema + "/" + object from the parsed parts,
			// so the location is tied to the current connection.
			string trlLocation = m_conn.TypeTrlPath + parser.Type + "/" + TrlParser.Encode(parser.Schema) + "/" + TrlParser.Encode(parser.DatabaseObject);


			// Both global variable kinds give a GlobalVariableTrl. Both table or view kinds give a
			// ViewTrl when the parsed type is VIEW and a TableTrl otherwise.
			switch (anchorType)
			{
				case AnchoredTypeEnum.GlobalVariableValue:
				case AnchoredTypeEnum.GVCursorRowType:
					return new DB2.Trl.GlobalVariable.GlobalVariableTrl ( trlLocation, m_conn);
				case AnchoredTypeEnum.TableViewColumnValue:
				case AnchoredTypeEnum.TableViewRowType:
					if (parser.Type == "VIEW")
						return new DB2.Trl.View.ViewTrl( trlLocation, m_conn);
					else
						return new DB2.Trl.Table.TableTrl( trlLocation, m_conn);
				default:
					return null;
			}
		}

		private ITrl RebuildTypeColumnTrl( string templateLocation )
		{
			if (string.IsNullOrEmpty(templateLocation) || m_conn == null) return null;

			TrlParser parser = new TrlParser(templateLocation);

			// A column location needs a TABLE or VIEW type and at least two extra segments, which
			// are appended after the object name.
			if ((parser.Type != "TABLE" && parser.Type != "VIEW") || parser.Extra.Length < 2) return null;

			string tempLocation = m_conn.TypeTrlPath +  parser.Type 
				+ "/" + TrlParser.Encode(parser.Schema)
				+ "/" + TrlParser.Encode(parser.DatabaseObject)
				+ "/" + TrlParser.Encode(parser.Extra[0])
				+ "/" + TrlParser.Encode(parser.Extra[1]);

			return new ColumnTrl(tempLocation, m_conn);
		}
		#endregion

		#region Event Handlers
		private static readonly object commonUpdatedEvent = new object();
		
		private void OnCommonUpdated(object sender, EventArgs args)
		{
			// Handlers are raised only while a connection is set.
			if (m_conn == null) return;
			EventHandler EvHandler = (EventHandler)Events[commonUpdatedEvent];
			if (EvHandler != null) EvHandler(sender, args);
		}
		#endregion

		#region Protected and/or Private Methods

		/// <summary>
		/// This routines filter whether a property will be displayed based upon select anchor
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// Filter out columns if user is not anchoring to a table view column
			return property.Name == "TypeColumnTrl" ?  anchorTo == AnchoredTypeEnum.TableViewColumnValue : true;
		}

		#endregion

		#region STATIC CREATE methods for the TrlEditor
		/// <summary>
		/// This call back will create tables and views 
		/// </summary>
		public static ITrl CreateTableOrViewTrl( Quest.Toad.Trl.ITrl parent, FastData.FastRow row )
		{
			// Reuses the parent list's parsed location and replaces its type and object name. A
			// row whose TYPE is "V" becomes a ViewTrl, "T" becomes a TableTrl, and any other value
			// gives null.
			TrlParser baseParser = new TrlParser(parent.Location);
			string type = row["TYPE"].ToString();
			if (type == "T")
			{
				baseParser.Type = "TABLE";
				baseParser.DatabaseObject = row["TABNAME"].ToString();
				return new DB2.Trl.Table.TableTrl(baseParser.ToString(), parent.Connection);
			}
			else if (type == "V")
			{
				baseParser.Type = "VIEW";
				baseParser.DatabaseObject = row["TABNAME"].ToString();
				return new DB2.Trl.View.ViewTrl(baseParser.ToString(), parent.Connection);
			}

			return null;
		}

		/// <summary>
		/// This call back will create global variables 
		/// </summary>
		public static ITrl CreateCursorGVTrl( ITrl parent, FastData.FastRow row )
		{
			// Like CreateTableOrViewTrl, but every row becomes a GLOBALVARIABLE location named
			// after VARNAME.
			TrlParser baseParser = new TrlParser(parent.Location);
			baseParser.Type = "GLOBALVARIABLE";
			baseParser.DatabaseObject = row["VARNAME"].ToString();
			return new DB2.Trl.GlobalVariable.GlobalVariableTrl(baseParser.ToString(), parent.Connection);
		}
		#endregion
		#region Overrides
		public override string ToString()
		{
			// For the four named anchors, typeSchemaTrl must be non-null. Schema "S" with no
			// object chosen gives the prefix, the DoubleQuote form of "S", then ".???"; column
			// anchoring appends a further ".???" until a column is chosen.
			string resString = "ANCHOR DATA TYPE TO ";
			switch (anchorTo)
			{
				case AnchoredTypeEnum.GlobalVariableValue:
					resString += DB2TrlParser.DoubleQuote(typeSchemaTrl.Name) + ".";
					resString += typeTrl == null ? unknownValue : DB2TrlParser.DoubleQuote(typeTrl.Name);
					break;
				case AnchoredTypeEnum.TableViewColumnValue:
					resString += DB2TrlParser.DoubleQuote(typeSchemaTrl.Name) + ".";
					resString += typeTrl == null ? unknownValue : DB2TrlParser.DoubleQuote(typeTrl.Name);
					resString += ".";
					resString += typeColumnTrl == null ? unknownValue : DB2TrlParser.DoubleQuote(typeColumnTrl.Name);
					break;
				case AnchoredTypeEnum.TableViewRowType:
				case AnchoredTypeEnum.GVCursorRowType:
					resString += DB2TrlParser.DoubleQuote(typeSchemaTrl.Name) + ".";
					resString += typeTrl == null ? unknownValue : DB2TrlParser.DoubleQuote(typeTrl.Name);
					break;
				default:
					break;
			}

			return resString;
		}
		#endregion
		#region Cloning
		/// <summary>
		/// Skips the Connection setter, so no defaults are applied. Each non-null source ITrl is
		/// rebuilt from its location against the connection, and a rebuild that fails leaves the
		/// copy's field null.
		/// </summary>
		private AnchoredTypeProperties(Quest.Toad.Db.IConnection connection, AnchoredTypeEnum anchorTo, ITrl typeSchemaTrl, ITrl typeTrl, ITrl typeColumnTrl)
		{
			this.m_conn = connection;
			this.anchorTo = anchorTo;
			if (typeSchemaTrl != null)
			{
				this.typeSchemaTrl = this.RebuildSchemaTrl(typeSchemaTrl.Location);
			}
			if (typeTrl != null)
			{
				this.typeTrl = this.RebuildTypeTrl( anchorTo, typeTrl.Location);
			}
			if (typeColumnTrl != null)
			{
				this.typeColumnTrl = this.RebuildTypeColumnTrl( typeColumnTrl.Location);
			}
		}
		public object Clone()
		{
			// The copy shares the connection but gets freshly rebuilt ITrl objects.
			return new AnchoredTypeProperties(this.Connection, this.anchorTo, this.typeSchemaTrl, this.typeTrl, this.typeColumnTrl);
		}

		/// <summary>
		/// The explicit ICloneable member forwards to the public Clone.
		/// </summary>
		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion
	}
}
