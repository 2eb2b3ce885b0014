/*
 * Plain holder for one progress entry: a direction image, a step label, a numeric status with its
 * display text, and an error message. No property validates or derives anything; each stores what
 * it is given and starts as null or 0.
 */
using System.Drawing;

namespace DorleRia.General.UI
{
    public class ProgressRootItem
    {
        #region Fields

        private Image m_DirectionIco;
        private string m_Step;
        private int m_Status;
        private string m_StatusText;
        private string m_ErrorMessage;
        #endregion

        #region Properties
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }
        public Image DirectionIco
        {
            get { return m_DirectionIco; }
            set { m_DirectionIco = value; }
        }
        public string Step
        {
            get { return m_Step; }
            set { m_Step = value; }
        }
        /// <summary>
        /// No meaning for the numbers is defined here; StatusText holds the readable form
        /// separately, and nothing keeps the two in step.
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
        public string StatusText
        {
            get { return m_StatusText; }
            set { m_StatusText = value; }
        }
        #endregion
    }
}
