/*
 * Yes/No dialog asking whether to go on installing the web server. Each button stores its answer
 * in IsContinueInstallerWebserver and closes the window.
 */
using System.Windows;
using System.Windows.Controls;
namespace ToadBIInstaller
{
  /// <summary>
  /// InstallWebServerConfirmWindow window.
  /// </summary>
  public partial class InstallWebServerConfirmWindow : Window
  {
    /// <summary>
    /// Stays false when the window is closed without either button, so dismissing it counts as No.
    /// </summary>
    private bool m_is_continue_install_webserver = false;
    public bool IsContinueInstallerWebserver
    {
      get { return m_is_continue_install_webserver; }
      private set { m_is_continue_install_webserver = value; }
    }

    public InstallWebServerConfirmWindow()
    {
      InitializeComponent();
      // The title follows whatever installer type InstallerType holds when the window is built.
      // The icon is loaded from the same embedded image the other installer windows use.
      Title = InstallerType.GetInstallerWindowTitle();
      btn_Yes.Click += new RoutedEventHandler(btn_Yes_Click);
      btn_No.Click += new RoutedEventHandler(btn_No_Click);
      image1.Source = new ImageLoader().GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
    }

    /// <summary>
    /// Event on btn_No
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_No_Click(object sender, RoutedEventArgs e)
    {
      IsContinueInstallerWebserver = false;
      this.Close();
    }

    /// <summary>
    /// Event on btn_Yes
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_Yes_Click(object sender, RoutedEventArgs e)
    {
      IsContinueInstallerWebserver = true;
      this.Close();
    }
  }
}
