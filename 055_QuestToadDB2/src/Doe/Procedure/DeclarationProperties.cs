/*
 * Holds the editable state of one local declaration (name, type, size, default and flags) for a
 * DB2 procedure form and exposes it through property-grid attributes. The type can be set three
 * ways: by name through declDatatype, by type object through DatatypeTrl, or by location through
 * DatatypeTrlLocation. All three resolve against the list GetDeclTypes reads through the
 * connection. The DatatypeTrl setter seeds or resets length and precision for the new type, and
 * the size setters clamp values per type family. BuildFullType turns the result into type text.
 * Every user-facing setter raises CommonUpdated, but only while a connection is set.
 */
namespace Quest.Toad.DB2.Doe.Procedure
{
    using Db;
    using Quest.Toad.DB2.Source.Utilities;
    using Quest.Toad.Source.Ui.Find;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Quest.Toad.DB2.Trl;
    using Quest.Toad.DB2.Trl.Subroutine;
    using Quest.Toad.DB2.Doe;
    using Quest.Toad.DB2.Source;
    using Quest.Toad.DB2.Trl.Schema;

    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Trl;
    using Quest.Toad.Ui;
    using System.Drawing.Design;
    using System.Xml.Serialization;

    /// <summary>
    /// Sortable by declOrdinal through CompareTo; fields marked XmlIgnore are left out of XML
    /// serialization, so only the plain values and DatatypeTrlLocation travel that way.
    /// </summary>
    [Serializable]
    public sealed class DeclarationProperties :  GlobalizedObject, IComparable
    {
        /// <summary>
        /// Key under which CommonUpdated handlers are stored in the inherited Events list; one
        /// static key is shared by all instances, while each instance keeps its own handlers.
        /// </summary>
        private static readonly object commonUpdatedEvent =  new object();
        private bool m_IsNew;
        private string m_OriginalName;
        private string m_Name;
        private string m_Datatype;
        private string m_DefaultValue;
        private bool m_Constant;
        private bool m_NotNull;

        private long m_Length;
        private long m_Precision;
        private long m_Scale;

        /// <summary>
        /// Position of the declaration; the only value CompareTo uses for ordering.
        /// </summary>
        private int m_Ordinal;

        /// <summary>
        /// Backing field for DatatypeTrl; RebuildTypeTrls writes it directly, so that path skips
        /// the setter's size seeding and events.
        /// </summary>
        private ITrl datatypeTrl;

        private Quest.Toad.Db.IConnection m_conn;

        private readonly ProcedureForm m_procedureForm;
        private ProcedureProperties  m_procedureProperties;

        private string m_datatypeTrlLocation;


        /// <summary>
        /// Copies the form's properties and connection before SetDefaults, because SetDefaults does
        /// nothing while the connection is null.
        /// </summary>
        public DeclarationProperties(ProcedureForm form, bool bNew)
        {
            this.m_procedureForm = form;
            this.m_procedureProperties = m_procedureForm.Properties;
            this.Connection = m_procedureForm.Connection;
            this.m_IsNew = bNew;

            this.SetDefaults();
        }

        /// <summary>
        /// Scans the open forms for the first ProcedureForm that is loading a template and borrows
        /// its connection; m_procedureProperties stays unset. If no form matches, the connection
        /// stays null, so SetDefaults does nothing and updates raise no events.
        /// </summary>
        public DeclarationProperties()
        {
            // IsNew must be true before SetDefaults so the new-declaration defaults are applied.
            IsNew = true;
            var subroutineForms = DB2BaseDoeForm.CurrentForms;
            foreach (var f in subroutineForms)
            {
                if (f is ProcedureForm && f.LoadingTemplate)
                {
                    m_procedureForm = f as ProcedureForm;
                    Connection = m_procedureForm.Connection;
                    break;
                }
            }
            SetDefaults();
        }


