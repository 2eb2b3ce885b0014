/*
 * Shared logic for the two yes/no panels. Each subclass provides its own accept button, cancel
 * button and details text through the abstract properties. Visibility toggles, the details link
 * and the Accept/Cancel results are handled here against those controls, and results go to the
 * parent NotificationControl.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.Controls
{
	public abstract class YesNoButtonsBase : ButtonsContentControl
	{
		protected abstract Button ButCancel { get; }
		protected abstract Button ButAccept { get; }
		protected abstract TextBlock TxtMoreDetails { get; }

		public bool ShowCancelButton
		{
			get { return ButCancel.Visibility == Visibility.Visible; }
			set { ButCancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		public bool ShowAcceptButton
		{
			get { return ButAccept.Visibility == Visibility.Visible; }
			set { ButAccept.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		object moreDetails;

		public object MoreDetails
		{
			get { return this.moreDetails; }
			set
			{
				this.moreDetails = value;
				// Unlike OkCancelButtons, this hides the link again when the value is set back to
				// null.
				this.TxtMoreDetails.Visibility = this.moreDetails != null ? Visibility.Visible : Visibility.Collapsed;
			}
		}
		
		/// <summary>
		/// A non-exception value is wrapped in a BaseException and reported through
		/// NotificationManager rather than thrown.
		/// </summary>
		protected void txMoreDetails_Show(object sender, RequestNavigateEventArgs e)
		{
			if(MoreDetails is System.Exception)
				NotificationManager.Exception(this, (System.Exception) MoreDetails);
			else
				NotificationManager.Exception(this, new BaseException(MoreDetails.ToString()));
		}
		
		protected void btAccept_Click(object sender, RoutedEventArgs e)
		{
			// Hides the parent border before raising Accept, as the other panels do.
			this.ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			this.ParentNotificationControl.SendAcceptNotification(NotificationResult.Accept);
		}

		protected void btCancel_Click(object sender, RoutedEventArgs e)
		{
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.Cancel);
		}
	}
}
