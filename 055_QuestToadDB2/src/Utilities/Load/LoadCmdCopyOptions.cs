/*
 * Holds the copy settings of a load command as a set of globalized properties, all in one "Copy"
 * category and ranked by PropertyOrder. CopyData controls which of the other four settings pass
 * PropertyFilter. It is the only property here marked PropertyChange(true).
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Utilities.Load {
    #region LoadCmdCopyOptions

    public class LoadCmdCopyOptions : GlobalizedObject {

        #region Nested Types

        /// <summary>
        /// Default is the zero member, so a new instance starts at Default, and the four copy
        /// details stay filtered out until CopyData is set to Yes.
        /// </summary>
        public enum CopyEnum {
            [GlobalizedName("Default")] Default,
            [GlobalizedName("Yes")]     Yes,
            [GlobalizedName("No")]      No,
            [GlobalizedName("Nonrecoverable")] NONRECOVERABLE
        }

        public enum EnableDisableEnum {
            [GlobalizedName("Enable")]   Enable,
            [GlobalizedName("Disable")] Disable
        }

        #endregion

        /// <summary>
        /// Starts at 1, so a new object reports one open session. No bounds are checked in the
        /// setter, so zero or negative values are stored as given.
        /// </summary>
        int openSessions = 1;

        [GlobalizedCategory("Copy")]
        [GlobalizedName("Copy loaded data")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public CopyEnum CopyData { get; set; }

        [GlobalizedCategory("Copy")]
        [GlobalizedName("Use TSM")]
        [PropertyOrder(2)]
        public YesNoEnum UseTSM { get; set; }

        [GlobalizedCategory("Copy")]
        [GlobalizedName("Number of open sessions")]
        [PropertyOrder(3)]
        public int OpenSessions {
            get {
                return openSessions;
            }
            set {
                openSessions = value;
            }
        }

        [GlobalizedCategory("Copy")]
        [GlobalizedName("Copy to device or directory")]
        [PropertyOrder(4)]
        public string CopyToDeviceOrDirectory { get; set; }

        [GlobalizedCategory("Copy")]
        [GlobalizedName("Load library")]
        [PropertyOrder(5)]
        public string LoadLibName { get; set; }

        /// <summary>
        /// Returns true for every property except the four copy details. Those pass only when
        /// CopyData is exactly Yes. For example, with CopyData set to NONRECOVERABLE, Default or
        /// No, "LoadLibName" gets false.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor property) {
            switch (property.Name) {
                case "UseTSM":
                case "OpenSessions":
                case "CopyToDeviceOrDirectory":
                case "LoadLibName": {
                        return CopyData == CopyEnum.Yes;
                    }
                default: {
                        return true;
                    }
            }
        }
    }

    #endregion
}
