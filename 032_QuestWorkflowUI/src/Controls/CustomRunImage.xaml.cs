/*
 * Shows one of three visual states for an item: a main image panel when idle, a spinning refresh
 * image while running, or a wait image while waiting. Changes to IsRunning and IsWaiting go
 * through static dependency-property callbacks into instance handlers, which toggle the three
 * elements' visibility. A storyboard from the control's resources plays while running, and its
 * Completed handler restarts it as long as the cached isRunning flag is still true. MainImage
 * changes build a BitmapImage for the main image element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for CustomRunImage.xaml
    /// </summary>
    public partial class CustomRunImage : UserControl
    {
        /// <summary>
        /// Each registration routes value changes through a static callback to the matching
        /// instance handler below, because dependency-property callbacks receive the owner only as
        /// a DependencyObject.
        /// </summary>
        public static readonly DependencyProperty IsRunningProperty = DependencyProperty.Register("IsRunning", typeof(bool), typeof(CustomRunImage), new PropertyMetadata(false, IsRunningPropertyChanged));
        public static readonly DependencyProperty IsWaitingProperty = DependencyProperty.Register("IsWaiting", typeof(bool), typeof(CustomRunImage), new PropertyMetadata(false, IsWaitingPropertyChanged));
        public static readonly DependencyProperty MainImageProperty = DependencyProperty.Register("MainImage", typeof(Uri), typeof(CustomRunImage), new PropertyMetadata(null, MainImagePropertyChanged));

        /// <summary>
        /// Plain copy of IsRunning, updated by the getter, the setter and the change handler, so
        /// Sb_Completed can test it without calling GetValue.
        /// </summary>
        private bool isRunning;

        private Storyboard sb;

        private static void IsRunningPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomRunImage)d).IsRunningPropertyChanged((bool)e.NewValue);
        }

        private static void IsWaitingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomRunImage)d).IsWaitingPropertyChanged((bool)e.NewValue);
        }

        private static void MainImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomRunImage)d).MainImagePropertyChanged((Uri)e.NewValue);
        }

        public bool IsRunning
        {
            get
            {
                // Reading the property also refreshes the cached field from the dependency
                // property's current value.
                isRunning = (bool)GetValue(IsRunningProperty);
                return isRunning;
            }
            set
            {
                isRunning = value;
                SetValue(IsRunningProperty, value);
            }
        }

        public bool IsWaiting
        {
            get { return (bool)GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }

        public Uri MainImage
        {
            get { return (Uri)GetValue(MainImageProperty); }
            set { SetValue(MainImageProperty, value); }
        }

        public CustomRunImage()
        {
            InitializeComponent();
            // One storyboard instance is kept and restarted on each run, so the Completed
            // subscription is attached only once here.
            sb = FindResource("RunStoryboard") as Storyboard;
            sb.Completed += Sb_Completed;
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            // Restarting on completion makes the animation loop; once isRunning becomes false, the
            // current pass finishes and is not started again.
            if (isRunning)
            {
                BeginStoryboard(sb);
            }
        }

        private void IsWaitingPropertyChanged(bool isWaiting)
        {
            if (isWaiting)
            {
                // Waiting hides both the main panel and the refresh image, whatever IsRunning
                // currently holds.
                spMain.Visibility = (imgRefresh.Visibility = Visibility.Collapsed);
                imgWait.Visibility = Visibility.Visible;
            }
            else
            {
                // Leaving the waiting state redraws from the current IsRunning value, restoring
                // either the running or the idle layout.
                IsRunningPropertyChanged(IsRunning);
            }
        }

        private void IsRunningPropertyChanged(bool running)
        {
            isRunning = running;

            if (isRunning)
            {
                spMain.Visibility = (imgWait.Visibility = Visibility.Collapsed);
                imgRefresh.Visibility = Visibility.Visible;

                BeginStoryboard(sb);
            }
            else
            {
                spMain.Visibility = Visibility.Visible;
                imgRefresh.Visibility = (imgWait.Visibility = Visibility.Collapsed);
            }
        }

        /// <summary>
        /// A null or blank URI returns early, so the image already shown stays in place.
        /// </summary>
        private void MainImagePropertyChanged(Uri newValue)
        {
            if (newValue == null || string.IsNullOrWhiteSpace(newValue.ToString()))
            {
                return;
            }

            BitmapImage bmi = new BitmapImage();
            bmi.BeginInit();
            // Reads MainImage rather than newValue; both hold the same URI because the callback
            // runs after the property has taken its new value.
            bmi.UriSource = MainImage;
            bmi.EndInit();
            imgMain.Source = bmi;
        }
    }
}
