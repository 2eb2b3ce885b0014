/*
 * Holds one set of table option values for a property grid. Each enum-valued option is nullable,
 * and null means that option is left as it is. Comment uses GlobalString.Unchanged for the same
 * purpose. The grid reads each property's attributes for its category, label, order and editor,
 * and calls PropertyFilter to decide which properties appear. That filter reads the connection's
 * major version, so a connection must be supplied through the constructor or Connection before the
 * grid shows the object. Clone copies only the option values into a new instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

using M = DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    public sealed class TablePropertiesZOSMulti : Quest.Toad.GlobalizedProperties.GlobalizedObject, ICloneable
    {
        #region constructor
        public TablePropertiesZOSMulti()
        {
        }

        /// <summary>
        /// Keeps the connection whose version PropertyFilter later checks; the parameterless
        /// constructor leaves it null, so Connection must then be set before filtering runs.
        /// </summary>
        public TablePropertiesZOSMulti(IConnection connection)
        {
            m_connection = connection;
        }
        #endregion

        #region serialization

        [Browsable(false)]
        public IConnection Connection
        {
            set { m_connection = value; }
            get { return m_connection; }
        }

        /// <summary>
        /// Hidden from the grid and stored for callers; Clone does not copy it or TableCount, so a
        /// clone starts both at zero.
        /// </summary>
        [Browsable(false)]
        public int DCChangeCount
        {
            set { m_DCChangeCount = value; }
            get { return m_DCChangeCount; }
        }
        [Browsable(false)]
        public int TableCount
        {
            set { m_TableCount = value; }
            get { return m_TableCount; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Data capture")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(1)]
        [PropertyChange(true)]
        public M.CNS2Table.DataCaptureInd? DataCapture
        {
            set { m_dataCapture = value; }
            get { return m_dataCapture; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Restrict on drop")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(2)]
        public MultiTrueFalseEnum? IsRestrictOnDrop
        {
            set { m_isRestrictOnDrop = value; }
            get { return m_isRestrictOnDrop; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Append")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(3)]
        public MultiTrueFalseEnum? IsAppend
        {
            set { m_append = value; }
            get { return m_append; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Audit")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(4)]
        public M.CNS2Table_ZOS.AuditingInd? AuditMode
        {
            set { m_audit = value; }
            get { return m_audit; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Volatile")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(5)]
        public MultiTrueFalseEnum? IsVolatile
        {
            set { m_volatile = value; }
            get { return m_volatile; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Drop versioning")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(6)]
        public DropEnum? DropVersioning
        {
            set { m_dropVersioning = value; }
            get { return m_dropVersioning; }
        }

        [Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Disable archive")]
        [GlobalizedNullAs("<Unchanged>")]
        [PropertyOrder(7)]
        public DisableEnum? DisableArchive
        {
            set { m_disableArchive = value; }
            get { return m_disableArchive; }
        }

        [GlobalizedCategory(" \t\t\t\tGeneral")]
        [GlobalizedName("Comment")]
        [PropertyOrder(8)]
        public string Comment
        {
            // An empty or null entry is stored as GlobalString.Unchanged, so clearing the text
            // puts the comment back in the state of a new instance rather than setting an empty
            // comment.
            set
            {
                if (String.IsNullOrEmpty(value))
                    m_comment = GlobalString.Unchanged;
                else
                    m_comment = value;
            }
            get { return m_comment; }
        }
        #endregion

        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            string propName = property.Name;
            return false;
        }

        /// <summary>
        /// Returns true to show a property. Only two options depend on the version: DropVersioning
        /// needs a major version above 9, and DisableArchive needs one above 10. On version 10.x
        /// the first appears and the second is hidden; on 9.x both are hidden. Every other property
        /// is always shown, and m_connection must be non-null when either case is reached.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            string propName = property.Name;
            switch (propName)
            {
                case "DropVersioning":
                    return m_connection.Version.Major > 9; // availability depends on connected db version, so show only available properties
                case "DisableArchive":
                    return m_connection.Version.Major > 10; // availability depends on connected db version, so show only available properties
            }
            return true;
        }

        /// <summary>
        /// Builds an instance with the parameterless constructor and copies the eight option
        /// fields. The connection and both counters keep their defaults, so the caller must assign
        /// Connection before the clone reaches PropertyFilter.
        /// </summary>
        public object Clone()
        {
            TablePropertiesZOSMulti item = new TablePropertiesZOSMulti();

            item.m_dataCapture = this.m_dataCapture;
            item.m_isRestrictOnDrop = this.m_isRestrictOnDrop;
            item.m_append = this.m_append;

            item.m_audit = this.m_audit;
            item.m_volatile = this.m_volatile;
            item.m_dropVersioning = this.m_dropVersioning;
            item.m_disableArchive = this.m_disableArchive;
            item.m_comment = this.m_comment;

            return item;
        }

        #region private fields
        private IConnection m_connection = null;

        private int m_DCChangeCount = 0;
        private int m_TableCount = 0;

        private M.CNS2Table.DataCaptureInd? m_dataCapture = null;
        private MultiTrueFalseEnum? m_isRestrictOnDrop = null;
        private MultiTrueFalseEnum? m_append = null;

        private M.CNS2Table_ZOS.AuditingInd? m_audit = null;
        private MultiTrueFalseEnum? m_volatile = null;

        private DropEnum? m_dropVersioning = null;
        private DisableEnum? m_disableArchive = null;

        /// <summary>
        /// Starts at the unchanged marker so a new instance requests no comment change, like the
        /// null defaults of the other options.
        /// </summary>
        private string m_comment = GlobalString.Unchanged;
        #endregion
    }
}
