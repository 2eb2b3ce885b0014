/*
 * Button panel for save-report notifications. Each button hides the parent notification and
 * reports one of three results to it: ToadView, SaveAs or Publish. ShowToadView sets whether the
 * ToadView button is shown.
 */
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowInterface;


namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for SaveOutputButtons.xaml
	/// </summary>
	public partial class SaveOutputButtons : ButtonsContentControl
	{
		public bool ShowToadView
		{
			get { return this.btToadView.Visibility == Visibility.Visible;}
			set
			{
				// Hidden rather than Collapsed, so the hidden ToadView button still takes up its
				// space and the other buttons keep their places.
				if(value)
					this.btToadView.Visibility = Visibility.Visible;
				else
					this.btToadView.Visibility = Visibility.Hidden;
			}
		}
		
		#region Constructors

		public SaveOutputButtons()
		{
			InitializeComponent();
		}

		#endregion

		private void btToadView_Click(object sender, RoutedEventArgs e)
		{
			// Each handler hides the border before raising its result, so IsClosed reads true
			// inside NotificationAccpeted handlers.
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.ToadView);
		}

		private void btSaveLocal_Click(object sender, RoutedEventArgs e)
		{
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.SaveAs);
		}

		private void btPublish_Click(object sender, RoutedEventArgs e)
		{
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.Publish);
		}
	}
}
