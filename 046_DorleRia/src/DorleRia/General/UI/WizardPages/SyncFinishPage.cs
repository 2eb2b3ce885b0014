/*
 * Final wizard page that reports how a synchronization run ended. The constructor lays out the
 * page and sets the default finish text and banner images. Callers then pass the outcome to
 * InitPage, which rewrites the heading and summary either as a success report or as the full
 * exception text. The GUID property only stores a string for IGUIDHelper.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.UI.Properties;
using Quest.Windows.UI.Wizard.Controls;

namespace DorleRia.General.UI.WizardPages
{
    public class SyncFinishPage : Finish, IGUIDHelper
    {
        #region Resources
        /// <summary>
        /// Resource strings read once when the type loads; the finish text serves as both heading
        /// and summary.
        /// </summary>
        public static readonly string Schema_UI_WizardSnap_FinishText = Resources.Schema_UI_WizardSnap_FinishText;

        public static readonly string Schema_UI_SyncWizard_ScriptErrors = Resources.Schema_UI_SyncWizard_ScriptErrors;
        #endregion

        #region Vars
        string m_GUID;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Inherited
        public SyncFinishPage()
        {
            InitializeComponent();

            // Gives the page its success text and images up front, so a finish message shows even
            // if InitPage is never called.
            MyInit();
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "SyncFinishPage";
            this.Size = new System.Drawing.Size(416, 224);

        }
        #endregion

        private void MyInit()
        {
            this.TopText = Schema_UI_WizardSnap_FinishText;
            this.AutoSize = true;
            this.Summary = Schema_UI_WizardSnap_FinishText;
            this.TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.direct.bmp");
            this.LeftBackground = BitmapGetter.GetImage("DorleRia.General.UI.Images.img-install-interior-pg-left.bmp");
        }

        /// <summary>
        /// Initializes the page.
        /// </summary>
        /// <param name="execresult">The execresult.</param>
        public void InitPage(Exception execresult, string ExecutedText)
        {
            // A null exception means success.
            if (execresult == null)
            {
                TopText = Schema_UI_WizardSnap_FinishText;
                this.Summary = Schema_UI_WizardSnap_FinishText;

                // Executed text is appended only when it has non-whitespace content; for "  ",
                // Trim gives an empty string and the summary stays the plain finish text.
                if ((ExecutedText != null) && (ExecutedText.Trim() != string.Empty))
                {
                    this.Summary += "\r\n=====================\r\n" + ExecutedText;
                }
            }
            else
            {
                // On failure the summary is replaced rather than extended, so any executed text is
                // dropped.
                TopText = Schema_UI_SyncWizard_ScriptErrors;
                Summary = ErrorSystem.GetFullExceptionText(execresult);
            }
        }

        #region IGUIDHelper Members

        /// <summary>
        /// Gets or sets the ITEM GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public string GUID
        {
            // Null until a value is assigned.
            get { return m_GUID; }
            set
            {
                if (m_GUID != value)
                {
                    m_GUID = value;
                }
            }
        }


        #endregion
    }
}
