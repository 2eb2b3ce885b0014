/*
 * Hosts one property grid that fills the control and passes settings loading, saving, defaults and
 * option hiding through to it. LoadUISettings reads Settings.LinkParameters.SourceServer, so those
 * must be set before it is called.
 */
using System;
using System.Windows.Forms;
using DorleRia.General.UI.Base;
using DorleRia.General.UI.Help;
using HelpEventHandler = System.Windows.Forms.HelpEventHandler;

namespace DorleRia.General.UI.MigrationWizard.Controls
{
    public partial class MigrationAdvanceOptions : UCBaseDC
    {
        public MigrationAdvanceOptions()
        {
            InitializeComponent();
            // Runs after designer setup and replaces the designer-built settings with a new
            // PropertySettings instance.
            MyInitializeComponent();
        }

        private void MyInitializeComponent()
        {
            m_vGridControl.Settings = new PropertySettings();
            m_vGridControl.HideOptionsForObjectCompare();
            this.HelpRequested += new HelpEventHandler(MigrationAdvanceOptions_HelpRequested);
        }

        void MigrationAdvanceOptions_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpSystem.Instance.ShowHelp("A84DF384-3D94-4b64-B936-436573415CAD", true);
        }

        public void LoadUISettings()
        {
            // Mapping is set up from the source server's database type before the saved UI
            // settings are loaded into the grid.
            m_vGridControl.InitMapping(m_vGridControl.Settings.LinkParameters.SourceServer.DBType);
            m_vGridControl.LoadUISettings();
        }
        
        public void HideOptions(Boolean DoIt)
        {
            m_vGridControl.HideTheOptions(DoIt);
        }

        public void LoadDefaults()
        {
            m_vGridControl.Refresh();
            m_vGridControl.LoadDefaults();
        }
        
        public void SaveUISettings()
        {
            m_vGridControl.SaveUISettings();
        }

        public CNSParameters LinkParameters
        {
            get { return m_vGridControl.LinkParameters; }
            set { m_vGridControl.LinkParameters = value; }
        }

        /// <summary>
        /// Read-only; returns the grid's current settings object.
        /// </summary>
        public PropertySettings Settings { get { return m_vGridControl.Settings; } }
        
    }
}
