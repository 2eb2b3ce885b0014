/*
 * Builds the partition grid from the designer code and, outside design mode, forces the grid to
 * initialize and applies the shared style scheme to the main partition view.
 */
#region Using directives

using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Grid;

#endregion Using directives

namespace Quest.Toad.DB2.Doe.TableZOS.RotatePartition 
{
    public sealed partial class PartitionsControl : BaseUserControl
    {
		#region Private data members

        private IConnection connection;
        /// <summary>
        /// Data-source index of the checked partition row, or -1 before any is checked; checking
        /// another row unchecks this one, so only one stays selected.
        /// </summary>
        private int m_checkedRowIndex = -1;
        
        #endregion Private data members

		#region Constructor

        public PartitionsControl()
        {
            InitializeComponent();

            if (!Global.InDesignMode)
            {
                GridSettings gridSettings = GridSettings.Instance;
            
                // Forces the grid to initialize in the right order.
                gridControl.ForceInitialize();

                GridStyleSchemeManager.ApplyStyle(gridSettings.StyleScheme, gridView);
            }
        }

		#endregion Constructor
        
	}
}
