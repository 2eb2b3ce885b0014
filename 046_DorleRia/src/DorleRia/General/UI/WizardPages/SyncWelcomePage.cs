/*
 * A welcome wizard page that loads its top banner and left background from embedded images and
 * registers an empty FirstSelect handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Windows.UI;

namespace DorleRia.General.UI.WizardPages
{
    public class SyncWelcomePage : WizardBaseWelcome
    {
        private IContainer components;

        private void WizardWelcome_FirstSelect(Object sender, WizardControlEventArgs e)
        {
        }


        public SyncWelcomePage()
        {
            // The handler is subscribed before InitializeComponent runs and does nothing when
            // called.
            FirstSelect += WizardWelcome_FirstSelect;
            InitializeComponent();

            // Both images are looked up by embedded resource name through BitmapGetter.
            TopBanner = BitmapGetter.GetImage("DorleRia.General.UI.Images.direct.bmp");
            LeftBackground = BitmapGetter.GetImage("DorleRia.General.UI.Images.img-install-interior-pg-left.bmp");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    // components is only disposed when it was created.
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "WizardWelcome";
        }
        #endregion
    }
}
