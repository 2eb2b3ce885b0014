/*
 * Shows a failure dialog. Its title comes from the current operation message, and its body is the
 * given message followed by the error lines taken from the installer log. GetErrorLog scans that
 * log line by line. Clicking the log link opens the same file in Notepad, and the link is hidden
 * when the log does not exist when the window is built.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace ToadBIInstaller
{
  /// <summary>
  /// ErrorWindow window.
  /// </summary>
  public partial class ErrorWindow : Window
  {
    public ErrorWindow(string errmsg)
    {
      InitializeComponent();

      ImageLoader loader = new ImageLoader();
      this.Icon = loader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
      error_icon.Source = loader.GetImageSource("ToadBIInstaller.image.error.jpg");
      this.Title = "Error";

      // The operation message is suffixed, e.g. "Install" becomes "Install failed."
      string errtitle = InstallerType.GetOperationMessage() + " failed.";
      errtitle = string.IsNullOrEmpty(errtitle) ? "Operation interrupted." : errtitle;
      error_title.Text = errtitle;

      error_txt.Text = errmsg;

      error_txt.Text += "\n\n";
      // A null result from GetErrorLog appends nothing, leaving only the message and the blank
      // line.
      error_txt.Text += GetErrorLog();

      button_OK.Click += (sender, e) =>
      {
        this.Close();
      };

      if (!File.Exists(ToadBIBA.GetLogPath()))
      {
        label_open_log_file.Visibility = Visibility.Hidden;
      }
    }

    /// <summary>
    /// Get content in log file that in some grammatical forms of Error.*
    /// </summary>
    /// <returns>the error messages.</returns>
    private string GetErrorLog()
    {
      string logpath = ToadBIBA.GetLogPath();
      if (string.IsNullOrEmpty(logpath) || !File.Exists(logpath))
      {
        return null;
      }

      // FileShare.ReadWrite lets the log be read while another writer still holds it open.
      FileStream filestream = new FileStream(logpath,
        FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      StreamReader streamReader = new StreamReader(filestream);

      string line;
      string errMsg = "";
      while ((line = streamReader.ReadLine()) != null)
      {
        // A line shaped like "[a][b]: Error ..." contributes only the text from "Error" onward.
        // Other lines are kept whole when they contain "Error " in any letter case.
        Match m = Regex.Match(line, @"\[.+\]\[.+\]:\s+(Error.*)");
        if (m.Success)
        {
          errMsg += m.Groups[1].Value;
          errMsg += "\n";
        }
        else
        {
          int index = line.IndexOf("Error ", StringComparison.OrdinalIgnoreCase);
          if (-1 != index)
          {
            errMsg += line;
            errMsg += "\n";
          }
        }
      }
      // Closing the reader also closes the underlying file stream.
      streamReader.Close();
      return errMsg;
    }

    /// <summary>
    /// open the ToadInstaller.log file.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The arg of MouseEvent</param>
    private void OpenErrorLog(object sender, MouseButtonEventArgs e)
    {
      // Notepad is looked for under %windir%\system32, then in the system directory, and finally
      // by bare name, which Process.Start resolves through the search path.
      string notepadpath = Environment.GetEnvironmentVariable("windir") + @"\system32\notepad.exe";
      if (!File.Exists(notepadpath))
      {
        notepadpath = Environment.SystemDirectory + @"\notepad.exe";
        if (!File.Exists(notepadpath))
        {
          notepadpath = @"notepad.exe";
        }
      }

      Process.Start(notepadpath, ToadBIBA.GetLogPath());
    }
  }
}
