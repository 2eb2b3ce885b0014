/*
 * Gathers the full property set of a LUW table load. It has common load settings of its own and
 * owns one LoadCmdOptionsLUW, one LoadCmdStatisticsLUW and one LoadCmdCopyOptions, each built in
 * the constructor. Those three, with the table schema, name and editor, are marked
 * Browsable(false), so only the " Common" settings appear as this object's own browsable
 * properties. The sub-objects are reached through read-only getters. PropertyFilter uses the
 * server version of the connection to hide two settings that older releases lack.
 */
using System;
using System.ComponentModel;

using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Load {
    #region LoadCmdPropertiesLUW

    public class LoadCmdPropertiesLUW : DB2BaseUtilObject {


        #region Nested Types

        /// <summary>
        /// IdentityNone is the zero member, so identity columns start at None.
        /// </summary>
        public enum LoadIdentityEnum {
            [GlobalizedName("None")]      IdentityNone,
            [GlobalizedName("Ignore")]    IdentityIgnore,
            [GlobalizedName("Missing")]   IdentityMissing,
            [GlobalizedName("Override")]  IdentityOverride
        }
        /// <summary>
        /// This enum and RowChangeTimestampEnum share member names. Code must qualify the member
        /// with the enum type to pick the right one.
        /// </summary>
        public enum GeneratedColumnsEnum {
            [GlobalizedName("None")]      GenerateNone,
            [GlobalizedName("Ignore")]    GenerateIgnore,
            [GlobalizedName("Missing")]   GenerateMissing,
            [GlobalizedName("Override")]  GenerateOverride
        }
        public enum RowChangeTimestampEnum {
            [GlobalizedName("None")]      GenerateNone,
            [GlobalizedName("Ignore")]    GenerateIgnore,
            [GlobalizedName("Missing")]   GenerateMissing,
            [GlobalizedName("Override")]  GenerateOverride
        }
        #endregion

        /// <summary>
        /// Set only through the write-only Editor property, which has a setter and no getter.
        /// </summary>
        LoadTableLUW editor;
        /// <summary>
        /// The three sub-objects are created once in the constructor and cannot be replaced.
        /// Callers change their properties through the shared instances returned by the getters.
        /// </summary>
        readonly LoadCmdOptionsLUW options;
        readonly LoadCmdStatisticsLUW statistics;
        readonly LoadCmdCopyOptions copyOptions;

        #region Constructors

        /// <summary>
        /// Connection is assigned after the sub-objects are built. PropertyFilter dereferences
        /// Connection.Version, so the connection passed here needs a version before the filter is
        /// used.
        /// </summary>
        public LoadCmdPropertiesLUW(IConnection conn) {
            options = new LoadCmdOptionsLUW();
            statistics = new LoadCmdStatisticsLUW();
            copyOptions = new LoadCmdCopyOptions();
            Connection = conn;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Browsable(false) keeps these members out of standard component-model property browsing,
        /// leaving only the " Common" settings listed.
        /// </summary>
        [Browsable(false)]
        public LoadTableLUW Editor {
            set {
                editor = value;
            }
        }

        [Browsable(false)]
        public string TableSchema { get; set; }

        [Browsable(false)]
        public string TableName { get; set; }

        [Browsable(false)]
        public LoadCmdOptionsLUW Options {
            get { return options; }
        }

        [Browsable(false)]
        public LoadCmdStatisticsLUW Statistics {
            get { return statistics; }
        }

        [Browsable(false)]
        public LoadCmdCopyOptions CopyOptions {
            get { return copyOptions; }
        }

        #region Common

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Ignore source data order")]
        [PropertyOrder(1)]
        public bool AnyOrder { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Generated columns")]
        [PropertyOrder(2)]
        public GeneratedColumnsEnum GeneratedColumns { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Identity columns")]
        [PropertyOrder(3)]
        public LoadIdentityEnum IdentityColumns { get; set; }

        /// <summary>
        /// Separate from Options.IndexFreeSpace. The same holds for PageFreeSpace and
        /// TotalFreeSpace, which mirror names in the "Free Space" category of LoadCmdOptionsLUW.
        /// </summary>
        [GlobalizedCategory(" Common")]
        [GlobalizedName("Index free space")]
        [PropertyOrder(4)]
        public int IndexFreeSpace { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Lobs in file")]
        [PropertyOrder(5)]
        public bool LobsInFile { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Skip header verification code")]
        [PropertyOrder(6)]
        public bool NoHeader { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("No row warnings")]
        [PropertyOrder(7)]
        public bool NoRowWarnings { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Page free space")]
        [PropertyOrder(8)]
        public int PageFreeSpace { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Security label char")]
        [PropertyOrder(9)]
        public bool SecLabelChar { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Security label name")]
        [PropertyOrder(10)]
        public bool SecLabelName { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Total free space")]
        [PropertyOrder(11)]
        public int TotalFreeSpace { get; set; }

        [GlobalizedCategory(" Common")]
        [GlobalizedName("Load default values")]
        [PropertyOrder(12)]
        public bool UseDefaults { get; set; }

        /// <summary>
        /// Shown only on version 9.5 or later, per PropertyFilter.
        /// </summary>
        [GlobalizedCategory(" Common")]
        [GlobalizedName("Row change timestamp")]
        [PropertyOrder(13)]
        public RowChangeTimestampEnum RowChangeTimestamp { get; set; }

        /// <summary>
        /// Shown only on version 9.7 or later, per PropertyFilter.
        /// </summary>
        [GlobalizedCategory(" Common")]
        [GlobalizedName("Include hidden column")]
        [PropertyOrder(14)]
        public bool IncludeHiddenColumns { get; set; }
        #endregion

        #endregion

        /// <summary>
        /// Delegates to the name-based overload so that the version checks depend only on the
        /// property name.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Compares the major version first and checks the minor only when the major is exactly 9.
        /// For example, 9.5 passes RowChangeTimestamp (5 ≥ 5) but fails IncludeHiddenColumns (5
        /// &lt; 7). Version 10.1 passes both whatever its minor is, and 8.x fails both.
        /// </summary>
        private bool PropertyFilter(string name) {
            switch (name) {
                case "IncludeHiddenColumns": {
                        return Connection.Version.Major > 9 ||
                            Connection.Version.Major == 9 && Connection.Version.Minor >= 7;
                    }
                case "RowChangeTimestamp": {
                        return Connection.Version.Major > 9 ||
                            Connection.Version.Major == 9 && Connection.Version.Minor >= 5;
                    }
            }
            // Every other property name passes, including all the " Common" settings not named
            // above.
            return true;
        }
    }

    #endregion
}
