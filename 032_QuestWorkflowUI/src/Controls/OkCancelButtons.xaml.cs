/*
 * OK/Cancel button panel for reset-sequence notifications. Accept and Cancel both hide the parent
 * notification and report their result to it. An optional MoreDetails value turns on a link that
 * reports the details.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Quest.WorkflowInterface;
using Quest.Toad.Notification;
using Quest.Toad.Exceptions;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for OkCancelButtons.xaml
	/// </summary>
	public partial class OkCancelButtons : ButtonsContentControl
	{
		object moreDetails;

		public bool ShowCancelButton
		{
			get { return btCancel.Visibility == Visibility.Visible; }
			set { btCancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		public bool ShowAcceptButton
		{
			get { return btAccept.Visibility == Visibility.Visible; }
			set { btAccept.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}
		
		/// <summary>
		/// Setting a non-null value shows the link. Setting null afterwards leaves it visible.
		/// </summary>
		public object MoreDetails
		{
			get { return this.moreDetails;}
			set
			{
				this.moreDetails = value;
				
				if(this.moreDetails != null)
					this.txMoreDetails.Visibility = Visibility.Visible;
			}
		}

		#region Constructors

		public OkCancelButtons()
		{
			InitializeComponent();
		}

		#endregion
		
		
		/// <summary>
		/// An Exception goes to NotificationManager.Exception. Any other value is thrown as an
		/// InformationException built from its ToString, so a null MoreDetails fails here.
		/// </summary>
		void txMoreDetails_Show(object sender, RequestNavigateEventArgs e)
		{
			if(this.MoreDetails is Exception)
			{
				NotificationManager.Exception(this, (Exception)MoreDetails);
			}
			else
				throw new InformationException(this.MoreDetails.ToString());
		}

		
		private void btAccept_Click(object sender, RoutedEventArgs e)
		{
			// Hides the border first, so IsClosed is already true when the result handlers run.
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.Accept);
		}

		private void btCancel_Click(object sender, RoutedEventArgs e)
		{
			ParentNotificationControl.bNotification.Visibility = Visibility.Hidden;
			ParentNotificationControl.SendAcceptNotification(NotificationResult.Cancel);
		}
	}
}
