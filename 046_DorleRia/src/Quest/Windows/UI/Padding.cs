/*
 * Four-sided integer margins; as a struct it defaults to zeros.
 */
using System.Runtime.InteropServices;

namespace Quest.Windows.UI
{
	[ComVisible( false )]
	public struct Padding
	{
		public int Left;
		public int Top;
		public int Bottom;
		public int Right;
	}
}
