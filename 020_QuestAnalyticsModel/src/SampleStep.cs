/*
 * Draws up to SampleSize rows from a DataTable, choosing all rows, a random subset, or every K-th
 * row. The table path assigns DataSource, which caches the row count. SampleData then validates K
 * and dispatches to RandomSampling or SystematicSampling, which copy the chosen rows into an empty
 * table with the same columns. The row-wise path instead calls InitForRowWiseSampling once and
 * then SampleRow for each row in turn, keeping its own counters. The step is saved as three XML
 * attributes and compared by method, size and K on top of the base comparison.
 */
using System;
using FastData;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Data;

namespace Quest.Analytics.Model
{
    public class SampleStep : DataStep, ICloneable
    {

        #region Members

        /// <summary>
        /// Set only through the DataSource setter; assigning null leaves the previous count in
        /// place.
        /// </summary>
        protected int _populationCount;
        protected const double _probabilityFactor = 0.5;

        #endregion Members

        #region Properties

        private DataTable dataSource;
        public DataTable DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
                if (this.dataSource != null)
                {
                    // AcceptChanges marks every row unchanged. The count is cached here for
                    // Validate and the sampling loops, so rows added to the table afterwards are
                    // beyond their bounds.
                    this.dataSource.CaseSensitive = false;
                    this.dataSource.AcceptChanges();
                    _populationCount = this.dataSource.Rows.Count;
                }
            }
        }

        public SampleType SampleMethod;
        public int SampleSize;
        public int SampledDataCount;
        public int KValue = 0;
        /// <summary>
        /// True once the last sampling run reached SampleSize; random sampling can end with fewer
        /// rows.
        /// </summary>
        public bool SampleSizeFilled
        {
            get
            {
                return SampledDataCount >= SampleSize;
            }
        }

        #endregion Properties


        #region Sampling methods

       
        public DataTable SampleData(DataTable inputDataSource)
        {
            this.DataSource = inputDataSource;
            return SampleData();
        }

        public virtual DataTable SampleData()
        {
            Validate();
            DataTable sampledDataTable = null;
            switch (this.SampleMethod)
            {
                case SampleType.None:
                    // None hands back the source table itself, not a copy, and the AcceptChanges
                    // below then applies to that table.
                    sampledDataTable = this.DataSource;
                    break;
                case SampleType.Random:
                    sampledDataTable = RandomSampling();
                    break;
                case SampleType.Systematic:
                    sampledDataTable = SystematicSampling();
                    break;
            }
            sampledDataTable.AcceptChanges();
            return sampledDataTable;
        }

        /// <summary>
        /// SampledDataCount and the data source are not compared, so two steps that differ only in
        /// their last run's results count as equal.
        /// </summary>
        public override bool Compare(DataStep valStep, bool OnlyMD)
        {
            var step = valStep as SampleStep;

            if (step == null)
            {
                return false;
            }

            var isSameDataStep = base.Compare(valStep, OnlyMD);

            if (!isSameDataStep)
            {
                return false;
            }

            if (this.SampleMethod != step.SampleMethod)
            {
                return false;
            }

            if (this.SampleSize != step.SampleSize)
            {
                return false;
            }

            if (this.KValue != step.KValue)
            {
                return false;
            }

            return true;
        }

        private void Validate()
        {
            if (this.SampleMethod == SampleType.Systematic)
            {
                // Rejects a K below 1 as well as a K above the cached row count.
                if ((this.KValue <= 0) || (this.KValue > _populationCount))
                {
                    throw new InvalidOperationException("K-value for systematic sampling cannot be greater than population size.");
                }
            }
        }

        protected virtual DataTable SystematicSampling()
        {
            DataTable sampledDataTable = null;
            sampledDataTable = this.DataSource.Clone();
            this.SampledDataCount = 0;

            // Takes the 1-based rows K, 2K, 3K and so on. With 10 rows, K = 3 and SampleSize 5, it
            // loads rows 3, 6 and 9 (indexes 2, 5 and 8) and ends with SampledDataCount 3.
            int i = KValue;
            while (i <= _populationCount && (this.SampledDataCount < this.SampleSize))
            {
                sampledDataTable.LoadDataRow(this.DataSource.Rows[i - 1].ItemArray, true);
                this.SampledDataCount++;
                i += KValue;
            }
            return sampledDataTable;
        }

        protected virtual DataTable RandomSampling()
        {
            Random randomizer = new Random();
            DataTable sampledDataTable = null;
            sampledDataTable = this.DataSource.Clone();
            this.SampledDataCount = 0;

            // Rows are scanned in order, each kept with a chance of about one half, until
            // SampleSize rows are kept. For 100 rows and SampleSize 10, the sample usually comes
            // from roughly the first 20 rows, in source order.
            for (int i = 0; i < _populationCount && (this.SampledDataCount < this.SampleSize); i++)
            {
                // If sampled dice is more than 50, then the item is sampled
                if (randomizer.NextDouble() > _probabilityFactor)
                {
                    sampledDataTable.LoadDataRow(this.DataSource.Rows[i].ItemArray, true);
                    this.SampledDataCount++;
                }
            }
            return sampledDataTable;
        }

        /// <summary>
        /// State for the row-wise path only; InitForRowWiseSampling resets it.
        /// </summary>
        private Random _randomProbability;
        private int _currentRowCount;

        /// <summary>
        /// Call before sample row.  mandatory!
        /// </summary>
        public void InitForRowWiseSampling()
        {
            this.SampledDataCount = 0;
            this._currentRowCount = 0;
            this._randomProbability = new Random();
        }

        /// <summary>
        /// If this row should be sampled or not, based on methodology & sample size
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool SampleRow(DBRow row)
        {
            // With SampleType.None every row is sampled and counted.
            bool doSample = true;

            _currentRowCount++;
            if (this.SampleMethod == SampleType.Random)
            {
                doSample = (this.SampledDataCount < this.SampleSize) && (this._randomProbability.NextDouble() > _probabilityFactor);
            }
            else if (this.SampleMethod == SampleType.Systematic)
            {
                // The modulo picks rows K, 2K and so on as they arrive, matching
                // SystematicSampling. Validate is not run on this path, so KValue must already be
                // positive, since zero makes the modulo throw.
                doSample = (this.SampledDataCount < this.SampleSize) && (this._currentRowCount % this.KValue == 0);
            }

            if (doSample)
            {
                this.SampledDataCount++;
            }

            return doSample;
        }

        public bool DoSampling
        {
            get
            {
                return this.SampleMethod != SampleType.None;
            }
        }
        #endregion Sampling methods

        #region ICloneable Members

        object ICloneable.Clone()
        {
            //// the clone must not share the DataTable,
            //// hence we set it explicitly with null
            SampleStep cloneSampleStep = (SampleStep)this.MemberwiseClone();
            // The clone still shares the row-wise Random instance and copies the counters. Setting
            // DataSource to null here leaves the copied _populationCount as it was.
            cloneSampleStep.DataSource = null;
            return cloneSampleStep;
        }
        #endregion  ICloneable Members

        #region XML Serialization and Deserialization
        private const string XELE_SAMPLESTEP = "SampleStep";
        private const string XELE_SAMPLEMETHOD = "SampleMethod";
        private const string XELE_SAMPLESIZE = "SampleSize";
        private const string XELE_KVALUE = "KValue";

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleSampleStep = xDoc.CreateElement(XELE_SAMPLESTEP);
            xEleSampleStep.SetAttribute(XELE_SAMPLEMETHOD, this.SampleMethod.ToString());
            xEleSampleStep.SetAttribute(XELE_SAMPLESIZE, this.SampleSize.ToString());
            xEleSampleStep.SetAttribute(XELE_KVALUE, this.KValue.ToString());
            return xEleSampleStep;
        }

        public override void Load(XmlElement xEleSampleStep)
        {
            string strSampleMethod = xEleSampleStep.GetAttribute(XELE_SAMPLEMETHOD);
            // The method name is trimmed and parsed case-insensitively. SampleSize is required,
            // since an absent attribute yields an empty string that Convert.ToInt32 rejects.
            this.SampleMethod = (SampleType)System.Enum.Parse(typeof(SampleType), strSampleMethod.Trim(), true);
            this.SampleSize = Convert.ToInt32(xEleSampleStep.GetAttribute(XELE_SAMPLESIZE));
            string strKValue = xEleSampleStep.GetAttribute(XELE_KVALUE);
            // A missing KValue attribute leaves KValue at its current value, which is 0 for a new
            // step.
            if (!string.IsNullOrEmpty(strKValue))
            {
                this.KValue = Convert.ToInt32(strKValue);
            }
        }
        #endregion XML Serialization and Deserialization
    }
}
