/*
 * Yes/No dialog asking whether to go on installing Toad Data Point. Each button stores its answer
 * in IsContinueInstallerDataPoint and closes the window.
 */
using System.Windows;
using System.Windows.Controls;
namespace ToadBIInstaller
{
  /// <summary>
  /// InstalToadDataPointConfirmWindow window.
  /// </summary>
  public partial class InstalToadDataPointConfirmWindow : Window
  {
    /// <summary>
    /// Stays false when the window is closed without either button, so dismissing it counts as No.
    /// </summary>
    private bool m_is_continue_install_datapoint = false;
    public bool IsContinueInstallerDataPoint
    {
      get { return m_is_continue_install_datapoint; }
      private set { m_is_continue_install_datapoint = value; }
    }

    /// <summary>
    /// The title follows whatever installer type InstallerType holds when the window is built.
    /// </summary>
    public InstalToadDataPointConfirmWindow(string installType)
    {
      InitializeComponent();
      Title = InstallerType.GetInstallerWindowTitle();
      btn_Yes.Click += new RoutedEventHandler(btn_Yes_Click);
      btn_No.Click += new RoutedEventHandler(btn_No_Click);
    }

    /// <summary>
    /// Event on btn_No
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_No_Click(object sender, RoutedEventArgs e)
    {
      IsContinueInstallerDataPoint = false;
      this.Close();
    }

    /// <summary>
    /// Event on btn_Yes
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_Yes_Click(object sender, RoutedEventArgs e)
    {
      IsContinueInstallerDataPoint = true;
      this.Close();
    }
  }
}
