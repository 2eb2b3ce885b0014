/*
 * Holds the settings of an ODBC script tab and builds tabs from them. ScriptTabDefinition reads a
 * data definition, an optional source column and a new-line flag from an XML element, writes them
 * back in SaveDefinition and copies them for Clone. ScriptTabImplementation is a lazily created
 * singleton that makes these definitions from XML, supplies their configuration control, and turns
 * a definition plus a connection and path into a ScriptSqlTabTrl. Whether a definition applies to
 * a connection depends on its data definition reporting a version for it.
 */
using Quest.Toad.Util;
using System.Xml;
using Quest.Toad.Db;
using System;
namespace Quest.Toad.Odbc.Scheme.ScriptTab
{


    #region class ScriptTabDefinition

    //--------------------------------------------------------
    /// <summary>
    /// class ScriptTabDefinition
    /// </summary>
    public sealed class ScriptTabDefinition : BaseTrlDefinition
    {
        /// <summary>
        /// Replaced through the Definition property; SaveDefinition and CanHandle both read it.
        /// </summary>
        private DataDefinition definition = null;
        /// <summary>
        /// Null means no source column was given; SaveDefinition then writes no attribute.
        /// </summary>
        private string sourceColumn = null;
        /// <summary>
        /// Defaults to true, so only a false value has to be stored in XML.
        /// </summary>
        private bool addNewLines = true;

        //------------------------------------------------------
        /// <summary>
        /// class ScriptTabDefinition constructor
        /// </summary>
        public ScriptTabDefinition(Facility facility)
            : base(facility)
        {
            // Gives a definition built from scratch a DataDefinition of its own, so SaveDefinition
            // and CanHandle have one to call.
            this.definition = new DataDefinition();
        }

        //------------------------------------------------------
        /// <summary>
        /// class ScriptTabDefinition constructor
        /// </summary>
        public ScriptTabDefinition(Facility facility, XmlElement root)
            : base(facility, root)
        {
            // The data definition is read from the same element and is built before the null check
            // below, so it receives root as given.
            this.definition = new DataDefinition(root);
            if (root != null)
            {
                // A missing attribute keeps the field default: a null source column and
                // AddNewLines true.
                if (root.HasAttribute("SourceColumn"))
                {
                    this.sourceColumn = root.GetAttribute("SourceColumn");
                }
                if (root.HasAttribute("AddNewLine"))
                {
                    // SchemeDefinition.GetBooleanValue turns the attribute text into a bool;
                    // SaveDefinition writes "No" for false, which this line reads back.
                    this.addNewLines = SchemeDefinition.GetBooleanValue(root.GetAttribute("AddNewLine"));
                }
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// class ScriptTabDefinition constructor
        /// </summary>
        public ScriptTabDefinition(ScriptTabDefinition copy)
            : base(copy)
        {
            // A new DataDefinition is built from the source's, so the clone does not hold the same
            // DataDefinition instance; the other two fields are copied by value.
            this.definition = new DataDefinition(copy.definition);
            this.sourceColumn = copy.sourceColumn;
            this.addNewLines = copy.addNewLines;
        }

        //------------------------------------------------------
        /// <summary>
        /// DataDefinition instance property
        /// </summary>
        public DataDefinition Definition
        {
            get
            {
                return this.definition;
            }
            set
            {
                this.definition = value;
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// SourceColumn instance property
        /// </summary>
        public string SourceColumn
        {
            get
            {
                return this.sourceColumn;
            }
            set
            {
                this.sourceColumn = value;
            }
        }

        public bool AddNewLines
        {
            get
            {
                return this.addNewLines;
            }
            set
            {
                this.addNewLines = value;
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// SaveDefinition method
        /// </summary>
        public override void SaveDefinition(XmlElement rootElement)
        {
            // Base attributes are written first, then the data definition, then this class's own
            // attributes on the same element.
            base.SaveDefinition(rootElement);
            this.definition.Save(rootElement);
            if (this.sourceColumn != null)
            {
                rootElement.SetAttribute("SourceColumn", this.sourceColumn);
            }
            // Only false is written, as "No"; leaving the attribute out for true round-trips
            // because the XML constructor defaults to true.
            if (!this.addNewLines)
            {
                rootElement.SetAttribute("AddNewLine", "No");
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// Clone method
        /// </summary>
        public override Object Clone()
        {
            // Goes through the copy constructor, so a clone gets its own DataDefinition.
            return new ScriptTabDefinition(this);
        }

        //------------------------------------------------------
        /// <summary>
        /// CanHandle method
        /// </summary>
        public override bool CanHandle(IConnection connection)
        {
            // Returns true only when the data definition finds a version for this connection; a
            // null version means the tab is not offered.
            return this.definition.GetVersion(connection) != null;
        }

    }

    #endregion

    #region class ScriptTabImplementation

    //--------------------------------------------------------
    /// <summary>
    /// class ScriptTabImplementation
    /// </summary>
    public sealed class ScriptTabImplementation : BaseTrlImplementation
    {
        /// <summary>
        /// Shared instance, created on first read of Instance.
        /// </summary>
        private static ScriptTabImplementation instance;

        //--------------------------------------------------------
        /// <summary>
        /// ScriptTabImplementation instance property
        /// </summary>
        public static ScriptTabImplementation Instance
        {
            get
            {
                // The first read creates the instance, and every later read returns that same
                // object.
                if (ScriptTabImplementation.instance == null)
                {
                    ScriptTabImplementation.instance = new ScriptTabImplementation();
                }
                return ScriptTabImplementation.instance;
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// Facility static property
        /// </summary>
        public static Facility Facility
        {
            get
            {
                // Looked up by a fixed key on every read; the result is not stored here.
                return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Basic");
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// ConfigurationControl method
        /// </summary>
        public override SchemeConfigControl ConfigurationControl()
        {
            return new ScriptTabConfigControl();
        }

        //------------------------------------------------------
        /// <summary>
        /// CreateTrl method
        /// </summary>
        public override Quest.Toad.Trl.ITrl CreateTrl(Quest.Toad.Db.IConnection connection,
                                                string path, BaseTrlDefinition definition)
        {
            // The cast throws InvalidCastException if a definition of another type is passed.
            ScriptTabDefinition aDefinition = (ScriptTabDefinition)definition;
            return new ScriptSqlTabTrl(aDefinition, path, connection);
        }

        //------------------------------------------------------
        /// <summary>
        /// CreateDefinition method
        /// </summary>
        public override BaseTrlDefinition CreateDefinition(Facility facility,
                                                            XmlElement rootElement)
        {
            // The element goes to the XML constructor, so missing attributes take that
            // constructor's defaults.
            return new ScriptTabDefinition(facility, rootElement);
        }

    }

    #endregion
}
