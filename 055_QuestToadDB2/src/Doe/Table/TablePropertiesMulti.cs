/*
 * Holds one set of table property values that are edited together for several DB2 tables in a
 * property grid. A null value (shown as "<Unchanged>"), or the Unchanged string for the comment,
 * means that property is left alone. The hidden counters TableCount, RCCount and DCChangeCount are
 * set from outside and feed ForceReadOnly, which locks properties that cannot apply to the current
 * selection. PropertyFilter hides whichever compression property does not match the connection's
 * major version. The connection must be set before the grid asks PropertyFilter about either
 * compression property. Clone copies the edited values only.
 */
using static Quest.Toad.DB2.Constants;
using Quest.Toad.DB2.Common;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using DorleRia.Schema.Common;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Table
{
    public sealed class TablePropertiesMulti : GlobalizedObject, ICloneable
    {
        private IConnection m_connection;
        private LuwTableProperties.DataCaptureEnum? m_dataCapture;
        private LocksizeEnum? m_locksize;
        private MultiTrueFalseEnum? m_isIncludeLongvarColumns;
        private MultiTrueFalseEnum? m_isValueCompression;
        private MultiTrueFalseEnum? m_isDataCompression;
        private CNS2Table_UDB.RowCompressionModeInd? _rowCompressionMode;
        private MultiTrueFalseEnum? m_isRestrictOnDrop;
        private MultiTrueFalseEnum? m_volatile;
        /// <summary>
        /// Read only in ForceReadOnly: when DataCapture is left unchanged, a positive count keeps
        /// IsIncludeLongvarColumns editable.
        /// </summary>
        private int m_DCChangeCount;
        /// <summary>
        /// Compared against m_TableCount in ForceReadOnly; once it reaches or exceeds the table
        /// count, IsDataCompression and PercentFree become read-only.
        /// </summary>
        private int m_RCCount;
        private int? m_pctfree;
        private int m_TableCount;
        /// <summary>
        /// Starts as GlobalString.Unchanged rather than null, so a new instance carries no comment
        /// change until a value is entered.
        /// </summary>
        private string m_comment = GlobalString.Unchanged;

        #region Constructor
        public TablePropertiesMulti()
            : base()
        {
        }

        public TablePropertiesMulti(IConnection connection)
        {
            this.m_connection = connection;
        }
        #endregion

        #region Non visible Properties

        [Browsable(false)]
        public IConnection Connection
        {
            get
            {
                return this.m_connection;
            }
            set
            {
                this.m_connection = value;
            }
        }

        [Browsable(false)]
        public int DCChangeCount
        {
            get
            {
                return this.m_DCChangeCount;
            }
            set
            {
                this.m_DCChangeCount = value;
            }
        }

        [Browsable(false)]
        public int RCCount
        {
            get
            {
                return this.m_RCCount;
            }
            set
            {
                this.m_RCCount = value;
            }
        }

        [Browsable(false)]
        public int TableCount
        {
            get
            {
                return this.m_TableCount;
            }
            set
            {
                this.m_TableCount = value;
            }
        }
        #endregion

        #region General Category

        /// <summary>
        /// PropertyChange(true) is set only on this property; IsIncludeLongvarColumns reads this
        /// value in ForceReadOnly to decide whether it can be edited.
        /// </summary>
        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Data capture")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public LuwTableProperties.DataCaptureEnum? DataCapture
        {
            get
            {
                return this.m_dataCapture;
            }
            set
            {
                this.m_dataCapture = value;
            }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Include longvar columns")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(2)]
        public MultiTrueFalseEnum? IsIncludeLongvarColumns
        {
            get
            {
                return this.m_isIncludeLongvarColumns;
            }
            set
            {
                this.m_isIncludeLongvarColumns = value;
            }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Restrict on drop")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(3)]
        public MultiTrueFalseEnum? IsRestrictOnDrop
        {
            get
            {
                return this.m_isRestrictOnDrop;
            }
            set
            {
                this.m_isRestrictOnDrop = value;
            }
        }

        /// <summary>
        /// Has no GlobalizedNullAs attribute; the unchanged state is carried by the
        /// GlobalString.Unchanged value instead of by null.
        /// </summary>
        [GlobalizedName("Comment")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(4)]
        public string Comment
        {
            get
            {
                return this.m_comment;
            }
            set
            {
                // Null and empty both revert to the Unchanged marker, so clearing the text in the
                // grid means no comment change rather than an empty comment.
                if (string.IsNullOrEmpty(value))
                    this.m_comment = GlobalString.Unchanged;
                else
                    this.m_comment = value;
            }
        }

        /// <summary>
        /// Null means unchanged; ForceReadOnly locks this property when TableCount is less than or
        /// equal to RCCount.
        /// </summary>
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Percent free")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(5)]
        public int? PercentFree
        {
            get
            {
                return this.m_pctfree;
            }
            set
            {
                this.m_pctfree = value;
            }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Locksize")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(6)]
        public LocksizeEnum? Locksize
        {
            get
            {
                return this.m_locksize;
            }
            set
            {
                this.m_locksize = value;
            }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Volatile")]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [PropertyOrder(7)]
        public MultiTrueFalseEnum? IsVolatile
        {
            get
            {
                return this.m_volatile;
            }
            set
            {
                this.m_volatile = value;
            }
        }

        #endregion

        #region Compression Category

        /// <summary>
        /// The single tab after the leading space sorts this category after General, whose name has
        /// four tabs, when category names are compared ordinally.
        /// </summary>
        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Compress values")]
        [GlobalizedCategory(" \tCompression")]
        public MultiTrueFalseEnum? IsValueCompression
        {
            get
            {
                return this.m_isValueCompression;
            }
            set
            {
                this.m_isValueCompression = value;
            }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Compress rows")]
        [GlobalizedCategory(" \tCompression")]
        public MultiTrueFalseEnum? IsDataCompression
        {
            get
            {
                return this.m_isDataCompression;
            }
            set
            {
                this.m_isDataCompression = value;
            }
        }

        /// <summary>
        /// Shares the display name "Compress rows" with IsDataCompression. PropertyFilter shows
        /// IsDataCompression only for major version 9 and this property only for version 10 and
        /// above, so at most one of them appears.
        /// </summary>
        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedNullAs("<Unchanged>")]
        [GlobalizedName("Compress rows")]
        [GlobalizedCategory(" \tCompression")]
        public CNS2Table_UDB.RowCompressionModeInd? RowCompressionMode {
            get {
                return this._rowCompressionMode;
            }
            set {
                this._rowCompressionMode = value;
            }
        }

        #endregion

        #region Property control

        /// <summary>
        /// Returns true to lock a property in the grid; any property not named below is never
        /// forced read-only here.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case ("IsIncludeLongvarColumns"):
                    // A chosen data capture value decides on its own: None locks the longvar
                    // option, while Changes or any other value unlocks it.
                    if (this.m_dataCapture.HasValue)
                    {
                        if (this.m_dataCapture == LuwTableProperties.DataCaptureEnum.Changes)
                            return false;
                        if (this.m_dataCapture == LuwTableProperties.DataCaptureEnum.None)
                            return true;
                        return false;
                    }
                    else
                    {
                        // With data capture left unchanged, the option stays editable only if
                        // DCChangeCount is positive; for example, a count of 2 unlocks it, and 0
                        // falls through to read-only.
                        if (this.m_DCChangeCount > 0)
                            return false;
                    }
                    return true;
                case ("IsDataCompression"):
                case ("PercentFree"):
                    // Locks both properties once RCCount is at least TableCount. For example, 3
                    // tables with RCCount 3 gives read-only and RCCount 2 gives editable. With 0
                    // tables and 0 counted, the properties are also read-only.
                    if (this.m_TableCount <= this.m_RCCount)
                        return true;
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Returns false to hide a property; every property except the two handled below is always
        /// shown.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case ("IsDataCompression"):
                    // Major version 9 is the only one that keeps IsDataCompression: 8 is hidden by
                    // the first test, and 10 or later by the second.
                    if (m_connection.Version.Major < 9)
                        {return false;}
                    else if (m_connection.Version.Major >= 10)
                        return false;
                    break;
                case "RowCompressionMode":
                    // Shown only from major version 10, where it takes the place of
                    // IsDataCompression.
                    if (m_connection.Version.Major < 10)
                       {return false;}
                            break;
            }
            return true;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies only the editable values. The connection and the counts
        /// are not copied, so a clone keeps the default connection of the parameterless constructor
        /// and zero counts.
        /// </summary>
        public object Clone()
        {
            TablePropertiesMulti tableProps = new TablePropertiesMulti();

            // Null fields copy as null, so unchanged properties stay unchanged in the clone.
            tableProps.m_dataCapture = this.m_dataCapture;
            tableProps.m_locksize = this.m_locksize;
            tableProps.m_isIncludeLongvarColumns = this.m_isIncludeLongvarColumns;
            tableProps.m_isValueCompression = this.m_isValueCompression;
            tableProps.m_isDataCompression = this.m_isDataCompression;            
            tableProps._rowCompressionMode = this._rowCompressionMode;
            tableProps.m_isRestrictOnDrop = this.m_isRestrictOnDrop;
            tableProps.m_volatile = this.m_volatile;
            tableProps.m_pctfree = this.m_pctfree;
            tableProps.m_comment = this.m_comment;

            return tableProps;
        }
        #endregion
    }
}