        private void SetDefaults()
        {
            // Without a connection no type list can be read, so the object keeps whatever values
            // it already has.
            if (m_conn != null)
            {
                string folderTrlLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(m_conn.LastSchema);
                if (this.m_IsNew)
                {
                    // Only new declarations are reset, to INTEGER with length 4; existing ones
                    // keep m_Datatype and only get their type object looked up.
                    m_Name = string.Empty;
                    m_Datatype = "INTEGER";
                    m_Length = 4;
                }
                // Matches by exact Name and assigns through DatatypeTrl, so size seeding and
                // events run; if no name matches, DatatypeTrl is left unchanged.
                foreach (ITrl dataType in GetDeclTypes())
                {
                    if (dataType.Name == this.m_Datatype)
                    {
                        this.DatatypeTrl = dataType;
                        break;
                    }
                }
            }
        }


        [Browsable(false), XmlIgnore]
        public IConnection Connection
        {
            get
            {
                return m_conn;
            }
            set
            {
                m_conn = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool IsNew
        {
            get
            {
                return this.m_IsNew;
            }
            set
            {
                this.m_IsNew = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public ProcedureProperties ProcedureProperties
        {
            get
            {
                return m_procedureProperties;
            }
            set
            {
                m_procedureProperties = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public string originaldeclarationName
        {
            get
            {
                return this.m_OriginalName;
            }
            set
            {
                this.m_OriginalName = value;
            }
        }


        /// <summary>
        /// Setting a location re-resolves DatatypeTrl only when it is missing or points elsewhere.
        /// A null result from RebuildDataTypeTrl is ignored by the DatatypeTrl setter, so the
        /// previous type stays.
        /// </summary>
        [ Browsable(false)]
        public string DatatypeTrlLocation
        {
            get
            {
                 return m_datatypeTrlLocation;

            }
            set
            {
                m_datatypeTrlLocation = value;
                if (this.DatatypeTrl == null || DatatypeTrl.Location != m_datatypeTrlLocation)
                {
                    DatatypeTrl = RebuildDataTypeTrl(m_datatypeTrlLocation);
                }
            }
        }

        /// <summary>
        /// Compares only the parsed DatabaseObject part of each location, not the whole string;
        /// returns null with no connection, an empty location, or no match.
        /// </summary>
        private ITrl RebuildDataTypeTrl(string templateLocation)
        {
            if (m_conn == null || string.IsNullOrEmpty(templateLocation))
                return null;

            TrlParser parser = new TrlParser(templateLocation);
            foreach (SubroutineParamTypeTrl dataType in GetDeclTypes())
            {
                if (parser.DatabaseObject == dataType.Parser.DatabaseObject)
                {
                    return dataType;
                }
            }
            return null;
        }

        [GlobalizedNameAttribute("Name")]
        [GlobalizedCategory("\t\tCommon"), PropertyOrder(1)]
        public string declName
        {
            get { return m_Name; }
            // Raises CommonUpdated on every assignment, even when the value is unchanged.
            set
            {
                m_Name = value;
                this.OnCommonUpdated(this, null);
            }
        }

        [Browsable(false), PropertyChange(true), XmlIgnore]
        public string declDatatype
        {
            get
            {
                return m_Datatype;
            }
            set
            {
                // Acts only on a real change. If no type in the list has this name, m_Datatype
                // still changes but DatatypeTrl keeps the old type object; the event is raised
                // either way.
                if (m_Datatype != value)
                {
                    m_Datatype = value;
                    foreach (ITrl dataType in GetDeclTypes())
                    {
                        if (dataType.Name == this.m_Datatype)
                        {
                            this.DatatypeTrl = dataType;
                            break;
                        }
                    }
                    this.OnCommonUpdated(this, null);
                }
            }
        }

        [GlobalizedNameAttribute("Constant value")]
        [GlobalizedCategory("\t\tCommon"), PropertyOrder(2)]
        public bool declConstant
        {
            get { return m_Constant; }
            set
            {
                m_Constant = value;
                this.OnCommonUpdated(this, null);
            }
        }


        [Browsable(false), XmlIgnore]
        public ITrl DeclTypeList
        {
            // Builds a fresh list object on each read, rooted at the connection's TypeTrl
            // location, so it needs a non-null connection.
            get
            {
                return new SubroutinePLSQLParamTypeListTrl(this.m_conn.TypeTrl.Location + @"PLSQLPARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", this.m_conn);
            }
        }

        [GlobalizedNameAttribute("Type")]
        [GlobalizedCategory("\t\tCommon"), PropertyOrder(3),
        PropertyChange(true),
        TrlEditor("DeclTypeList", TrlDisplayType.Auto, null, null, true),
            Editor(typeof(TrlEditor), typeof(UITypeEditor)), XmlIgnore]
        public ITrl DatatypeTrl
        {
            get
            {
                return datatypeTrl;
            }
            // Accepts only SubroutineParamTypeTrl values; null or any other ITrl is silently
            // ignored, and assigning a type with the same Location as the current one changes
            // nothing.
            set
            {
                if (value is SubroutineParamTypeTrl)
                {
                    var datatypeTrl = value as SubroutineParamTypeTrl;
                    if (this.datatypeTrl == null || this.datatypeTrl.Location != datatypeTrl.Location)
                    {
                        // When moving between types with different length kinds, old length and
                        // precision are cleared so the new type's defaults can apply; scale is not
                        // reset.
                        if ((this.datatypeTrl != null) && (((SubroutineParamTypeTrl)this.datatypeTrl).DTLengthType != datatypeTrl.DTLengthType))
                        {
                            this.m_Length = 0;
                            this.m_Precision = 0;
                        }
                        this.datatypeTrl = value;
                        this.m_Datatype = this.datatypeTrl.Name;
                        // PrecisionBased types go through declPrecision so its clamping and length
                        // rule apply, and FixedLength types always take DTLength. For the
                        // remaining kinds other than NA, precision or length is seeded only while
                        // it is still zero, so user values survive a switch within the same length
                        // kind.
                        if (datatypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                        {
                            this.declPrecision = datatypeTrl.DTPrecision;
                        }                       
                        else if (datatypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.FixedLength)
                        {
                            this.m_Length = datatypeTrl.DTLength;
                        }
                        else if (datatypeTrl.DTLengthType != SubroutineParamTypeTrl.LengthType.NA)
                        {
                            if (datatypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribPrecision) && this.m_Precision == 0)
                            {
                                this.declPrecision = datatypeTrl.DTPrecision;
                            }
                            else if (datatypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribLength) && this.m_Length == 0)
                            {
                                this.m_Length = datatypeTrl.DTLength;
                            }
                        }
                        // Raises the inherited properties notification, then CommonUpdated.
                        this.OnPropertiesUpdated(this, null);
                        this.OnCommonUpdated(this, null);
                    }
                }
            }
        }

        [GlobalizedNameAttribute("Not null")]
        [GlobalizedCategory("\t\tCommon"), PropertyOrder(4)]
        public bool declNotNull
        {
            get { return m_NotNull; }
            set
            {
                m_NotNull = value;
                this.OnCommonUpdated(this, null);
            }
        }

        /// <summary>
        /// Matches only on DataTypeValue and writes the backing field directly. Length, precision,
        /// m_Datatype and events are left untouched.
        /// </summary>
        public void RebuildTypeTrls(TrlParser parser, string DataTypeValue, string SchemaValue, string TypeValue)
        {
            foreach (ITrl dataType in GetDeclTypes())
            {
                if (dataType.Name == DataTypeValue)
                {
                    datatypeTrl = dataType;

                    break;
                }
            }
        }

        /// <summary>
        /// Builds a schema object under the connection's schema root from the encoded
        /// DatabaseObject of the location. Returns null if the location is empty, no connection is
        /// set, or the location has no DatabaseObject.
        /// </summary>
        private ITrl RebuildSchemaTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation) || m_conn == null)
                return null;

            TrlParser parser = new TrlParser(templateLocation);
            if (parser.DatabaseObject == null)
                return null;
            string trlLocation = m_conn.SchemaTrl.Location + "/" + TrlParser.Encode(parser.DatabaseObject);
            return new SchemaTrl(trlLocation,m_conn);
        }
        /// <summary>
        /// A new BaseTrl at the connection's TypeTrlPath on each read; GetObjectProperties treats
        /// its location as the "no real type" placeholder.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public BaseTrl DummyTrl
        {
            get
            {
                return new BaseTrl(m_conn.TypeTrlPath);
            }
        }

        /// <summary>
        /// The cast holds because DeclTypeList always constructs a SubroutinePLSQLParamTypeListTrl.
        /// </summary>
        private TrlCollection GetDeclTypes()
        {
            return ((SubroutinePLSQLParamTypeListTrl)this.DeclTypeList).GetTrls();
        }

        /// <summary>
        /// Returns true for every property except the three size entries. Each of those is true
        /// only when the current type's Supports map lists the matching attribute, and false when
        /// no type is set.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            var param = this.datatypeTrl as SubroutineParamTypeTrl;

            switch (property.Name)
            {
                case "declPrecision":
                    if (param != null)
                    {
                        return param.Supports.ContainsKey(SubroutineParamTypeTrl.attribPrecision);
                    }
                    return false;
                case "declScale":
                    if (param != null)
                    {
                        return param.Supports.ContainsKey(SubroutineParamTypeTrl.attribScale);
                    }
                    return false;
                case "declSize":
                    if (param != null)
                    {
                        return param.Supports.ContainsKey(SubroutineParamTypeTrl.attribLength);
                    }
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Needs a non-null declDatatype. A suffix appears only when the value differs from the
        /// type's default: with a default length of 1 and declSize 50, VARCHAR gives "VARCHAR(50)",
        /// while equal values give "VARCHAR". DECIMAL with precision 10 and scale 2 gives
        /// "DECIMAL(10, 2)", and with scale 0 it gives "DECIMAL(10)". TIMESTAMP always gets its
        /// precision, as in "TIMESTAMP(6)".
        /// </summary>
        public string BuildFullType()
        {
            string sType = string.Empty;
            sType = this.declDatatype.ToUpperInvariant();
            string suffix = string.Empty;
            var param = datatypeTrl as SubroutineParamTypeTrl;
            switch (this.declDatatype.ToUpperInvariant())
            {
                case "BLOB":
                case "CHARACTER":
                case "CHARACTER VARYING":
                case "CLOB":
                case "NCHAR":
                case "NCLOB":
                case "NVARCHAR2":
                case "RAW":
                case "VARCHAR":
                case "VARCHAR2":
                    if (param != null && declSize != param.DTLength)
                    {
                        suffix = "(" + declSize.ToString() + ")";
                    }
                    sType += suffix;
                    break;
                case "NUMBER":
                case "DECIMAL":
                case "NUMERIC":
                    string suffix2 = string.Empty;
                    if (param != null)
                    {
                        if (this.declPrecision != param.DTPrecision || this.declScale != param.DTScale)
                        {
                            suffix2 = "(" + declPrecision.ToString();
                            if (declScale > 0)
                            {
                                suffix2 += ", " + declScale.ToString();
                            }
                            suffix2 += ")";
                        }
                    }
                    sType += suffix2;
                    break;

                case "TIMESTAMP":
                    sType = sType + "(" + declPrecision.ToString() + ")";
                    break;
                default:
                    break;
            }
            return sType;
        }



        /// <summary>
        /// Copies the current type's location into DatatypeTrlLocation unless it is the dummy
        /// placeholder. Because the locations then match, that setter does not look the type up
        /// again. Needs a connection for DummyTrl.
        /// </summary>
        public void GetObjectProperties()
        {
            string dummyFolderLocation = DummyTrl.Location;

            if ((this.DatatypeTrl != null) && (DatatypeTrl.Location != dummyFolderLocation))
            {
                DatatypeTrlLocation = DatatypeTrl.Location;
            }
        }

        [Browsable(false)]
        public event EventHandler CommonUpdated
        {
            add {
                base.Events.AddHandler(commonUpdatedEvent, value);
            }
            remove {
                base.Events.RemoveHandler(commonUpdatedEvent, value);
            }
        }

        [GlobalizedNameAttribute("Length")]
        [GlobalizedCategory("\t\tSize"), PropertyOrder(1)]
        public long declSize
        {
            // Reports 0 when the current type has no length attribute, though m_Length itself is
            // kept.
            get
            {
                var param = datatypeTrl as SubroutineParamTypeTrl;
                if (param == null || !param.SupportsAttribute(SubroutineParamTypeTrl.attribLength))
                {
                    return 0;
                }
                return m_Length;
            }
            set
            {
                m_Length = value;
                // Any type name starting with DECIMAL keeps precision equal to length; this path
                // skips the 1..31 clamp in declPrecision.
                if (m_Datatype != null && m_Datatype.ToUpperInvariant().StartsWith("DECIMAL"))
                    m_Precision = m_Length;
                this.OnCommonUpdated(this, null);
            }
        }

        [GlobalizedNameAttribute("Precision")]
        [GlobalizedCategory("\t\tSize"), PropertyOrder(2)]
        public long declPrecision
        {
            get
            {
                return m_Precision;
            }
            set
            {
                m_Precision = value;
                // NUMBER-family types clamp precision to 1..31 and mirror it into length, so 0
                // becomes 1 and 40 becomes 31. TIMESTAMP clamps to 0..12 and sets length to 7 + (p
                // + 1) / 2 with integer division: p = 6 gives 10, p = 0 gives 7, and p = 12 gives
                // 13. Any other type, including a null name, copies precision into length.
                switch ((this.m_Datatype ?? string.Empty).ToUpperInvariant())
                {
                    case "DECIMAL":
                    case "NUMBER":
                    case "NUMERIC":
                        if (m_Precision <= 0)
                        {
                            m_Precision = 1;
                            m_Length = m_Precision;
                        }
                        else
                        {
                            if (m_Precision > 31)
                            {
                                m_Precision = 31;
                            }
                            m_Length = m_Precision;
                        }
                        break;
                    case "TIMESTAMP":
                        if (m_Precision < 0)
                        {
                            m_Precision = 0;
                        }
                        else
                        {
                            if (m_Precision > 12)
                            {
                                m_Precision = 12;
                            }
                        }
                        m_Length = 7 + (m_Precision + 1) / 2;
                        break;
                    default:
                        m_Length = m_Precision;
                        break;
                }
                this.OnCommonUpdated(this, null);
            }
        }

        [GlobalizedNameAttribute("Scale")]
        [GlobalizedCategory("\t\tSize"), PropertyOrder(3)]
        public long declScale
        {
            get
            {
                return m_Scale;
            }
            set
            {
                m_Scale = value;

                switch ((this.m_Datatype ?? string.Empty).ToUpperInvariant())
                {
                    case "DECIMAL":
                    case "NUMBER":
                    case "NUMERIC":
                        // Caps scale at the current precision only when scale is assigned, so set
                        // precision first; lowering precision afterwards does not re-cap an
                        // existing scale.
                        if (m_Scale > m_Precision)
                        {
                            m_Scale = m_Precision;
                        }
                        break;
                }
                this.OnCommonUpdated(this, null);
            }
        }

        [GlobalizedNameAttribute("Default value")]
        [GlobalizedCategory("\tDefault"), PropertyOrder(1)]
        public string declDefaultValue
        {
            get { return m_DefaultValue; }
            set
            {
                m_DefaultValue = value;
                this.OnCommonUpdated(this, null);
            }
        }

        /// <summary>
        /// Plain ordinal with no change event; it is kept in XML output, unlike the type objects.
        /// </summary>
        [Browsable(false)]
        public int declOrdinal
        {
            get { return m_Ordinal; }
            set { m_Ordinal = value; }
        }

        [Browsable(false), XmlIgnore]
        public string declTypeFull
        {
            get
            {
                return BuildFullType();
            }
        }

        private void OnCommonUpdated(object sender, EventArgs args)
        {
            // Events are suppressed without a connection, such as after the parameterless
            // constructor finds no loading template form.
            if (m_conn == null)
            {
                return;
            }
            EventHandler handler1 = base.Events[commonUpdatedEvent] as EventHandler;
            if (handler1 != null)
            {
                handler1(sender, args);
            }
        }
        /// <summary>
        /// Orders by ascending ordinal; null or any non-DeclarationProperties argument throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(!(obj is DeclarationProperties))
                throw new InvalidCastException(@"Sorting failed");

            var param = (DeclarationProperties)obj;
            return this.m_Ordinal.CompareTo(param.m_Ordinal);
        }
    }
}
