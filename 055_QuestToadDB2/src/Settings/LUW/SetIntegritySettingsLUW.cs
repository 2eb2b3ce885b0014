/*
 * Stores the options for a set-integrity operation and decides, from the chosen integrity mode,
 * which options a property grid shows and which it locks. Each property's attributes give its
 * display name, category and order, grouping the options under General, Off mode, Immediate
 * Checked and Immediate Unchecked. PropertyFilter hides the sub-option check boxes unless their
 * parent choice is Specify under the matching mode. ForceReadOnly locks each group whose mode is
 * not selected. Every property that these two rules read carries PropertyChange(true), and saving
 * and loading go through ModuleSettings via the ISerializable constructor and GetObjectData.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.SetIntegrity;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System.Runtime.Serialization;

namespace Quest.Toad.DB2.Settings.LUW
{
    [Serializable]
    public sealed class SetIntegritySettingsLUW : GlobalizedObject, ISerializable
    {
        /// <summary>
        /// Using new on an enum type yields its zero value, so each enum setting starts at the
        /// member whose value is 0, or at plain 0 if no member has that value.
        /// </summary>
        private IntegrityModeEnum integrityMode = new IntegrityModeEnum();
        private AccessModeEnum accessMode = new AccessModeEnum();
        private CascadeModeEnum cascadeMode = new CascadeModeEnum();
        private DescendentTypesEnum descendentTypes = new DescendentTypesEnum();
        /// <summary>
        /// Every check-box setting starts cleared, so the descendent-type and check sub-options
        /// stay off until the user ticks them under a Specify choice.
        /// </summary>
        private bool descendentTypeMQTable = false;
        private bool descendentTypeFKTables = false;
        private bool descendentTypeStagingTables = false;
        private bool generateIdentity = false;
        private OnlineOptionsEnum onlineOptions = new OnlineOptionsEnum();
        private IncrementalOptionsEnum incremental = new IncrementalOptionsEnum();
        private bool forceGenerated = false;
        private bool prune = false;
        private bool fullAccess = false;
        private QueryOptimizationEnum queryOptimization = new QueryOptimizationEnum();
        private bool refreshAgeAny = false;
        private IntegrityOptionsEnum integrityOptions = new IntegrityOptionsEnum();
        private bool checkForeignKeys = false;
        private bool checkChecks = false;
        private bool checkMaterializedQuery = false;
        private bool checkGeneratedColumn = false;
        private bool checkStaging = false;
        private bool fullAccessUnchecked = false;

        /// <summary>
        /// Immediate checking of new and existing constraints, triggers, and summary tables are specified
        /// </summary>
        [GlobalizedName("Set integrity mode"), 
         GlobalizedCategory(" General"),
         PropertyOrder(1), PropertyChange(true)]
        public IntegrityModeEnum IntegrityMode
        {
            get { return integrityMode; }
            // The visibility or editability of every other option is derived from this value,
            // because PropertyFilter and ForceReadOnly both switch on it; adding a mode means
            // revisiting both methods.
            set { integrityMode = value; }
        }

        /// <summary>
        /// Access setting for the primary key or unique index for a table
        /// </summary>
        [GlobalizedName("Access mode"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(1), PropertyChange(true)]
        public AccessModeEnum AccessMode
        {
            get { return accessMode; }
            set { accessMode = value; }
        }

        /// <summary>
        /// The constraint checking behavior of non-Immediate with respect to child tables and dependent relationships
        /// </summary>
        [GlobalizedName("Cascade mode"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(2), PropertyChange(true)]
        public CascadeModeEnum CascadeMode
        {
            get { return cascadeMode; }
            // Only CascadeModeEnum.Immediate, together with Off mode, unlocks DescendentTypes and
            // its three check boxes in ForceReadOnly.
            set { cascadeMode = value; }
        }

        /// <summary>
        /// Types of dependent tables in a cascaded dependency specified to be turned to "Off Mode"
        /// </summary>
        [GlobalizedName("Descendent types"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(3), PropertyChange(true)]
        public DescendentTypesEnum DescendentTypes
        {
            get { return descendentTypes; }
            // Choosing Specify while IntegrityMode is Off makes PropertyFilter show the three
            // descendent-type check boxes that follow; any other value hides them.
            set { descendentTypes = value; }
        }

        /// <summary>
        /// Check materialized query table
        /// </summary>
        [GlobalizedName("  Materialized query tables"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(4)]
        public bool DescendentTypeMQTable
        {
            get { return descendentTypeMQTable; }
            set { descendentTypeMQTable = value; }
        }

        /// <summary>
        /// Check foreign key tables
        /// </summary>
        [GlobalizedName("  Foreign key tables"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(5)]
        public bool DescendentTypeFKTables
        {
            get { return descendentTypeFKTables; }
            set { descendentTypeFKTables = value; }
        }

        /// <summary>
        /// Check staging tables
        /// </summary>
        [GlobalizedName("  Staging tables"), 
         GlobalizedCategory("Off Mode Options"),
         PropertyOrder(6)]
        public bool DescendentTypeStagingTables
        {
            get { return descendentTypeStagingTables; }
            set { descendentTypeStagingTables = value; }
        }

        /// <summary>
        /// The effect of the command on other statements accessing a table
        /// </summary>
        [GlobalizedName("Online mode"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(1)]
        public OnlineOptionsEnum OnlineOptions
        {
            get { return onlineOptions; }
            set { onlineOptions = value; }
        }

        /// <summary>
        /// Generate identity
        /// </summary>
        [GlobalizedName("Generate identity"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(2), PropertyChange(true)]
        public bool GenerateIdentity
        {
            get { return generateIdentity; }
            set { generateIdentity = value; }
        }

        /// <summary>
        /// Query optimizer uses any refresh deferred summary table
        /// </summary>
        [GlobalizedName("Query optimization"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(3), PropertyChange(true)]
        public QueryOptimizationEnum QueryOptimization
        {
            get { return queryOptimization; }
            // RefreshAgeAny becomes editable only when this is UsingRefreshDeferredTable and
            // IntegrityMode is Checked.
            set { queryOptimization = value; }
        }

        /// <summary>
        /// Allow query optimization to use refresh despite refresh age
        /// </summary>
        [GlobalizedName("  Refresh age any"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(4), PropertyChange(true)]
        public bool RefreshAgeAny
        {
            get { return refreshAgeAny; }
            set { refreshAgeAny = value; }
        }

        /// <summary>
        /// Determine behavior for incremental maintenance when moving table form Immediate Checked to new mode
        /// </summary>
        [GlobalizedName("Incremental"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(5), PropertyChange(true)]
        public IncrementalOptionsEnum Incremental
        {
            get { return incremental; }
            set { incremental = value; }
        }
        /// <summary>
        /// Force generated and generated ignore cannot be specified together
        /// </summary>
        [GlobalizedName("Force generated"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(6), PropertyChange(true)]
        public bool ForceGenerated
        {
            get { return forceGenerated; }
            set { forceGenerated = value; }
        }

        /// <summary>
        /// Determines whether system severs ties to rows that fail to migrate
        /// </summary>
        [GlobalizedName("Prune"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(7), PropertyChange(true)]
        public bool Prune
        {
            get { return prune; }
            set { prune = value; }
        }

        /// <summary>
        /// Code should ignore all refresh age and access restrictions
        /// </summary>
        [GlobalizedName("Full access"), 
         GlobalizedCategory("Immediate Checked Options"),
         PropertyOrder(8), PropertyChange(true)]
        public bool FullAccess
        {
            get { return fullAccess; }
            // This is the full-access flag for Checked mode. FullAccessUnchecked has the same
            // display name under the Unchecked category but is a separate field, so a value set in
            // one mode is not carried into the other.
            set { fullAccess = value; }
        }

        /// <summary>
        /// Which constraints, triggers, generated column properties of a table to check
        /// </summary>
        [GlobalizedName("Integrity options"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(1), PropertyChange(true)]
        public IntegrityOptionsEnum IntegrityOptions
        {
            get { return integrityOptions; }
            // Specify, together with IntegrityMode Unchecked, reveals the five check boxes that
            // follow; any other value hides them.
            set { integrityOptions = value; }
        }

        /// <summary>
        /// Check referential constraints
        /// </summary>
        [GlobalizedName("  Referential constraints"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(2)]
        public bool CheckForeignKeys
        {
            get { return checkForeignKeys; }
            set { checkForeignKeys = value; }
        }

        /// <summary>
        /// Check check constraints
        /// </summary>
        [GlobalizedName("  Check constraints"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(3)]
        public bool CheckChecks
        {
            get { return checkChecks; }
            set { checkChecks = value; }
        }

        /// <summary>
        /// Check materialized query table
        /// </summary>
        [GlobalizedName("  Materialized query table"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(4)]
        public bool CheckMaterializedQuery
        {
            get { return checkMaterializedQuery; }
            set { checkMaterializedQuery = value; }
        }

        /// <summary>
        /// Check generated column properties
        /// </summary>
        [GlobalizedName("  Generated column"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(5)]
        public bool CheckGeneratedColumn
        {
            get { return checkGeneratedColumn; }
            set { checkGeneratedColumn = value; }
        }

        /// <summary>
        /// Check staging
        /// </summary>
        [GlobalizedName("  Staging"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(6)]
        public bool CheckStaging
        {
            get { return checkStaging; }
            set { checkStaging = value; }
        }

        /// <summary>
        /// Full access
        /// </summary>
        [GlobalizedName("Full access"), 
         GlobalizedCategory("Immediate Unchecked Options"),
         PropertyOrder(7), PropertyChange(true)]
        public bool FullAccessUnchecked
        {
            get { return fullAccessUnchecked; }
            set { fullAccessUnchecked = value; }
        }

        /// <summary>
        /// All defaults come from the field initializers, and nothing more is set here.
        /// </summary>
        public SetIntegritySettingsLUW()
            : base()
        {
        }

        /// <summary>
        /// Called during deserialization in place of the default constructor. Field initializers
        /// still run first, so every field holds its default before CustomDeserializer fills this
        /// instance from sinfo.
        /// </summary>
        public SetIntegritySettingsLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Writes the state that the deserializing constructor reads back. Both sides delegate the
        /// layout to ModuleSettings, so changing only one of them would break loading.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Returns whether the grid shows a property. Names that are not listed fall through with
        /// result still true, so IntegrityMode and all the enum selectors are always visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            bool result = true;

            switch (property.Name)
            {
                // These four are listed only to stay visible. Whether they can be edited is
                // decided in ForceReadOnly, which locks them outside Checked mode.
                case "OnlineOptions":
                    break;
                case "GenerateIdentity":
                    break;
                case "QueryOptimization":
                    break;
                case "RefreshAgeAny":
                    break;
                case "CheckForeignKeys":
                case "CheckChecks":
                case "CheckMaterializedQuery":
                case "CheckGeneratedColumn":
                case "CheckStaging":
                    // Example: in Unchecked mode with IntegrityOptions set to Specify, all five
                    // boxes show; in Unchecked mode with any other IntegrityOptions value, or in
                    // any other mode, they are hidden.
                    result = ((IntegrityOptions == IntegrityOptionsEnum.Specify)
                        && (IntegrityMode == IntegrityModeEnum.Unchecked));
                    break;
                case "DescendentTypeMQTable":
                case "DescendentTypeFKTables":
                case "DescendentTypeStagingTables":
                    // Example: in Off mode with DescendentTypes set to Specify, the three boxes
                    // show; if CascadeMode is not Immediate, they stay visible but ForceReadOnly
                    // locks them.
                    result = ((DescendentTypes == DescendentTypesEnum.Specify)
                        && (IntegrityMode == IntegrityModeEnum.Off));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns true to lock a property in the grid. Each group is editable only under its own
        /// IntegrityMode value, so at most one of the Off, Checked and Unchecked groups is open at
        /// a time, and some sub-options need a further condition.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "AccessMode":
                case "CascadeMode":
                    // Off mode is the only mode that unlocks these two.
                    return (IntegrityMode != IntegrityModeEnum.Off);
                case "OnlineOptions":
                case "GenerateIdentity":
                case "QueryOptimization":
                case "Incremental":
                case "ForceGenerated":
                case "Prune":
                case "FullAccess":
                case "ExceptionTable":
                    // These options are editable only in Checked mode and locked in any other
                    // mode.
                    return (IntegrityMode != IntegrityModeEnum.Checked);
                case "RefreshAgeAny":
                    // Needs two conditions. Example: Checked mode with UsingRefreshDeferredTable
                    // unlocks it, while Checked mode with another optimization choice, or any
                    // other mode, keeps it locked.
                    return ((IntegrityMode != IntegrityModeEnum.Checked)
                        || (QueryOptimization != QueryOptimizationEnum.UsingRefreshDeferredTable));
                case "IntegrityOptions":
                case "FullAccessUnchecked":
                    // Unlocked only in Unchecked mode. The five check boxes under IntegrityOptions
                    // are not listed, so they never lock; PropertyFilter hides them outside that
                    // mode instead.
                    return (IntegrityMode != IntegrityModeEnum.Unchecked);
                case "DescendentTypes":
                case "DescendentTypeMQTable":
                case "DescendentTypeFKTables":
                case "DescendentTypeStagingTables":
                    // Descendent type choices apply only when Off mode cascades immediately, so
                    // either another cascade mode or a mode other than Off locks them.
                    return ((CascadeMode != CascadeModeEnum.Immediate)
                        || (IntegrityMode != IntegrityModeEnum.Off));
                default:
                    // IntegrityMode itself lands here and is never locked, so the user can always
                    // switch modes.
                    return false;
            }
        }
    }
}
