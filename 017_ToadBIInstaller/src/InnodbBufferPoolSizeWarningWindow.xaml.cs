using System.Windows;
namespace ToadBIInstaller
{
  /// <summary>
  /// InnodbBufferPoolSizeWarningWindow window.
  /// </summary>
  public partial class InnodbBufferPoolSizeWarningWindow : Window
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InnodbBufferPoolSizeWarningWindow"/> class.
    /// </summary>
    public InnodbBufferPoolSizeWarningWindow()
    {
      InitializeComponent();

      ImageLoader loader = new ImageLoader();
      this.Icon = loader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
      // Both images load from embedded resources by manifest name, so a renamed or moved resource
      // breaks these strings.
      this.image1.Source = loader.GetImageSource("ToadBIInstaller.image.warning64.png");

      Button_Close.Click += new RoutedEventHandler(button_Close_Click);
    }

    private void button_Close_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }
  }
}
