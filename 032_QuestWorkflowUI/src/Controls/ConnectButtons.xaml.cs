/*
 * Button panel for connect notifications. Its only action is to hide the parent notification and
 * report NotificationResult.Accept to it.
 */
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for ConnectButtons.xaml
	/// </summary>
	public partial class ConnectButtons
	{
		public bool ShowAcceptButton
		{
			get { return btAccept.Visibility == Visibility.Visible; }
			set { btAccept.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		#region Constructors

		public ConnectButtons()
		{
			InitializeComponent();
		}

		#endregion

		private void btAccept_Click(object sender, RoutedEventArgs e)
		{
			// Hides the border before raising the result, so IsClosed already reads true for
			// handlers of NotificationAccpeted.
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.Accept);
		}
	}
}
