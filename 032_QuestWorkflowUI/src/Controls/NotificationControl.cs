/*
 * Builds a notification panel from an IWorkflowNotification. The constructor picks a button panel
 * by notification type, adjusts which buttons and the close button are visible, and colours the
 * panel by severity. On Loaded it measures the content and plays a storyboard that grows the
 * border from zero height. Button panels hide bNotification and call SendAcceptNotification, which
 * raises NotificationAccpeted. Close and IsClosed work only through bNotification's visibility.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.Interfaces;
using System;
using System.Windows.Media.Animation;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for NotificationControl.xaml
	/// </summary>
	public partial class NotificationControl : INotificationControl
	{

		/// <summary>
		/// Held separately from txBody because the body text is assigned only once the control has
		/// loaded.
		/// </summary>
		string description;
		IWorkflowNotification notification;
		public event NotificationResultEventHandler NotificationAccpeted;
		
		public string Header
		{
			get { return txHeader.Text; }
			private set { txHeader.Text = value; }
		}
		
		public string Description
		{
			get { return description; }
			private set { description = value; }
		}

		public IWorkflowNotification Notification
		{
			get { return notification; }
			private set { notification = value; }
		}

		Brush BackgroundColor
		{
			get { return this.grNotification.Background; }
			set { this.grNotification.Background = value; }
		}

		public bool IsClosed
		{
			get { return this.bNotification.Visibility != Visibility.Visible; }
		}

		public bool ShowCloseButton
		{
			get { return btClose.Visibility == Visibility.Visible; }
			set { btClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
		}

		UserControl ButtonArea
		{
			get { return (UserControl)ContentButtonArena.Content; }
			set { ContentButtonArena.Content = value; }
		}

		
		#region Constructors

		public NotificationControl(IWorkflowNotification notification)
		{
			InitializeComponent();

			// Types that are not listed, such as Information, get YesNoLabelsButtons. The casts
			// below depend on this mapping.
			switch(notification.Type)
			{
				case NotificationTypeEnum.SaveReport:
					{
						ContentButtonArena.Content = new SaveOutputButtons();
						break;
					}
				case NotificationTypeEnum.Warning:
					{
						if(notification.Severity == NotificationSeverityEnum.Error)
							ContentButtonArena.Content = new YesNoImagesButtons();
						else
							ContentButtonArena.Content = new YesNoLabelsButtons();
						
						break;
					}
				case NotificationTypeEnum.ResetSequence:
					{
						ContentButtonArena.Content = new OkCancelButtons();
						break;
					}
				case NotificationTypeEnum.Connect:
					{
						ContentButtonArena.Content = new ConnectButtons();
						break;
					}
				default:
					{
						ContentButtonArena.Content = new YesNoLabelsButtons();
						break;
					}
			}

			
			// The cast is valid because the switch places YesNoImagesButtons only for a Warning
			// with Error severity.
			if(notification.Type == NotificationTypeEnum.Warning &&
			   notification.Severity == NotificationSeverityEnum.Error)
			{
				((YesNoImagesButtons)ButtonArea).ShowCancelButton = false;
				((YesNoImagesButtons)ButtonArea).ShowAcceptButton = false;
				ShowCloseButton = true;
				((YesNoImagesButtons)ButtonArea).MoreDetails = notification.Details;
			}

			if(notification.Type == NotificationTypeEnum.Information)
			{
				((YesNoLabelsButtons)ButtonArea).ShowCancelButton = false;
				((YesNoLabelsButtons)ButtonArea).ShowAcceptButton = false;
				ShowCloseButton = true;
			}

			if(notification.Type == NotificationTypeEnum.SaveReport)
			{
				((SaveOutputButtons)ButtonArea).ShowToadView = (bool)notification.Details;
				ShowCloseButton = true;
			}
			
			if(notification.Type == NotificationTypeEnum.Error)
			{
				// Error notifications show no button panel at all, only the close button.
				ContentButtonArena.Visibility = Visibility.Collapsed;
				ShowCloseButton = true;
			}
			
			if(notification.Type == NotificationTypeEnum.Success ||
				notification.Type == NotificationTypeEnum.Connect)
			{
				ShowCloseButton = true;
			}

			Header = notification.Header;
			Description = notification.Message;
			Notification = notification;
			
			// Severity is applied after the type-specific setup. An Information severity therefore
			// hides the label buttons for any type, while the as-cast leaves other panel kinds
			// untouched.
			if(notification.Severity == NotificationSeverityEnum.Error)
			{
			    BackgroundColor = this.FindResource("brushError") as Brush;
		        bNotification.BorderBrush = new BrushConverter().ConvertFrom("#ffb88e8a") as SolidColorBrush;
			}
		    else if(notification.Severity == NotificationSeverityEnum.Infomation)
		    {
				YesNoLabelsButtons labelButtons = ContentButtonArena.Content as YesNoLabelsButtons;
				if(labelButtons != null)
				{
					labelButtons.ShowCancelButton = false;
					labelButtons.ShowAcceptButton = false;
				}
				ShowCloseButton = true;
		        BackgroundColor = new BrushConverter().ConvertFrom("#ffccf7ff") as SolidColorBrush;				
			}

		    // Sizing needs actual layout sizes, which are only known once the control is loaded.
		    this.Loaded += NotificationGridControl_Loaded;

		}

		#endregion

		void NotificationGridControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(bNotification != null)
			{
				// A width of 6 or less skips text and animation entirely. For example, an
				// ActualWidth of 306 gives the body a MaxWidth of 300.
				if(bNotification.ActualWidth > 6)
				{
					txBody.MaxWidth = bNotification.ActualWidth - 6;
					txBody.Text = this.description;
					bNotification.UpdateLayout();
					if(string.IsNullOrWhiteSpace(Header))
						txHeader.Visibility = Visibility.Hidden;
					
					// The natural height must be read into the EndPosition keyframe before Height
					// is set to 0. Otherwise the storyboard would animate to zero.
					EasingDoubleKeyFrame endPosition = this.FindResource("EndPosition") as EasingDoubleKeyFrame;
					endPosition.Value = this.bNotification.ActualHeight;
					bNotification.Height = 0;
					Storyboard story = this.FindResource("ShowNotification") as Storyboard;
					story.Begin();
				}
			}
		}
		private void btClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		public void SendAcceptNotification(NotificationResult result)
		{
		    // Nothing happens when no handler is attached.
		    if(this.NotificationAccpeted != null)
		        this.NotificationAccpeted(this, new NotificationResultEventArgs(result));
		}

		/// <summary>
		/// Hides rather than removes, so the control stays in the tree and IsClosed turns true.
		/// </summary>
		public void Close()
		{
			this.bNotification.Visibility = Visibility.Hidden;
		}
	}
}
