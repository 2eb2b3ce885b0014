/*
 * Shows a warning window with no other behaviour. After InitializeComponent creates the XAML
 * controls, it sets the window icon and image1 to images fetched through
 * ImageLoader.GetImageSource, and the button handler closes the window.
 */
namespace ToadBIInstaller
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NeedInternetConnectionWindow.xaml
    /// </summary>
    public partial class NeedInternetConnectionWindow : Window
    {
        public NeedInternetConnectionWindow()
        {
            this.InitializeComponent();
            ImageLoader imageLoader = new ImageLoader();
            this.Icon = imageLoader.GetImageSource(@"ToadBIInstaller.image.ToadInstallerBoxIcon.png");

            this.image1.Source = imageLoader.GetImageSource(@"ToadBIInstaller.image.warning64.png");
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
