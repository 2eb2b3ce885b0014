/*
 * Holds the options for a DB2 z/OS CHECK INDEX command, shows them for editing, and turns them
 * into keyword text. When the properties are shown, PropertyFilter hides options based on the
 * major number of DbVersion, and ForceReadOnly locks each dependent value until its switch is on.
 * GetScript reads the current values and writes one keyword line for each option that is switched
 * on or set. DbVersion is read on every PropertyFilter call, so the public constructor takes it up
 * front.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using YesNoEnum = Quest.Toad.DB2.Common.YesNoEnum;

namespace Quest.Toad.DB2.Utilities.CheckIndex
{
    public sealed class CheckIndexZOSCmdProp : GlobalizedObject
    {
        /// <summary>
        /// Hidden from the property display; it is used only to decide which options PropertyFilter
        /// shows.
        /// </summary>
        [Browsable(false)]
        public Db.DatabaseVersion DbVersion { get; set; }

        /// <summary>
        /// These defaults, together with SortDevice left null and SortNumber left 0, make GetScript
        /// return an empty string until the user changes something.
        /// </summary>
        private CheckIndexZOSCmdProp()
        {
            Clone = YesNoEnum.No;
            ShrLevel = UtilityCommonEnums.UtilityShareLevelEnum.None;
            DrainWait = 0;
            Retry = YesNoEnum.No;
            Retries = 0;
            RetryDelay = 0;
            UseParallel = false;
            ParallelTasks = 0;
        }

        public CheckIndexZOSCmdProp(Db.DatabaseVersion dbVersion): this()
        {
            DbVersion = dbVersion;
        }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Check clones only")]
        [GlobalizedDescription("Keyword: CLONE")]
        [PropertyOrder(0)]
        [PropertyChange(false)]
        public YesNoEnum Clone { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Share level")]
        [GlobalizedDescription("Keyword: SHRLEVEL")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public UtilityCommonEnums.UtilityShareLevelEnum ShrLevel { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Sort device")]
        [GlobalizedDescription("Device for work datasets. Keyword: SORTDEVT device-type")]
        [PropertyOrder(2)]
        public string SortDevice { get; set; }

        [GlobalizedCategory("\t General")]
        [GlobalizedName("Sort number")]
        [GlobalizedDescription("Number of temporary DFSORT datasets. Keyword: SORTNUM integer")]
        [PropertyOrder(3)]
        public int SortNumber { get; set; }

        /// <summary>
        /// The value is not clamped here; GetScript writes it only when it is above 0, so 0 means
        /// the keyword is left out.
        /// </summary>
        [GlobalizedCategory("\t\t Drain")]
        [GlobalizedName("Drain wait")]
        [GlobalizedDescription("Keyword: DRAIN_WAIT 0 to 1800 seconds")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public int DrainWait { get; set; }

        /// <summary>
        /// Turning this on unlocks Retries and RetryDelay in ForceReadOnly and makes GetScript
        /// write RETRY.
        /// </summary>
        [GlobalizedCategory("\t\t Drain")]
        [GlobalizedName("Retry")]
        [GlobalizedDescription("Keyword: RETRY and RETRY_DELAY")]
        [PropertyOrder(2)]
        [PropertyChange(true)]
        public YesNoEnum Retry { get; set; }

        [GlobalizedCategory("\t\t Drain")]
        [GlobalizedName("Retries")]
        [GlobalizedDescription("Keyword: RETRY 0 to 255")]
        [PropertyOrder(3)]
        [PropertyChange(true)]
        public int Retries { get; set; }

        [GlobalizedCategory("\t\t Drain")]
        [GlobalizedName("Retry delay")]
        [GlobalizedDescription("Keyword: RETRY_DELAY 1 to 1800 seconds")]
        [PropertyOrder(4)]
        [PropertyChange(true)]
        public int RetryDelay { get; set; }

        /// <summary>
        /// This switch both unlocks ParallelTasks and decides whether GetScript writes PARALLEL.
        /// </summary>
        [GlobalizedCategory("\t\t Parallel")]
        [GlobalizedName("Parallel subtasks")]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: PARALLEL. Max number of parallel subtasks.")]
        [PropertyOrder(1)]
        public bool UseParallel { get; set; }

        [GlobalizedCategory("\t\t Parallel")]
        [GlobalizedName("Number of parallel subtasks")]
        [GlobalizedDescription("Keyword: PARALLEL. Max number of parallel subtasks.")]
        [PropertyOrder(2)]
        public short ParallelTasks { get; set; }

        /// <summary>
        /// The shown options need major version 9 or later, and the two parallel options need 11 or
        /// later. For example, major 10 shows everything except UseParallel and ParallelTasks,
        /// while major 8 hides every option named here. Names not listed fall through to true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool isSupported = DbVersion.Major >= 9;
            bool isInRange = DbVersion.Major >= 11;

            switch (oProp.Name)
            {
                case "Clone":
                case "ShrLevel":
                case "DrainWait":
                case "SortDevice":
                case "SortNumber":
                case "Retry":
                    return isSupported;
                case "Retries":
                case "RetryDelay":
                    return isSupported;
                case "UseParallel":
                case "ParallelTasks":
                    return isInRange;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Retries and RetryDelay stay read-only while Retry is No, and ParallelTasks stays
        /// read-only while UseParallel is false, so they are edited only when they will be written.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Retries":
                case "RetryDelay":
                    return Retry == YesNoEnum.No;
                case "ParallelTasks":
                    return !UseParallel;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Keywords always come out in this fixed order. Each keyword is preceded by a new line,
        /// linePrefix and one space. For example, Clone Yes, Retry Yes, Retries 3, RetryDelay 0 and
        /// prefix "X" gives NewLine + "X CLONE" + NewLine + "X RETRY 3".
        /// </summary>
        public string GetScript(string linePrefix = "")
        {
            var  script = new List<string>();
            if (Clone == YesNoEnum.Yes)
            {
                script.Add("CLONE");
            }

            if (ShrLevel != UtilityCommonEnums.UtilityShareLevelEnum.None)
            {
                // The keyword value is the enum member's name in upper case.
                script.Add(string.Format("SHRLEVEL {0}",ShrLevel.ToString().ToUpper()));
            }

            if (DrainWait > 0)
            {
                script.Add(string.Format("DRAIN_WAIT {0}", DrainWait));
            }

            // RETRY is written with Retries even when Retries is 0. RETRY_DELAY is added only when
            // it is positive.
            if (Retry == YesNoEnum.Yes)
            {
                script.Add(string.Format("RETRY {0}", Retries));
                if (RetryDelay > 0)
                {
                    script.Add(string.Format("RETRY_DELAY {0}",RetryDelay));                    
                }              
            }

            if (!string.IsNullOrWhiteSpace(SortDevice))
            {
                script.Add(string.Format("SORTDEVT {0}",SortDevice));
            }

            if (SortNumber > 0)
            {
                script.Add(string.Format("SORTNUM {0}",SortNumber));
            }
                        
            if (UseParallel)
            {
                script.Add(string.Format("PARALLEL {0}",ParallelTasks));
            }

            // The result starts with a line break and has none at the end, so callers can append
            // it directly after the command head.
            string result = string.Empty;
            foreach (var s in script)
            {
                result += string.Format("{0}{1}{2}", Environment.NewLine, linePrefix, " ");
                result += s;
            }
            return result;
        }
    }
}
