/*
 * Builds the designer layout; ActivateControl then shows either the create or alter partitions
 * editor.
 */
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Partitions
{
    public sealed partial class PartitionsCreateAlterControl : Controls.BaseUserControl
    {
        public PartitionsCreateAlterControl()
        {
            InitializeComponent();            
        }


    }//class
}
