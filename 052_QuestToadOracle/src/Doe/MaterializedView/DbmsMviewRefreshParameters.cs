/*
 * Holds the option values for a materialized-view refresh as a GlobalizedObject. Attributes give
 * each property a category, display name and display order. Slaves and HeapSize start at 1 and are
 * shown only while PropagationType is Parallel, which PropertyFilter decides. Changing
 * PropagationType raises OnPropertiesUpdated.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class DbmsMviewRefreshParameters : GlobalizedObject
    {
        #region Fields

        private MaterializedViewRefreshMethodsEnum _refreshMethod;
        DbmsMviewParallelismEnum _propagationType;
        /// <summary>
        /// Both Slaves and HeapSize default to 1 rather than 0, and they keep that value until a
        /// caller sets them.
        /// </summary>
        int _slaves = 1;
        int _heapSize = 1;
        bool _push_deferred_rpc;
        DbmsMviewPurgeOptionEnum _purgeOption;
        bool _refresh_after_errors;
        bool _atomic_refresh;
        bool _nested;
        string _rollBackSegment = string.Empty;

        #endregion

        #region Public Properties

        [PropertyOrder(10)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Refresh Method")]
        public MaterializedViewRefreshMethodsEnum RefreshMethod
        {
            get { return _refreshMethod; }
            set
            {
                // A value is stored only when it differs from the current one. Unlike
                // PropagationType, this setter raises no update event.
                if (value != _refreshMethod)
                {
                    _refreshMethod = value;
                }
            }
        }

        [PropertyOrder(20)]
        [PropertyChange(true)]
        [GlobalizedCategory("Parallelism")]
        [GlobalizedName("Type")]
        public DbmsMviewParallelismEnum PropagationType
        {
            get { return _propagationType; }
            set 
            {
                // OnPropertiesUpdated is raised only on a real change. This property needs it
                // because PropertyFilter decides from this value whether Slaves and HeapSize are
                // shown.
                if (value != _propagationType)
                {
                    _propagationType = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        [PropertyOrder(30)]
        [GlobalizedCategory("Parallelism")]
        [GlobalizedName("Slaves")]
        public int Slaves
        {
            get { return _slaves; }
            // No range check is applied here, so any int, including zero or a negative number, is
            // stored as given.
            set{ _slaves = value;}
        }

        [PropertyOrder(40)]
        [GlobalizedCategory("Parallelism")]
        [GlobalizedName("Heap Size")]
        public int HeapSize
        {
            get { return _heapSize; }
            set { _heapSize = value; }
        }

        [PropertyOrder(50)]
        [GlobalizedCategory("Parallelism")]
        [GlobalizedName("Push Deferred RPC")]
        public bool PushDefferedRpc
        {
            get { return _push_deferred_rpc; }
            set { _push_deferred_rpc = value; }
        }

        [PropertyOrder(60)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Purge Option")]
        public DbmsMviewPurgeOptionEnum PurgeOption
        {
            get { return _purgeOption; }
            set { _purgeOption = value; }
        }

        [PropertyOrder(70)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Refresh After Errors")]
        public bool RefreshAfterErrors
        {
            get { return _refresh_after_errors; }
            set { _refresh_after_errors = value; }
        }

        [PropertyOrder(80)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Automic Refresh")]
        public bool AutomicRefresh
        {
            get { return _atomic_refresh; }
            set { _atomic_refresh = value; }
        }

        [PropertyOrder(80)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Nested")]
        public bool Nested
        {
            get { return _nested; }
            set { _nested = value; }
        }

        #endregion

        /// <summary>
        /// Returns false only for Slaves and HeapSize while PropagationType is not Parallel; every
        /// other property is always shown. The check uses the code property names, not the display
        /// names such as "Heap Size". For example, setting PropagationType to Parallel makes Slaves
        /// (default 1) and HeapSize visible.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool _toReturnRes = true;
            if ("Slaves" == oProp.Name || "HeapSize" == oProp.Name)
            {
                _toReturnRes = _propagationType==DbmsMviewParallelismEnum.Parallel;
            }
            return _toReturnRes;
        }
    }
}
