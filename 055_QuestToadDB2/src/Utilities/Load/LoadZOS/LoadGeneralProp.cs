/*
 * Holds the general options of a z/OS LOAD run as properties, each tagged with its utility
 * keyword, display category and order. The constructor stores the connection and sets the starting
 * values. PropertyFilter reads the connection's major version to hide options the server level
 * does not offer. ForceReadOnly locks options whose controlling property is off, reading the
 * current values on each call. For example, Reuse becomes editable only once AppendData is Yes and
 * Replace is true.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    /// <summary>
    /// General properties class
    /// </summary>
    public sealed class LoadGeneralProp : DB2BaseUtilObject
    {
        /// <summary>
        /// Stores the connection that PropertyFilter later reads for its version checks. A null
        /// connection is accepted, and then every version-dependent property stays visible.
        /// </summary>
        public LoadGeneralProp(Db.IConnection _conn)
        {
            Connection = _conn;
            // Enforce, CopyDictionary, NoCopyPend and Parallel get values equal to their
            // DefaultValue attributes. Properties not set here keep the default of their type.
            Enforce = true;
            CopyDictionary = 1;
            NoCopyPend = false;
            Parallel = YesNoEnum.No;
        }

        #region Overrides of BaseUtilObject
        /// <summary>
        /// Returns false to hide a property. Only CopyDictionary, Parallel and NumSubtasks depend
        /// on the server. With Version.Major 8, CopyDictionary is hidden. With 10, CopyDictionary
        /// shows but Parallel and NumSubtasks are hidden. From 11 up, all three show.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "CopyDictionary":
                    // The null check keeps the filter usable before a connection is set; without a
                    // connection, the property stays visible.
                    if (Connection != null && Connection.Version.Major < 9)
                        return false;
                    break;
                // Parallel and NumSubtasks share one threshold, so they appear or disappear
                // together.
                case "Parallel":
                case "NumSubtasks":
                    if (Connection != null && Connection.Version.Major < 11)
                        return false;
                    break;
            }
            // Any other name reaches here and is shown, as does a version-gated property on a new
            // enough server.
            return true;
        }

        /// <summary>
        /// Returns true to make a property read-only, based on the live value of another property.
        /// Changing AppendData, Replace, NoLog, NoDefSortkey or Parallel therefore changes what is
        /// editable.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                // Replace and KeepDictionary lock while AppendData is No. Since AppendData starts
                // at No, both start read-only.
                case "Replace":
                    if (AppendData == YesNoEnum.No)
                        return true;
                    break;
                case "Reuse":
                    // Reuse needs both conditions. With AppendData Yes and Replace false it stays
                    // read-only; only AppendData Yes together with Replace true unlocks it.
                    if (AppendData == YesNoEnum.No || !Replace)
                        return true;
                    break;
                case "KeepDictionary":
                    if (AppendData == YesNoEnum.No)
                        return true;
                    break;
                case "NoCopyPend":
                    // NoCopyPend is editable only while NoLog is true.
                    if (!NoLog)
                        return true;
                    break;
                case "SortKeys":
                    // SortKeys locks once NoDefSortkey is set, so a count cannot be entered while
                    // default sort keys are turned off.
                    if (NoDefSortkey)
                        return true;
                    break;
                case "NumSubtasks":
                    // The constructor sets Parallel to No, so NumSubtasks starts read-only until
                    // Parallel is switched to Yes.
                    if (Parallel == YesNoEnum.No)
                        return true;
                    break;
            }
            // Properties without a rule here are never forced read-only.
            return false;
        }
        #endregion

        /// <summary>
        /// Its value decides whether Replace, Reuse and KeepDictionary can be edited.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Append data")]
        [GlobalizedDescription("Keyword: RESUME")]
        [DefaultValue(YesNoEnum.No)]
        [PropertyChange(true)]
        [PropertyOrder(0)]
        public YesNoEnum AppendData { get; set; }

        /// <summary>
        /// Besides being gated by AppendData, it also gates Reuse.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Replace existing data")]
        [GlobalizedDescription("Keyword: REPLACE")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool Replace { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Reuse existing datasets")]
        [GlobalizedDescription("Keyword: REUSE")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public bool Reuse { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Retain dictionary")]
        [GlobalizedDescription("Keyword: KEEPDICTIONARY")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public bool KeepDictionary { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Preformat pages")]
        [GlobalizedDescription("Keyword: PREFORMAT")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        public bool Preformat { get; set; }

        /// <summary>
        /// Hidden when the server's major version is below 9. It starts at 1, matching its
        /// DefaultValue.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Copy Dictionary Partition")]
        [GlobalizedDescription("Keyword: COPYDICTIONARY")]
        [DefaultValue(1)]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        public int CopyDictionary { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Share level")]
        [GlobalizedDescription("Keyword: SHRLEVEL")]
        [DefaultValue(LoadShrLevelEnum.None)]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public LoadShrLevelEnum ShareLevel { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Enforce constraints")]
        [GlobalizedDescription("Keyword: ENFORCE")]
        [DefaultValue(true)]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public bool Enforce { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Disallow string substitution")]
        [GlobalizedDescription("Keyword: NOSUBS")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(8)]
        public bool NoSubs { get; set; }

        /// <summary>
        /// Controls whether NoCopyPend can be edited.
        /// </summary>
        [GlobalizedCategory("\t Logging")]
        [GlobalizedName("Do not log records")]
        [GlobalizedDescription("Keyword: LOG")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        public bool NoLog { get; set; }
 
        [GlobalizedCategory("\t Logging")]
        [GlobalizedName("Do not place TS in copy pending")]
        [GlobalizedDescription("Keyword: NOCOPYPEND")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(10)]
        public bool NoCopyPend { get; set; }

        /// <summary>
        /// Controls whether SortKeys can be edited.
        /// </summary>
        [GlobalizedCategory("\t Key sort")]
        [GlobalizedName("Turn off default sort keys")]
        [GlobalizedDescription("Keyword: SORTKEYS NO")]
        [DefaultValue(false)]
        [PropertyChange(true)]
        [PropertyOrder(11)]
        public bool NoDefSortkey { get; set; }

        [GlobalizedCategory("\t Key sort")]
        [GlobalizedName("Sorted index keys")]
        [GlobalizedDescription("Keyword: SORTKEYS")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(12)]
        public int SortKeys { get; set; }

        [GlobalizedCategory("\t Input file")]
        [GlobalizedName("Input data type")]
        [GlobalizedDescription("Keyword:")]
        [DefaultValue(LoadDataTypeEnum.EBCDIC)]
        [PropertyChange(true)]
        [PropertyOrder(13)]
        public LoadDataTypeEnum InputDataType { get; set; }

        [GlobalizedCategory("\t Input file")]
        [GlobalizedName("Input data format")]
        [GlobalizedDescription("Keyword: FORMAT")]
        [DefaultValue(LoadDataFormatEnum.NONE)]
        [PropertyChange(true)]
        [PropertyOrder(14)]
        public LoadDataFormatEnum InputDataFormat { get; set; }

        /// <summary>
        /// Hidden below major version 11. It also decides whether NumSubtasks can be edited.
        /// </summary>
        [GlobalizedCategory("\t Parallel")]
        [GlobalizedName("Parallel")]
        [GlobalizedDescription("Keyword: PARALLEL")]
        [DefaultValue(YesNoEnum.No)]
        [PropertyChange(true)]
        [PropertyOrder(15)]
        public YesNoEnum Parallel { get; set; }
 
        /// <summary>
        /// Shown only from major version 11 and read-only unless Parallel is Yes.
        /// </summary>
        [GlobalizedCategory("\t Parallel")]
        [GlobalizedName("Number of subtasks")]
        [GlobalizedDescription("Keyword: PARALLEL (num-tasks)")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(16)]
        public int NumSubtasks { get; set; }
   }
}
