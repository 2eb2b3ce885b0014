/*
 * Holds the refresh settings of a materialized view and shows them in a property grid through
 * GlobalizedObject. Unless the action is Create, the ITrl constructor reads the refresh type,
 * refresh mode, with clause and default rollback segment flag from an existing view. The copy
 * constructor and Clone duplicate every field. Setters for action, refresh type, refresh mode,
 * start-with choice and default rollback segment call OnPropertiesUpdated when the value changes,
 * and the RefreshType setter also raises PropertyChanged. PropertyFilter and ForceReadOnly route
 * to SetPropertyVisible and SetPropertyReadOnly, which decide by property name what the grid shows
 * and lets the user edit.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.MaterializedView 
{
   
    public sealed class MaterializedViewRefreshProperties: GlobalizedObject, ICloneable
    {

        #region Class Data

        /// <summary>
        /// Key under which PropertyChanged handlers are stored in Events; being private and static,
        /// only this class can add or raise handlers under it.
        /// </summary>
        private static readonly object propertyChangedEvent = new object();

        private MaterializedViewInfoTrl _mviewInfo;
        /// <summary>
        /// Create is the default, and with Create the ITrl constructor loads nothing from the view.
        /// </summary>
        private EnumActionType _action = EnumActionType.Create;
        private MaterializedViewWithClauseEnum _withClause;
        private MaterializedViewRefreshTypeEnum _refreshType;
        private MaterializedViewRefreshModeEnum _refreshMode;
        private MaterializedViewRefreshStartWithEnum _refreshStartWith;
        private MaterializedViewRollBackSegmTypeEnum  _rollBackSegmType = MaterializedViewRollBackSegmTypeEnum.LocalRollBackSegm;
        private DateTime _startWithDate = DateTime.Today;
        /// <summary>
        /// DateTime.Today has no time part, so TimeOfDay is TimeSpan.Zero: the start time defaults
        /// to 00:00 and the date to today.
        /// </summary>
        private TimeSpan _startWithTime = DateTime.Today.TimeOfDay;
        private string _rollBackSegment = String.Empty;
        private string _next = String.Empty;
        private bool _showRollBackSegments;
        private bool _useDefaultRollBackSegm;
        private bool _usingTrustedConstraints;
        #endregion

        #region Events
        /// <summary>
        /// Raised only by the RefreshType setter, with a flag that is false when the new type is
        /// Never.
        /// </summary>
        public event EventHandler<BoolPropertyChangedEventArgs> PropertyChanged
        {
            add
            {
                Events.AddHandler(propertyChangedEvent, value);
            }
            remove
            {
                Events.RemoveHandler(propertyChangedEvent, value);
            }
        }
#endregion

        #region Class Interface
        public MaterializedViewRefreshProperties(ITrl mviewTrl, EnumActionType actionType)
        {
            // A trl that is not a MaterializedViewInfoTrl leaves _mviewInfo null.
            _mviewInfo = mviewTrl as MaterializedViewInfoTrl;
            _action = actionType;
            // Loading runs only for a non-Create action with a MaterializedViewInfoTrl; otherwise
            // every setting keeps its field default.
            if (_action != EnumActionType.Create && _mviewInfo != null)
            {
                InitializeProperty();
            }
        }

        /// <summary>
        /// Copies every setting, including start-with choice, rollback segment settings and
        /// trusted constraints.
        /// </summary>
        public MaterializedViewRefreshProperties(MaterializedViewRefreshProperties refreshProps)
        {
            _mviewInfo = refreshProps._mviewInfo;
            _action = refreshProps._action;
            _withClause = refreshProps._withClause;
            _refreshType = refreshProps._refreshType;
            _refreshMode = refreshProps._refreshMode;
            _startWithDate = refreshProps._startWithDate;
            _startWithTime = refreshProps._startWithTime;
            _next = refreshProps._next;
            _refreshStartWith = refreshProps._refreshStartWith;
            _rollBackSegmType = refreshProps._rollBackSegmType;
            _rollBackSegment = refreshProps._rollBackSegment;
            _showRollBackSegments = refreshProps._showRollBackSegments;
            _useDefaultRollBackSegm = refreshProps._useDefaultRollBackSegm;
            _usingTrustedConstraints = refreshProps._usingTrustedConstraints;
        }
        #endregion

        #region Equality operator


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns false for null or for another type, and otherwise defers to the == operator.
        /// </summary>
        public override bool Equals(object obj)
        {
            MaterializedViewRefreshProperties otherProperty = obj as MaterializedViewRefreshProperties;
            if (otherProperty == null)
            {
                return false;
            }
            return otherProperty == this;
        }

        /// <summary>
        /// Compares the view location and the general refresh settings field by field. Rollback
        /// segment type, name, default flag and the dialog flag take no part, so two objects that
        /// differ only there compare equal.
        /// </summary>
        public static bool operator ==(MaterializedViewRefreshProperties lhs, MaterializedViewRefreshProperties rhs)
        {
            // The same reference, including both null, is equal; exactly one null is not.
            if ((object)lhs == (object)rhs)
            {
                return true;
            }
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }
            // Location is read only when both _mviewInfo values are non-null.
            return ((((object)lhs._mviewInfo == null || (object)rhs._mviewInfo == null)
                    ? (object)lhs._mviewInfo == (object)rhs._mviewInfo
                    : lhs._mviewInfo.Location == rhs._mviewInfo.Location) &&
                lhs._refreshStartWith == rhs._refreshStartWith &&
                lhs._usingTrustedConstraints == rhs._usingTrustedConstraints &&
                lhs._action == rhs._action &&
                lhs._withClause == rhs._withClause &&
                lhs._refreshType == rhs._refreshType &&
                lhs._refreshMode == rhs._refreshMode &&
                lhs._startWithDate == rhs._startWithDate &&
                lhs._startWithTime == rhs._startWithTime &&
                lhs._next == rhs._next);
        }

        public static bool operator !=(MaterializedViewRefreshProperties lhs, MaterializedViewRefreshProperties rhs)
        {
            return !(lhs == rhs);
        }
        #endregion

        #region Private Utilities

        /// <summary>
        /// Goes through the property setters, so OnPropertiesUpdated runs for RefreshType,
        /// RefreshMode and UseDefaultRollBackSegment whenever a loaded value differs from the field
        /// default. The RefreshType setter finds no PropertyChanged handler here, since none can be
        /// added to a new instance before its constructor ends.
        /// </summary>
        private void InitializeProperty()
        {
            WithType = _mviewInfo.WithClause;
            RefreshType = _mviewInfo.RefreshType;
            RefreshMode = _mviewInfo.RefreshMode;
            UseDefaultRollBackSegment = _mviewInfo.DefaultRollbackSegment;
        }
        #endregion

        public object Clone()
        {
            // Returns a new instance built by the copy constructor.
            return new MaterializedViewRefreshProperties(this);
        }

        #region Properties

        /// <summary>
        /// Hidden from the grid; assigning it does not reload the settings from the new view.
        /// </summary>
        [Browsable(false)]
        public MaterializedViewInfoTrl Trl
        {
            get
            {
                return this._mviewInfo;
            }
            set
            {
                this._mviewInfo = value;
            }
        }

        /// <summary>
        /// Hidden from the grid; a change calls OnPropertiesUpdated.
        /// </summary>
        [Browsable(false)]
        public EnumActionType ActionType
        {
            get
            {
                return this._action;
            }
            set
            {
                if (value != _action)
                {
                    this._action = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// A change calls OnPropertiesUpdated; the mode decides whether StartWith, Next,
        /// StartWithDate and StartWithTime are visible.
        /// </summary>
        [PropertyChange(true)]
        [PropertyOrder(20)]
        [GlobalizedName("Refresh Mode")]
        [GlobalizedCategory("General")]
        public MaterializedViewRefreshModeEnum RefreshMode
        {
            get
            {
                return this._refreshMode;
            }
            set
            {
                if (value != _refreshMode)
                {
                    this._refreshMode = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Never hides RefreshMode, WithType, StartWith, Next, StartWithDate and StartWithTime.
        /// Default hides RefreshMode, WithType, StartWith and Next, but not the date and time
        /// fields.
        /// </summary>
        [PropertyChange(true)]
        [PropertyOrder(10)]
        [GlobalizedName("Refresh Type")]
        [GlobalizedCategory("General")]
        [Editor(typeof(SmartEnumEditor), typeof(UITypeEditor))]
        public MaterializedViewRefreshTypeEnum RefreshType
        {
            get
            {
                return this._refreshType;
            }
            set
            {
                if (value != _refreshType)
                {
                    this._refreshType = value;
                    OnPropertiesUpdated(this, null);
                    // Handlers are looked up after OnPropertiesUpdated has run; with none added,
                    // the event is skipped.
                    EventHandler<BoolPropertyChangedEventArgs> handler = (EventHandler<BoolPropertyChangedEventArgs>)Events[propertyChangedEvent];
                    if (handler != null)
                    {
                        // canSave is false only for Never, e.g. switching from Never to any other
                        // type sends true.
                        bool canSave = (_refreshType == MaterializedViewRefreshTypeEnum.Never) ? false : true;
                        handler(this, new BoolPropertyChangedEventArgs("RefreshType", canSave));
                    }
                }
            }
        }

        /// <summary>
        /// Shown only when the refresh type is neither Default nor Never; unlike RefreshMode, a
        /// change here calls no update.
        /// </summary>
        [PropertyOrder(30)]    
        [GlobalizedName("With")]
        [GlobalizedCategory("General")]
        public MaterializedViewWithClauseEnum WithType
        {
            get
            {
                return this._withClause;
            }
            set
            {
                if (value != _withClause)
                {
                    this._withClause = value;
                }
            }
        }

        /// <summary>
        /// Not listed in SetPropertyVisible, so it is always shown; a change calls no update.
        /// </summary>
        [PropertyOrder(40)]
        [GlobalizedName("Use trusted constraints")]
        [GlobalizedCategory("General")]
        public bool TrustedConstraint
        {
            get
            {
                return this._usingTrustedConstraints;
            }
            set
            {
                if (value != _usingTrustedConstraints)
                {
                    this._usingTrustedConstraints = value;
                }
            }
        }

        /// <summary>
        /// Chooses which of StartWithDate and StartWithTime are shown, so a change calls
        /// OnPropertiesUpdated.
        /// </summary>
        [PropertyOrder(50)]    
        [GlobalizedName("Start with")]
        [GlobalizedCategory("General")]
        public MaterializedViewRefreshStartWithEnum StartWith
        {
            get
            {
                return this._refreshStartWith;
            }
            set
            {
                if (value != _refreshStartWith)
                {
                    this._refreshStartWith = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Shown for StartWithDate or StartWithDateTime when the type is not Never and the mode is
        /// neither OnCommit nor Unspecified.
        /// </summary>
        [PropertyOrder(60)]    
        [GlobalizedName("Start With Date")]
        [GlobalizedCategory("General")]
        public DateTime StartWithDate
        {
            get
            {
                return this._startWithDate;
            }
            set
            {
                if (value != _startWithDate)
                {
                    this._startWithDate = value;
                }
            }
        }

        /// <summary>
        /// Shown only for StartWithDateTime, under the same type and mode rules as StartWithDate.
        /// </summary>
        [PropertyOrder(70)]    
        [GlobalizedName("Start With Time")]
        [GlobalizedCategory("General")]
        public TimeSpan StartWithTime
        {
            get
            {
                return this._startWithTime;
            }
            set
            {
                if (value != _startWithTime)
                {
                    this._startWithTime = value;
                }
            }
        }

        /// <summary>
        /// Free text stored as entered; shown under the same rules as StartWith.
        /// </summary>
        [PropertyOrder(80)]    
        [GlobalizedName("Next")]
        [GlobalizedCategory("General")]
        public string Next
        {
            get
            {
                return this._next;
            }
            set
            {
                if (value != _next)
                {
                    this._next = value;
                }
            }
        }

        /// <summary>
        /// Loaded from the view for non-Create actions and always read-only in the grid, so only
        /// code can change it.
        /// </summary>
        [PropertyOrder(80)]
        [GlobalizedName("Use Default Rollback Segment")]
        [GlobalizedCategory("Rollback Segment Info")]
        public bool UseDefaultRollBackSegment
        {
            get
            {
                return this._useDefaultRollBackSegm;
            }
            set
            {
                if (value != _useDefaultRollBackSegm)
                {
                    this._useDefaultRollBackSegm = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(90)]
        [GlobalizedName("Rollback Segment Type")]
        [GlobalizedCategory("Rollback Segment Info")]        
        public MaterializedViewRollBackSegmTypeEnum RollBackSegmentType
        {
            get
            {
                return this._rollBackSegmType;
            }
            set
            {
                if (value != _rollBackSegmType)
                {
                    this._rollBackSegmType = value;
                }
            }
        }

        /// <summary>
        /// The setter stores any value, null included, without a change check or an update call;
        /// the grid shows the property read-only.
        /// </summary>
        [PropertyOrder(100)]
        [GlobalizedName("Rollback Segment Type")]
        [GlobalizedCategory("Rollback Segment Info")]
        public string RollBackSegmentName
        {
            get
            {
                return this._rollBackSegment;
            }
            set {  this._rollBackSegment = value; }
        }

        /// <summary>
        /// Hidden from the grid and not part of equality.
        /// </summary>
        [Browsable(false)]
        public bool ShowRollBackSegmentDialog
        {
            get
            {
                return _showRollBackSegments;
            }
            set
            {
                _showRollBackSegments = value;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The read-only answer depends only on the property name.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            return SetPropertyReadOnly(oProp.Name);
        }

        /// <summary>
        /// Returns the visibility decision for each property the grid asks about.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return SetPropertyVisible(oProp.Name);
        }
        #endregion

        #region Utilities
        private bool SetPropertyVisible(string propName)
        {
            // Names not handled in the switch, such as TrustedConstraint and the rollback segment
            // properties, stay visible.
            bool visible = true;
            switch (propName)
            {
                case "RefreshMode":
                case "WithType":
                case "EnforcedConstraint":
                    // Example: RefreshType Never or Default hides these; any other type shows
                    // them.
                    visible = this._refreshType != MaterializedViewRefreshTypeEnum.Default &&
                      this._refreshType != MaterializedViewRefreshTypeEnum.Never ? true : false;
                    break;
                case "StartWith":
                    // Needs a type other than Never or Default and a mode other than OnCommit or
                    // Unspecified; e.g. OnCommit mode hides it even for a type that is neither
                    // Default nor Never.
                    visible = (this._refreshType != MaterializedViewRefreshTypeEnum.Never &&
                      this._refreshType != MaterializedViewRefreshTypeEnum.Default &&
                     (this._refreshMode != MaterializedViewRefreshModeEnum.OnCommit && this._refreshMode != MaterializedViewRefreshModeEnum.Unspecified)) ? true : false;
                    break;
                case "Next":
                    visible = (this._refreshType != MaterializedViewRefreshTypeEnum.Never &&
                     this._refreshType != MaterializedViewRefreshTypeEnum.Default &&
                    (this._refreshMode != MaterializedViewRefreshModeEnum.OnCommit && this._refreshMode != MaterializedViewRefreshModeEnum.Unspecified)) ? true : false;
                    break;
                case "StartWithDate":
                    // Example: a type other than Never, a mode other than OnCommit or Unspecified,
                    // and StartWith set to StartWithDate show this date but hide StartWithTime
                    // below.
                    visible = (this._refreshType != MaterializedViewRefreshTypeEnum.Never &&
                     (this._refreshMode != MaterializedViewRefreshModeEnum.OnCommit && this._refreshMode != MaterializedViewRefreshModeEnum.Unspecified) &&
                    (this._refreshStartWith == MaterializedViewRefreshStartWithEnum.StartWithDate ||
                    this._refreshStartWith == MaterializedViewRefreshStartWithEnum.StartWithDateTime)) ? true : false;
                    break;
                case "StartWithTime":
                    visible = (this._refreshType != MaterializedViewRefreshTypeEnum.Never &&
                     (this._refreshMode != MaterializedViewRefreshModeEnum.OnCommit && this._refreshMode != MaterializedViewRefreshModeEnum.Unspecified) &&
                    this._refreshStartWith == MaterializedViewRefreshStartWithEnum.StartWithDateTime) ? true : false;
                    break;
            }
            return visible;
        }

        private bool SetPropertyReadOnly(string propName)
        {
            bool readOnly = false;
            // The three rollback segment properties are always read-only; every other property is
            // editable.
            if ("UseDefaultRollBackSegment" == propName
                || "RollBackSegmentType" == propName
                || "RollBackSegmentName" == propName)
            {
                readOnly = true;
            }
            return readOnly;
        }
        #endregion
    }
}
