/*
 * Wizard movement directions 0 to 5; NotDefined (0) is default.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]
	public enum WizardDirection
	{
		NotDefined  = 0,
		Forward		= 1,
		Backward	= 2,
		Finishing	= 3,
		Finish      = 4,
		Cancel	    = 5
	}
}
