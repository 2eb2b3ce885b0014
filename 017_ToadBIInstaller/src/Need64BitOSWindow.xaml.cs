using System.Windows;
using System.Windows.Controls;

namespace ToadBIInstaller
{
    /// <summary>
    /// This window is shown if Toad can only install in a 64Bit OS environment
    /// Interaction logic for Need64BitOSWindow.xaml
    /// </summary>
    public partial class Need64BitOSWindow : Window
    {
        public Need64BitOSWindow(string msg)
        {
            // InitializeComponent must run first; it creates image1, textBlock1 and Button_Close,
            // which are null before it.
            InitializeComponent();

            ImageLoader loader = new ImageLoader();
            // Both images are embedded resources named by default namespace plus folder path, so
            // renaming or moving a file under image breaks these lookups.
            this.Icon = loader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
            this.image1.Source = loader.GetImageSource("ToadBIInstaller.image.error.jpg");

            this.textBlock1.Text = msg;


            this.Button_Close.Click += new RoutedEventHandler(button_Close_Click);
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
