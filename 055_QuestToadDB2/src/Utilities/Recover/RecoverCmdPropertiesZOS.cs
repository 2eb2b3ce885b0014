using System;
using System.Collections.Generic;
using Quest.Toad.DB2.Utilities.Base;
using System.ComponentModel;
using Quest.Toad.Db;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.GlobalizedProperties;
using System.Globalization;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Utilities.Recover
{
    /// <summary>
    /// The user selectables for the Recover Command (z/OS only) object
    /// </summary>
    public class RecoverCmdPropertiesZOS : DB2BaseUtilObject
    {
        #region Declarations
        private bool bProcessAsList;
        private bool bLogOnly;
        private int parallel;
        private bool bFromDump;
        #endregion

        #region Public properties

        #region Options and GUI supportStuff
        /// <summary>
        /// The constructor
        /// </summary>
        public RecoverCmdPropertiesZOS(IConnection conn, TrlCollection trls)
        {
            // Connection is read by the version checks in PropertyFilter, so a null connection
            // there would throw once list mode is shown.
            Connection = conn;
            // Starting in log-only mode hides ReUse, CurrentCopyOnly, Parallel, TapeUnits and the
            // dump options until the user clears it.
            bLogOnly = true;
            LogRanges = true;
            RebuildIndexes = false;
            Trls = trls;
        }

        /// <summary>
        /// Determine whether the connection is DataShare enabled
        /// </summary>
        [Browsable(false)]
        public bool IsDataShare { get; set; }

        /// <summary>
        /// The trl collection from the user.
        /// </summary>
        [Browsable(false)]
        public TrlCollection Trls { get; set; }
        #endregion
        //
        // All the separate properties in this section must be here because the property editor is limited.
        // it doesn't seem to support anything but simple data types like int or string. The list options pulls
        // together an UInt64HexString and an enumerator
        //
        #region List Options
        /// <summary>
        /// Does the user want to submit a list of objects at once
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Process objects as a list (Overrides object options)")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool ProcessAsList { get { return bProcessAsList; } set { bProcessAsList = value; } }

        /// <summary>
        /// Hexadecimal value if RECOVERY TO RBA is selectable
        /// </summary>
        [Editor(typeof(ZOSRBAList), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Recover to RBA value")]
        [PropertyChange(true)]
        [TypeConverter(typeof(UInt64HexTypeConverter))]
        [PropertyOrder(2)]
        public UInt64 ToRBA { get; set; }

        /// <summary>
        /// Hexadecimal value if RECOVERY TO LOGPOINT is selectable
        /// </summary>
        [Editor(typeof(ZOSRBAList), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Recover to log point value")]
        [PropertyChange(true)]
        [TypeConverter(typeof(UInt64HexTypeConverter))]
        [PropertyOrder(3)]
        public UInt64 ToLogPoint { get; set; }

        /// <summary>
        /// Face it, the list is of limited use unless they want to do ANALYZE LOG
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Log only")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        public bool LogOnly { get { return bLogOnly; } set { bLogOnly = value; } }

        /// <summary>
        /// Option to REUSE DB2 managed data sets.
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Reuse DB2-managed data sets")]
        [PropertyOrder(5)]
        public bool ReUse { get; set; }

        /// <summary>
        /// Option to use only the primary copy
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Use current copy only")]
        [PropertyOrder(6)]
        public bool CurrentCopyOnly { get; set; }


        /// <summary>
        /// The number objects to submit at once to DB2.
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Parallel objects")]
        [PropertyChange(true)]
        [PropertyOrder(7)]
        public int Parallel { get { return parallel; } set { parallel = value; } }

        /// <summary>
        /// Applies to archive logs only. Recovery can use more than one tape drive in parallel 
        /// to speed up the log-read phase of RECOVER. Use this number to specify how many drives it can use. 
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Parallel processing tape units")]
        [PropertyOrder(8)]
        public int TapeUnits { get; set; }

        /// <summary>
        /// Indoctor (RESTOREBEFORE)
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Restore before value")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [PropertyOrder(9)]
        public UInt32 RestoreBefore { get; set; }

        /// <summary>
        /// Restore from dumps (FROMDUMP)
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Restore from dumps")]
        [PropertyChange(true)]
        [PropertyOrder(10)]
        public bool FromDump { get { return bFromDump; } set { bFromDump = value; } }

        /// <summary>
        /// The dump class to recover from (DUMPCLASS)
        /// </summary>
        [GlobalizedCategory(" \t\tList")]
        [GlobalizedName("Dump class")]
        [PropertyOrder(11)]
        public string DumpClass { get; set; }
        #endregion
        #region General Options
        [GlobalizedCategory(" \tGeneral")]
        [GlobalizedName("Clone")]
        [PropertyOrder(1)]
        public bool Clone { get; set; }

        [GlobalizedCategory(" \tGeneral")]
        [GlobalizedName("Recover site")]
        [PropertyOrder(2)]
        public RecoverSiteEnum RecoverSite { get; set; }

        [GlobalizedCategory(" \tGeneral")]
        [GlobalizedName("Use log ranges")]
        [PropertyOrder(3)]
        public bool LogRanges { get; set; }
        #endregion
        #region Rebuild Index Options
        /// <summary>
        /// Uses the two following Rebuild Index options
        /// </summary>
        [GlobalizedCategory(" \tRebuild Index")]
        [GlobalizedName("Rebuild indexes")]
        [PropertyOrder(0)]
        public bool RebuildIndexes { get; set; }
        /// <summary>
        /// The device type of the work datasets for rebuilding indexes.
        /// Maximum of 8 characters
        /// </summary>
        [GlobalizedCategory(" \tRebuild Index")]
        [GlobalizedName("Device for work datasets")]
        [PropertyOrder(1)]
        public string SortDevice { get; set; }

        /// <summary>
        /// Number of temporary DFSORT datasets for rebuilding indexes
        /// </summary>
        [GlobalizedCategory(" \tRebuild Index")]
        [GlobalizedName("Number of temporary DFSORT datasets")]
        [PropertyOrder(2)]
        public int SortNumber { get; set; }

        #endregion
        #region Property Filter
        /// <summary>
        /// Remove properties from the display that don't apply
        /// </summary>
        /// <param name="oProp"></param>
        /// <returns></returns>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Needed by TRL editor
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool PropertyFilter(string name)
        {
            // Rows are matched by property name string, so renaming a property silently drops its
            // rule and it then always shows.
            switch (name)
            {
                case "ToRBA":
                    // RBA and log point are mutually exclusive: once a nonzero log point is set,
                    // the RBA row hides, and a zero value counts as unset.
                    if (!bProcessAsList || ToLogPoint > 0) return false;
                    break;
                case "ToLogPoint":
                    // Mirror of the ToRBA rule; setting both to nonzero would hide both rows, so
                    // one must be cleared back to zero to show the other again.
                    if (!bProcessAsList || ToRBA > 0) return false;
                    break;
                case "LogOnly":
                    if (!bProcessAsList) return false;
                    break;
                case "ReUse":
                case "CurrentCopyOnly":
                    if (!bProcessAsList || bLogOnly) return false;
                    break;
                case "Parallel":
                    if (!bProcessAsList || bLogOnly) return false;
                    break;
                case "RestoreBefore":
                case "FromDump":
                    // RestoreBefore and FromDump need server major version 9 or later on top of
                    // list mode without log-only; Connection must be set before the grid asks for
                    // these rows.
                    if ((Connection.Version.Major < 9) || !bProcessAsList || bLogOnly) return false;
                    break;
                case "TapeUnits":
                    // Tape units only show once Parallel is nonzero, so changing Parallel must
                    // refresh the grid, which is why it carries PropertyChange(true).
                    if (!bProcessAsList || bLogOnly || parallel == 0) return false;
                    break;
                case "DumpClass":
                    // DumpClass stacks every FromDump condition plus FromDump itself being on.
                    if ((Connection.Version.Major < 9) || !bProcessAsList || bLogOnly || !bFromDump) return false;
                    break;
                case "Clone":
                    // Clone is the only General option gated, and only by server version,
                    // independent of list mode.
                    if (Connection.Version.Major < 9) return false;
                    break;
            }
            // Names not listed, including the General and Rebuild Index options, are always shown.
            return true;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Recover to a list of log points and receive back a single hexadecimal value.
    /// </summary>
    internal class ZOSRBAList : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Assumes the grid instance is a RecoverCmdPropertiesZOS; the cast throws for any
            // other owner.
            TrlCollection trls = ((RecoverCmdPropertiesZOS)context.Instance).Trls;

            using (RecoveryListZOSDialog dialog = new RecoveryListZOSDialog(trls, false))
            {
                // Shown with no owner window, so the dialog is not parented to the grid's form.
                DialogResult result = ((XtraForm)dialog).ShowDialog(null);
                if (result == DialogResult.OK)
                {
                    string rba = dialog.RBA;
                    // Strips an optional 0x prefix in either case so the hex parse accepts both
                    // forms, for example "0x00FF" gives 255.
                    if (rba.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                        rba = rba.Substring(2);
                    // Any text that is not valid hex, or is too large for 64 bits, becomes 0,
                    // which PropertyFilter treats as unset.
                    try { return UInt64.Parse(rba, NumberStyles.HexNumber, CultureInfo.InvariantCulture); }
                    catch { return (UInt64)0; }
                }
            }
            // Cancel returns the prior value, so cancelling keeps an existing
            // RBA or log point.
            return value;
        }
    }
}
