/*
 * Warning dialog that takes the shared installer window title, the box icon and a warning image,
 * and closes when Close is clicked.
 */
using System.Windows;

namespace ToadBIInstaller
{
    /// <summary>
    /// Tells the user that the installed Toad Data Point needs an upgrade.
    /// </summary>
    public partial class UpgradeTDPPromptWindow : Window
    {
        public UpgradeTDPPromptWindow()
        {
            // Must run first: it builds image1 and Button_Close from the XAML, which the lines
            // below set.
            InitializeComponent();

            this.Title = InstallerType.GetInstallerWindowTitle();
            ImageLoader loader = new ImageLoader();
            this.Icon = loader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
            this.image1.Source = loader.GetImageSource("ToadBIInstaller.image.warning64.png");

            this.Button_Close.Click += new RoutedEventHandler(button_Close_Click);
        }

        private void button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
