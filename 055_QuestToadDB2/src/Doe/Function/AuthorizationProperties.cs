/*
 * Holds the four step settings of a compound function (initialize, accumulate, merge and finalize)
 * for a property grid, each as a switch plus a by-name value and a specific-name value. The public
 * constructors tie the object to a FunctionForm and its FunctionProperties, copying the function
 * type and the form's connection. The parameterless one instead looks for the form that is loading
 * a template. PropertyFilter reads each switch so that only one of its two name fields is shown at
 * a time. The step settings carry XmlIgnore, so of the public properties only FunctionType is
 * written by an XmlSerializer.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Function
{
    public sealed class AuthorizationProperties : GlobalizedObject
    {
        /// <summary>
        /// Copied from FunctionProperties when the object is built; later changes to
        /// FunctionProperties.FunctionType are not picked up here.
        /// </summary>
        private FunctionProperties.FunctionTypeEnum m_functionType;
        private IConnection m_conn;

        /// <summary>
        /// Being readonly, it is assigned only in constructors; the private constructor never sets
        /// it, and the parameterless one leaves it null when no template-loading form is found.
        /// </summary>
        private readonly FunctionForm m_functionForm;
        private FunctionProperties m_functionProperties;
        private bool m_IsNew;

        private string m_initializeProcedure;
        private string m_initializeSpecific;
        /// <summary>
        /// Every switch starts true, so a new object shows the by-name field of each step and hides
        /// the specific-name field until a switch is cleared.
        /// </summary>
        private bool m_initializeSwitch = true;

        private string m_accumulateProcedure;
        private string m_accumulateSpecific;
        private bool m_accumulateSwitch = true;

        private string m_mergeProcedure;
        private string m_mergeSpecific;
        private bool m_mergeSwitch = true;

        private string m_finalizeFunction;
        private string m_finalizeSpecific;
        private bool m_finalizeSwitch = true;

        #region constructors

        /// <summary>
        /// Reads the form from functionProperties.Owner, so functionProperties must be non-null and
        /// already have an owner; bNew is kept as IsNew.
        /// </summary>
        public AuthorizationProperties(FunctionProperties functionProperties, bool bNew)
        {
            m_functionProperties = functionProperties;
            m_functionForm = functionProperties.Owner;
            m_functionType = m_functionProperties.FunctionType; //It is assumed that the CreatePropertyBag has been called prior to this create new function
            Connection = m_functionForm.Connection;
            m_IsNew = bNew;
            SetDefaults();
        }

        /// <summary>
        /// Same wiring as the constructor above, starting from the form instead; form.Properties
        /// must already exist, because FunctionType is read from it at once.
        /// </summary>
        public AuthorizationProperties(FunctionForm form, bool bNew)
        {
            m_functionForm = form;
            m_functionProperties = m_functionForm.Properties;
            m_functionType = m_functionProperties.FunctionType; //It is assumed that the CreatePropertyBag has been called prior to this create new function
            Connection = m_functionForm.Connection;
            m_IsNew = bNew;
            SetDefaults();
        }

        /// <summary>
        /// Empty constructor for the XML serializer to use.
        /// </summary>
        public AuthorizationProperties()
        {
            IsNew = true; //Setting this to true so that defaults are set; reset to false on template save. Ok for template load

            // Takes the first open FunctionForm that is loading a template. If there is none, the
            // form and Connection stay null. FunctionProperties is never set on this path and
            // stays null until assigned.
            var forms = DB2BaseDoeForm.CurrentForms;
            foreach (var f in forms)
            {
                if (f is FunctionForm && f.LoadingTemplate)
                {
                    m_functionForm = (FunctionForm)f;
                    Connection = m_functionForm.Connection;
                    break;
                }
            }
            SetDefaults();
        }

        private void SetDefaults()
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Browsable(false) keeps this out of the property grid, and XmlIgnore keeps it out of
        /// serialized output.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public IConnection Connection
        {
            get{ return m_conn; }
            set{ m_conn = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public FunctionProperties FunctionProperties
        {
            get { return m_functionProperties; }
            set { m_functionProperties = value; }
        }

        /// <summary>
        /// Hidden from the grid, but because it lacks XmlIgnore it is the one public property an
        /// XmlSerializer writes.
        /// </summary>
        [Browsable(false)]
        public FunctionProperties.FunctionTypeEnum FunctionType
        {
            get { return m_functionType; }
            set { m_functionType = value; }
        }

        #endregion

        #region compound functions public properties

        /// <summary>
        /// Category names carry leading tabs: two for Initialize, one each for Accumulate and
        /// Merge, and none for Finalize. Under an ordinal sort of names the groups come out
        /// Initialize, Accumulate, Merge, Finalize, and PropertyOrder numbers 1 to 3 inside each
        /// group.
        /// </summary>
        [GlobalizedName("Finalize function specified by name")]
        [GlobalizedCategory("Finalize")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: FINALIZE FUNCTION SWITCH")]
        [XmlIgnore]
        public bool FinalizeSwitch
        {
            get { return m_finalizeSwitch; }
            set { m_finalizeSwitch = value; }
        }

        [GlobalizedName("Finalize function")]
        [GlobalizedCategory("Finalize")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: FINALIZE FUNCTION")]
        [XmlIgnore]
        public string FinalizeFunction
        {
            get { return m_finalizeFunction; }
            set { m_finalizeFunction = value; }
        }

        [GlobalizedName("Finalize function specific name")]
        [GlobalizedCategory("Finalize")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: FINALIZE FUNCTION SPECIFIC")]
        [XmlIgnore]
        public string FinalizeFunctionSpecific
        {
            get { return m_finalizeSpecific; }
            set { m_finalizeSpecific = value; }
        }

        [GlobalizedName("Merge procedure specified by name")]
        [GlobalizedCategory("\tMerge")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: MERGE PROCEDURE SWITCH")]
        [XmlIgnore]
        public bool MergeSwitch
        {
            get { return m_mergeSwitch; }
            set { m_mergeSwitch = value; }
        }

        [GlobalizedName("Merge procedure")]
        [GlobalizedCategory("\tMerge")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: MERGE PROCEDURE")]
        [XmlIgnore]
        public string MergeProcedure
        {
            get { return m_mergeProcedure; }
            set { m_mergeProcedure = value; }
        }

        [GlobalizedName("Merge procedure specific name")]
        [GlobalizedCategory("\tMerge")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: MERGE PROCEDURE SPECIFIC")]
        [XmlIgnore]
        public string MergeProcedureSpecific
        {
            get { return m_mergeSpecific; }
            set { m_mergeSpecific = value; }
        }

        [GlobalizedName("Accumulate procedure specified by name")]
        [GlobalizedCategory("\tAccumulate")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: ACCUMULATE PROCEDURE SWITCH")]
        [XmlIgnore]
        public bool AccumulateSwitch
        {
            get { return m_accumulateSwitch; }
            set { m_accumulateSwitch = value; }
        }

        [GlobalizedName("Accumulate procedure")]
        [GlobalizedCategory("\tAccumulate")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: ACCUMULATE PROCEDURE")]
        [XmlIgnore]
        public string AccumulateProcedure
        {
            get { return m_accumulateProcedure; }
            set { m_accumulateProcedure = value; }
        }

        [GlobalizedName("Accumulate procedure specific name")]
        [GlobalizedCategory("\tAccumulate")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: ACCUMULATE PROCEDURE SPECIFIC")]
        [XmlIgnore]
        public string AccumulateProcedureSpecific
        {
            get { return m_accumulateSpecific; }
            set { m_accumulateSpecific = value; }
        }

        [GlobalizedName("Initialize procedure specified by name")]
        [GlobalizedCategory("\t\tInitialize")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: INITIALIZE PROCEDURE SWITCH")]
        [XmlIgnore]
        public bool InitializeSwitch
        {
            get { return m_initializeSwitch; }
            set { m_initializeSwitch = value; }
        }

        [GlobalizedName("Initialize procedure")]
        [GlobalizedCategory("\t\tInitialize")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Keyword: INITIALIZE PROCEDURE")]
        [XmlIgnore]
        public string InitializeProcedure
        {
            get { return m_initializeProcedure; }
            set { m_initializeProcedure = value; }
        }

        [GlobalizedName("Initialize procedure specific name")]
        [GlobalizedCategory("\t\tInitialize")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Keyword: INITIALIZE PROCEDURE SPECIFIC")]
        [XmlIgnore]
        public string InitializeProcedureSpecific
        {
            get { return m_initializeSpecific; }
            set { m_initializeSpecific = value; }
        }

        #endregion

        #region property filter

        /// <summary>
        /// Passes the descriptor-based check from the base class to the name switch below, so the
        /// result depends only on the property name and the current switch values.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            return PropertyFilter(property.Name);
        }

        /// <summary>
        /// Evaluates if a given propertybag entry should be displayed or not
        /// </summary>
        private bool PropertyFilter( string name )
        {
            // Each switch picks one field of its pair: true keeps the by-name field and drops the
            // specific one, and false does the reverse. For example, MergeSwitch false drops
            // MergeProcedure and keeps MergeProcedureSpecific. The switches themselves and any
            // other name fall through to true.
            switch (name)
            {
                case "FinalizeFunction":
                    if (!m_finalizeSwitch)
                        return false;
                    return true;

                case "FinalizeFunctionSpecific":
                    if (m_finalizeSwitch)
                        return false;
                    return true;

                case "MergeProcedure":
                    if (!m_mergeSwitch)
                        return false;
                    return true;

                case "MergeProcedureSpecific":
                    if (m_mergeSwitch)
                        return false;
                    return true;

                case "AccumulateProcedure":
                    if (!m_accumulateSwitch)
                        return false;
                    return true;

                case "AccumulateProcedureSpecific":
                    if (m_accumulateSwitch)
                        return false;
                    return true;

                case "InitializeProcedure":
                    if (!m_initializeSwitch)
                        return false;
                    return true;

                case "InitializeProcedureSpecific":
                    if (m_initializeSwitch)
                        return false;
                    return true;
            }
            return true;
        }

        #endregion

        #region contructor

        /// <summary>
        /// Sets only the connection and the properties. The form, function type and IsNew keep
        /// their defaults (null, the enum's zero value and false), and SetDefaults is not run.
        /// </summary>
        private AuthorizationProperties(IConnection conn, FunctionProperties functionProperties)
        {
            Connection = conn;
            m_functionProperties = functionProperties;
        }

        #endregion

        /// <summary>
        /// Adds nothing to the base handling; the filter reads the switch fields directly, so there
        /// is no cached visibility here to refresh.
        /// </summary>
        public override void OnPropertiesUpdated(object sender, EventArgs args)
        {
            base.OnPropertiesUpdated(sender, args);
        }
    }
}
