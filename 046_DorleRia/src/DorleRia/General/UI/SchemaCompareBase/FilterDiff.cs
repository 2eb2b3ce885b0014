/*
 * Keeps four switches for compare results, one per FilterOptions flag (Identical, Different,
 * Addition, Missing), and converts them to and from that flags value. Each switch setter calls
 * TryToApplyFilter, which raises OnApplyFilter only while AutoFilter is true, so several switches
 * can be changed with AutoFilter off and applied later in one call. AutoFilter is excluded from
 * XML serialization, so a deserialized instance starts with it false.
 */
namespace DorleRia.General.UI.SchemaCompareBase
{
    using System;
    using System.Xml.Serialization;

    using DorleRia.General.Sys;

    public class FilterDiff
    {
        #region Event Handlers

        public event EventHandler OnApplyFilter;

        #endregion

        #region Fields

        /// <summary>
        /// Backs Modified, mapped to FilterOptions.Different. It starts true together with m_Added
        /// and m_Deleted, so a new instance's ToFilterOptions gives Different | Addition | Missing.
        /// </summary>
        private bool m_Different = true;

        private bool m_Added = true;

        private bool m_Deleted = true;

        #endregion

        #region Fields

        /// <summary>
        /// Backs Equal, mapped to FilterOptions.Identical; it is the only switch off by default.
        /// </summary>
        private bool m_Equal;

        private bool m_AutoFilter;

        #endregion

        #region Constructors and Destructors

        public FilterDiff()
        {
        }

        /// <summary>
        /// Runs the four setters while AutoFilter is still false, so building from options never
        /// raises OnApplyFilter.
        /// </summary>
        public FilterDiff(FilterOptions filteropts)
        {
            this.SetFilter(filteropts);
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public bool AutoFilter
        {
            get
            {
                return this.m_AutoFilter;
            }

            set
            {
                // Changing AutoFilter raises no event itself; earlier switch changes take effect
                // only at the next setter or TryToApplyFilter call.
                if (this.m_AutoFilter != value)
                {
                    this.m_AutoFilter = value;
                }
            }
        }

        public bool Equal
        {
            get
            {
                return this.m_Equal;
            }

            // Every switch setter calls TryToApplyFilter even when the value is unchanged, unlike
            // FilterObjects.SetStatus.
            set
            {
                this.m_Equal = value;
                this.TryToApplyFilter();
            }
        }

        public bool Modified
        {
            get
            {
                return this.m_Different;
            }

            set
            {
                this.m_Different = value;
                this.TryToApplyFilter();
            }
        }

        public bool Added
        {
            get
            {
                return this.m_Added;
            }

            set
            {
                this.m_Added = value;
                this.TryToApplyFilter();
            }
        }

        public bool Deleted
        {
            get
            {
                return this.m_Deleted;
            }

            set
            {
                this.m_Deleted = value;
                this.TryToApplyFilter();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts from zero and ORs in one flag for each switch that is on; with all four off the
        /// result is 0.
        /// </summary>
        public FilterOptions ToFilterOptions()
        {
            FilterOptions filterOptions = 0;

            if (this.Equal)
            {
                filterOptions |= FilterOptions.Identical;
            }
            if (this.Modified)
            {
                filterOptions |= FilterOptions.Different;
            }
            if (this.Added)
            {
                filterOptions |= FilterOptions.Addition;
            }
            if (this.Deleted)
            {
                filterOptions |= FilterOptions.Missing;
            }
            return filterOptions;
        }

        /// <summary>
        /// Public so an owner can apply the current state after turning AutoFilter on. With
        /// AutoFilter false or no handlers attached it does nothing.
        /// </summary>
        public void TryToApplyFilter()
        {
            if (this.AutoFilter)
            {
                if (this.OnApplyFilter != null)
                {
                    this.OnApplyFilter(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Goes through the four setters, so with AutoFilter on a single Reset raises OnApplyFilter
        /// four times.
        /// </summary>
        internal void Reset()
        {
            this.SetFilter(FilterOptions.NoneEqual);
        }

        private void SetFilter(FilterOptions filteropts)
        {
            // A switch turns on only when every bit of its flag is set in filteropts; any other
            // bits are ignored.
            this.Equal = (filteropts & FilterOptions.Identical) == FilterOptions.Identical;
            this.Modified = (filteropts & FilterOptions.Different) == FilterOptions.Different;
            this.Added = (filteropts & FilterOptions.Addition) == FilterOptions.Addition;
            this.Deleted = (filteropts & FilterOptions.Missing) == FilterOptions.Missing;
        }

        #endregion
    }
}
