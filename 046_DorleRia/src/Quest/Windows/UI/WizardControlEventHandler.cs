/*
 * Wizard event delegate carrying WizardControlEventArgs; hidden from COM.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]
	public delegate void WizardControlEventHandler( object sender, WizardControlEventArgs e );
}
