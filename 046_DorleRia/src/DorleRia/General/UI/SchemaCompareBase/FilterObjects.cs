/*
 * Keeps an on/off status for each SQLObject type in a Hashtable seeded from the constructor's
 * array, with every type starting on. Only types given at construction can be changed.
 * OnApplyFilter is raised only when a status really changes while AutoFilter is true.
 */
namespace DorleRia.General.UI.SchemaCompareBase
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    using DorleRia.Schema.Common.PlInterfaces;

    [Serializable]
    public class FilterObjects
    {
        #region Constants and Fields

        private bool m_AutoFilter;

        private Hashtable m_htStatuses = new Hashtable();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Hashtable.Add throws ArgumentException if arFilterObjectTypes holds the same type twice.
        /// </summary>
        public FilterObjects(SQLObject[] arFilterObjectTypes)
        {
            foreach (SQLObject sqlType in arFilterObjectTypes)
            {
                this.m_htStatuses.Add(sqlType, true);
            }
        }

        #endregion

        #region Public Events

        public event EventHandler OnApplyFilter;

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
                if (this.m_AutoFilter != value)
                {
                    this.m_AutoFilter = value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A type never added reads as false, because the Hashtable returns null and
        /// Convert.ToBoolean(null) is false.
        /// </summary>
        public bool GetStatus(SQLObject sqlType)
        {
            return Convert.ToBoolean(this.m_htStatuses[sqlType]);
        }

        public void SetStatus(SQLObject sqlType, bool bValue)
        {
            // Unknown types are ignored, so the key set stays fixed after construction.
            if (!this.m_htStatuses.ContainsKey(sqlType))
            {
                return;
            }

            // Setting the current value again does nothing and raises no event.
            if (this.GetStatus(sqlType) != bValue)
            {
                this.m_htStatuses[sqlType] = bValue;
                this.TryToApplyFilter();
            }
        }

        #endregion

        #region Methods

        private void TryToApplyFilter()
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
    }
}
