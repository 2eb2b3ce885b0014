/*
 * Declares two event handler signatures, for key presses and attribute changes.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common
{
	using System;

	#region Delegates

	public delegate void KeyPressedEventHandler(object source, System.EventArgs arg);

	public delegate void AttributesChangedEventHandler(object source, System.EventArgs arg);

	#endregion
}
