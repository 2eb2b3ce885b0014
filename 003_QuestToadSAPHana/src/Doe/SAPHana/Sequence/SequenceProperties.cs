/*
 * Property-grid model for the parameters of a sequence. Each numeric setting is paired with a type
 * property that chooses between the default and a user value. The loading constructor reads a
 * SequenceTrl and infers those types by comparing the loaded values against the defaults for
 * ascending or descending sequences. PropertyFilter shows a numeric property only while its type
 * selects a user value. SequenceParameterSql turns the choices into START/RESTART, INCREMENT,
 * MAXVALUE, MINVALUE, CYCLE and CACHE clauses, and SequenceParameterError gathers range problems
 * as text lines.
 */
using System;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using System.ComponentModel;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.Doe;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    public class SequenceProperties : GlobalizedObject
    {
        /// <summary>
        /// Starts at the zero value of CycleTypeEnum, which SequenceParameterSql treats as "write
        /// no cycle clause".
        /// </summary>
        private CycleTypeEnum cycleType;
        private Int64 startNumber = 1;
        private Int64 minValue = 1;
        /// <summary>
        /// 4611686018427387903 is 2^62 − 1. It is the largest maximum that SequenceParameterError
        /// accepts, and the value the constructor reads as "no explicit maximum" for ascending
        /// sequences.
        /// </summary>
        private Int64 maxValue = 4611686018427387903;
        private Int64 incrementBy = 1;
        private Int32 cacheSize = 1;

        public SequenceProperties()
        {
        }

        /// <summary>
        /// Type properties are derived from the loaded values rather than stored, so a value equal
        /// to its default loads as DEFAULT or NoValue. For example, an increment of 1 gives
        /// IncrementByType DEFAULT, and 5 gives UserDefined.
        /// </summary>
        public SequenceProperties(SequenceTrl data)
        {
            startNumber = data.StartNumber;
            incrementBy = data.IncrementBy;
            IncrementByType = incrementBy == 1 ? StartIncTypeEnum.DEFAULT : StartIncTypeEnum.UserDefined;
            minValue = data.MinValue;
            maxValue = data.MaxValue;

            // Defaults depend on direction. An ascending sequence expects start 1, min 1 and max
            // 2^62 − 1. Otherwise (an increment of 0 included) the expected values are start −1,
            // min −2^62 and max −1. For example, increment −2, start −1, min −100 and max −1 load
            // as start DEFAULT, min UserValue and max NoValue.
            if (incrementBy > 0)
            {
                StartNumberType = startNumber == 1 ? StartIncTypeEnum.DEFAULT : StartIncTypeEnum.UserDefined;
                if (minValue == 1)
                {
                    MinValueType = ValueEnum.NoValue;
                }
                else
                {
                    MinValueType = ValueEnum.UserValue;
                }

                if (maxValue == 4611686018427387903)
                {
                    MaxValueType = ValueEnum.NoValue;
                }
                else
                {
                    MaxValueType = ValueEnum.UserValue;
                }
            }
            else
            {
                StartNumberType = startNumber == -1 ? StartIncTypeEnum.DEFAULT : StartIncTypeEnum.UserDefined;
                if (minValue == -4611686018427387904)
                {
                    MinValueType = ValueEnum.NoValue;
                }
                else
                {
                    MinValueType = ValueEnum.UserValue;
                }

                if (maxValue == -1)
                {
                    MaxValueType = ValueEnum.NoValue;
                }
                else
                {
                    MaxValueType = ValueEnum.UserValue;
                }
            }

            // Only the cycle flag is taken from the data. A loaded sequence therefore always has
            // CYCLE or NOCYCLE, and never the zero value that suppresses the clause.
            cycleType = data.IsCycled ? CycleTypeEnum.CYCLE : CycleTypeEnum.NOCYCLE; 
            cacheSize = data.CacheSize;
            // Cache size 1 is treated like the default: it maps to NoValue, and any other size
            // maps to UserValue.
            CacheSizeType = cacheSize == 1 ? ValueEnum.NoValue : ValueEnum.UserValue;

        }

        /// <summary>
        /// 是否更改
        /// </summary>
        [Browsable(false)]
        public bool IsAlter { get; set; }

        /// <summary>
        /// 开始数的类型
        /// </summary>
        [GlobalizedName("Start Number"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(0), PropertyChange(true)]
        public StartIncTypeEnum StartNumberType { get; set; }

        /// <summary>
        /// 开始数
        /// </summary>
        [GlobalizedName("User defined Start Number"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(1), GlobalizedDescription("The start number of the sequence.")]
        public Int64 StartNumber
        {
            get { return startNumber; }
            set
            {
                // The equality check means assigning the current value again raises no
                // OnPropertiesUpdated.
                if (startNumber != value)
                {
                    startNumber = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// 增长数的类型
        /// </summary>
        [GlobalizedName("Increment By"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(2), PropertyChange(true)]
        public StartIncTypeEnum IncrementByType { get; set; }

        /// <summary>
        /// 增长数
        /// </summary>
        [GlobalizedName("User defined Increment By"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(3), GlobalizedDescription("The increment value of the sequence.")]
        public Int64 IncrementBy
        {
            get { return incrementBy; }
            set
            {
                // As with StartNumber, only a real change notifies. The direction-based defaults
                // are not recomputed when the increment's sign changes.
                if (incrementBy != value)
                {
                    incrementBy = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// 最大数类型
        /// </summary>
        [GlobalizedName("Max Value"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(4), GlobalizedDescription("The max value of the sequence."), PropertyChange(true)]
        public ValueEnum MaxValueType { get; set; }

        /// <summary>
        /// 最大数
        /// </summary>
        [GlobalizedName("User defined Max Value"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(5), GlobalizedDescription("The max value of the sequence.")]
        public Int64 MaxValue
        {
            get { return maxValue; }
            set
            {
                if (maxValue != value)
                {
                    maxValue = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// 最小数类型
        /// </summary>
        [GlobalizedName("Min Value"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(6), GlobalizedDescription("The max value of the sequence."), PropertyChange(true)]
        public ValueEnum MinValueType { get; set; }

        /// <summary>
        /// 最小数
        /// </summary>
        [GlobalizedName("User defined Min Value"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(7), GlobalizedDescription("The min value of the sequence.")]
        public Int64 MinValue
        {
            get { return minValue; }
            set
            {
                if (minValue != value)
                {
                    minValue = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// 循环数字类型
        /// </summary>
        [GlobalizedName("Cycle Type"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(8), GlobalizedDescription("Is enable sequence cycled.")]
        public CycleTypeEnum CycleType
        {
            get { return cycleType; }
            set
            {
                if (cycleType != value)
                {
                    cycleType = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// 缓存大小类型
        /// </summary>
        [GlobalizedName("Cache Size"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(9), GlobalizedDescription("The max value of the sequence."), PropertyChange(true)]
        public ValueEnum CacheSizeType { get; set; }

        /// <summary>
        /// 缓存大小
        /// </summary>
        [GlobalizedName("User defined Cache Size"), GlobalizedCategory(" Sequence Parameter"), PropertyOrder(10), GlobalizedDescription("The cache size of the sequence.")]
        public Int32 CacheSize {
            get { return cacheSize; }
            set
            {
                if (cacheSize != value)
                {
                    cacheSize = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// A clause is written only when its type differs from DEFAULT or from the enum's zero
        /// value. IsAlter switches START WITH to RESTART WITH. For example, StartNumberType
        /// UserDefined with 5, IsAlter true, MaxValueType UserValue with 100 and everything else at
        /// zero gives "RESTART WITH 5" and "MAXVALUE 100" on separate lines.
        /// </summary>
        [Browsable(false)]
        public String SequenceParameterSql
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                if (StartNumberType != StartIncTypeEnum.DEFAULT)
                {
                    sb.AppendFormat(IsAlter ? "RESTART WITH {0}\n" : "START WITH {0}\n", startNumber);
                }

                if (IncrementByType != StartIncTypeEnum.DEFAULT)
                {
                    sb.AppendFormat("INCREMENT BY {0}\n", incrementBy);
                }

                // default(ValueEnum) is the enum's zero member, which writes nothing. The other
                // non-user member writes "NO MAXVALUE". Reordering ValueEnum therefore changes
                // which choice stays silent, and the same applies to the min and cache clauses
                // below.
                if (MaxValueType != default(ValueEnum))
                {
                    sb.AppendLine(MaxValueType == ValueEnum.UserValue ? String.Format("MAXVALUE {0}", maxValue) : "NO MAXVALUE");
                }

                if (MinValueType != default(ValueEnum))
                {
                    sb.AppendLine(MinValueType == ValueEnum.UserValue ? String.Format("MINVALUE {0}", minValue) : "NO MINVALUE");
                }

                // The field is tested directly. Since the loading constructor always sets CYCLE or
                // NOCYCLE, loaded sequences always emit one of the two cycle clauses.
                if (cycleType != default(CycleTypeEnum))
                {
                    sb.AppendLine(cycleType == CycleTypeEnum.CYCLE ? "CYCLE" : "NO CYCLE");
                }

                if (CacheSizeType != default(ValueEnum))
                {
                    sb.AppendLine(CacheSizeType == ValueEnum.UserValue ? String.Format("CACHE {0}", cacheSize) : "NO CACHE");
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string when nothing fails, otherwise one line per failed check. The
        /// checks read the raw fields whatever the type properties say, so a hidden value can still
        /// produce an error.
        /// </summary>
        [Browsable(false)]
        public String SequenceParameterError
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (incrementBy == 0)
                {
                    sb.AppendLine("Increment value can not equals zero.");
                }

                // Because maxValue is an Int64, values above the limit can be entered.
                // 4611686018427387904 (2^62) fails, while 4611686018427387903 passes.
                if (maxValue > 4611686018427387903)
                {
                    sb.AppendLine("Max value should not be greater than 4611686018427387903.");
                }

                // Zero and anything over 3000 are the only cache sizes rejected here. For example,
                // 3000 passes and 3001 adds a line.
                if (cacheSize == 0)
                {
                    sb.AppendLine("Cache size can not equals zero.");
                }

                if (cacheSize > 3000)
                {
                    sb.AppendLine("Cache size should not be greater than 3000");
                }

                return sb.ToString();
            }
        }
        
        /// <summary>
        /// Each numeric property is kept only while its paired type selects the user option. For
        /// example, MaxValue appears when MaxValueType is UserValue. Every other property,
        /// including the type properties, goes to the base filter.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "StartNumber":
                    return StartNumberType == StartIncTypeEnum.UserDefined;

                case "IncrementBy":
                    return IncrementByType == StartIncTypeEnum.UserDefined;

                case "MaxValue":
                    return MaxValueType == ValueEnum.UserValue;

                case "MinValue":
                    return MinValueType == ValueEnum.UserValue;

                case "CacheSize":
                    return CacheSizeType == ValueEnum.UserValue;
            }

            // Names not listed above, such as CycleType and the type properties themselves, are
            // left to the base class's decision.
            return base.PropertyFilter(oProp);
        }
    }
}
