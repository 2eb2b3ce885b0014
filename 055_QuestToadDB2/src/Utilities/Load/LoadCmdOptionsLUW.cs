/*
 * Describes the general LUW load options as globalized properties in four categories: " Options",
 * " Parallelism", "Buffers" and "Free Space". Every setting is a plain auto-property or a
 * pass-through field, with no filter or validation in this class. Enums start at their zero
 * member: Insert, AutoSelect, AllowNoAccess and None. Numbers start at 0 and flags at false.
 * PropertyOrder numbering restarts at 1 in each category.
 */
using System;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Load {

    #region LoadCmdOptionsLUW

    public class LoadCmdOptionsLUW : DB2BaseUtilObject {

        #region Nested Types

        /// <summary>
        /// Insert is the zero member, so a new instance starts in Insert mode unless the caller
        /// sets another.
        /// </summary>
        public enum ExecutionModeEnum {
            [GlobalizedName("Insert")]    Insert,
            [GlobalizedName("Replace")]   Replace,
            [GlobalizedName("Restart")]   Restart,
            [GlobalizedName("Terminate")] Terminate
        }
        /// <summary>
        /// AutoSelect is the zero member and therefore the starting indexing mode.
        /// </summary>
        public enum IndexingModeEnum {
            [GlobalizedName("Auto select")]  AutoSelect,
            [GlobalizedName("Rebuild")]      Rebuild,
            [GlobalizedName("Incremental")]  Incremental,
            [GlobalizedName("Deferred")]     Deferred
        }
        /// <summary>
        /// AllowNoAccess is the zero member, so a new instance starts with no table access allowed
        /// during the load.
        /// </summary>
        public enum TableAccessEnum {
            [GlobalizedName("Do not allow access")]  AllowNoAccess,
            [GlobalizedName("Allow read-only access")]  ReadOnlyAccess
        }
        public enum CheckPendingCascadeEnum {
            [GlobalizedName("None")]      None,
            [GlobalizedName("Immediate")] Immediate,
            [GlobalizedName("Deferred")]  Deferred
        }

        #endregion

        /// <summary>
        /// Backing field for CheckPending, with no initializer, so it starts at
        /// CheckPendingCascadeEnum.None. The property only passes values through.
        /// </summary>
        CheckPendingCascadeEnum checkPending;

        /// <summary>
        /// The leading space is part of the category text, so " Options" and "Options" would be two
        /// different categories. In ordinal order a space also sorts before any letter.
        /// </summary>
        [GlobalizedCategory(" Options")]
        [GlobalizedName("Execution mode")]
        [PropertyOrder(1)]
        public ExecutionModeEnum ExecutionMode { get; set; }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Indexing mode")]
        [PropertyOrder(2)]
        public IndexingModeEnum IndexingMode { get; set; }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Table access")]
        [PropertyOrder(3)]
        public TableAccessEnum TableAccess { get; set; }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Check pending action")]
        [PropertyOrder(4)]
        public CheckPendingCascadeEnum CheckPending {
            get {
                return checkPending;
            }
            set {
                checkPending = value;
            }
        }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Force locked applications")]
        [PropertyOrder(5)]
        public bool LockWithForce { get; set; }

        /// <summary>
        /// SaveCount, RowCount and WarningCount start at 0 and take any int, including negatives,
        /// without a check here.
        /// </summary>
        [GlobalizedCategory(" Options")]
        [GlobalizedName("Save count")]
        [PropertyOrder(6)]
        public int SaveCount { get; set; }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Row count")]
        [PropertyOrder(7)]
        public int RowCount { get; set; }

        [GlobalizedCategory(" Options")]
        [GlobalizedName("Warning count")]
        [PropertyOrder(8)]
        public int WarningCount { get; set; }


        /// <summary>
        /// CPU and disk parallelism are plain ints starting at 0. Nothing here limits them to the
        /// machine's resources.
        /// </summary>
        [GlobalizedCategory(" Parallelism")]
        [GlobalizedName("CPU parallelism")]
        [PropertyOrder(1)]
        public int CpuParallelism { get; set; }

        [GlobalizedCategory(" Parallelism")]
        [GlobalizedName("Disk parallelism")]
        [PropertyOrder(2)]
        public int DiskParallelism { get; set; }

        [GlobalizedCategory(" Parallelism")]
        [GlobalizedName("Fetch parallelism")]
        [PropertyOrder(3)]
        public bool FetchParallelism { get; set; }

        /// <summary>
        /// Both buffer sizes count pages, not bytes, per their display text. For example, 256 means
        /// 256 × 4 KB = 1 MB.
        /// </summary>
        [GlobalizedCategory("Buffers")]
        [GlobalizedName("Data buffer size (4K pages)")]
        [PropertyOrder(1)]
        public int DataBuffer { get; set; }

        [GlobalizedCategory("Buffers")]
        [GlobalizedName("Sort buffer size (4K pages)")]
        [PropertyOrder(2)]
        public int SortBuffer { get; set; }

        /// <summary>
        /// LoadCmdPropertiesLUW has its own PageFreeSpace, TotalFreeSpace and IndexFreeSpace. These
        /// are separate values, and nothing shown keeps the two sets in step.
        /// </summary>
        [GlobalizedCategory("Free Space")]
        [GlobalizedName("Free space in each page")]
        [PropertyOrder(1)]
        public int PageFreeSpace { get; set; }

        [GlobalizedCategory("Free Space")]
        [GlobalizedName("Total free space")]
        [PropertyOrder(2)]
        public int TotalFreeSpace { get; set; }

        [GlobalizedCategory("Free Space")]
        [GlobalizedName("Index free space")]
        [PropertyOrder(3)]
        public int IndexFreeSpace { get; set; }
    }

    #endregion
}
