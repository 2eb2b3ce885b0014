/*
 * Asks the user to close a running program before removal continues, picking the prompt text from
 * the process name passed in. The Yes handler checks again for that process and keeps the window
 * open while it is found. Leaving through either button records the choice in the public
 * m_is_continue_install flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace ToadBIInstaller
{
  /// <summary>
  /// AdminConsoleColsePromptWindow window.
  /// </summary>
  public partial class AdminConsoleColsePromptWindow : Window
  {
    private string m_process_name = string.Empty;
    /// <summary>
    /// Static reference, set to the most recently constructed instance.
    /// </summary>
    private static AdminConsoleColsePromptWindow m_window;
    public bool m_is_continue_install;
    public AdminConsoleColsePromptWindow(string process_name)
    {
      m_window = this;
      InitializeComponent();
      this.Title = InstallerType.GetInstallerWindowTitle();
      InitImageSource();
      m_process_name = process_name;
      // Matching is exact and case-sensitive. Any other name leaves both labels with the text they
      // get from the markup.
      if (m_process_name == "adminconsole")
      {
        label_text1.Content = "Toad Intelligence Central Admin Console cannot be removed while it is open. ";
        label_text2.Content = "Close Toad Admin Console and retry.";
      }
      else if (m_process_name == "toaddecisionpoint") //Toad Decision Point
      {
        label_text1.Content = "Toad Decision Point cannot be removed while it is open. ";
        label_text2.Content = "Close Toad Decision Point and retry.";
      }
      else if (m_process_name == "toad")  //Toad Data Point
      {
        label_text1.Content = "Toad Data Point cannot be removed while it is open. ";
        label_text2.Content = "Close Toad Data Point and retry.";
      }
    }

    /// <summary>
    /// Init ImageSource
    /// </summary>
    private void InitImageSource()
    {
      image1.Source = new ImageLoader().GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
    }

    /// <summary>
    /// Event on btn_No Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_No_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
      // The flag is written after Close is requested; it stays false by default, so closing from
      // the title bar also reads as No.
      this.m_is_continue_install = false;
    }

    /// <summary>
    /// Event on btn_Yes Click
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void btn_Yes_Click(object sender, RoutedEventArgs e)
    {
      // When the search still finds the process, the handler returns without closing. The prompt
      // stays up and m_is_continue_install keeps its value, so the user must close the program and
      // press Yes again.
      if (SearchProcess.Search(m_process_name))
      {
        return;
      }

      this.Close();
      this.m_is_continue_install = true;
    }
  }
}
