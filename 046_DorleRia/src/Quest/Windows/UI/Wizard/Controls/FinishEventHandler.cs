/*
 * EventHandler-shaped delegate with plain EventArgs and no extra data.
 */
using System;

namespace Quest.Windows.UI.Wizard.Controls
{
	public delegate void FinishEventHandler(object sender, EventArgs e);
}
