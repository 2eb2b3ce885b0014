/*
 * Holds the table space settings that a database wizard edits in a property grid, with display
 * names, categories and order set by attributes. Assigning DBProperties, directly or through a
 * constructor, fills in version-dependent defaults for I/O costs, extent size, prefetch size and
 * auto-resize. PropertyFilter then decides for each property from that database's auto-storage
 * flag and version and from the current managed-by choices. ManagedByAuto also switches AutoResize
 * on or off. Clone builds a new instance that shares the same DatabaseProperties, and Equals
 * compares settings only where the version and management mode make them count.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.GlobalizedProperties;
using System.Drawing.Design;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Common;


namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{

    public sealed class DatabaseTSProperties : GlobalizedObject, System.ICloneable
    {
        #region Fields
        /// <summary>
        /// Per-instance number taken from the static counter, so ids start at 2 because idseed
        /// begins at 1 and is pre-incremented. GetHashCode returns it, so each instance, including
        /// a clone, has its own hash.
        /// </summary>
        readonly int m_id;
        static int idseed = 1;

        #region General Options
        /// <summary>
        /// The database this table space belongs to. PropertyFilter and Equals read its flags
        /// directly, so it must be set before either is called.
        /// </summary>
        private DatabaseProperties m_DBProperties;
		private TSManagedBy m_managedBy;
		private TSManagedByAuto m_managedByAuto = TSManagedByAuto.AUTOMATIC;
		private string m_extentSize = string.Empty;
		private string m_prefetchSize = string.Empty;
		private decimal m_transferRate;
		private decimal m_overhead;
        private bool m_fsCaching = true;
		#endregion
        #region Resize Options
		private bool m_autoResize;
		private string m_initialSize = string.Empty;
        private string m_increaseSize = string.Empty;
        private string m_maxSize = string.Empty;
        #endregion
        #endregion

        #region Public Properties
        [Browsable(false), XmlIgnore]
        public DatabaseProperties DBProperties
        {
            get { return m_DBProperties; }
            // A non-null database overwrites transfer rate, overhead, extent size, prefetch size
            // and auto-resize with defaults and discards earlier values. Null only clears the
            // reference and keeps the current settings.
            set
            {
                m_DBProperties = value;
                if (m_DBProperties != null)
                {
                    // Checks run from the newest version down, and the first matching branch picks
                    // the rate and overhead pair. Databases older than V8.2 fall through to the
                    // last branch.
                    if (m_DBProperties.IsV91Plus)
                    {
                        m_transferRate = (decimal) 0.06;
                        m_overhead = (decimal) 7.5;			// 7.5 ms
                    }
                    else if (m_DBProperties.IsV82Plus)
                    {
                        m_transferRate = (decimal) 0.018;
                        m_overhead = (decimal) 12.67;
                    }
                    else
                    {
                        m_transferRate = (decimal) 0.9;
                        m_overhead = (decimal) 24.1;			//24.1 ms
                    }
                    // Uses the database's extent size when it has one, otherwise "32". For
                    // example, an empty Extentsize on a pre-V8.2 database gives both extent and
                    // prefetch size "32".
                    if (!string.IsNullOrEmpty(m_DBProperties.Extentsize))
                    {
                        m_extentSize = m_DBProperties.Extentsize;
                    }
                    else
                    {
                        m_extentSize = "32";
                    }
                    // From V8.2, prefetch defaults to the Automatic keyword. Earlier versions copy
                    // the extent size chosen just above, so this step must follow the extent step.
                    if (m_DBProperties.IsV82Plus)
                    {
                        m_prefetchSize = GlobalString.Automatic;
                    }
                    else
                    {
                        m_prefetchSize = m_extentSize;
                    }
                    // Auto-resize starts on exactly when the database uses automatic storage.
                    m_autoResize = m_DBProperties.IsAutoStorageEnabled;
                }
            }
        }
		#region General Options
		/// <summary>
		/// ManagedBy and ManagedByAuto share the display name "Managed by", and PropertyFilter
		/// admits one or the other depending on IsAutoStorageEnabled.
		/// </summary>
		[GlobalizedName("Managed by"),
		GlobalizedCategory(" General"),
		PropertyChange(true),
		PropertyOrder(1),
		GlobalizedDescription("Method by which the table space is to be managed.")]
        public TSManagedBy ManagedBy
        {
            get { return m_managedBy; }
            set
            {
                if (m_managedBy != value)
                {
                    m_managedBy = value;
                }
            }
        }
        [GlobalizedName("Managed by"),
        GlobalizedCategory(" General"),
        PropertyChange(true),
        PropertyOrder(2),
        GlobalizedDescription("Method by which the table space is to be managed.")]
        public TSManagedByAuto ManagedByAuto
        {
            get { return m_managedByAuto; }
            set
            {
                if (m_managedByAuto != value)
                {
                    m_managedByAuto = value;
                    // Changing the mode also sets AutoResize: AUTOMATIC turns it on, DATABASE
                    // turns it off, and any other value leaves it as it is. Only a real change
                    // reaches here, so reassigning the same mode keeps a user-set AutoResize.
                    if (m_managedByAuto == TSManagedByAuto.AUTOMATIC)
                    {
                        m_autoResize = true;
                    }
                    else if (m_managedByAuto == TSManagedByAuto.DATABASE)
                    {
                        m_autoResize = false;
                    }
                }
            }
        }

        [GlobalizedName("File system caching"),
		GlobalizedCategory(" General"),
		PropertyOrder(3),
		GlobalizedDescription("Whether or not to cache I/O at the file system level.")]
        public bool FSCaching
        {
            get { return m_fsCaching; }
            set { m_fsCaching = value; }
        }

		#region Size Options
        /// <summary>
        /// Size values are kept as strings and edited through modal editor controls, so no numeric
        /// range is checked in this class.
        /// </summary>
        [PropertyEditorType(typeof(ExtentSizePropertyControl))]
        [System.ComponentModel.Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Extent size"),
		GlobalizedCategory(" Size Options"),
		PropertyOrder(1),
        GlobalizedDescription("Number of page size pages written per container.")]
        public string ExtentSize
        {
            get { return m_extentSize; }
            set { m_extentSize = value; }
        }

        [PropertyEditorType(typeof(PrefetchSizePropertyControl))]
        [System.ComponentModel.Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Prefetch size"),
        GlobalizedCategory(" Size Options"),
        PropertyOrder(2),
        GlobalizedDescription("Amount of query data fetched prior to being referenced.")]
        public string PrefetchSize
        {
            get { return m_prefetchSize; }
            set { m_prefetchSize = value; }

        }
        #endregion

		#region I/O Cost Parameters

        [GlobalizedName("Transfer rate"),
		GlobalizedCategory("I/O Cost Parameters"),
		PropertyOrder(1),
		GlobalizedDescription("Average time to transfer one page into memory in ms.")]
        public decimal TransferRate
        {
            get { return m_transferRate; }
            set { m_transferRate = value; }
        }

        [GlobalizedName("Overhead"),
		GlobalizedCategory("I/O Cost Parameters"),
		PropertyOrder(2),
		GlobalizedDescription("Average disk controller and hardware overhead in ms.")]
        public decimal Overhead
        {
            get { return m_overhead; }
            set { m_overhead = value; }
        }

        #endregion
		#endregion
		#region Resize Options
        /// <summary>
        /// PropertyChange(true) appears on ManagedBy, ManagedByAuto and this property, which are
        /// the values PropertyFilter reads.
        /// </summary>
        [GlobalizedName("Automatically resize"),
		GlobalizedCategory("Resize Options"),
		PropertyChange(true),
		PropertyOrder(1),
		GlobalizedDescription("Automatically resize table space when necessary.")]
        public bool AutoResize
        {
            get { return m_autoResize; }
            set { m_autoResize = value; }
        }

        [PropertyEditorType(typeof(InitialSizePropertyControl))]
        [System.ComponentModel.Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Initial size"),
        GlobalizedCategory("Resize Options"),
        PropertyOrder(2),
        GlobalizedDescription("Initial table space size.")]
        public string InitialSize
        {
            get { return m_initialSize; }
            set { m_initialSize = value; }
        }

        [PropertyEditorType(typeof(IncreaseSizePropertyControl))]
        [System.ComponentModel.Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Increase size by"),
        GlobalizedCategory("Resize Options"),
        PropertyOrder(3),
        GlobalizedDescription("Amount by which to increase the table space size when necessary.")]
        public string IncreaseSize
        {
            get { return m_increaseSize; }
            set { m_increaseSize = value; }
        }

        [PropertyEditorType(typeof(MaxSizePropertyControl))]
        [System.ComponentModel.Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
        [GlobalizedName("Maximum size"),
        GlobalizedCategory("Resize Options"),
        PropertyOrder(3),
        GlobalizedDescription("Maximum size to which table space may be automatically resized.")]
        public string MaxSize
        {
            get { return m_maxSize; }
            set { m_maxSize = value; }
        }

		#endregion
        #endregion

        #region Constructors
        public DatabaseTSProperties()
        {
            // DBProperties stays null here, so the field initializers stand and DBProperties must
            // be assigned before the filter or Equals is used.
            m_id = ++idseed;
        }

        public DatabaseTSProperties(DatabaseProperties DBProperties)
        {
            // Goes through the property setter, so the version-dependent defaults are applied.
            this.DBProperties = DBProperties;
            m_id = ++idseed;
        }

        public DatabaseTSProperties(DatabaseProperties DBProperties, TSManagedBy managedBy, TSManagedByAuto managedByAuto,
            string extentSize, string prefetchSize, decimal transferRate, decimal overhead, bool fsCaching, bool autoResize,
            string initialSize, string increaseSize, string maxSize)
        {
            m_id = ++idseed;
            // Assigned before the fields below because its setter writes defaults into several of
            // them. The explicit arguments then overwrite those defaults, including auto-resize.
            this.DBProperties = DBProperties;
            m_managedBy = managedBy;
            m_managedByAuto = managedByAuto;
            m_extentSize = extentSize;
            m_prefetchSize = prefetchSize;			// Blank should default according to SP, but we also allow users to specify this
            m_transferRate = transferRate;
            m_overhead = overhead;
            m_fsCaching = fsCaching;
            m_autoResize = autoResize;
            m_initialSize = initialSize;
            m_increaseSize = increaseSize;
            m_maxSize = maxSize;
        }

        #endregion
        #region GlobalizedObject Methods
        /// <summary>
        /// Decides by property name from the database's auto-storage flag and version and the
        /// current management choices, and names not listed return true. Example: with auto storage
        /// on and ManagedByAuto AUTOMATIC, ManagedBy gives false, while ManagedByAuto, AutoResize
        /// and InitialSize give true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "ManagedBy":
					return !m_DBProperties.IsAutoStorageEnabled;
				case "ManagedByAuto":
					return m_DBProperties.IsAutoStorageEnabled;
				case "FSCaching":
                    return m_DBProperties.IsV822Plus;
				case "AutoResize":
					// With automatic storage, AutoResize passes for AUTOMATIC or DATABASE mode.
					// Without it, AutoResize passes only on V8.2.2+ with ManagedBy set to
					// DATABASE.
					if (m_DBProperties.IsAutoStorageEnabled)
					{
						if (m_managedByAuto == TSManagedByAuto.AUTOMATIC || m_managedByAuto == TSManagedByAuto.DATABASE)
						{
							return true;
						}
					}
					else if (!m_DBProperties.IsAutoStorageEnabled && m_DBProperties.IsV822Plus && m_managedBy == TSManagedBy.DATABASE)
					{
						return true;
					}
					return false;
				case "InitialSize":
					return (m_DBProperties.IsAutoStorageEnabled
						&& m_managedByAuto == TSManagedByAuto.AUTOMATIC);
				case "IncreaseSize":
				case "MaxSize":
					// Both depend on m_autoResize, so toggling AutoResize or switching
					// ManagedByAuto changes their result.
					return ((DBProperties.IsV822Plus) && m_autoResize);
				default:
					return true;
			}

		}

        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            // This override forces no property to read-only.
            return false;
        }
        #endregion

        #region Obect Methods
        public object Clone()
        {
            // The copy shares the same DatabaseProperties reference. The constructor's setter
            // reapplies defaults, the copied values then overwrite them, and the copy gets a new
            // id.
            return new DatabaseTSProperties(m_DBProperties,
                m_managedBy, m_managedByAuto, m_extentSize, m_prefetchSize, m_transferRate,
                m_overhead, m_fsCaching, m_autoResize, m_initialSize, m_increaseSize, m_maxSize);
        }

        object  System.ICloneable.Clone()
        {
          	// The explicit interface form forwards to the public Clone.
          	return Clone();
        }

        public override int GetHashCode()
        {
            return m_id;
        }
        public override bool Equals(object obj)
        {
            DatabaseTSProperties p = obj as DatabaseTSProperties;
            if (p == null)
                return false;

            // The general settings are compared for every version, and strings compare by value.
            if (this.m_managedBy != p.ManagedBy ||
                this.m_managedByAuto != p.ManagedByAuto ||
                this.m_extentSize != p.ExtentSize ||
				this.m_prefetchSize != p.PrefetchSize ||
				this.m_transferRate != p.TransferRate ||
				this.m_overhead != p.Overhead ||
                this.m_fsCaching != p.FSCaching ||
				false)
            {
                return false;
            }

			// The version is read from this instance's DBProperties, not from obj's. Before V8.2.2
			// the resize settings are not compared.
			if (!DBProperties.IsV822Plus )
			{
				return true;
			}
			else
			{
				// Auto-resize, increase size and maximum size count only in AUTOMATIC or DATABASE
				// mode. Example: on V8.2.2+ in AUTOMATIC mode, two objects that differ only in
				// MaxSize are unequal, while on an older database they are equal.
				if (this.m_managedByAuto == TSManagedByAuto.AUTOMATIC || this.m_managedByAuto == TSManagedByAuto.DATABASE)
				{
					if (this.m_autoResize != p.AutoResize ||
						this.m_increaseSize != p.IncreaseSize ||
						this.m_maxSize != p.MaxSize
						)
					{
						return false;
					}
				}
			}
			// Initial size counts only in AUTOMATIC mode, the only mode in which PropertyFilter
			// can show it.
			if (this.m_managedByAuto == TSManagedByAuto.AUTOMATIC)
			{
				if (this.m_initialSize != p.InitialSize)
				{
					return false;
				}
			}
			return true;
        }

        #endregion
    }
}
