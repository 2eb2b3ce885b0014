/*
 * Intro page control that creates its own IntroViewModel, plays sample videos in an overlay and in
 * tooltips, and starts a workbook from a typed name. All four media players share one MediaEnded
 * handler, so every clip loops from one second in. The start-name box is revealed by the
 * "SetWFName" storyboard, which then focuses and selects its text. Enter in that box or the start
 * action passes the name to the shared workbook model.
 */
using Quest.WorkflowUI.Common;
using Quest.WorkflowUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Quest.WorkflowUI.View
{
    /// <summary>
    /// Interaction logic for IntroView.xaml
    /// </summary>
    public partial class IntroView : UserControl
    {

        /// <summary>
        /// Kept between the click and Completed so Sb_Completed can unsubscribe from the same
        /// storyboard.
        /// </summary>
        private Storyboard sb;

        IntroViewModel ViewModel
        {
            // Returns null before a DataContext exists; a DataContext of another type makes the
            // cast throw.
            get { return DataContext == null ? null : (IntroViewModel)DataContext; }
        }

        public IntroView()
        {
            InitializeComponent();
            // The view sets its own DataContext, so ViewModel is an IntroViewModel from
            // construction on.
            DataContext = new IntroViewModel();

            helpPlayer.MediaEnded += Player_MediaEnded;
            buildResultPlayer.MediaEnded += Player_MediaEnded;
            useResultPlayer.MediaEnded += Player_MediaEnded;
            joinResultsPlayer.MediaEnded += Player_MediaEnded;

        }

        private void Player_MediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement player = (MediaElement)sender;
            if (player != null)
            {
                // Rewinds to one second, not zero: a clip that ends goes back to 00:00:01 and
                // plays again.
                player.Position = new TimeSpan(0, 0, 1);
                player.Play();
            }
        }

        /// <summary>
        /// Shared click handler for three buttons, chosen by the sender's Name compared against the
        /// field names via nameof.
        /// </summary>
        private void ShowSampleVideo(object sender, RoutedEventArgs e)
        {
            
            grMedia.Visibility = Visibility.Visible;
            helpPlayer.Position = new TimeSpan(0, 0, 1);

            // Any other sender leaves videoSource null, and new Uri then throws, so only the three
            // listed buttons may use this handler.
            string videoSource = null;
            Button bt = (Button)sender;
            switch (bt.Name)
            {
                case nameof(btBuiltResult):
                    videoSource = ViewModel.BuildResultSource;
                    txSampleHeader.Text = txBuildLabel.Text;
                    break;
                case nameof(btUseResult):
                    videoSource = ViewModel.UseResultSource;
                    txSampleHeader.Text = txUseLabel.Text;
                    break;
                case nameof(btJoinResult):
                    videoSource = ViewModel.JoinResultSource;
                    txSampleHeader.Text = txJoinLabel.Text;
                    break;
            }

            helpPlayer.Source = new Uri(videoSource);

            helpPlayer.Play();

            // Records a click-stream event with the current time and an empty property dictionary.
            Toad.Reactive.ReactiveTool.FeatureClickStreamEvent(DateTime.Now, "Workbook.Play intro video",
                                                               new Dictionary<string, string>());
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the grid only collapses the overlay; helpPlayer is not stopped here.
            if (grMedia.Visibility == Visibility.Visible)
            {
                grMedia.Visibility = Visibility.Collapsed;
            }
        }

        private void BuildResultToolTip_Opened(object sender, RoutedEventArgs e)
        {
            // Each tooltip rewinds its own player to one second before playing; Player_MediaEnded
            // keeps it looping.
            buildResultPlayer.Position = new TimeSpan(0, 0, 1);
            buildResultPlayer.Play();
        }

        private void UseResultToolTip_Opened(object sender, RoutedEventArgs e)
        {
            useResultPlayer.Position = new TimeSpan(0, 0, 1);
            useResultPlayer.Play();
        }

        private void JoinResultToolTip_Opened(object sender, RoutedEventArgs e)
        {
            joinResultsPlayer.Position = new TimeSpan(0, 0, 1);
            joinResultsPlayer.Play();
        }

        private void btStartWorkbook(object sender, RoutedEventArgs e)
        {
            WorkbookViewModel.WorkbookMainModel.StartFromIntroPage(tbWFName.Text);
            txStartWF.Visibility = Visibility.Hidden;
        }

        private void tbWFName_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Reuses the start handler with null arguments, which works because it reads
                // neither sender nor e.
                btStartWorkbook(null, null);
            }
        }

        private void btStartNewWorkbook_Click(object sender, RoutedEventArgs e)
        {
            sb = FindResource("SetWFName") as Storyboard;
            // Subscribed before BeginStoryboard so focusing happens only after the reveal
            // animation finishes.
            sb.Completed += Sb_Completed;

            if (sb != null)
            {
                BeginStoryboard(sb);
            }
        }

        private void Sb_Completed(object sender, EventArgs e)
        {
            // Removes the subscription this click added, so repeated clicks leave no handler
            // behind after each run.
            sb.Completed -= Sb_Completed;
            tbWFName.Focus();
            tbWFName.SelectAll();
        }

        private void hlShowMore(object sender, RoutedEventArgs e)
        {
            string link = Toad.WebBrowser.ToadResolver.ResolveLink("workflowvideos");
            // The resolved link opens with the system's default handler only when it is not blank.
            if (!string.IsNullOrWhiteSpace(link))
            {
                System.Diagnostics.Process.Start(link);
            }
        }
    }
}
