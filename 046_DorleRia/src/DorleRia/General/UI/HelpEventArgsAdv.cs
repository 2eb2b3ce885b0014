/*
 * Extends the standard WinForms help event data, which holds a mouse position, with a help page
 * ID, an HTML page name and a flag for a help provider.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Events args for HelpProvider component
    /// </summary>
    public class HelpEventArgsAdv : HelpEventArgs
    {
        #region ====== Fields ======

        bool m_From40;
        string m_HelpPage = String.Empty;
        /// <summary>
        /// "index.html" remains the ID only when the parameterless constructor is used.
        /// </summary>
        string m_helpPageID = "index.html";

        #endregion

        #region ====== HelpEventArgsAdv constructors ======

        /// <summary>
        /// The mouse position defaults to the origin when none is given.
        /// </summary>
        public HelpEventArgsAdv() : base(new Point(0, 0))
        { }

        /// <summary>
        /// Chains to the two-argument constructor with point (0, 0), which already stores the ID.
        /// </summary>
        public HelpEventArgsAdv(string HelpPageID) :
            this(HelpPageID, new Point(0, 0))
        {
            m_helpPageID = HelpPageID;
        }

        public HelpEventArgsAdv(string HelpPageID, Point pntMouse) :
            base(pntMouse)
        {
            m_helpPageID = HelpPageID;
        }

        #endregion



        #region ====== Property ======

        public string HelpPageID
        {
            get
            {
                return m_helpPageID;
            }
        }

        /// <summary>
        /// Gets or sets event args - Html page for HelpProvider component
        /// </summary>
        public string HelpPage
        {
            get
            {
                return m_HelpPage;
            }
            set
            {
                // Assigning an equal value leaves the field unchanged.
                if (m_HelpPage != value)
                {
                    m_HelpPage = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets event args for HelpProvider component
        /// </summary>
        public bool From40
        {
            get
            {
                return m_From40;
            }
            set
            {
                // Only a change in value is stored.
                if (m_From40 != value)
                {
                    m_From40 = value;
                }
            }
        }

        #endregion
    }
}
