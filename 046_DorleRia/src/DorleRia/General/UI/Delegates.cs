/*
 * Declares the event and callback delegate types of the UI layer. Most take the (sender, args)
 * event shape; three have no sender: one returns a bool, one takes a reason string, one takes an
 * Interval.
 */
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI
{
	public delegate void BuildTreeEventHandler(object sender, BuildTreeEventArgs args);
	public delegate void CNSExceptionEventHandler(object sender, CNSExceptionEventArgs args);
	public delegate void DataScrollEventHandler(object sender, DataScrollEventArgs args);
	public delegate void FillComboEventHandler(object sender, ComboEventArgs args);
	public delegate void HelpEventHandlerAdv(object sender, HelpEventArgsAdv e);
	public delegate void InitEventHandler(object sender, InitEventArgs args);
	public delegate bool MethodInvokerReturnBool();
	public delegate void NeedShowWindowEventHandler(string sReason);
	public delegate void OptionsEventHandler(object sender, OptionsEventArgs args);
	public delegate void ProgressChangedEventHandler(Interval inInterval);
}
