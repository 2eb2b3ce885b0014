/*
 * Describes the filter for an Oracle sequence list, binding each property to a sequence column
 * through SqlFilterColumn and grouping the properties into Sequence, Flags and Current categories.
 * Numeric conditions are nested NumberFilterInfo objects with no setter, while the cycle and order
 * flags are enums whose members carry the 'N' and 'Y' literals. The copy constructor, Clone and
 * Equals walk the same fields, so a new field must be handled in all three.
 */
using System;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using System.Runtime.Serialization;
using Quest.Toad.Settings;


namespace Quest.Toad.Oracle.Filter
{
    [Serializable,
    ]
    public sealed class SequenceFilterInfo : SqlFilterInfo
    {
        /// <summary>
        /// No and Yes are separate bits, so both can be set together, giving 3, while Any (0) sets
        /// neither.
        /// </summary>
        [Flags, Serializable,]
        public enum CycleFlagEnum : int
        {
            [GlobalizedName("Any"),]
            Any = 0,

            [GlobalizedName("No"), SqlLiteral("'N'"), ]
            No = 1 << 0,

            [GlobalizedName("Description for Y"), SqlLiteral("'Y'"), ]
            Yes = 1 << 1
        }

        [Flags, Serializable,]
        public enum OrderFlagEnum : int
        {
            [GlobalizedName("Any"),]
            Any = 0,

            [GlobalizedName("No"), SqlLiteral("'N'"),]
            No = 1 << 0,

            [GlobalizedName("Yes"), SqlLiteral("'Y'"),]
            Yes = 1 << 1
        }


        /// <summary>
        /// Created by the initializer, so it exists before anything else touches it; callers change
        /// it through the getter, since there is no setter.
        /// </summary>
        private NumberFilterInfo minValue = new NumberFilterInfo();

        [GlobalizedName("Min Value"), SqlFilterColumn("MIN_VALUE"), GlobalizedCategory("Sequence"),]
        public NumberFilterInfo MinValue
        {
            get { return minValue; }
        }


        private NumberFilterInfo maxValue = new NumberFilterInfo();

        [GlobalizedName("Max Value"), SqlFilterColumn("MAX_VALUE"), GlobalizedCategory("Sequence"),]
        public NumberFilterInfo MaxValue
        {
            get { return maxValue; }
        }

        private NumberFilterInfo incrementBy = new NumberFilterInfo();

        [GlobalizedName("Increment By"), SqlFilterColumn("INCREMENT_BY"), GlobalizedCategory("Sequence"),]
        public NumberFilterInfo IncrementBy
        {
            get { return incrementBy; }
        }


        /// <summary>
        /// Zero is Any, so a new filter places no restriction on the cycle flag.
        /// </summary>
        private CycleFlagEnum cycleFlag = 0;

        [GlobalizedName("Cycle Flag"), SqlFilterColumn("CYCLE_FLAG"), GlobalizedCategory("Flags"),]
        public CycleFlagEnum CycleFlag
        {
            get { return cycleFlag; }
            set { cycleFlag = value; }
        }


        private OrderFlagEnum orderFlag = 0;

        [GlobalizedName("Order Flag"), SqlFilterColumn("ORDER_FLAG"), GlobalizedCategory("Flags"),]
        public OrderFlagEnum OrderFlag
        {
            get { return orderFlag; }
            set { orderFlag = value; }
        }


        private NumberFilterInfo cacheSize = new NumberFilterInfo();

        [GlobalizedName("Cache Size"), SqlFilterColumn("CACHE_SIZE"), GlobalizedCategory("Current"),]
        public NumberFilterInfo CacheSize
        {
            get { return cacheSize; }
        }


        private NumberFilterInfo lastNumber = new NumberFilterInfo();

        [GlobalizedName("Last Number"), SqlFilterColumn("LAST_NUMBER"), GlobalizedCategory("Current"),]
        public NumberFilterInfo LastNumber
        {
            get { return lastNumber; }
        }


        #region SqlFilterInfo Members

        /// <summary>
        /// Without CaseSensitive the name column is wrapped in LOWER, so 'ORDERS_SEQ' and
        /// 'orders_seq' read the same.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive) return "sequence_name";
            else return "LOWER(sequence_name)";
        }

        #endregion

        #region Constructors

        public SequenceFilterInfo()
        {
        }

        /// <summary>
        /// Flags are copied by value; each NumberFilterInfo is replaced by its Clone result rather
        /// than shared with the source.
        /// </summary>
        public SequenceFilterInfo(SequenceFilterInfo copy)
            : base(copy)
        {
            minValue = (NumberFilterInfo)copy.minValue.Clone();
            maxValue = (NumberFilterInfo)copy.maxValue.Clone();
            incrementBy = (NumberFilterInfo)copy.incrementBy.Clone();
            cycleFlag = copy.cycleFlag;
            orderFlag = copy.orderFlag;
            cacheSize = (NumberFilterInfo)copy.cacheSize.Clone();
            lastNumber = (NumberFilterInfo)copy.lastNumber.Clone();
        }

        /// <summary>
        /// The base parameterless constructor and the field initializers run before
        /// CustomDeserializer fills the fields from sinfo.
        /// </summary>
        public SequenceFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #endregion

        #region Public Methods

        public override object Clone()
        {
            return new SequenceFilterInfo(this);
        }

        /// <summary>
        /// Only the base hash is used. Equals demands base equality first, so the hash stays
        /// consistent with it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // After the base check, the as cast rejects other types, and each field declared here
            // is compared in turn.
            if (!base.Equals(obj)) return false;

            var that = obj as SequenceFilterInfo;
            return (that != null)
                   && minValue.Equals(that.minValue)
                   && maxValue.Equals(that.maxValue)
                   && incrementBy.Equals(that.incrementBy)
                   && cycleFlag.Equals(that.cycleFlag)
                   && orderFlag.Equals(that.orderFlag)
                   && cacheSize.Equals(that.cacheSize)
                   && lastNumber.Equals(that.lastNumber);
        }

        #endregion
    }
}
