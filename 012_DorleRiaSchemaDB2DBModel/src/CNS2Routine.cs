/*
 * Models a DB2 routine as a node in a schema tree. It holds the routine's catalog attributes, its
 * texts, and its parameter and state-variable collections. It also decides how a change from this
 * state to a target state must be deployed. NeedAlterTo and NeedRecreateTo each defer to the base
 * class first and then compare routine attributes, returning at the first difference found.
 * OnCreated must run before the node is used, because it creates the return-type nodes and both
 * collections that CopyTo, CheckProperties, the comparisons and GetDifferences dereference. A
 * specific name assigned through SpecificName stays pending until CheckProperties applies it via
 * ChangeSpecificName, which renames the node's id and re-keys it in its schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;
using DorleRia.Schema.DB2.DBModel.SingleTree;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Under DataContract serialization only members marked DataMember are written, so
    /// InheritLockRequest and the pending specific name field are not part of the serialized state.
    /// </summary>
    [DataContract]
    public abstract class CNS2Routine : CNS2NodeWithColumns, IHasFuncPath
    {
        /// <summary>
        /// The SQL data-access level of the routine; None is the zero value a field holds before
        /// anything is assigned.
        /// </summary>
        public enum DataAccessInd
        {
            None = 0,
            CONTAINS_SQL = 1,                     
            MODIFIES_SQL_DATA = 2,
            READS_SQL_DATA = 3,
            NO_SQL = 4,
            Unknown = 5,
        }

        /// <summary>
        /// The kind of function; only UserDefinedAggregateInterface changes behaviour here, because
        /// it makes NeedRecreateTo also compare state variables.
        /// </summary>
        public enum FunctionTypeInd
        {
            Blank = 0,
            Scalar = 1,
            Aggregate = 2,
            Column = 3,
            Row = 4,
            Table = 5,
            UserDefinedAggregateInterface = 6,
        }

        /// <summary>
        /// Blank and Unknown are negative so that the real languages start at zero; SetLanguage
        /// yields Blank for empty text and Unknown for unrecognised text, and CheckProperties
        /// reports both as errors.
        /// </summary>
        public enum LanguageInd
        {
            Unknown = -2,
            Blank = -1,

            SQL = 0,       
            ASSEMBLE = 1,
            C = 2,
            COBOL = 3,
            JAVA = 4,
            COMPJAVA = 5,
            OLE = 6,
            OLEDB = 7,
            PLI = 8,
            REXX = 9,
            CLR = 10,
        }

        /// <summary>
        /// Where the routine comes from; it is stored and copied, but neither NeedAlterTo nor
        /// NeedRecreateTo compares it.
        /// </summary>
        public enum OriginInd
        {
            BuiltIn = 0,
            UserDefinedExternal = 1,
            TemplateFx = 2,
            Federated = 3,
            SQLBodied = 4,
            SystemGenerated = 5,
            SysGenTransformFx = 6,
            UserDefinedSourced = 7,
            Native = 8,
            UserDefinedAggregateInterfaceFx = 9,
            Unknown = 10,
        }

        /// <summary>
        /// The routine's parameter style; Blank is the zero default and Unknown is kept for
        /// unrecognised values.
        /// </summary>
        public enum ParameterStyleInd
        {
            Blank = 0,
            SQL = 1,
            DB2SQL = 2,
            DB2GENERAL = 3,
            DB2DARI = 4,
            JAVA = 5,
            GENERAL = 6,
            GENERAL_WITH_NULLS = 7,
            Unknown = 8,
        }

        // SYSCAT.ROUTINES.PROGRAMTYPE
        public enum ProgramTypeInd
        {
            None = 0,
            MAIN = 1,
            SUB = 2,
            Unknown = 3,
        }

        /// <summary>
        /// The four text holders are readonly and created inline, so CopyTo copies their Text
        /// values into the target's own holders rather than swapping the holder objects.
        /// </summary>
        [DataMember]
        private readonly TextStorage m_tsText = new TextStorage();

        [DataMember]
        private readonly TextStorage m_tsCatalogText = new TextStorage();

        [DataMember]
        private readonly TextStorage m_tsOriginalText = new TextStorage();

        /// <summary>
        /// Holds the raw body; the Body getter maps schema names on every read, while
        /// IsSqlBodyDifferent compares this raw text on both sides.
        /// </summary>
        [DataMember]
        private readonly TextStorage m_tsBody = new TextStorage();

        /// <summary>
        /// The routine name without its parameter signature; FullID, CreateKey and
        /// GetTrueNameWithParms build on it.
        /// </summary>
        [DataMember]
        protected string m_sTrueName;
        /// <summary>
        /// With UseFuncPath on, or for a z/OS function, the base id is used. Otherwise the id is
        /// rebuilt from the mapped parent, TrueName and the comma-joined parameter type names, in
        /// collection order. For example, TrueName "F" with types "INTEGER" and "DATE" gives
        /// "F(INTEGER,DATE)". Type and version are taken from RealFullID.
        /// </summary>
        public override NodeId FullID
        {
            get
            {
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UseFuncPath) || (ItemType == SQLObject.FUNCTION && DBType == DBInd.ZOS))
                {
                    return base.FullID;
                }
                else
                {
                    var parentId = GetMapped(this.RealFullID.Parent);
                    // The Cast throws if any parameter is not a CNS2Parameter; Parameters must
                    // already exist, which OnCreated ensures.
                    String[] parmsArray = Parameters.Cast<CNS2Parameter>().Select(p => p.Datatype.GetName()).ToArray();
                    var id = this.TrueName + "(" + String.Join(",", parmsArray) + ")";
                    return NodeId.Create(parentId, id, this.RealFullID.Type, this.RealFullID.Version);
                }
            }
        }

        /// <summary>
        /// Base differences are checked first. The cast throws InvalidCastException when newState
        /// is not a CNS2Routine.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2Routine)newState);
        }

        /// <summary>
        /// Compares the attributes that can change while the routine is kept, and returns true at
        /// the first one that differs. Checks placed after the WINDOW test are never reached for
        /// window items.
        /// </summary>
        private bool NeedAlterTo(CNS2Routine oSecond)
        {
            if (Language != oSecond.Language)
            {
                return true;
            }
            if (Deterministic != oSecond.Deterministic)
            {
                return true;
            }
            if (HasExternalAction != oSecond.HasExternalAction)
            {
                return true;
            }
            if (InheritSpecialRegisters != oSecond.InheritSpecialRegisters)
            {
                return true;
            }
            if (Fenced != oSecond.Fenced)
            {
                return true;
            }
            if (ScratchpadLength != oSecond.ScratchpadLength)
            {
                return true;
            }
            if (NullCall != oSecond.NullCall)
            {
                return true;
            }
            if (SqlDataAccess != oSecond.SqlDataAccess)
            {
                return true;
            }
            if (FinalCalls != oSecond.FinalCalls)
            {
                return true;
            }
            if (HasDbInfo != oSecond.HasDbInfo)
            {
                return true;
            }
            // A differing specific name is ignored only when both names count as system-generated
            // per IsSystemConstraintName. If either name is user-given, an alter is reported.
            if (SpecificName != oSecond.SpecificName)
            {
                if (!CNS2Constraint.IsSystemConstraintName(SpecificName) || !CNS2Constraint.IsSystemConstraintName(oSecond.SpecificName))
                {
                    return true;
                }
            }
            // Window items stop here, so function type, external name, commit-on-return,
            // parallelism, cardinality, locator use, result sets and program type are not compared
            // for them.
            if (ItemType == SQLObject.WINDOW)
            {
                return false;
            }
            if (FunctionType != oSecond.FunctionType)
            {
                return true;
            }

            // Here the external name forces an alter only while the CheckExternalName option is
            // on; with it off, a differing external name is not treated as an alter by this check.
            if (ExternalName != oSecond.ExternalName && RootManager.PLSettings.GetBoolean(PlOptionIdx.CheckExternalName))
            {
                return true;
            }
            if (CommitOnReturn != oSecond.CommitOnReturn)
            {
                return true;
            }
            if (AllowParallel != oSecond.AllowParallel)
            {
                return true;
            }
            if (Cardinality != oSecond.Cardinality)
            {
                return true;
            }
            // Dereferences ReturnType on both sides, so both routines must have gone through
            // OnCreated.
            if (ReturnType.AsLocator != oSecond.ReturnType.AsLocator)
            {
                return true;
            }
            if (DynamicResSets != oSecond.DynamicResSets)
            {
                return true;
            }
            if (ProgramType != oSecond.ProgramType)
            {
                return true;
            }

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2Routine)newState);
        }

        /// <summary>
        /// Finds differences that need the routine dropped and recreated. These are the return
        /// datatype, the parameter set, the state variables of aggregate interfaces, a switch into
        /// or out of SQL, the SQL body, the sourcing, and user-given names.
        /// </summary>
        private bool NeedRecreateTo(CNS2Routine oTarget)
        {
            // The return datatypes are compared through the target database's Mapper, so schema
            // mapping is applied before equality is decided.
            if (!ReturnType.Datatype.IsEquals(oTarget.ReturnType.Datatype, oTarget.ParentDatabase.Mapper))
            {
                return true;
            }

            ICollection<ICNSNode> a = this.Parameters;
            ICollection<ICNSNode> b = oTarget.Parameters;
            // Parameters are paired by name. The null checks below treat a side that has no match
            // as a parameter added or removed, and either case forces a recreate.
            var pairs = DorleRia.Schema.Common.Pl.PairCollector.CollectPairs(a, b, (ICNSNode node) => node.RealFullID.Name, (c1, c2) => new { OriginalState = c1, NewState = c2 });

            foreach (var pair in pairs)
            {
                CNS2Parameter parmOld = (CNS2Parameter)pair.OriginalState;
                CNS2Parameter parmNew = (CNS2Parameter)pair.NewState;

                if (parmNew == null || parmOld == null)
                {
                    return true;
                }
                // While IncludeOrdinal is off, a parameter at a different position forces a
                // recreate; while it is on, position is not checked here.
                if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeOrdinal) && parmOld.SeqNo != parmNew.SeqNo)
                {
                    return true;
                }
                if (parmOld.NeedRecreateTo(parmNew))
                {
                    return true;
                }
            }


            // State variables are compared only for aggregate-interface functions, under the same
            // rules as parameters; each one is cast to CNS2Parameter.
            if (FunctionType == FunctionTypeInd.UserDefinedAggregateInterface)
            {
                a = this.StateVariables;
                b = oTarget.StateVariables;
                pairs = DorleRia.Schema.Common.Pl.PairCollector.CollectPairs(a, b, (ICNSNode node) => node.RealFullID.Name, (c1, c2) => new { OriginalState = c1, NewState = c2 });

                foreach (var pair in pairs)
                {
                    CNS2Parameter parmOld = (CNS2Parameter)pair.OriginalState;
                    CNS2Parameter parmNew = (CNS2Parameter)pair.NewState;

                    if (parmNew == null || parmOld == null)
                    {
                        return true;
                    }
                    if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeOrdinal) && parmOld.SeqNo != parmNew.SeqNo)
                    {
                        return true;
                    }
                    if (parmOld.NeedRecreateTo(parmNew))
                    {
                        return true;
                    }
                }
            }

            // Window items skip the language, body, sourcing and name checks that follow.
            if (ItemType == SQLObject.WINDOW)
            {
                return false;
            }
            // A language change forces a recreate only when SQL is on one side. For example, SQL
            // to C recreates, while C to JAVA is left to the alter check on Language.
            if (Language != oTarget.Language &&
                (Language == LanguageInd.SQL || oTarget.Language == LanguageInd.SQL))
            {
                return true;
            }
            // Subclasses can override RecreateOnDifferentSqlBody to false to skip the body
            // comparison.
            if (RecreateOnDifferentSqlBody && IsSqlBodyDifferent(oTarget))
            {
                return true;
            }
            if (Sourced != oTarget.Sourced ||
                SourceRoutine != oTarget.SourceRoutine)
            {
                return true;
            }

            // Same rule as for the specific name: two system-generated names may differ without a
            // recreate.
            if (Name != oTarget.Name)
            {
                if (!CNS2Constraint.IsSystemConstraintName(Name) || !CNS2Constraint.IsSystemConstraintName(oTarget.Name))
                {
                    return true;
                }
            }
            if (SpecificName != oTarget.SpecificName)
            {
                if (!CNS2Constraint.IsSystemConstraintName(SpecificName) || !CNS2Constraint.IsSystemConstraintName(oTarget.SpecificName))
                {
                    return true;
                }
            }

            return false;
        }

        [PropertyCompare]
        public string TrueName
        {
            get { return m_sTrueName; }
            set { m_sTrueName = value; }
        }

        /// <summary>
        /// External name as stored after the setter's trimming; NeedAlterTo compares it only while
        /// CheckExternalName is on.
        /// </summary>
        [DataMember]
        private string m_sExternalName;
        [PropertyCompare]
        public string ExternalName
        {
            get { return m_sExternalName; }
            // NUL characters are trimmed from both ends and null stays null; for example
            // "MYLIB\0\0" is stored as "MYLIB".
            set { m_sExternalName = value == null ? value : value.Trim('\0'); }
        }

        /// <summary>
        /// A stored count set by callers; it is not derived from Parameters, unlike GetParmCount,
        /// which counts the collection.
        /// </summary>
        [DataMember]
        private int m_nParamsCount;
        public int ParamsCount
        {
            get { return m_nParamsCount; }
            set { m_nParamsCount = value; }
        }

        [DataMember]
        private int m_nStateVarsCount;
        public int StateVariablesCount
        {
            get { return m_nStateVarsCount; }
            set { m_nStateVarsCount = value; }
        }

        public string Text
        {
            get { return m_tsText.Text; }
            set { m_tsText.Text = value; }
        }

        public string CatalogText
        {
            get { return m_tsCatalogText.Text; }
            set { m_tsCatalogText.Text = value; }
        }

        /// <summary>
        /// Same effect as the Text setter, but internal to the assembly.
        /// </summary>
        internal void SetText(string sText)
        {
            m_tsText.Text = sText;
        }

        /// <summary>
        /// Reads map schema names in the stored text when a parent database with a Mapper exists;
        /// otherwise the raw text is returned. Writes always store raw text.
        /// </summary>
        public string Body
        {
            get 
            {
                if (ParentDatabase == null || ParentDatabase.Mapper == null)
                {
                    return m_tsBody.Text;
                }
                else
                {
                    return ParentDatabase.Mapper.MapSchemasInText(m_tsBody.Text);
                }
            }
            set { m_tsBody.Text = value; }
        }

        [DataMember]
        private string m_sFuncPath;
        public string FuncPath
        {
            get { return m_sFuncPath; }
            set { m_sFuncPath = value; }
        }

        /// <summary>
        /// Created in OnCreated; the setter throws, so the node object is never replaced and CopyTo
        /// copies into the target's existing one.
        /// </summary>
        [DataMember]
        private CNS2Parameter m_ReturnType;
        [PropertyCompare]
        public CNS2Parameter ReturnType
        {
            get { return m_ReturnType; }
            set { throw new NotImplementedException("Setter for this property has been disabled."); }
        }

        /// <summary>
        /// Created and guarded the same way as ReturnType; CheckProperties validates it as well.
        /// </summary>
        [DataMember]
        private CNS2Parameter m_ReturnTypeCastFrom;
        public CNS2Parameter ReturnTypeCastFrom
        {
            get { return m_ReturnTypeCastFrom; }
            set { throw new NotImplementedException("Setter for this property has been disabled."); }
        }

        [DataMember]
        private LanguageInd m_indLanguage;
        [PropertyCompare]
        public LanguageInd Language
        {
            get { return m_indLanguage; }
            set { m_indLanguage = value; }
        }

        [DataMember]
        private ParameterStyleInd m_indParameterStyle;
        [PropertyCompare]
        public ParameterStyleInd ParameterStyle
        {
            get { return m_indParameterStyle; }
            set { m_indParameterStyle = value; }
        }

        /// <summary>
        /// Nullable, so an unset value (null) differs from false and counts as a change in
        /// NeedAlterTo.
        /// </summary>
        [DataMember]
        private bool? m_bDeterministic;
        [PropertyCompare]
        public bool? Deterministic
        {
            get { return m_bDeterministic; }
            set { m_bDeterministic = value; }
        }

        [DataMember]
        private DataAccessInd m_indDataAccess;
        [PropertyCompare]
        public DataAccessInd SqlDataAccess
        {
            get { return m_indDataAccess; }
            set { m_indDataAccess = value; }
        }

        [DataMember]
        private bool m_bNullCall;
        [PropertyCompare]
        public bool NullCall
        {
            get { return m_bNullCall; }
            set { m_bNullCall = value; }
        }

        [DataMember]
        private bool? m_bHasExternalAction;
        [PropertyCompare]
        public bool? HasExternalAction
        {
            get { return m_bHasExternalAction; }
            set { m_bHasExternalAction = value; }
        }

        [DataMember]
        private bool m_bFenced;
        [PropertyCompare]
        public bool Fenced
        {
            get { return m_bFenced; }
            set { m_bFenced = value; }
        }

        [DataMember]
        private int m_nScratchpadLength;
        [PropertyCompare]
        public int ScratchpadLength
        {
            get { return m_nScratchpadLength; }
            set { m_nScratchpadLength = value; }
        }

        [DataMember]
        private bool m_bScratchpad;
        [PropertyCompare]
        public bool Scratchpad
        {
            get { return m_bScratchpad; }
            set { m_bScratchpad = value; }
        }

        [DataMember]
        private bool m_bFinalCalls;
        [PropertyCompare]
        public bool FinalCalls
        {
            get { return m_bFinalCalls; }
            set { m_bFinalCalls = value; }
        }

        [DataMember]
        private bool? m_bAllowParallel;
        [PropertyCompare]
        public bool? AllowParallel
        {
            get { return m_bAllowParallel; }
            set { m_bAllowParallel = value; }
        }

        [DataMember]
        private bool m_bHasDbInfo;
        [PropertyCompare]
        public bool HasDbInfo
        {
            get { return m_bHasDbInfo; }
            set { m_bHasDbInfo = value; }
        }

        [DataMember]
        private FunctionTypeInd m_indFunctionType;
        [PropertyCompare]
        public FunctionTypeInd FunctionType
        {
            get { return m_indFunctionType; }
            set { m_indFunctionType = value; }
        }

        [DataMember]
        private OriginInd m_indOrigin;
        public OriginInd Origin
        {
            get { return m_indOrigin; }
            set { m_indOrigin = value; }
        }

        [DataMember]
        private bool m_bHasOverrides;
        public bool HasOverrides
        {
            get { return m_bHasOverrides; }
            set { m_bHasOverrides = value; }
        }

        [DataMember]
        private bool m_bInherisSpecialRegisters;
        [PropertyCompare]
        public bool InheritSpecialRegisters
        {
            get { return m_bInherisSpecialRegisters; }
            set { m_bInherisSpecialRegisters = value; }
        }

        [DataMember]
        private bool m_bSourced;
        [PropertyCompare]
        public bool Sourced
        {
            get { return m_bSourced; }
            set { m_bSourced = value; }
        }

        /// <summary>
        /// Stored unmapped; the getter maps it on every read, while CopyTo copies the raw stored
        /// id.
        /// </summary>
        [DataMember]
        private NodeId m_SourceRoutine;
        [PropertyCompare]
        public NodeId SourceRoutine
        {
            get { return GetMapped(m_SourceRoutine); }
            set { m_SourceRoutine = value; }
        }

        [DataMember]
        private DB2EncodingInd m_indParameterCCSID;
        [PropertyCompare]
        public DB2EncodingInd ParameterCCSID
        {
            get { return m_indParameterCCSID; }
            set { m_indParameterCCSID = value; }
        }

        [DataMember]
        private String m_transgrpname;
        [PropertyCompare]
        public String TransformGroup
        {
            get { return m_transgrpname; }
            set { m_transgrpname = value; }
        }

        /// <summary>
        /// Copied by CopyTo but not compared by either change check.
        /// </summary>
        [DataMember]
        private bool m_bSystemRoutine;
        internal bool SystemFunction
        {
            get { return m_bSystemRoutine; }
            set { m_bSystemRoutine = value; }
        }

        [DataMember]
        private short m_nDynamicResSets;
        [PropertyCompare]
        public short DynamicResSets
        {
            get { return m_nDynamicResSets; }
            set { m_nDynamicResSets = value; }
        }
		
		[DataMember]
		protected bool m_bCommitOnReturn;
        [PropertyCompare]
        public bool CommitOnReturn
        {
            get { return m_bCommitOnReturn; }
            set { m_bCommitOnReturn = value; }
        }

		/// <summary>
		/// Starts at -1 and is compared with exact inequality in NeedAlterTo.
		/// </summary>
		[DataMember]
		protected double m_nCardinality = -1;
        [PropertyCompare]
        public double Cardinality
        {
            get { return m_nCardinality; }
            set { m_nCardinality = value; }
        }

        /// <summary>
        /// An auto-property copied by CopyTo; it carries no DataMember, so it is not serialized.
        /// </summary>
        [PropertyCompare]
        public bool InheritLockRequest { get; set; }

        [DataMember]
        protected ProgramTypeInd m_indProgramType;
        [PropertyCompare]
        public ProgramTypeInd ProgramType
        {
            get { return m_indProgramType; }
            set { m_indProgramType = value; }
        }

        /// <summary>
        /// True here, so a differing SQL body forces a recreate unless a subclass returns false.
        /// </summary>
        public virtual bool RecreateOnDifferentSqlBody
        {
            get { return true; }
        }

        /// <summary>
        /// Null until OnCreated creates the collection; there is no setter, so the collection
        /// object stays fixed after that.
        /// </summary>
        [DataMember]
        private NodeCollection m_itreecollParameters;
        [PropertyCompare]
        public NodeCollection Parameters
        {
            get { return m_itreecollParameters; }
        }

        [DataMember]
        private NodeCollection m_itreecollStateVariables;
        [PropertyCompare]
        public NodeCollection StateVariables
        {
            get { return m_itreecollStateVariables; }
        }

        /// <summary>
        /// Joins the name and parameter count with '#'; for example "F" and 2 give "F#2".
        /// </summary>
        public static string CreateKey(string sTrueName, int sParmsCount)
        {
            return sTrueName + "#" + sParmsCount;
        }

        /// <summary>
        /// Maps each parameter datatype to its ShortDefinitionForDrop for the given schema and this
        /// node's quoting type. It passes the results through JoinEnum with ", " and Wrap with the
        /// quoted true name plus "(" and ")", then concatenates the strings.
        /// </summary>
        public virtual string GetTrueNameWithParms(string sSchemaName)
        {
            return String.Concat(Parameters.Cast<CNS2Parameter>().Select(p => p.Datatype.ShortDefinitionForDrop(sSchemaName, GetQuotingType())).JoinEnum(", ").Wrap(Quote(m_sTrueName) + "(", ")").ToArray());
        }

        /// <summary>
        /// Applies only to routines for which HasTextOrBody holds, that is SQL routines. It tests
        /// the mapped Body for WRAPPED, whitespace, SQL plus digits, whitespace and a word, and
        /// returns false for every other routine.
        /// </summary>
        public bool IsWrappedProcedure()
        {
            const RegexOptions opt = RegexOptions.Singleline | RegexOptions.Compiled;
            var wrapregex = new Regex(@"\r?WRAPPED\s+SQL\d+\s+\w+\r?", opt);

            if (HasTextOrBody)
            {
                return wrapregex.IsMatch(Body);
            }

            return false;
        }

        /// <summary>
        /// Only two SQL routines can have different bodies; any other language pairing yields
        /// false. The raw bodies are compared through the target's Mapper, honouring the whitespace
        /// and comment options for the current database type.
        /// </summary>
        protected bool IsSqlBodyDifferent(CNS2Routine oTarget)
        {
            return Language == LanguageInd.SQL
               && oTarget.Language == LanguageInd.SQL
               && !oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsBody.Text, m_tsBody.Text,
                   RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreWhiteSpaces),
                   RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreComments),
                   RootManager.DBType);
        }

        public int GetParmCount()
        {
            return Parameters.Count;
        }

        /// <summary>
        /// Trailing whitespace is trimmed and the text is upper-cased invariantly, so "java  "
        /// gives JAVA, all-space text gives Blank and "Python" gives Unknown. A null argument
        /// throws before the switch.
        /// </summary>
        public void SetLanguage(string sLanguage)
        {
            switch (sLanguage.TrimEnd().ToUpperInvariant())
            {
                case "":
                    m_indLanguage = LanguageInd.Blank;
                    break;
                case "SQL":
                    m_indLanguage = LanguageInd.SQL;
                    break;
                case "ASSEMBLE":
                    m_indLanguage = LanguageInd.ASSEMBLE;
                    break;
                case "C":
                    m_indLanguage = LanguageInd.C;
                    break;
                case "COBOL":
                    m_indLanguage = LanguageInd.COBOL;
                    break;
                case "JAVA":
                    m_indLanguage = LanguageInd.JAVA;
                    break;
                case "COMPJAVA":
                    m_indLanguage = LanguageInd.COMPJAVA;
                    break;
                case "OLE":
                    m_indLanguage = LanguageInd.OLE;
                    break;
                case "OLEDB":
                    m_indLanguage = LanguageInd.OLEDB;
                    break;
                case "PLI":
                    m_indLanguage = LanguageInd.PLI;
                    break;
                case "REXX":
                    m_indLanguage = LanguageInd.REXX;
                    break;
                case "CLR":
                    m_indLanguage = LanguageInd.CLR;
                    break;
                default:
                    m_indLanguage = LanguageInd.Unknown;
                    break;
            }
        }

        /// <summary>
        /// Creates the return-type and cast-from nodes as UDB or z/OS parameters by DBType, and
        /// sets their type to unknown so that an unset return type can be recognised. It then
        /// creates both collections.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            if (DBType == DBInd.UDB)
            {
                m_ReturnType = (CNS2Parameter)NewNode(typeof(CNS2Parameter_UDB), "<return_type>", this);
            }
            else
            {
                m_ReturnType = (CNS2Parameter)NewNode(typeof(CNS2Parameter_ZOS), "<return_type>", this);
            }
            // Parent is set explicitly so the return-type node points back to this routine.
            m_ReturnType.Parent = this;
            m_ReturnType.Datatype.TypeInd = DataTypeInd.UnknownInd;
            if (DBType == DBInd.UDB)
            {
                m_ReturnTypeCastFrom = (CNS2Parameter)NewNode(typeof(CNS2Parameter_UDB), "<return_type_cast_from>", this);
            }
            else
            {
                m_ReturnTypeCastFrom = (CNS2Parameter)NewNode(typeof(CNS2Parameter_ZOS), "<return_type_cast_from>", this);
            }
            m_ReturnTypeCastFrom.Parent = this;
            m_ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.UnknownInd;

            m_itreecollParameters = new NodeCollection();
            m_itreecollStateVariables = new NodeCollection();
        }

        /// <summary>
        /// UDB_ZOS matches neither case in CreateParameter or CreateStateVariable, so creating
        /// parameters there needs a subclass that overrides DBType.
        /// </summary>
        public override DBInd DBType
        {
            get { return DBInd.UDB_ZOS; }
        }

        public string OriginalText
        {
            get
            {
                return m_tsOriginalText.Text;
            }
            set
            {
                m_tsOriginalText.Text = value;
            }
        }

        protected override SQLObject ColumnType
        {
            get { return SQLObject.PARAMETER; }
        }

        /// <summary>
        /// The base copy always runs; a target that is not a routine gets nothing more. Return
        /// types are copied into the target's existing nodes, both collections go through
        /// CopyCollectionTo, and the pending specific name is copied as well.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2Routine oTarget))
            {
                return;
            }
            oTarget.m_sTrueName = m_sTrueName;
            oTarget.m_sExternalName = m_sExternalName;
            oTarget.m_nParamsCount = m_nParamsCount;
            oTarget.m_nStateVarsCount = m_nStateVarsCount;
            oTarget.m_tsText.Text = m_tsText.Text;
            oTarget.m_tsOriginalText.Text = m_tsOriginalText.Text;
            oTarget.m_tsBody.Text = m_tsBody.Text;
            oTarget.m_sFuncPath = m_sFuncPath;

            m_ReturnType.CopyTo(oTarget.ReturnType);
            m_ReturnTypeCastFrom.CopyTo(oTarget.ReturnTypeCastFrom);
            oTarget.m_indLanguage = m_indLanguage;
            oTarget.m_indParameterStyle = m_indParameterStyle;
            oTarget.m_indProgramType = m_indProgramType;
            oTarget.m_bDeterministic = m_bDeterministic;
            oTarget.m_indDataAccess = m_indDataAccess;
            oTarget.m_bCommitOnReturn = m_bCommitOnReturn;
            oTarget.m_bHasExternalAction = m_bHasExternalAction;
            oTarget.m_bFenced = m_bFenced;
            oTarget.m_bNullCall = m_bNullCall;
            oTarget.m_nScratchpadLength = m_nScratchpadLength;
            oTarget.m_bScratchpad = m_bScratchpad;
            oTarget.m_bFinalCalls = m_bFinalCalls;
            oTarget.m_bAllowParallel = m_bAllowParallel;
            oTarget.m_bHasDbInfo = m_bHasDbInfo;
            oTarget.m_bInherisSpecialRegisters = m_bInherisSpecialRegisters;
            oTarget.m_indFunctionType = m_indFunctionType;
            oTarget.m_indOrigin = m_indOrigin;
            oTarget.m_bSourced = m_bSourced;
            oTarget.m_SourceRoutine = m_SourceRoutine;
            oTarget.m_indParameterCCSID = m_indParameterCCSID;

            CopyCollectionTo(m_itreecollParameters, oTarget, oTarget.m_itreecollParameters);
            CopyCollectionTo(m_itreecollStateVariables, oTarget, oTarget.m_itreecollStateVariables);

            oTarget.m_bHasOverrides = this.m_bHasOverrides;
            oTarget.m_bSystemRoutine = this.m_bSystemRoutine;
            oTarget.m_sNewSpecificName = this.m_sNewSpecificName;
            oTarget.m_nDynamicResSets = this.m_nDynamicResSets;
            oTarget.m_nCardinality = this.m_nCardinality;
            oTarget.InheritLockRequest = this.InheritLockRequest;
            oTarget.TransformGroup = this.TransformGroup;
        }

        /// <summary>
        /// The pending specific name is applied first, which may change FullID and schema
        /// membership, before any messages are gathered. An empty body is turned into null, and
        /// then the return types and both collections are validated.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            ChangeSpecificName();

            if ((this.Language == LanguageInd.Unknown) || (this.Language == LanguageInd.Blank))
            {
                lMessages.Add(PLHelper.GetResString("Msg_RoutineLangIncorrect", NameQuoted));
            }
            if (m_tsBody.Text == String.Empty)
            {
                m_tsBody.Text = null;
            }
            ReturnType.CheckProperties(lMessages);
            ReturnTypeCastFrom.CheckProperties(lMessages);
            CheckProperties(lMessages, m_itreecollParameters);
            CheckProperties(lMessages, m_itreecollStateVariables);
        }

        /// <summary>
        /// Only UDB and z/OS get a parameter; any other DBType throws ApplicationExceptionCNS2. New
        /// parameters default to a character type, UDB ones are not anchored, and adding goes
        /// through the virtual AddParameter.
        /// </summary>
        public virtual ICNSNode CreateParameter(string sParmName, int seqNo)
        {
            CNS2Parameter oNew;
            switch (DBType)
            {
                case DBInd.UDB:
                    oNew = (CNS2Parameter)NewNode(typeof(CNS2Parameter_UDB), sParmName, this);
                    break;
                case DBInd.ZOS:
                    oNew = (CNS2Parameter)NewNode(typeof(CNS2Parameter_ZOS), sParmName, this);
                    break;
                default:
                    throw new ApplicationExceptionCNS2(String.Format(Resources.Exc_UnknownServerType, DBType));
            }
            oNew.SeqNo = seqNo;
            oNew.Datatype.TypeInd = DataTypeInd.CharInd;
            if (DBType == DBInd.UDB)
            {
                ((CNS2Parameter_UDB)oNew).AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.NONE;
            }
            return AddParameter(oNew);
        }

        /// <summary>
        /// Adds the node first and then sets its Parent; it returns the same node so calls can be
        /// chained.
        /// </summary>
        public virtual ICNSNode AddParameter(ICNSNode iParm)
        {
            m_itreecollParameters.Add(iParm);
            iParm.Parent = this;
            return iParm;
        }

        /// <summary>
        /// Only UDB routines can create state variables; every other DBType throws
        /// ApplicationExceptionCNS2.
        /// </summary>
        public virtual ICNSNode CreateStateVariable(string sStateVarName, int seqNo)
        {
            Type Node_Type;

            switch (DBType)
            {
                case DBInd.UDB:
                    Node_Type = typeof(CNS2StateVariable_UDB);
                    break;
                default:
                    throw new ApplicationExceptionCNS2(String.Format(Resources.Exc_UnknownServerType, DBType));
            }

            // The state-variable type is used as a CNS2Parameter, which the casts in
            // NeedRecreateTo also rely on.
            CNS2Parameter Var = (CNS2Parameter)NewNode(Node_Type, sStateVarName, this);
            Var.SeqNo = seqNo;
            Var.Datatype.TypeInd = DataTypeInd.CharInd;
            if (DBType == DBInd.UDB)
            {
                ((CNS2StateVariable_UDB)Var).AnchoredType = CNS2StateVariable_UDB.ParmAnchoredInd.NONE;
            }
            return AddStateVariable(Var);
        }

        public virtual ICNSNode AddStateVariable(ICNSNode iStateVar)
        {
            m_itreecollStateVariables.Add(iStateVar);
            iStateVar.Parent = this;
            return iStateVar;
        }

        /// <summary>
        /// A missing name throws ArgumentException. The node is disposed before it leaves the
        /// collection.
        /// </summary>
        public virtual void DropParameter(NodeId sParmName)
        {
            if (!m_itreecollParameters.ContainsKey(sParmName))
                throw new ArgumentException("Routine does not contain parameter named " + Quote(sParmName), "sParmName");
            ICNSNode pNode = m_itreecollParameters[sParmName];
            pNode.Dispose();
            m_itreecollParameters.Remove(sParmName);
        }

        /// <summary>
        /// Empties the collection without disposing the parameters, unlike DropParameter.
        /// </summary>
        public virtual void ClearParameters()
        {
            m_itreecollParameters.Clear();
        }

        /// <summary>
        /// A specific name waiting to be applied; null means none is pending, and the getter then
        /// returns RealFullID.Name.
        /// </summary>
        private string m_sNewSpecificName;
        [PropertyCompare]
        public string SpecificName
        {
            get
            {
                if (m_sNewSpecificName != null)
                    return m_sNewSpecificName;

                return RealFullID.Name;
            }
            // Assigning the current name clears any pending value, null or empty generates a
            // placeholder name through GenerateFakeName, and any other value becomes pending until
            // ChangeSpecificName runs.
            set
            {
                if (value == RealFullID.Name)
                {
                    m_sNewSpecificName = null;
                    return;
                }

                if (String.IsNullOrEmpty(value))
                {
                    m_sNewSpecificName = GenerateFakeName();
                    return;
                }

                m_sNewSpecificName = value;
            }
        }
        
        /// <summary>
        /// For a z/OS routine with a Version, the trailing "(...)" is stripped before comparing and
        /// the version is added back to the new name. For example, Name "F(V1)", Version "V1" and
        /// pending "G" compare "F" with "G", then rename to "G(V1)". The node leaves its schema, is
        /// renamed, and rejoins only when its parent is a schema.
        /// </summary>
        private void ChangeSpecificName()
        {
            if (String.IsNullOrEmpty(m_sNewSpecificName))
                return;

            string Name = this.Name;

            if (DBType == DBInd.ZOS && ((CNS2Routine_ZOS)this).Version != null)
            {
                var versionIndex = Name.LastIndexOf('(');
                // Requiring an index above zero leaves a name that starts with '(' unstripped.
                if (versionIndex > 0)
                {
                    Name = Name.Substring(0, versionIndex);
                }
            }

            if (Name == m_sNewSpecificName)
                return;

            ParentSchema.Remove(this);
            var specificName = m_sNewSpecificName;
            if (DBType == DBInd.ZOS && ((CNS2Routine_ZOS)this).Version != null)
            {
                specificName += "(" + ((CNS2Routine_ZOS)this).Version + ")";
            }
            SetFullID(FullID.GetRenamed(specificName));
            if (Parent.ItemType == SQLObject.SCHEMA)
                ParentSchema.Add(this);

            // Clearing the pending name afterwards makes later CheckProperties calls no-ops until
            // a new name is assigned.
            m_sNewSpecificName = null;
        }

        /// <summary>
        /// Holds only for SQL routines that have a Text or a mapped Body.
        /// </summary>
        internal override bool HasTextOrBody
        {
            get
            {
                return Language == LanguageInd.SQL && (Text != null || Body != null);
            }
        }

        /// <summary>
        /// Returns null for a non-routine target without consulting the base class. Otherwise it
        /// adds a parameter subtree, labelled with the old and new counts, to the base tree.
        /// Parameters are paired by name: a removed one has an empty new name, an added one has an
        /// empty old name, and a matched pair merges its own difference tree when that tree has
        /// changes.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            if (!(pTarget is CNS2Routine oTarget))
            {
                return null;
            }
            DifferenceTree tree = base.GetDifferences(pTarget);

            String Type, Name, NewName;
            DifferenceTreeNode root = null;

            DifferenceTree subtree = new DifferenceTree();

            if (root == null)
            {
                Type = Quest.Toad.Util.Global.GetString("Parameters");
                Name = Parameters.Count.ToString();
                NewName = oTarget.Parameters.Count.ToString();
                root = subtree.AddRootNode(Type, Name, NewName, null, null);
            }

            var a = Parameters;
            var b = oTarget.Parameters;
            var pairs = DorleRia.Schema.Common.Pl.PairCollector.CollectPairs(a, b, (ICNSNode node) => node.RealFullID.Name, (c1, c2) => new { OriginalState = c1, NewState = c2 });

            foreach (var pair in pairs)
            {
                if (pair.NewState == null && pair.OriginalState != null)
                {
                    Type = SQLObject.PARAMETER.ToString();
                    Name = pair.OriginalState.Name;
                    NewName = String.Empty;

                    subtree.AddNode(Type, Name, NewName, root);
                }

                if (pair.NewState != null && pair.OriginalState == null)
                {
                    Type = SQLObject.PARAMETER.ToString();
                    Name = String.Empty;
                    NewName = pair.NewState.Name;

                    subtree.AddNode(Type, Name, NewName, root);
                }

                if (pair.OriginalState != null && pair.NewState != null)
                {
                    CNS2Parameter parmOld = (CNS2Parameter)pair.OriginalState;
                    CNS2Parameter parmNew = (CNS2Parameter)pair.NewState;

                    DifferenceTree subsubsubtree = parmOld.GetDifferences(parmNew);
                    if (subsubsubtree != null && subsubsubtree.HasChanges)
                    {
                        subtree.MergeTrees(subsubsubtree, root);
                    }
                }
            }

            tree.MergeTrees(subtree);
            // Null is returned when the merged tree reports no changes.
            return tree.HasChanges ? tree : null;
        }

        /// <summary>
        /// The node fields and collections stay null until OnCreated fills them.
        /// </summary>
        protected CNS2Routine() { }
    }
}
