/*
 * Holds the settings of a stored procedure while it is edited in a property grid, and saves and
 * loads them as XML under the element Procedure. The procedure type (SQL, PL/SQL, external,
 * sourced), the language and the parameter style decide which properties PropertyFilter shows and
 * which ForceReadOnly locks. Setters such as ProcLanguage, ParamStyleType and Fenced reset
 * dependent fields so the combination stays consistent. The owning ProcedureForm supplies the
 * connection, either through the constructor argument or, on deserialization, as the form that is
 * loading a template. For sourced procedures the server is kept both as a Trl object for the
 * editor and as a location string for XML, and setting either one updates the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;
using XmlSerialization = System.Xml.Serialization;

using Doe = Quest.Toad.DB2.Doe;

using ProgTrl = Quest.Toad.Trl;
using FedTrl = Quest.Toad.DB2.Trl.FederatedSystem;

namespace Quest.Toad.DB2.Doe.Procedure
{
    /// <summary>
    /// Members marked XmlIgnore are not written, so the chosen server is saved through the
    /// ServerLocation string instead of the ForServer object.
    /// </summary>
    [
    XmlSerialization.XmlRoot(ElementName = "Procedure")
    ]
    public sealed class ProcedureProperties : Doe.BaseObjectProperties
    {
        /// <summary>
        /// Kind of procedure being defined; nearly every visibility, read-only and filtering rule
        /// in this class branches on it, and the setter passes it on to each parameter.
        /// </summary>
        public enum ProcedureTypeEnum
        {
            [GlobalizedName("SQL")]
            SQL,
            [GlobalizedName("PL/SQL")]
            PLSQL,
            [GlobalizedName("External")]
            EXTERNAL,
            [GlobalizedName("Sourced")]
            SOURCED,
            // names the DB2 plug-in uses
            SQLPL,
        }

        /// <summary>
        /// Language of an external routine; changing it through ProcLanguage can reset the
        /// parameter style, CCSID, program type, fencing and threadsafe flags.
        /// </summary>
        public enum Language
        {
            [GlobalizedName("C")]
            C,
            [GlobalizedName("COBOL")]
            COBOL,
            [GlobalizedName("JAVA")]
            JAVA,
            [GlobalizedName("CLR")]
            CLR,
            [GlobalizedName("OLE")]
            OLE
        }
        /// <summary>
        /// GNRLNULL is displayed as GENERAL WITH NULLS; which of these values ParamStyleType
        /// accepts depends on ProcLanguage.
        /// </summary>
        public enum ParamStyle
        {
            [GlobalizedName("DB2GENERAL")]
            DB2GENERAL,
            [GlobalizedName("DB2SQL")]
            DB2SQL,
            [GlobalizedName("GENERAL")]
            GENERAL,
            [GlobalizedName("GENERAL WITH NULLS")]
            GNRLNULL,
            [GlobalizedName("JAVA")]
            JAVA,
            [GlobalizedName("SQL")]
            SQL
        }
        /// <summary>
        /// Forced back to Default, and made read-only, for CLR, JAVA and OLE routines.
        /// </summary>
        public enum ParamCCSID
        {
            [GlobalizedName("Default")]
            Default,
            [GlobalizedName("ASCII")]
            ASCII,
            [GlobalizedName("UNICODE")]
            UNICODE
        }
        /// <summary>
        /// Forced back to DEFAULT, and made read-only, for any language other than C, CLR and
        /// COBOL.
        /// </summary>
        public enum ProgramTypeEnum
        {
            [GlobalizedName("Default")]
            DEFAULT,
            [GlobalizedName("MAIN")]
            MAIN,
            [GlobalizedName("SUB")]
            SUBROUTINE
        }

        /// <summary>
        /// Default is offered for every procedure type; FilterSQLDataType decides which of the
        /// other values appear in the grid.
        /// </summary>
        public enum SQLData
        {
            [GlobalizedName("Default")]
            Default,
            [GlobalizedName("NO SQL")]
            NO_SQL,
            [GlobalizedName("CONTAINS SQL")]
            CONTAINS_SQL,
            [GlobalizedName("READS SQL DATA")]
            READS_SQL_DATA,
            [GlobalizedName("MODIFIES SQL DATA")]
            MODIFIES_SQL_DATA
        }

        /// <summary>
        /// ClientSpecified is offered only when the server is at version 9.7 or later, as
        /// FilterReturn decides.
        /// </summary>
        public enum WithReturnEnum
        {
            [GlobalizedName("WITH RETURN TO CALLER ALL")]
            CallerAll,
            [GlobalizedName("WITH RETURN TO CLIENT ALL")]
            ClientAll,
            [GlobalizedName("WITH RETURN TO CLIENT SPECIFIED")]
            ClientSpecified
        }

        /// <summary>
        /// Form these settings belong to; while its LoadingTemplate flag is set, ParamStyleType
        /// takes values as saved instead of checking them against the language.
        /// </summary>
        private ProcedureForm owner;

        /// <summary>
        /// Filled in lazily by the first PropertyFilter call. Until then isV97 stays false, so
        /// FilterReturn and ForceReadOnly behave as for a server older than 9.7.
        /// </summary>
        private bool versionChecked;
        private bool isV97;

        #region Properties that shouldn't appear in property grid

        [
        Browsable(false),
        XmlSerialization.XmlIgnore
        ]
        public ProcedureForm Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        [
        Browsable(false),
        XmlSerialization.XmlIgnore
        ]
        public ProgTrl.BaseTrl DummyTrl
        {
            // Builds a new object from the connection on each read, so comparisons against it, as
            // in ForServer, go through Equals and need Connection to be set.
            get { return new ProgTrl.BaseTrl(this.Connection.TypeTrlPath); }
        }

        #region Required by browser

        [Browsable(false)]
        public string Schema
        {
            get;
            set;
        }


        [Browsable(false)]
        public string Module
        {
            get;
            set;
        }

        [Browsable(false)]
        public string Name
        {
            get;
            set;
        }

        private ProcedureTypeEnum procType;

        [Browsable(false)]
        public ProcedureTypeEnum ProcType
        {
            get { return this.procType; }
            set
            {
                this.procType = value;
                // Each parameter keeps its own copy of the type. Parameters added later, or a list
                // assigned through Parameters, are only updated when ProcType is set again.
                foreach (ParameterProperties p in parameters)
                {
                    p.ProcType = this.procType;
                }
            }
        }

        /// <summary>
        /// Starts empty; the Parameters setter can replace it, which is why CheckParameterArrays
        /// checks for null.
        /// </summary>
        private List<ParameterProperties> parameters = new List<ParameterProperties>();

        [Browsable(false)]
        public List<ParameterProperties> Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        [Browsable(false)]
        public string Body { get; set; }

        #endregion

        #endregion

        public ProcedureProperties()
        {
            // A serializer can only call this parameterless form, so the owner is found instead as
            // the first open ProcedureForm that is loading a template. If none is loading, owner,
            // Connection and server stay unset.
            foreach (Doe.DB2BaseDoeForm form in Doe.DB2BaseDoeForm.CurrentForms)
            {
                if (form is ProcedureForm && form.LoadingTemplate)
                {
                    this.owner = (ProcedureForm) form;
                    this.Connection = this.owner.Connection;
                    this.server = DummyTrl;
                    break;
                }
            }
        }

        /// <summary>
        /// Used when the form creates the settings itself; the server starts as the placeholder
        /// from DummyTrl until the user picks one.
        /// </summary>
        public ProcedureProperties(ProcedureForm owner)
        {
            this.owner = owner;
            this.Connection = owner.Connection;
            this.server = DummyTrl;
        }

        #region Source category properties

        [
        GlobalizedName("Source schema"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(1),
        GlobalizedDescription("Keyword: SOURCE OBJECT NAME")
        ]
        public string SourceSchema { get; set; }

        [
        GlobalizedName("Source package"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(2),
        GlobalizedDescription("Keyword: SOURCE OBJECT NAME")
        ]
        public string SourcePackage { get; set; }

        private string sourceName = string.Empty;

        [
        GlobalizedName("Source name"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(3),
        GlobalizedDescription("Keyword: SOURCE OBJECT NAME"),
        Required,
        Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string SourceName
        {
            get
            {
                // An unset name reads as null for sourced procedures and as an empty string
                // otherwise. For example, with sourceName "" and type SOURCED the getter returns
                // null.
                if (string.IsNullOrEmpty(this.sourceName))
                {
                    return this.procType == ProcedureTypeEnum.SOURCED ? null : string.Empty;
                }
                return this.sourceName;
            }
            set { this.sourceName = value; }
        }

        [
        GlobalizedName("Number of parameters"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(4),
        GlobalizedNullAs("Default"),
        GlobalizedDescription("Keyword: NUMBER OF PARAMETERS")
        ]
        public short? ParamCount { get; set; }

        [
        GlobalizedName("Unique ID"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(5),
        GlobalizedDescription("Keyword: UNIQUE ID")
        ]
        public string UniqueID { get; set; }

        private ProgTrl.SqlTrl serverListTrl;
        private ProgTrl.ITrl server;
        [
        Browsable(false),
        XmlSerialization.XmlIgnore
        ]
        public ProgTrl.ITrl ServerList
        {
            // The server list is created once on first read, but its cache is cleared on every
            // read, so each time the editor asks for the list it is fetched again from the
            // connection.
            get
            {
                if (this.serverListTrl == null)
                {
                    this.serverListTrl = new FedTrl.ServerListTrl(this.Connection.TypeTrl.Location + "SERVER/QUEST_SCHEMA_PLACE_HOLDER", this.Connection);
                }
                ((ProgTrl.CachedTrl)this.serverListTrl).InvalidateCache();
                return this.serverListTrl;
            }
        }

        [
        GlobalizedName("Server name"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(6),
        GlobalizedDescription("Keyword: FOR SERVER"),
        TrlEditor("ServerList", TrlDisplayType.All, true),
        Required(typeof(TrlEditor)),
        Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor)),
        XmlSerialization.XmlIgnore
        ]
        public ProgTrl.ITrl ForServer
        {
            get
            {
                // For sourced procedures the placeholder counts as no choice, so it is turned into
                // null and the Required editor can flag the empty field. Every other type gets the
                // placeholder back whenever the server is null.
                if (this.procType == ProcedureTypeEnum.SOURCED)
                {
                    if (this.server != null && this.server.Equals(DummyTrl))
                    {
                        this.server = null;
                    }
                }
                else
                {
                    if (this.server == null)
                    {
                        this.server = DummyTrl;
                    }
                }
                return this.server;
            }
            set
            {
                // Keeps ServerLocation in step with the chosen object: a null server leaves an
                // empty location, otherwise the server's own Location is copied.
                this.server = value;
                this.serverLocation = string.Empty;
                if (this.server != null)
                {
                    this.serverLocation = server.Location;
                }
            }
        }

        /// <summary>
        /// Location string of the chosen server. It is the form in which the server is saved, since
        /// ForServer itself is not serialized.
        /// </summary>
        private string serverLocation;
        [Browsable(false)]
        public string ServerLocation
        {
            get
            {
                // Returns null for any type but SOURCED, so non-sourced procedures write no server
                // location.
                return this.procType == ProcedureTypeEnum.SOURCED ? this.serverLocation : null;
            }
            set
            {
                this.serverLocation = value;
                // Rebuilds the server object only when the location differs from the current
                // server, for example after loading from XML, when server is still the placeholder
                // or null.
                if (this.server == null || this.server.Location != this.serverLocation)
                {
                    this.server = this.RebuildServerTrl(this.serverLocation);
                }
            }
        }

        /// <summary>
        /// Called by the enum filter named in the WithReturn attribute to decide which values the
        /// dropdown lists. For example, on a 9.5 server ClientSpecified returns false, and
        /// CallerAll and ClientAll return true.
        /// </summary>
        public bool FilterReturn(WithReturnEnum withReturn)
        {
            if (withReturn == WithReturnEnum.ClientSpecified && !this.isV97)
            {
                return false;
            }

            return true;
        }

        private WithReturnEnum withReturn;
        [
        GlobalizedName("Returned result sets"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(7),
        GlobalizedDescription("Keyword: WITH RETURN TO CALLER/CLIENT"),
        TypeConverter(typeof(Quest.Toad.DB2.GlobalizedProperties.EnumFilteredConverter)),
        Quest.Toad.DB2.GlobalizedProperties.EnumFilter("FilterReturn"),
        PropertyChange(true)
        ]
        public WithReturnEnum WithReturn
        {
            get { return this.withReturn; }
            set { this.withReturn = value; }
        }

        [
        GlobalizedName("Result set elements returned"),
        GlobalizedCategory("\t\tSource"),
        PropertyOrder(8),
        GlobalizedDescription("Keyword: WITH RETURN TO CLIENT (...)"),
        PropertyEditorType(typeof(ResultSetsPropertyControl)),
        Required(typeof(ModalPropertyEditor)),
        Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string ReturnedResultSets { get; set; }
        #endregion

        #region General category properties

        [
        GlobalizedName("Specific name"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(1),
        GlobalizedDescription("Keyword: SPECIFIC")
        ]
        public string SpecificName { get; set; }

        /// <summary>
        /// DB2SQL fits the default language C, so a new procedure starts with a valid style.
        /// </summary>
        ParamStyle paramStyleType = ParamStyle.DB2SQL;
        [
        GlobalizedName("Parameter style"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(2),
        GlobalizedDescription("Keyword: PARAMETER STYLE"),
        PropertyChange(true)
        ]
        public ParamStyle ParamStyleType
        {
            get { return this.paramStyleType; }
            set
            {
                // While a template is loading, the value is taken as saved, since the language may
                // not have been read yet. Otherwise, values that the current language does not allow
                // are dropped without error: JAVA
                // and DB2GENERAL need language JAVA, DB2SQL and SQL need a non-JAVA language, and
                // GENERAL WITH NULLS needs C, COBOL or CLR. The stored style then stays unchanged.
                if (this.owner != null && this.owner.LoadingTemplate)
                {
                    this.paramStyleType = value;
                }
                else if (this.paramStyleType != value)
                {
                    if (value == ParamStyle.DB2GENERAL || value == ParamStyle.JAVA)
                    {
                        if (this.procLanguage == Language.JAVA)
                        {
                            this.paramStyleType = value;
                            // These styles rule out DBINFO, so the flag is cleared here;
                            // ForceReadOnly also locks DBInformation for them.
                            this.dBInformation = false;
                        }
                    }
                    else if (value == ParamStyle.DB2SQL || value == ParamStyle.SQL)
                    {
                        if (this.procLanguage != Language.JAVA)
                        {
                            this.paramStyleType = value;
                        }
                    }
                    else if (value == ParamStyle.GNRLNULL)
                    {
                        if (this.procLanguage == Language.C || this.procLanguage == Language.COBOL || this.procLanguage == Language.CLR)
                        {
                            this.paramStyleType = value;
                        }
                    }
                    else
                    {
                        // Only GENERAL is left for this branch, and it is accepted with any
                        // language.
                        this.paramStyleType = value;
                    }
                }
            }
        }

        ParamCCSID paramCCSIDType = ParamCCSID.Default;
        [
        GlobalizedName("Parameter CCSID"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(3),
        GlobalizedDescription("Keyword: PARAMETER CCSID")
        ]
        public ParamCCSID ParamCCSIDType
        {
            get { return this.paramCCSIDType; }
            set { this.paramCCSIDType = value; }
        }

        [
        GlobalizedName("External name"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(4),
        GlobalizedDescription("Keyword: NAME")
        ]
        public string ExternalName { get; set; }

        ProgramTypeEnum programType = ProgramTypeEnum.DEFAULT;
        [
        GlobalizedName("Program type"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(5),
        GlobalizedDescription("Keyword: PROGRAM TYPE SUB/MAIN")
        ]
        public ProgramTypeEnum ProgramType
        {
            get { return this.programType; }
            set { this.programType = value; }
        }

        /// <summary>
        /// C is the default language; it is one of the three for which program type and GENERAL
        /// WITH NULLS are allowed.
        /// </summary>
        Language procLanguage = Language.C;

        [
        GlobalizedName("Language"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(6),
        GlobalizedDescription("Keyword: LANGUAGE"),
        PropertyChange(true)
        ]
        public Language ProcLanguage
        {
            get { return this.procLanguage; }
            set
            {
                if (this.procLanguage != value)
                {
                    // The language is stored before the style is adjusted, because the
                    // ParamStyleType setter checks the new value against the current language and
                    // would reject it otherwise.
                    this.procLanguage = value;
                    if (this.procLanguage != Language.JAVA)
                    {
                        if (this.paramStyleType == ParamStyle.DB2GENERAL || this.paramStyleType == ParamStyle.JAVA)
                        {
                            // Goes through the property so the language rules apply. For example,
                            // switching from JAVA to C with style JAVA leaves DB2SQL, while a
                            // GENERAL style is kept as it is.
                            this.ParamStyleType = ParamStyle.DB2SQL;
                        }
                        // Runs only when the new language is not JAVA, so every parameter of type
                        // ARRAY TYPE is turned into CHARACTER.
                        this.CheckParameterArrays();
                    }
                    else
                    {
                        if (this.paramStyleType != ParamStyle.DB2GENERAL && this.paramStyleType != ParamStyle.JAVA)
                        {
                            // For example, switching from C to JAVA with style DB2SQL leaves
                            // DB2GENERAL; a style of JAVA is kept.
                            this.ParamStyleType = ParamStyle.DB2GENERAL;
                        }
                    }
                    // CCSID cannot be chosen for these languages; ForceReadOnly locks the field
                    // under the same condition.
                    if (this.procLanguage == Language.CLR || this.procLanguage == Language.JAVA || this.procLanguage == Language.OLE)
                    {
                        this.paramCCSIDType = ParamCCSID.Default;
                    }
                    // Program type applies only to C, CLR and COBOL, matching the ProgramType rule
                    // in ForceReadOnly.
                    if (this.procLanguage != Language.C && this.procLanguage != Language.CLR && this.procLanguage != Language.COBOL)
                    {
                        this.programType = ProgramTypeEnum.DEFAULT;
                    }
                    // Writes the fields directly instead of going through Fenced, so threadsafe is
                    // not recomputed by that setter here.
                    if (this.procLanguage == Language.CLR)
                    {
                        this.fenced = true;
                    }
                    else if (this.procLanguage == Language.OLE)
                    {
                        // OLE routines are always fenced, not threadsafe and without DBINFO;
                        // ForceReadOnly then locks Fenced and DBInformation for OLE.
                        this.fenced = true;
                        this.threadsafe = false;
                        this.dBInformation = false;
                    }
                }
            }
        }

        [
        GlobalizedName("Comment"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(11),
        GlobalizedDescription("Keyword: COMMENT ON"),
        ]
        public string Comment { get; set; }

        [
        GlobalizedName("Published"),
        GlobalizedCategory("\tGeneral"),
        PropertyOrder(12)
        ]
        public bool Published { get; set; }

        #endregion

        #region Execution category properties

        /// <summary>
        /// Autonomous and ResultSets lock each other in ForceReadOnly: when autonomous, ResultSets
        /// is read-only, and when result sets are above zero, Autonomous is read-only.
        /// </summary>
        bool autonomous;
        [
        GlobalizedName("Autonomous"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(1),
        GlobalizedDescription("Keyword: AUTONOMOUS"),
        PropertyChange(true)
        ]
        public bool Autonomous
        {
            get { return this.autonomous; }
            set { this.autonomous = value; }
        }

        /// <summary>
        /// Starts true and is shown read-only in the grid, so the user cannot change it there.
        /// </summary>
        bool callNullInput = true;
        [
        GlobalizedName("Called on null input"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(2),
        GlobalizedDescription("Keyword: CALLED ON NULL INPUT"),
        ReadOnly(true)
        ]
        public bool CallNullInput
        {
            get { return this.callNullInput; }
            set { this.callNullInput = value; }
        }

        [
        GlobalizedName("Commit on return"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(3),
        GlobalizedDescription("Keyword: COMMIT ON RETURN")
        ]
        public bool CommitOnReturn { get; set; }

        SQLData sqlDataType = SQLData.Default;

        /// <summary>
        /// Called by the enum filter named in the SQLDataType attribute. PL/SQL allows only Default
        /// and READS SQL DATA. For other types NO SQL is allowed only for EXTERNAL or SOURCED, so
        /// an SQL procedure gets Default, CONTAINS, READS and MODIFIES.
        /// </summary>
        public bool FilterSQLDataType(SQLData sqlDataType)
        {
            if (this.procType == ProcedureTypeEnum.PLSQL)
            {
                if (sqlDataType == SQLData.Default || sqlDataType == SQLData.READS_SQL_DATA)
                {
                    return true;
                }
                return false;
            }
            return (sqlDataType != SQLData.NO_SQL || this.procType == ProcedureTypeEnum.EXTERNAL || this.procType == ProcedureTypeEnum.SOURCED);
        }

        [
        GlobalizedName("Data access classification"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(4),
        GlobalizedDescription("Keyword: MODIFIES/NO/CONTAINS/READS SQL"),
        TypeConverter(typeof(Quest.Toad.DB2.GlobalizedProperties.EnumFilteredConverter)),
        Quest.Toad.DB2.GlobalizedProperties.EnumFilter("FilterSQLDataType")
        ]
        public SQLData SQLDataType
        {
            get { return this.sqlDataType; }
            set { this.sqlDataType = value; }
        }

        bool dBInformation;
        [
        GlobalizedName("DBInfo"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(6),
        GlobalizedDescription("Keyword: [NO] DBINFO")
        ]
        public bool DBInformation
        {
            get { return this.dBInformation; }
            set { this.dBInformation = value; }
        }

        [
        GlobalizedName("Deterministic"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(7),
        GlobalizedDescription("Keyword: [NOT] DETERMINISTIC"),
        Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor)), GlobalizedNullAs("Default")
        ]
        public MultiTrueFalseEnum? Deterministic { get; set; }

        /// <summary>
        /// Count of dynamic result sets; any value above zero makes Autonomous read-only for
        /// external procedures.
        /// </summary>
        int resultSets;
        [
        GlobalizedName("Dynamic result sets"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(8),
        GlobalizedDescription("Keyword: DYNAMIC RESULT SETS"),
        PropertyChange(true)
        ]
        public int ResultSets
        {
            get { return this.resultSets; }
            set { this.resultSets = value; }
        }

        [
        GlobalizedName("External action"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(9),
        GlobalizedDescription("Keyword: [NO] EXTERNAL ACTION"),
        Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor)), GlobalizedNullAs("Default")
        ]
        public MultiTrueFalseEnum? ExternalAction { get; set; }

        /// <summary>
        /// Starts true, which matches the default language C together with threadsafe also starting
        /// true.
        /// </summary>
        bool fenced = true;
        [
        GlobalizedName("Fenced"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(10),
        GlobalizedDescription("Keyword: [NOT] FENCED"),
        PropertyChange(true)
        ]
        public bool Fenced
        {
            get { return this.fenced; }
            set
            {
                if (this.fenced != value)
                {
                    this.fenced = value;
                    // Turning fencing off always makes the routine threadsafe, and ForceReadOnly
                    // then locks Threadsafe. Turning it on keeps threadsafe for JAVA and CLR,
                    // clears it for C and COBOL, and leaves OLE untouched.
                    if (!this.fenced || (this.fenced && (this.procLanguage == Language.JAVA || this.procLanguage == Language.CLR)))
                    {
                        this.threadsafe = true;
                    }
                    else if (this.procLanguage != Language.OLE)
                    {
                        this.threadsafe = false;
                    }
                }
            }
        }

        bool inheritSpecialRegisters = true;
        [
        GlobalizedName("Inherit special registers"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(11),
        GlobalizedDescription("Keyword: INHERIT SPECIAL REGISTERS")
        ]
        public bool InheritSpecialRegisters
        {
            get { return this.inheritSpecialRegisters; }
            set { this.inheritSpecialRegisters = value; }
        }

        [
        GlobalizedName("New savepoint level"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(12),
        GlobalizedDescription("Keyword: OLD/NEW SAVEPOINT LEVEL"),
        Editor(typeof(MultiEnumEditor), typeof(System.Drawing.Design.UITypeEditor)), GlobalizedNullAs("Default")
        ]
        public MultiTrueFalseEnum? NewSavepointLevel { get; set; }

        /// <summary>
        /// Also written by the Fenced and ProcLanguage setters, so its value can change without
        /// this setter being called.
        /// </summary>
        bool threadsafe = true;
        [
        GlobalizedName("Threadsafe"),
        GlobalizedCategory("Execution Info"),
        PropertyOrder(13),
        GlobalizedDescription("Keyword: [NOT] THREADSAFE")
        ]
        public bool Threadsafe
        {
            get { return this.threadsafe; }
            set { this.threadsafe = value; }
        }
        #endregion

        /// <summary>
        /// Any parameter whose data type is ARRAY TYPE, in any letter case, becomes CHARACTER
        /// unless both language and style are JAVA. OnPropertiesUpdated is raised on each changed
        /// parameter so its display is refreshed.
        /// </summary>
        private void CheckParameterArrays()
        {
            if (this.parameters != null)
            {
                foreach (ParameterProperties p in this.parameters)
                {
                    if (p.paramDatatype.ToUpperInvariant() == "ARRAY TYPE")
                    {
                        if (this.procLanguage != Language.JAVA || this.paramStyleType != ParamStyle.JAVA)
                        {
                            p.paramDatatype = "CHARACTER";
                            p.OnPropertiesUpdated(p, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a saved server location back into a server object. Returns null for an empty
        /// location, a missing connection, or a location whose parser finds no database object.
        /// Otherwise it rebuilds the path from the connection's Trl path, the parsed type, a fixed
        /// segment and the encoded object name.
        /// </summary>
        ProgTrl.ITrl RebuildServerTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation) || this.Connection == null)
            {
                return null;
            }

            ProgTrl.TrlParser parser = new ProgTrl.TrlParser(templateLocation);
            if (parser.DatabaseObject == null)
            {
                return null;
            }

            string location = this.Connection.TypeTrlPath + parser.Type + "/QUEST_SCHEMA_PLACE_HOLDER/" + ProgTrl.TrlParser.Encode(parser.DatabaseObject);
            return new FedTrl.ServerTrl(location, this.Connection);
        }

        /// <summary>
        /// Read-only rules apply only to EXTERNAL procedures; for every other type no property is
        /// forced read-only here.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor property)
        {
            if (this.procType == ProcedureTypeEnum.EXTERNAL)
            {
                switch (property.Name)
                {
                    case "ParamCCSIDType":
                        return this.procLanguage == Language.CLR || this.procLanguage == Language.JAVA || this.procLanguage == Language.OLE;
                    case "Autonomous":
                        return this.resultSets > 0;
                    case "DBInformation":
                        return this.procLanguage == Language.OLE || this.paramStyleType == ParamStyle.JAVA || this.paramStyleType == ParamStyle.DB2GENERAL;
                    case "Fenced":
                        return this.procLanguage == Language.OLE || this.procLanguage == Language.CLR ;
                    case "InheritSpecialRegisters":
                        // Always locked for external procedures, so it keeps its default of true.
                        return true;
                    case "ProgramType":
                        return this.procLanguage != Language.C && this.procLanguage != Language.CLR && this.procLanguage != Language.COBOL;
                    case "ResultSets":
                        return this.autonomous;
                    case "Threadsafe":
                        // A not-fenced routine is always threadsafe, as the Fenced setter keeps
                        // it.
                        return !this.fenced;
                    case "WithReturn":
                        return this.procType == ProcedureTypeEnum.SOURCED;
                    case "ReturnedResultSets":
                        return this.isV97 && this.procType == ProcedureTypeEnum.SOURCED && this.withReturn == WithReturnEnum.ClientSpecified;
                    default:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true to show the property; the name-based overload holds the rules so they can
        /// also be called by name.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor property)
        {
            return this.PropertyFilter(property.Name);
        }

        /// <summary>
        /// The server version is read from Connection on the first call only and cached in isV97,
        /// so Connection must be set by then.
        /// </summary>
        public bool PropertyFilter(string name)
        {
            if (!this.versionChecked)
            {
                Toad.Db.DatabaseVersion dbVersion = this.Connection.Version;
                // For example, 9.7 and 10.1 set isV97, while 9.5 and 8.2 leave it false.
                if (dbVersion.Major > 9 || (dbVersion.Major == 9 && dbVersion.Minor >= 7))
                {
                    this.isV97 = true;
                }
                this.versionChecked = true;
            }

            switch (name)
            {
                case "SpecificName":
                    return this.procType != ProcedureTypeEnum.PLSQL;
                //sourced:
                case "SourceSchema":
                case "SourcePackage":
                case "SourceName":
                case "ParamCount":
                case "UniqueID":
                case "ForServer":
                case "WithReturn":
                    return this.procType == ProcedureTypeEnum.SOURCED;
                case "ReturnedResultSets":
                    return this.procType == ProcedureTypeEnum.SOURCED && this.withReturn == WithReturnEnum.ClientSpecified;
                case "Autonomous":
                    return this.isV97 && this.procType != ProcedureTypeEnum.SOURCED && this.procType != ProcedureTypeEnum.PLSQL;
                case "CommitOnReturn":
                    return this.isV97 && this.procType != ProcedureTypeEnum.SOURCED && this.procType != ProcedureTypeEnum.PLSQL && !this.autonomous;
                case "DBInformation":
                    return this.procType == ProcedureTypeEnum.EXTERNAL;
                case "Deterministic":
                case "ExternalAction":
                    return this.procType != ProcedureTypeEnum.PLSQL;
                //external:
                case "ExternalName":
                    return this.procType == ProcedureTypeEnum.EXTERNAL;
                case "Fenced":
                    return this.procType == ProcedureTypeEnum.EXTERNAL;
                //{external, sql}:
                case "InheritSpecialRegisters":
                case "NewSavepointLevel":
                    return this.procType == ProcedureTypeEnum.EXTERNAL || this.procType == ProcedureTypeEnum.SQL;
                case "ParamCCSIDType":
                    return this.procType == ProcedureTypeEnum.EXTERNAL || this.procType == ProcedureTypeEnum.SQL;
                case "ParamStyleType":
                    return this.procType == ProcedureTypeEnum.EXTERNAL;
                case "ProcLanguage":
                    return this.procType == ProcedureTypeEnum.EXTERNAL;
                case "ProgramType":
                    return this.procType == ProcedureTypeEnum.EXTERNAL && this.procLanguage != Language.JAVA;
                //{external, sql}:
                case "ResultSets":
                case "CallNullInput":
                    return this.procType == ProcedureTypeEnum.EXTERNAL || this.procType == ProcedureTypeEnum.SQL;
                case "SQLDataType":
                    return this.procType != ProcedureTypeEnum.EXTERNAL;
                //external:
                case "Threadsafe":
                    return this.procType == ProcedureTypeEnum.EXTERNAL && this.procLanguage != Language.OLE;
                case "Comment":
                    // Comment and Published exclude each other: a procedure without a module shows
                    // Comment, and one inside a module shows Published.
                    return string.IsNullOrEmpty(this.Module);
                case "Published":
                    return !string.IsNullOrEmpty(this.Module);
            }

            // Properties not named in the switch, such as Comment-free general fields like
            // ExternalName's neighbours SpecificName aside, are always shown.
            return true;
        }
    }
}
