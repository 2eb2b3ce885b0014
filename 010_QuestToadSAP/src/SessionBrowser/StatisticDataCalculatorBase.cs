/*
 * Holds one named statistic. Each UpdateDatasource call hands the raw table to a logic calculator
 * looked up by the concrete type, stores the value it returns, and appends a (time, value) row to
 * a chart table. Storing a value also widens the running minimum and maximum, while the average
 * comes straight from the logic calculator. Subclasses supply Category and may change the display
 * suffix and the time used for reading. Only the caption, description and visibility are
 * binary-serialized.
 */
using System;
using Quest.FastData;
using System.Collections.Generic;
using System.Drawing;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public abstract class StatisticDataCalculatorBase : IStatisticDataCalculator
    {

        /// <summary>
        /// -1 marks "no reading yet", so the first value always becomes the minimum. A genuine
        /// reading of -1 looks the same as this marker. After binary deserialization the
        /// constructor does not run, so this field comes back as 0.
        /// </summary>
        [NonSerialized]
        private float minimumData = -1;

        [NonSerialized]
        private float currentData;
        /// <summary>
        /// Starts at 0 and only grows, so it stays at 0 if every reading is negative.
        /// </summary>
        [NonSerialized]
        private float maximumData;
        [NonSerialized]
        private float scale;

        private string description = string.Empty;
        private string caption = string.Empty;
        private bool visible;

        /// <summary>
        /// Created on the first UpdateDatasource call; ChartDatasource returns null until then.
        /// </summary>
        [NonSerialized]
        private FastTable _chartDatasource;


        public StatisticDataCalculatorBase(string caption, string description)
        {
            this.caption = caption;
            this.description = description;
        }

        public abstract string Category { get; }


        public FastTable ChartDatasource
        {
            get { return _chartDatasource; }
        }

        /// <summary>
        /// Asked of the color manager by Caption on every read, so changing Caption changes the
        /// lookup key.
        /// </summary>
        public Color ChartColor
        {
            get { return StatisticDataCalculator.ChartColorManager.Instance.GetColor(Caption); }
        }



        public float CurrentStatisticData
        {
            get
            {
                return currentData;
            }
            // Trace from a fresh object (minimum -1, maximum 0): setting 5 gives min 5 and max 5;
            // then 3 gives min 3; then 7 gives max 7. The current value is stored last in every
            // case.
            set
            {
                if (value > maximumData)
                {
                    maximumData = value;
                }

                if (value < minimumData || minimumData == -1)
                {
                    minimumData = value;
                }

                currentData = value;
            }
        }

        public float AverageStatisticData
        {
            get
            {
                // The average comes from the logic calculator for this concrete type, not from the
                // values held in this object.
                ICurrentDataLogicCalculator logicCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(GetType());

                float average = logicCalculator.AverageStatisticData;

                return average;
            }
        }

        public float MinimumStatisticData
        {
            get
            {
                return minimumData;
            }
            // Overwrites the value without checks; setting -1 restores the marker, so the next
            // reading becomes the minimum.
            set
            {
                minimumData = value;
            }
        }

        public float MaximumStatisticData
        {
            get
            {
                return maximumData;
            }
            set
            {
                maximumData = value;
            }
        }




        public float Scale
        {

            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Appended to all four f2 strings; the empty default gives plain text such as "3.00".
        /// </summary>
        protected virtual string DisSuffix
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string CurrentStatisticDataDis
        {
            get
            {
                return CurrentStatisticData.ToString("f2") + DisSuffix;
            }
        }

        public virtual string AverageStatisticDataDis
        {
            get
            {
                return AverageStatisticData.ToString("f2") + DisSuffix;
            }
        }

        public virtual string MinimumStatisticDataDis
        {
            get
            {
                return MinimumStatisticData.ToString("f2") + DisSuffix;
            }
        }

        public virtual string MaximumStatisticDataDis
        {
            get
            {
                return MaximumStatisticData.ToString("f2") + DisSuffix;
            }
        }


        /// <summary>
        /// Builds a new three-level path on each read, for example "IQ Statistics", "Cache
        /// Statistics", "Main Cache Hits - Number of main cache hits per second.".
        /// </summary>
        public virtual List<string> ParentFolder
        {
            get
            {
                List<string> v = new List<string>();
                v.Add("IQ Statistics");
                v.Add(Category);
                v.Add(Caption + " - " + Description);
                return v;
            }
        }

        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }


        /// <summary>
        /// The logic calculator must take in the new table before its value is read, so the value
        /// reflects this table. The value then goes through the CurrentStatisticData setter,
        /// updating the minimum and maximum. The same time value becomes the chart row's x, and the
        /// table gains one row per call.
        /// </summary>
        public void UpdateDatasource(DateTime now, FastTable table)
        {
            ICurrentDataLogicCalculator logicCalculator = LogicCalculatorManager.Instance.GetCurrentDataLogicCalculator(GetType());

            logicCalculator.UpdateDataSource(table);

            // Time-relative statistics are read at the sample time; the others pass
            // DateTime.MaxValue.
            if (IsTimeRelative)
            {
                this.CurrentStatisticData = logicCalculator.CurrentStatisticVal(now);
            }
            else
            {
                this.CurrentStatisticData = logicCalculator.CurrentStatisticVal(DateTime.MaxValue);
            }

            if (this._chartDatasource == null)
            {
                var columnX = new FastColumn("x", typeof(DateTime));
                var columnY = new FastColumn("y", typeof(float));

                this._chartDatasource = new FastTable();
                this._chartDatasource.Columns.AddRange(new FastColumn[] { columnX, columnY });
            }

            this._chartDatasource.AddRow(new object[] { now, this.CurrentStatisticData });
        }

        /// <summary>
        /// Subclasses return false for point-in-time values such as sizes, counts and percentages.
        /// </summary>
        protected virtual bool IsTimeRelative
        {
            get
            {
                return true;
            }
        }
    }
}
