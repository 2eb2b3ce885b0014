/*
 * Holds the editable settings of a DB2 row type for a property grid: name, schema, module,
 * comment, published flag, and an optional anchor to a row variable, a table or view, or a cursor
 * variable. Each anchor kind keeps its own schema TRL and name TRL, and setting a schema with a
 * different location clears the matching name. PropertyFilter shows only the pair for the chosen
 * anchor class, and ForceReadOnly locks everything except Comment and Published when altering. The
 * Create helpers build SqlTrl objects carrying catalog queries that list candidate names in the
 * selected schema; their list properties match the names given in the name editors' TrlEditor
 * attributes. BaseObjectSchema and BaseObjectName read the chosen anchor back as plain strings.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quest.Toad.DB2.Doe.UDDT;

namespace Quest.Toad.DB2.Doe.RowType
{
	[XmlRoot(ElementName = "RowTypes")]
	public sealed class RowTypeProperties : BaseObjectProperties, ICloneable
	{
		/// <summary>
		/// Set only by the public connection constructor; the parameterless and cloning
		/// constructors leave it false, so a clone is never forced read-only.
		/// </summary>
		private readonly bool _isAlter;

	    private ITrl _rowVariableBaseSchemaTrl;
	    private ITrl _rowVariableBaseNameTrl;
        private ITrl _tableViewBaseSchemaTrl;
        private ITrl _cursorVariableBaseSchemaTrl;

        /// <summary>
        /// Built on first read of DummyTrl and then reused.
        /// </summary>
        private BaseTrl _dummyTrl;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one leaves Connection, Owner and
        /// every TRL field null.
        /// </summary>
        public RowTypeProperties()
		{
		}

		public RowTypeProperties(IConnection connection, EditorForm owner, bool bAlter)
		{
			Connection = connection;
			Owner = owner;

			// All three anchor schemas start on the connection's last schema, e.g. schema TRL
			// location L and last schema S give L + "/" + the encoded S.
			string sLocation = connection.SchemaTrl.Location + "/" + TrlParser.Encode(connection.LastSchema);

			_rowVariableBaseSchemaTrl = new SchemaTrl (sLocation, connection);
			// No anchored name is chosen yet, so BaseObjectName returns null until the user picks
			// one.
			_rowVariableBaseNameTrl = null;

			_tableViewBaseSchemaTrl = new SchemaTrl (sLocation, connection);
			TableViewBaseName = null;

			_cursorVariableBaseSchemaTrl = new SchemaTrl(sLocation, connection);
			CursorVariableBaseName = null;

			_isAlter = bAlter;
		}

		/// <summary>
		/// Used only by Clone; anchor schemas point at the row type's own schema instead of the
		/// connection's last schema.
		/// </summary>
		private RowTypeProperties(
			IConnection connection,
			EditorForm owner,
            string name,
            string schema,
            string module,
            string comment,
			bool published,
			bool anchored,
			BaseObjectClasses baseObjectClass)
		{
			Connection = connection;
			Owner = owner;

			Name = name;
            Schema = schema;
            Module = module;
            Comment = comment;
			Anchored = anchored;
			BaseObjectClass = baseObjectClass;
		    Published = published;

            TrlParser parser = new TrlParser(connection.SchemaTrl);
		    // The location is the parser's base TRL, then the encoded word SCHEMA, then the
		    // encoded schema name.
		    string locationTrl = parser.BaseTrl + "/" + TrlParser.Encode("SCHEMA") + "/" + TrlParser.Encode(schema);

            _rowVariableBaseSchemaTrl = new SchemaTrl (locationTrl, connection);
			// Names get the shared DummyTrl placeholder instead of null, so BaseObjectName's null
			// checks pass on a clone.
			_rowVariableBaseNameTrl = DummyTrl;

		    _tableViewBaseSchemaTrl = new SchemaTrl(locationTrl, connection);
			TableViewBaseName = DummyTrl;

            _cursorVariableBaseSchemaTrl = new SchemaTrl(locationTrl, connection);
            CursorVariableBaseName = DummyTrl;
        }

        public object Clone()
		{
			// Copies the scalar settings only; anchor schema and name TRLs are rebuilt by the
			// private constructor rather than copied, and _isAlter is left false.
			return new RowTypeProperties(Connection, Owner, Name, this.Schema, this.Module, this.Comment, Published, Anchored, BaseObjectClass);
		}

		/// <summary>
		/// Chooses by property name which entries the grid includes. Example: Anchored true with
		/// RowOfTableView keeps BaseObjectClass and the Table/View pair but drops the Row Variable
		/// and Cursor Variable pairs; Anchored false drops all of them.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "BaseObjectClass":
					return Anchored;

				case "RowVariableBaseSchema":
				case "RowVariableBaseName":
					return Anchored && BaseObjectClass == BaseObjectClasses.RowVariable;

				case "TableViewBaseSchema":
				case "TableViewBaseName":
					return Anchored && BaseObjectClass == BaseObjectClasses.RowOfTableView;

				case "CursorVariableBaseSchema":
				case "CursorVariableBaseName":
					return Anchored && BaseObjectClass == BaseObjectClasses.RowOfCursorType;

                // Comment is offered only when there is no module, and Published only when there
                // is one, so exactly one of the two is present.
                case nameof(Comment):
                    return string.IsNullOrEmpty(Module);

                case nameof(Published):
                    return ! string.IsNullOrEmpty(Module);

                default:
					return true;
			}
		}

		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			// Example: while altering, Comment and Published stay editable and every other
			// property is read-only; when creating, nothing is forced read-only.
			return _isAlter && oProp.Name != nameof(Comment) && oProp.Name != nameof(Published);
		}

        #region Properties

        #region Anchored Data Type

        [GlobalizedName ("Type")]
		[GlobalizedCategory (" Anchor Data Type")]
		[PropertyChange (true)]		
		[PropertyOrder (5)]
		public BaseObjectClasses BaseObjectClass { get; set; }

		#endregion

		#region RowVariable

		[GlobalizedName ("Schema")]
		[GlobalizedCategory (" Row Variable")]
		[PropertyChange (true)]		
		[PropertyOrder (6)]
		[TrlEditor("SchemaList")]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription ("Schema of the anchored row variable.")]
		[XmlIgnore]
		public ITrl RowVariableBaseSchema
		{
			get
			{
				return _rowVariableBaseSchemaTrl;
			}

			set
			{
				// Locations are compared instead of references, so picking the same schema again
				// keeps the chosen name; a new location clears it because the old name belongs to
				// the previous schema.
				if (_rowVariableBaseSchemaTrl.Location != value.Location)
				{
					_rowVariableBaseSchemaTrl = value;
					_rowVariableBaseNameTrl = null;
				}
			}
		}

		/// <summary>
		/// Its TrlEditor lists values from RowTypeVariableList, which queries the schema set in
		/// RowVariableBaseSchema.
		/// </summary>
		[GlobalizedName ("Name")]
		[GlobalizedCategory (" Row Variable")]		
		[PropertyOrder (7)]
		[TrlEditor ("RowTypeVariableList", TrlDisplayType.GlobalizedName, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (TrlEditor), typeof (UITypeEditor))]
		[GlobalizedDescription ("Name of the anchored row variable.")]
		[XmlIgnore]
		public ITrl RowVariableBaseName
		{
			get
			{
				return _rowVariableBaseNameTrl;
			}

			set
			{
				_rowVariableBaseNameTrl = value;
			}
		}
		#endregion

		#region Table/View Object

		[GlobalizedName ("Schema")]
		[GlobalizedCategory (" Table/View Object")]
		[PropertyChange (true)]		
		[PropertyOrder (6)]
		[TrlEditor("SchemaList")]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription ("Schema of the anchored row object.")]
		[XmlIgnore]
		public ITrl TableViewBaseSchema
		{
			get
			{
				return _tableViewBaseSchemaTrl;
			}

			set
			{
				// Same rule as the row variable schema: only a change of location replaces the TRL
				// and clears the table or view name.
				if (_tableViewBaseSchemaTrl.Location != value.Location)
				{
					_tableViewBaseSchemaTrl = value;
					TableViewBaseName = null;
				}
			}
		}

		[GlobalizedName ("Name")]
		[GlobalizedCategory (" Table/View Object")]		
		[PropertyOrder (7)]
		[TrlEditor ("TableViewObjectList", TrlDisplayType.GlobalizedName, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (TrlEditor), typeof (UITypeEditor))]
		[GlobalizedDescription ("Name of the anchored row object.")]
		[XmlIgnore]
		public ITrl TableViewBaseName { get; set; }
		#endregion

		#region Cursor Variable

		[GlobalizedName ("Schema")]
		[GlobalizedCategory (" Cursor Variable")]
		[PropertyChange (true)]		
		[PropertyOrder (6)]
		[TrlEditor("SchemaList")]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedDescription ("Schema of the anchored row cursor variable.")]
		[XmlIgnore]
		public ITrl CursorVariableBaseSchema
		{
			get
			{
				return _cursorVariableBaseSchemaTrl;
			}

			set
			{
				// Same rule again: a different location replaces the TRL and clears the cursor
				// variable name.
				if (_cursorVariableBaseSchemaTrl.Location != value.Location)
				{
					_cursorVariableBaseSchemaTrl = value;
					CursorVariableBaseName = null;
				}
			}
		}

		[GlobalizedName ("Name")]
		[GlobalizedCategory (" Cursor Variable")]		
		[PropertyOrder (7)]
		[TrlEditor ("CursorTypeVariableList", TrlDisplayType.GlobalizedName, false)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (TrlEditor), typeof (UITypeEditor))]
		[GlobalizedDescription ("Name of the anchored row cursor variable.")]
		[XmlIgnore]
		public ITrl CursorVariableBaseName { get; set; }
		#endregion


		#region Miscellaneous

		[GlobalizedName ("Comment")]
		[GlobalizedCategory ("Miscellaneous")]		
		[PropertyOrder (10)]
		public string Comment { get; set; }

        [GlobalizedName("Published")]
        [GlobalizedCategory("Miscellaneous")]
        [PropertyOrder(11)]
        public bool Published { get; set; }

        #endregion

        #region Hidden Properties
        [Browsable(false)]
        [XmlIgnore]
        public EditorForm Owner { get; set; }

		[Browsable(false)]
        public string Schema { get; set; }

		[Browsable(false)]
        public string Module { get; set; }

		[Browsable(false)]
        public string Name { get; set; }

		[Browsable(false)]
        public bool Anchored { get; set; }

		[Browsable(false)]
        public string BaseObjectType { get; set; }

		/// <summary>
		/// Returns the schema name of the pair matching BaseObjectClass; null when not anchored or
		/// when the class is none of the three handled values.
		/// </summary>
		[Browsable(false)]
		public string BaseObjectSchema
		{
			get
			{
				if (Anchored)
				{
					if (BaseObjectClass == BaseObjectClasses.RowVariable)
					{
						return RowVariableBaseSchema.Name;
					}
					else if (BaseObjectClass == BaseObjectClasses.RowOfTableView)
					{
						return TableViewBaseSchema.Name;
					}
					else if (BaseObjectClass == BaseObjectClasses.RowOfCursorType)
					{
						return CursorVariableBaseSchema.Name;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Like BaseObjectSchema, but also returns null while the matching name TRL is still null.
		/// </summary>
		[Browsable(false)]
		public string BaseObjectName
		{
			get
			{
				if (Anchored)
				{
					if (BaseObjectClass == BaseObjectClasses.RowVariable && RowVariableBaseName != null)
					{
						return RowVariableBaseName.Name;
						
					}
					else if (BaseObjectClass == BaseObjectClasses.RowOfTableView && TableViewBaseName != null)
					{
						return TableViewBaseName.Name;
					}
					else if (BaseObjectClass == BaseObjectClasses.RowOfCursorType && CursorVariableBaseName != null)
					{
						return CursorVariableBaseName.Name;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Each read builds a fresh SqlTrl for the current schema, with no base name.
		/// </summary>
		[Browsable(false)]
		public ITrl TableViewObjectList
		{
			get
			{
				if (TableViewBaseSchema == null)
				{
					return null;
				}
				else
				{
					return CreateTableViewTrl(null);
				}
			}
		}

		[Browsable(false)]
		public ITrl RowTypeVariableList
		{
			get
			{
				if (RowVariableBaseSchema == null)
				{
					return null;
				}
				else
				{
					return CreateRowTypeTrl(null);
				}
			}
		}

		[Browsable(false)]
		public ITrl CursorTypeVariableList
		{
			get
			{
				if (CursorVariableBaseSchema == null)
				{
					return null;
				}
				else
				{
					return CreateCursorTypeTrl(null);
				}
			}
		}

        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaList => Connection.SchemaTrl;

        /// <summary>
        /// Created lazily from the type TRL's base, so every read returns the same instance for the
        /// life of this object.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public BaseTrl DummyTrl
        {
            get
            {
                if (_dummyTrl == null)
                {
                    TrlParser parser = new TrlParser(Connection.TypeTrl);
                    _dummyTrl = new BaseTrl(parser.BaseTrl);
                }
                return _dummyTrl;
            }
        }
		#endregion

		#region Helpers
		/// <summary>
		/// Builds a TRL listing variable names in the row variable schema whose data type meets the
		/// METATYPE and TYPENAME conditions, sorted by name. Single quotes in the schema are
		/// doubled so the literal stays valid, e.g. A'B becomes 'A''B'. FOR FETCH ONLY WITH UR
		/// makes DB2 read without taking row locks.
		/// </summary>
		public ITrl CreateRowTypeTrl(string baseName)
		{
			String stmt =
				string.Format(
					  "SELECT VARNAME FROM SYSCAT.VARIABLES V, SYSCAT.DATATYPES D\r\n" +
					  "                                      WHERE VARSCHEMA = '{0}' AND V.TYPESCHEMA = D.TYPESCHEMA AND V.TYPENAME = D.TYPENAME\r\n" +
					  "                                      AND ((D.METATYPE = 'S' AND D.TYPENAME = 'ROW') OR (D.METATYPE = 'F')) \r\n" +
					  "                                      ORDER BY VARNAME \r\n" +
					  "                                      FOR FETCH ONLY WITH UR",
					  RowVariableBaseSchema.Name?.Replace("'", "''"));

			string sLocation;
			if (string.IsNullOrEmpty (baseName))
			{
				// Location example: schema S gives the type TRL location followed by
				// ROWTYPEVARIABLELIST/S; with base name X it ends in ROWTYPEVARIABLELIST/S/X. No
				// separator is added after the type TRL location.
				sLocation = Connection.TypeTrl.Location + "ROWTYPEVARIABLELIST/" + RowVariableBaseSchema.Name;
			}
			else
			{
				sLocation = Connection.TypeTrl.Location + "ROWTYPEVARIABLELIST/" + RowVariableBaseSchema.Name + "/" + baseName;
			}

			SqlTrl t = new SqlTrl (sLocation, Connection);
			t.InvalidateCache ();

			t.Statement = stmt;
			return t;
		}

		/// <summary>
		/// Same shape as CreateRowTypeTrl, but over the cursor variable schema with the cursor type
		/// conditions and the CURSORTYPEVARIABLELIST location segment.
		/// </summary>
		public ITrl CreateCursorTypeTrl(string baseName)
		{
			String stmt =
				String.Format(
					  "SELECT VARNAME FROM SYSCAT.VARIABLES V, SYSCAT.DATATYPES D\r\n" +
					  "                                      WHERE VARSCHEMA = '{0}' AND V.TYPESCHEMA = D.TYPESCHEMA AND V.TYPENAME = D.TYPENAME\r\n" +
					  "                                      AND ((D.METATYPE = 'S' AND D.TYPENAME = 'CURSOR') OR (D.METATYPE = 'C')) \r\n" +
					  "                                      ORDER BY VARNAME \r\n" +
					  "                                      FOR FETCH ONLY WITH UR",
					  CursorVariableBaseSchema.Name?.Replace("'", "''"));

			string sLocation;
			if (string.IsNullOrEmpty (baseName))
			{
				sLocation = Connection.TypeTrl.Location + "CURSORTYPEVARIABLELIST/" + CursorVariableBaseSchema.Name;
			}
			else
			{
				sLocation = Connection.TypeTrl.Location + "CURSORTYPEVARIABLELIST/" + CursorVariableBaseSchema.Name + "/" + baseName;
			}

			SqlTrl t = new SqlTrl (sLocation, Connection);
			t.InvalidateCache ();

			t.Statement = stmt;
			return t;
		}

		/// <summary>
		/// Lists tables and views (TYPE T or V) in the table/view schema, sorted by name, with
		/// quotes doubled as in the other helpers and the TABLEVIEWOBJECTLIST location segment.
		/// </summary>
		public ITrl CreateTableViewTrl(string baseName)
		{
			String stmt =
				string.Format
					(
					 "SELECT TABNAME FROM SYSCAT.TABLES \r\n" +
					 "                                            WHERE TABSCHEMA = '{0}' AND TYPE IN ('T', 'V')\r\n" +
					 "                                            ORDER BY TABNAME \r\n" +
					 "                                            FOR FETCH ONLY WITH UR",
					 TableViewBaseSchema.Name?.Replace("'", "''"));

			string sLocation;
			if (string.IsNullOrEmpty (baseName))
			{
				// Without a base name the location ends at the schema name; otherwise the base
				// name is appended after a slash.
				sLocation = Connection.TypeTrl.Location + "TABLEVIEWOBJECTLIST/" + TableViewBaseSchema.Name;
			}
			else
			{
				sLocation = Connection.TypeTrl.Location + "TABLEVIEWOBJECTLIST/" + TableViewBaseSchema.Name + "/" + baseName;
			}

			SqlTrl t = new SqlTrl (sLocation, Connection);
			t.InvalidateCache ();

			t.Statement = stmt;
			return t;
		}

		#endregion

		#endregion
	}
}
