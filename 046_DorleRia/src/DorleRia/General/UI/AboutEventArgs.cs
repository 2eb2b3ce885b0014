/*
 * Carries the values an about dialog shows: a background image, heading texts, and licence details
 * that FormAbout.Execute reads when it fills the form. Each property simply stores and returns its
 * backing field.
 */
using System;
using DorleRia.General.SysInterfaces;
using System.Drawing;

namespace DorleRia.General.UI
{
    public class AboutEventArgs : EventArgsAdv
    {
        private Image m_BackImage;
        private string m_AppType;
        private string m_AppAbout;
        private int m_DaysLeft;
        private DateTime m_ExpirationDate;
        /// <summary>
        /// This field is public, so callers can set it directly or through License; both read and
        /// write the same value.
        /// </summary>
        public LicType m_License;

        public Image BackImage
        {
            get { return m_BackImage; }
            set { m_BackImage = value; }
        }

        public string AppType
        {
            get{return m_AppType;}
            set{m_AppType = value;}
        }

        public string AppAbout
        {
            get { return m_AppAbout; }
            set { m_AppAbout = value; }
        }
        
        /// <summary>
        /// Read together with ExpirationDate only when License is Trial or Beta.
        /// </summary>
        public int DaysLeft
        {
            get { return m_DaysLeft; }
            set { m_DaysLeft = value; }
        }
        
        public DateTime ExpirationDate
        {
            get { return m_ExpirationDate; }
            set { m_ExpirationDate = value; }
        }

        public LicType License
        {
            get { return m_License; }
            set { m_License = value; }
        }
    }
}
