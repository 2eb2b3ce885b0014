/*
 * Holds the statistics options of a DB2 for z/OS REORG command. It extends the RUNSTATS option set
 * with a collect-statistics switch, correlation settings (keycard, number of columns, count) and
 * histogram settings. The constructor sets the connection, turns statistics on and selects default
 * correlation values. It then copies the catalog-update, history, report and rollup choices from
 * the global REORG settings. PropertyFilter combines its own name-based rules, which depend on
 * ReorgMode, PerformStatistics, the server version and the correlation type, with the base class
 * filter, and accepts a property only when both return true.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Reorg
{
    public sealed class ReorgCOStatisticsZOS : RunstatsCmdPropZOS
    {

        private ReorgSettingsZOS m_settings;
        private bool m_dostats;

        /// <summary>
        /// Maps each StatisticsOptions value to the matching StatsUpdateHistoryEnum value. A value
        /// outside the four cases leaves Update or History unchanged, and each call rereads the
        /// DB2Settings singleton.
        /// </summary>
        private void LoadSettings()
        {
            m_settings = DB2Settings.Instance.ZOSSettings.ReorgSettingsZOS;
            switch (m_settings.CatalogStatistics)
            {
                case StatisticsOptions.All:
                    Update = StatsUpdateHistoryEnum.All;
                    break;
                case StatisticsOptions.Space:
                    Update = StatsUpdateHistoryEnum.Space;
                    break;
                case StatisticsOptions.Accesspath:
                    Update = StatsUpdateHistoryEnum.AccessPath;
                    break;
                case StatisticsOptions.None:
                    Update = StatsUpdateHistoryEnum.None;
                    break;
            }
            switch (m_settings.HistoryStatistics)
            {
                case StatisticsOptions.All:
                    History = StatsUpdateHistoryEnum.All;
                    break;
                case StatisticsOptions.Space:
                    History = StatsUpdateHistoryEnum.Space;
                    break;
                case StatisticsOptions.Accesspath:
                    History = StatsUpdateHistoryEnum.AccessPath;
                    break;
                case StatisticsOptions.None:
                    History = StatsUpdateHistoryEnum.None;
                    break;
            }

            Report = m_settings.GenerateReport;
            ForceRollup = m_settings.ForceRollup;

        }

        /// <summary>
        /// LoadSettings runs last, so the stored REORG settings decide Update, History, Report and
        /// ForceRollup, replacing values assigned earlier.
        /// </summary>
        public ReorgCOStatisticsZOS(IConnection _conn) : base()
        {
            Connection = _conn;

            StatsMode = false;
            m_dostats = true;
            DefaultValues = true;
            LoadSettings();

        }

        #region Criteria

        [GlobalizedCategory("Command Options"), GlobalizedName("Collect statistics"), PropertyOrder(1), PropertyChangeAttribute(true)]
        public bool PerformStatistics
        {
            get { return m_dostats; }
            // The setter keeps the local flag and the inherited PerformStats equal, while the
            // constructor assigns only the local flag.
            set { m_dostats = value;
                PerformStats = value;
            }
        }
        #endregion

        #region correl profile
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Keycard"), PropertyOrder(1)]
        public bool KeyCard { get; set; }

        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Use default values"), PropertyChange(true), PropertyOrder(2)]
        public bool DefaultValues { get; set; } 
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Statistics collection type"), PropertyChange(true), PropertyOrder(2)]
        public UtilityCommonEnums.UtilityCorrelationStatsEnum DefaultValuesV11 { get; set; }

        /// <summary>
        /// The starting values are one column and a count of 10. They apply once default
        /// correlation values are off or the Frequent type is chosen.
        /// </summary>
        private short  m_numcols = 1;
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Number of index columns"), PropertyOrder(3)]
        public short Numcols
        {
            get { return m_numcols; }
            set { m_numcols = value; }
        }

        private short m_count = 10;
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Count"), PropertyOrder(4)]
        public short Count
        {
            get { return m_count; }
            set { m_count = value; }
        }

        #endregion

        #region Histogram Stats
        /// <summary>
        /// The histogram starting values are default values on, one column and 100 quantiles. The
        /// column and quantile fields apply only while HistStatsDefault is false.
        /// </summary>
        private bool h_default = true;
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Default values for histogram"), PropertyChange(true), PropertyOrder(7)]
        public bool HistStatsDefault
        {
            get { return h_default; }
            set { h_default = value; }
        }

        private short h_numcols = 1;
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Number of index columns"), PropertyOrder(8)]
        public short HistNumCols
        {
            get { return h_numcols; }
            set { h_numcols = value; }
        }

        private short h_quantiles = 100;
        [GlobalizedCategory("Correlation Statistics Specification"), GlobalizedName("Number of quantiles"), PropertyOrder(9)]
        public short HistNumQuantiles
        {
            get { return h_quantiles; }
            set { h_quantiles = value; }
        }
        #endregion

        #region PropertyFilter

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Both this class's rule and the base filter must return true.
            return PropertyFilter(oProp.Name) && base.PropertyFilter(oProp);
        }

        private bool PropertyFilter(string name)
        {
            // True only for a non-null connection whose major version is at least 11, so a null
            // connection counts as earlier than 11.
            bool isVersion11 = !(Connection == null || Connection.Version.Major < 11);

            switch (name)
            {
                // Collect statistics
                case "KeyCard":
                    return PerformStatistics && ReorgMode == ReorgModeEnum.Index;
                case "DefaultValues":
                    // Exactly one of DefaultValues and DefaultValuesV11 applies, chosen by
                    // version, and both need an index reorg with statistics on.
                    return ReorgMode == ReorgModeEnum.Index && PerformStatistics && !isVersion11;
                case "DefaultValuesV11":
                    return ReorgMode == ReorgModeEnum.Index && PerformStatistics && isVersion11;
                case "Numcols":
                case "Count":
                   // The || binds tighter than ?:, so the test reads (!DefaultValues || type is
                   // Frequent). For example, DefaultValues true with type Frequent on an index
                   // reorg with statistics gives true, while DefaultValues true with another type
                   // gives false in any mode.
                   return !DefaultValues || DefaultValuesV11 == UtilityCommonEnums.UtilityCorrelationStatsEnum.Frequent ? ReorgMode == ReorgModeEnum.Index && PerformStatistics : false;
                case "HistStatsDefault":
                    // Unlike the correlation fields, the histogram options do not check ReorgMode
                    // or the server version.
                    return DefaultValuesV11 == UtilityCommonEnums.UtilityCorrelationStatsEnum.Histogram && PerformStatistics;
                case "HistNumCols":
                case "HistNumQuantiles":
                    return !HistStatsDefault && PerformStatistics && DefaultValuesV11 == UtilityCommonEnums.UtilityCorrelationStatsEnum.Histogram;
            }
            return true;
        }
      
        #endregion
    }
}
