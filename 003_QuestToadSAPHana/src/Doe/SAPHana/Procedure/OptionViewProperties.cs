/*
 * Holds a view's cache and structured-privilege options for a property grid. It reads them from
 * the view data of a ViewTrl and writes them back through getViewData. The constructor copies
 * WithStructuredPrivileges, CacheRetention and CacheFilter from the trl's ViewData when there is
 * one; otherwise they stay at false, 0 and null. getViewData writes the current values into that
 * same ViewData object, or into a new one when the trl has none, so edits reach the trl only when
 * it is called.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.Procedure
{
    using System.ComponentModel;
    using System.Drawing.Design;

    using Quest.Toad.Db;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.SAPHana.SQL;
    using Quest.Toad.SAPHana.Trl.SAPHana.View;
    using Quest.Toad.Trl;

    public sealed class OptionViewProperties : GlobalizedObject
    {
        private readonly IConnection connection;

        private readonly ITrl trl;

        private int cacheRetention;

        private bool withStructuredPrivileges;

        private string filter;

        public OptionViewProperties(ITrl trl)
        {
            this.trl = trl;
            this.connection = trl.Connection;
            // Both checks are needed: a trl that is not a ViewTrl, or a view with no ViewData,
            // leaves the default values in place.
            if (trl is ViewTrl && ((ViewTrl)trl).ViewData != null)
            {
                this.WithStructuredPrivileges = ((ViewTrl)trl).ViewData.WithStructuredPrivileges;

                this.CacheRetention = ((ViewTrl)trl).ViewData.CacheRetention;
                this.Filter = ((ViewTrl)trl).ViewData.CacheFilter;
            }
        }

        [GlobalizedName("With Structured Privileges")]
        [GlobalizedCategory("General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Specifies that an SQL-based analytic privilege is needed to access this view.")]
        public bool WithStructuredPrivileges
        {
            get
            {
                return this.withStructuredPrivileges;
            }

            set
            {
                this.withStructuredPrivileges = value;
            }
        }

        [GlobalizedName("Cache Retention")]
        [GlobalizedCategory("General")]
        [PropertyOrder(2)]
        [GlobalizedDescription("For a specific object these commands allow activating the view cache. <minutes> defines a change that needs to be reflected in the cache at latest after how many minutes.")]
        public int CacheRetention
        {
            get
            {
                return this.cacheRetention;
            }

            set
            {
                this.cacheRetention = value;
            }
        }

        [GlobalizedName("Filter")]
        [GlobalizedCategory("General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("Reduces the cached data by specifying a filter condition.")]
        [PropertyChange(true)]
        public string Filter
        {
            get
            {
                return this.filter;
            }

            set
            {
                this.filter = value;
            }
        }

        /// <summary>
        /// Returning true keeps all three options visible whatever their values.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return true;
        }

        /// <summary>
        /// Returns a new OptionViewProperties built from the same trl, not a copy of this object's
        /// current values.
        /// </summary>
        public object Clone()
        {
            // Because the values come from the trl's ViewData, a clone reflects edits only after
            // getViewData has written them back there.
            return new OptionViewProperties(this.trl);
        }

        internal ViewData getViewData()
        {
            if (this.trl is ViewTrl && ((ViewTrl)this.trl).ViewData != null)
            {
                // The trl's own ViewData is updated in place, so the caller and the trl hold the
                // same object afterwards.
                var viewData = ((ViewTrl)this.trl).ViewData;
                viewData.CacheFilter = this.Filter;
                viewData.CacheRetention = this.CacheRetention;
                viewData.WithStructuredPrivileges = this.withStructuredPrivileges;
                return viewData;
            }

            // Without a ViewData on the trl the result is detached, and changing it later does not
            // affect the trl.
            return new ViewData() { CacheFilter = this.Filter , CacheRetention = this.CacheRetention, WithStructuredPrivileges = this.withStructuredPrivileges };
        }

    }
}
