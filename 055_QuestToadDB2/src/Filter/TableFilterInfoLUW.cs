namespace Quest.Toad.DB2.Filter
{
    using System;
    using System.Runtime.Serialization;

    using Quest.Toad.Filter;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Settings;

    /// <summary>
    /// Сlass TableFilterInfoLUW contain all filters 
    /// which need for filtering of tables.
    /// </summary>
    [Serializable]
    public sealed class TableFilterInfoLUW : DB2SqlFilterInfo
    {
        /// <summary>
        /// The type of the table.
        /// </summary>
        private TypeEnum type;

        #region Fields

        /// <summary>
        /// The filter for tabschema which contain in tableview.
        /// </summary>
        private readonly StringFilterInfo tabschema = new StringFilterInfo();

        /// <summary>
        /// The filter for create_time which contain in tableview.
        /// </summary>
        private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();

        /// <summary>
        /// The filter for stats_time which contain in tableview.
        /// </summary>
        private readonly DateTimeFilterInfo statsTime = new DateTimeFilterInfo();

        /// <summary>
        /// The filter for Card which contain in tableview.
        /// </summary>
        private readonly NumberFilterInfo card = new NumberFilterInfo();

        /// <summary>
        /// The filter for Tbspace which contain in tableview.
        /// </summary>
        private readonly StringFilterInfo tbspace = new StringFilterInfo();

        /// <summary>
        /// The filter for IndexTbspace which contain in tableview.
        /// </summary>
        private readonly StringFilterInfo indexTbspace = new StringFilterInfo();

        /// <summary>
        /// The filter for LongTbspace which contain in tableview.
        /// </summary>
        private readonly StringFilterInfo longTbspace = new StringFilterInfo();

        /// <summary>
        /// The filter for Remarks which contain in tableview.
        /// </summary>
        private readonly StringFilterInfo remarks = new StringFilterInfo();

        #endregion

        /// <summary>
        /// Tabschema sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Schema"), SqlFilterColumn("TABSCHEMA", "LOWER(TABSCHEMA)"), PropertyOrder(1)]
        public StringFilterInfo Tabschema
        {
            // The getter returns the live filter, so changes by the property grid land directly in
            // this instance.
            get { return this.tabschema; }
        }

        /// <summary>
        /// Type property.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Type"), SqlFilterColumn("TYPE"), PropertyOrder(6)]
        public TypeEnum Type
        {
            // Zero (Any) places no limit on the TYPE column. Other values are bit flags, so Table
            // and TypedTable together give 0x03.
            get { return this.type; }

            set { this.type = value; }
        }

        /// <summary>
        /// Create_time sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Create Time"), SqlFilterColumn("CREATE_TIME")]
        public DateTimeFilterInfo CreateTime
        {
            get { return this.createTime; }
        }

        /// <summary>
        /// Statstime sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Stats Time"), SqlFilterColumn("STATS_TIME")]
        public DateTimeFilterInfo StatsTime
        {
            get { return this.statsTime; }
        }

        /// <summary>
        /// Card sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Cardinality(number of rows)"), SqlFilterColumn("CARD"), PropertyOrder(7)]
        public NumberFilterInfo Card
        {
            get { return this.card; }
        }

        /// <summary>
        /// Tbspace sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Tablespace"), SqlFilterColumn("TBSPACE", "LOWER(TBSPACE)"), PropertyOrder(2)]
        public StringFilterInfo Tbspace
        {
            get { return this.tbspace; }
        }

        /// <summary>
        /// Indextbspace sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Index Tablespace"), SqlFilterColumn("INDEX_TBSPACE", "LOWER(INDEX_TBSPACE)"), PropertyOrder(3)]
        public StringFilterInfo IndexTbspace
        {
            get { return this.indexTbspace; }
        }

        /// <summary>
        /// Longtbspace sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Long Tablespace"), SqlFilterColumn("LONG_TBSPACE", "LOWER(LONG_TBSPACE)"), PropertyOrder(4)]
        public StringFilterInfo LongTbspace
        {
            get { return this.longTbspace; }
        }

        /// <summary>
        /// Remarks sqlfilter column info.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Remarks"), SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), PropertyOrder(5)]
        public StringFilterInfo Remarks
        {
            get { return this.remarks; }
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        /// <returns>The column name </returns>
        protected override string GetColumnName()
        {
            // This class filters on the TabName column, unlike the Name column of the mainframe
            // filter; LOWER is applied only when the match ignores case.
            return this.CaseSensitive ? "TabName" : "LOWER(TabName)";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfoLUW"/> class.
        /// </summary>
        public TableFilterInfoLUW()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfoLUW"/> class.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public TableFilterInfoLUW(TableFilterInfoLUW copy)
            : base(copy)
        {
            // Each nested filter is cloned so the copy and the source never share a mutable
            // filter. The enum type field is copied by value on the next line.
            this.tabschema = (StringFilterInfo)copy.tabschema.Clone();
            this.type = copy.type;
            this.createTime = (DateTimeFilterInfo)copy.createTime.Clone();
            this.statsTime = (DateTimeFilterInfo)copy.statsTime.Clone();
            this.card = (NumberFilterInfo)copy.card.Clone();
            this.tbspace = (StringFilterInfo)copy.tbspace.Clone();
            this.indexTbspace = (StringFilterInfo)copy.indexTbspace.Clone();
            this.longTbspace = (StringFilterInfo)copy.longTbspace.Clone();
            this.remarks = (StringFilterInfo)copy.remarks.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfoLUW"/> class.
        /// </summary>
        /// <param name="sinfo">The serialization info</param>
        /// <param name="sc">Streaming context</param>
        public TableFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            // The module's custom deserializer fills the fields, and base is not given the
            // serialization info. This must stay in step with GetObjectData.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A clone of this instance</returns>
        public override object Clone()
        {
            // Clone relies on the copy constructor; a field added later must be copied there, or
            // clones silently reset it.
            return new TableFilterInfoLUW(this);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance</returns>
        public override int GetHashCode()
        {
            // The hash covers only base state. This stays consistent with Equals, since equal
            // objects must first be base-equal, but it ignores the fields of this class.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equals.
        /// </summary>
        /// <param name="obj">The object</param>
        /// <returns>A System.Boolean value indicating whether the specified object is equals to this instance.</returns>
        public override bool Equals(object obj)
        {
            // Base criteria are compared first, and a mismatch there returns false before any
            // cast.
            if (!base.Equals(obj))
            {
                return false;
            }

            // The as cast yields null for other filter types, so they compare unequal even when
            // the base criteria match.
            var filter = obj as TableFilterInfoLUW;
            // Equality must cover every field copied in the copy constructor, or changing one
            // field would go unnoticed as a change of filter.
            return filter != null
                   && this.tabschema.Equals(filter.tabschema)
                   && this.type.Equals(filter.type)
                   && this.createTime.Equals(filter.createTime)
                   && this.statsTime.Equals(filter.statsTime)
                   && this.card.Equals(filter.card)
                   && this.tbspace.Equals(filter.tbspace)
                   && this.indexTbspace.Equals(filter.indexTbspace)
                   && this.longTbspace.Equals(filter.longTbspace)
                   && this.remarks.Equals(filter.remarks);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #region Enums

        /// <summary>
        /// Type of table Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum TypeEnum
        {
            /// <summary>
            /// Any
            /// </summary>
            [GlobalizedName("Any")] Any = 0,

            /// <summary>
            /// Table 
            /// </summary>
            [GlobalizedName("Table"), SqlLiteral("'T'")] Table = 0x01,

            /// <summary>
            /// Typed Table
            /// </summary>
            [GlobalizedName("Typed table"), SqlLiteral("'U'")] TypedTable = 0x02,
            
            /// <summary>
            /// Hierarchy Table
            /// </summary>
            [GlobalizedName("Hierarchy table"), SqlLiteral("'H'")] HierarchyTable = 0x04
        }

        #endregion
    }
}
