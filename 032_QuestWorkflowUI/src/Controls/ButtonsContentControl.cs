/*
 * Base class for the button panels placed inside a notification. ParentNotificationControl starts
 * at the logical Parent and climbs the visual tree until it finds a NotificationControl; if none
 * is found it returns null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Quest.WorkflowUI.Controls
{

	public class ButtonsContentControl : UserControl
	{
		protected NotificationControl ParentNotificationControl
		{
			get
			{
		        // The walk starts from Parent, not from the control itself. Each step after that
		        // goes through VisualTreeHelper.GetParent.
		        for(var depObj = this.Parent; depObj != null; depObj = VisualTreeHelper.GetParent(depObj))
	            {
		            if(depObj is NotificationControl)
		            {
		                return (NotificationControl)depObj;
		            }
	            }

				return null;
			}
		}
	}
}
