/*
 * A user control that forwards its Command to the inner btRun button and shows one of three images
 * (run, stop or wait) based on two bool dependency properties. Whichever of IsRunning or IsWaiting
 * changed last decides which image is visible, with one exception. When IsWaiting turns false, the
 * images are rebuilt from the current IsRunning value. Setting IsRunning while IsWaiting is still
 * true replaces the wait image with the run or stop image.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for RunButton.xaml
    /// </summary>
    public partial class RunButton : UserControl
    {

        /// <summary>
        /// Mirror of the IsRunning dependency property value. The property getter, the property
        /// setter and the change handler each overwrite it, so it only holds the last value one of
        /// them saw.
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// Store the attached <see cref="Command"/> value
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                nameof(Command),
                typeof(ICommand),
                typeof(RunButton),
                new PropertyMetadata(null, CommandPropertyChanged));

        /// <summary>
        /// Store the attached <see cref="IsRunning"/> value
        /// </summary>
        public static readonly DependencyProperty IsRunningProperty =
            DependencyProperty.Register(
                nameof(IsRunning),
                typeof(bool),
                typeof(RunButton),
                new PropertyMetadata(false, IsRunningPropertyChanged));

        /// <summary>
        /// Store the attached <see cref="IsWaiting"/> value
        /// </summary>
        public static readonly DependencyProperty IsWaitingProperty =
            DependencyProperty.Register(
                nameof(IsWaiting),
                typeof(bool),
                typeof(RunButton),
                new PropertyMetadata(false, IsWaitingPropertyChanged));

        /// <summary>
        /// Static change callbacks are required by PropertyMetadata; each casts the owner to
        /// RunButton and passes the new value to the instance handler of the same name.
        /// </summary>
        static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RunButton runButton = (RunButton)d;
            runButton.CommandPropertyChanged((ICommand)e.NewValue);
        }

        static void IsRunningPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RunButton runButton = (RunButton)d;
            runButton.IsRunningPropertyChanged((bool)e.NewValue);
        }

        static void IsWaitingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RunButton runButton = (RunButton)d;
            runButton.IsWaitingPropertyChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Gets or Sets the <see cref="Command"/>  property value
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or Sets the <see cref="IsRunning"/>  property value
        /// </summary>
        public bool IsRunning
        {
            get
            {
                // Reading the property also refreshes the mirror field, so a value set through
                // SetValue or a binding shows up here after the next read.
                isRunning = (bool)GetValue(IsRunningProperty);
                return isRunning;
            }
            set
            {
                isRunning = value;
                SetValue(IsRunningProperty, value);
            }
        }

        /// <summary>
        /// Gets or Sets the <see cref="IsWaiting"/>  property value
        /// </summary>
        public bool IsWaiting
        {
            get { return (bool)GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }

        public RunButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null command is ignored, so clearing Command leaves btRun bound to the previous
        /// command.
        /// </summary>
        private void CommandPropertyChanged(ICommand command)
        {
            if (command != null)
            {
                btRun.Command = command;
            }
        }

        /// <summary>
        /// Waiting hides both run and stop images and shows the wait image. Leaving waiting hands
        /// the display back to IsRunningPropertyChanged with the current IsRunning value, for
        /// example showing the stop image again if IsRunning is true.
        /// </summary>
        private void IsWaitingPropertyChanged(bool isWaiting)
        {
            if (isWaiting)
            {
                (imgRun.Visibility, imgStop.Visibility) = (Visibility.Collapsed, Visibility.Collapsed);
                imgWait.Visibility = Visibility.Visible;
            }
            else
                IsRunningPropertyChanged(IsRunning);
        }

        /// <summary>
        /// Exactly one of the three images ends up visible: stop while running, run otherwise. The
        /// wait image is always collapsed here, whatever IsWaiting is.
        /// </summary>
        private void IsRunningPropertyChanged(bool running)
        {
            isRunning = running;

            if (isRunning)
            {
                (imgWait.Visibility, imgRun.Visibility) = (Visibility.Collapsed, Visibility.Collapsed);
                imgStop.Visibility = Visibility.Visible;
            }
            else
            {
                imgRun.Visibility = Visibility.Visible;
                (imgWait.Visibility, imgStop.Visibility) = (Visibility.Collapsed, Visibility.Collapsed);
            }
        }
    }
}
