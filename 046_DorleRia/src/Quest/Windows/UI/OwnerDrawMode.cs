/*
 * Owner-draw scope: ControlArea (0, the default) or FullWindow.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]

	public enum OwnerDrawMode
	{
		ControlArea,
		FullWindow
	}
}
