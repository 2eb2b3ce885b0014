/*
 * A wizard introduction page that only shows two labels of descriptive text.
 */
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    public partial class WelcomeControl : BaseUserControlWithTrl
    {
        public WelcomeControl()
        {
            InitializeComponent();
        }
    }
}
