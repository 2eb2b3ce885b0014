/*
 * Button identifiers 0 to 8, used by the wizard SetButton* calls.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]
	public enum WizardButtonType
	{
		OK      = 0,
		Cancel  = 1,
		Back    = 2,
		Next    = 3,
		Finish  = 4,
		Help    = 5,
		Refresh = 6,
		Schedule = 7,
		Script = 8

	}
}
