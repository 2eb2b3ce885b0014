/*
 * Validation context; Complete (3) equals Deselect | Finish, bits 1 and 2.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]
	public enum ValidationMode
	{
		NotDefined	= 0x0000,
		Deselect	= 0x0001,
		Finish		= 0x0002,
		Complete	= 0x0003
	}
}
