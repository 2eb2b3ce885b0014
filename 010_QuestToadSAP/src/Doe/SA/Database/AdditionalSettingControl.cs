/*
 * Hosts four database-option check boxes laid out by InitializeComponent, adding no logic.
 */
using System.Windows.Forms;

using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Database
{
	public partial class AdditionalSettingControl : BaseUserControlWithTrl
	{
		public AdditionalSettingControl()
		{
			this.InitializeComponent();
		}
	}
}
