/*
 * Shows a caller-supplied message in textbox_message, next to an error image, under the shared
 * installer title and icon. The close button handler closes the window.
 */
namespace ToadBIInstaller
{
    using System.Windows;
    using System.Windows.Controls;
    using ToadBIInstaller;

    /// <summary>
    /// Interaction logic for ShowRALLEREXMessageWindow.xaml
    /// </summary>
    public partial class ShowRALLEREXMessageWindow : Window
    {
        public ShowRALLEREXMessageWindow(string message)
        {
            this.InitializeComponent();
            this.Title = InstallerType.GetInstallerWindowTitle();

            ImageLoader imageLoader = new ImageLoader();
            this.Icon = imageLoader.GetImageSource(@"ToadBIInstaller.image.ToadInstallerBoxIcon.png");

            this.error_icon.Source = imageLoader.GetImageSource(@"ToadBIInstaller.image.error.jpg");
            this.textbox_message.Text = message;   
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
