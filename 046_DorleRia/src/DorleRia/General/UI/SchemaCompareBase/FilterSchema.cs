/*
 * Pairs a FilterDiff with a FilterObjects so both act as one filter. Its OnApplyFilter accessors
 * add or remove the handler on both children, and its AutoFilter setter copies the value to both,
 * so a handler fires for a change in either child. Replacing DiffFilter or ObjFilter after
 * subscribing leaves the earlier handlers on the old instance and does not carry AutoFilter over,
 * so both must be set again on the new child.
 */
namespace DorleRia.General.UI.SchemaCompareBase
{
    using System;
    using System.Xml.Serialization;

    using DorleRia.Schema.Common.PlInterfaces;

    [Serializable]
    public class FilterSchema
    {
        #region Constants and Fields

        private FilterDiff m_DiffFilter;

        private FilterObjects m_ObjFilter;

        private bool m_AutoFilter;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Both children start with AutoFilter false, so neither raises events until AutoFilter is
        /// set here.
        /// </summary>
        public FilterSchema(SQLObject[] arFilterObjectTypes)
        {
            this.DiffFilter = new FilterDiff();
            this.ObjFilter = new FilterObjects(arFilterObjectTypes);
        }

        #endregion

        #region Public Events

        public event EventHandler OnApplyFilter
        {
            add
            {
                // The same delegate goes on both children; removing it through one child's own
                // event directly would leave it on the other.
                this.DiffFilter.OnApplyFilter += value;
                this.ObjFilter.OnApplyFilter += value;
            }

            remove
            {
                this.DiffFilter.OnApplyFilter -= value;
                this.ObjFilter.OnApplyFilter -= value;
            }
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
                if (this.m_AutoFilter != value)
                {
                    this.m_AutoFilter = value;
                }

                // Pushed to both children on every set, even when m_AutoFilter already matched, so
                // a child whose AutoFilter was changed directly is brought back in line.
                this.DiffFilter.AutoFilter = value;
                this.ObjFilter.AutoFilter = value;
            }
        }

        public FilterDiff DiffFilter
        {
            get
            {
                return this.m_DiffFilter;
            }

            set
            {
                if (this.m_DiffFilter != value)
                {
                    this.m_DiffFilter = value;
                }
            }
        }

        public FilterObjects ObjFilter
        {
            get
            {
                return this.m_ObjFilter;
            }

            set
            {
                if (this.m_ObjFilter != value)
                {
                    this.m_ObjFilter = value;
                }
            }
        }

        #endregion
    }
}
