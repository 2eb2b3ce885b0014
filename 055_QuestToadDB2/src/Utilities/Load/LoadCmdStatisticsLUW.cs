/*
 * Holds one statistics choice for a load command, marked PropertyChange(true) and starting at No.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load {
    #region LoadCmdStatisticsLUW

    public class LoadCmdStatisticsLUW : GlobalizedObject {

        #region Nested Types

        public enum LoadStatisticsOptions {
            [GlobalizedName("Use Profile")]      UseProfile,
            [GlobalizedName("No")]               No
        }

        #endregion

        /// <summary>
        /// The explicit initializer matters because UseProfile is the zero member. Without it, a
        /// new instance would start at UseProfile instead of No.
        /// </summary>
        LoadStatisticsOptions collectStatistics = LoadStatisticsOptions.No;

        [GlobalizedCategory("Statistics")]
        [GlobalizedName("Collect statistics")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public LoadStatisticsOptions CollectStatistics {
            get {
                return collectStatistics;
            }
            set {
                collectStatistics = value;
            }
        }
    }

    #endregion
}
