// Own code: the migration wizard's page of what to migrate (objects, data, statistics, dependencies), over the
// main options control; its values are read by option.
using System.Windows.Forms;
using DorleRia.General.UI.MigrationWizard.Controls;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI.MigrationWizard.Pages
{
    /// <summary>
    /// Wizard page filled by one docked options control. It exposes the control's choices by option
    /// key and can block input while long work runs.
    /// </summary>
    public class MigrationMainOptionsPage : WizardBaseSC
    {
        private readonly MigrationMainOptionsCtrl m_options = new MigrationMainOptionsCtrl { Dock = DockStyle.Fill };

        public MigrationMainOptionsPage(ICNSPLSettings plSettings)
        {
            PLSettings = plSettings;
            Controls.Add(m_options);
        }

        public ICNSPLSettings PLSettings { get; private set; }
        public MigrationMainOptionsCtrl OptionsControl { get { return m_options; } }
        /// <summary>
        /// Another name for the base page's LinkParameters.
        /// </summary>
        public CNSParameters Parameters { get { return LinkParameters; } set { LinkParameters = value; } }
        public IFilterComponent FilterComponent { get; set; }

        private bool m_isMigrate;

        public bool IsMigrate
        {
            get { return m_isMigrate; }
            // Also pushes the flag into the options control, so the field and the control agree
            // when set through this property.
            set { m_isMigrate = value; m_options.IsMigrate = value; }
        }

        public bool GetAnOptionsValue(OptionsValue option)
        {
            switch (option)
            {
                case OptionsValue.MigrateData: return m_options.IsMigrateData;
                case OptionsValue.MigrateObjects: return m_options.IsMigrateObjects;
                case OptionsValue.MigrateStatistics: return m_options.IsMigrateStatistics;
                case OptionsValue.RunStatistics: return m_options.IsPerformRunStats;
                case OptionsValue.IsReserveData: return m_options.IsReserve;
                // Any option not listed here reads as false.
                default: return false;
            }
        }

        /// <summary>Shows the wait cursor and disables the page; pass the returned cursor to SetUnBlockState.</summary>
        public Cursor SetBlockState()
        {
            // Keeps the current cursor for the caller to restore. Refresh repaints at once, so the
            // disabled look shows before the caller goes on.
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            m_options.Enabled = false;
            Refresh();
            return current;
        }

        /// <summary>
        /// Only the options control is re-enabled. Passing anything but the cursor from
        /// SetBlockState leaves a different cursor showing.
        /// </summary>
        public void SetUnBlockState(Cursor currentcursor)
        {
            Cursor.Current = currentcursor;
            m_options.Enabled = true;
        }
    }
}
