/*
 * Event delegate whose handlers receive WizardYukonStyleEventArgs with a sender.
 */
namespace Quest.Windows.UI
{
	public delegate void WizardYukonStyleEventHandler(object sender, WizardYukonStyleEventArgs e);
}
