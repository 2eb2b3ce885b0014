using System.Drawing;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Contains data about one warning
    /// </summary>
    public class WarningItem
    {
        // Fields
        private string m_objType;
        private string m_objName;
        private string m_alertType;
        private string m_alertName;
        /// <summary>
        /// Free slot for callers to attach related data; this class never reads it.
        /// </summary>
        private object m_tag;
        private Image m_AlertImage;
        private bool m_IsSelected;

        /// <summary>
        /// Creates a new WarningItem object.
        /// </summary>
        public WarningItem(string objectType, string objectName, string alertType,
            string alertName)
        {
            // The object type is kept in MSSQLObject regardless of which database produced the
            // warning.
            MSSQLObject = objectType;
            ObjectName = objectName;
            AlertType = alertType;
            AlertName = alertName;
        }

        /// <summary>
        /// Creates a new WarningItem object.
        /// </summary>
        public WarningItem()
        {
        }

        /// <summary>
        /// Gets/sets the object type (i.e.: database, index, procedure, table, trigger, view)
        /// </summary>
        public string MSSQLObject
        {
            get { return m_objType; }
            set { m_objType = value; }
        }

        /// <summary>
        /// Gets/sets the name of the object
        /// </summary>
        public string ObjectName
        {
            get { return m_objName; }
            set { m_objName = value; }
        }

        /// <summary>
        /// Gets/sets the alert type (i.e.: comments, conventions, metrics, performance, quality)
        /// </summary>
        public string AlertType
        {
            get { return m_alertType; }
            set { m_alertType = value; }
        }

        /// <summary>
        /// Name of the specific alert, shown alongside its type.
        /// </summary>
        public string AlertName
        {
            get { return m_alertName; }
            set { m_alertName = value; }
        }

        /// <summary>
        /// User defined data
        /// </summary>
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Icon displayed for the alert; it is not disposed here, so whoever created it keeps
        /// ownership.
        /// </summary>
        public Image AlertImage
        {
            get { return m_AlertImage; }
            set { m_AlertImage = value; }
        }

        /// <summary>
        /// The setter only stores a changed value and raises no notification.
        /// </summary>
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set
            {
                if (m_IsSelected != value)
                {
                    m_IsSelected = value;
                }
            }
        }
    }
}
