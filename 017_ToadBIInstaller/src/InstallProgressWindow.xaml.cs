/*
 * Shows install progress for one package on a 0–200 bar whose two halves belong to different
 * phases. Setting package_id picks the product name, reads its version from the main window and
 * fills in the title and message. Setting progress_percentage then drives the bar. For a Toad Data
 * Point package, a zero starts a dispatcher timer that creeps the bar toward the midpoint. For
 * Toad for Oracle, the reported value is mapped onto the upper half, and a zero stops any running
 * timer. KillTimer is public and is also called by the tick handler at the midpoint.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace ToadBIInstaller
{
  /// <summary>
  /// InstallProgressWindow window.
  /// </summary>
  public partial class InstallProgressWindow : Window
  {
    private string m_product_name = string.Empty;
    private string m_product_version = string.Empty;
    private string _package_id = string.Empty;
    /// <summary>
    /// Set by the constructor and read by the package_id setter for the version labels.
    /// </summary>
    public MainWindow m_main_window = null;

    private int _progress_percentage = 0;

    /// <summary>
    /// Null whenever no timer runs. SetTimer and KillTimer keep it that way, so a later zero can
    /// start a fresh timer.
    /// </summary>
    private DispatcherTimer m_dispatcherTimer;
    /// <summary>
    /// Initializes a new instance of the <see cref="InstallProgressWindow"/> class.
    /// </summary>
    public InstallProgressWindow(MainWindow main_window)
    {
      this.InitializeComponent();
      this.Title = InstallerType.GetInstallerWindowTitle();
      this.m_main_window = main_window;
      this.progressbar1.Value = 0;
      this.progressbar1.Minimum = 0;
      // A maximum of 200 splits the bar: 0–100 for the timed phase and 100–200 for percentages
      // offset by 100.
      this.progressbar1.Maximum = 200;
    }

    public string package_id
    {
      get { return _package_id; }
      set
      {
        _package_id = value;
        // An empty id changes nothing, and a null id throws here. Ids are matched by prefix,
        // ignoring case.
        if (_package_id.Length > 0)
        {
          if (0 == _package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase))
          {
            m_product_name = "Toad Data Point";
            m_product_version = m_main_window.lable_tdp_v_version.Content.ToString();
            // Substring(1) drops the first character of the version label, e.g. a label reading
            // "v4.3" gives "Installing Toad Data Point 4.3...". An empty label throws.
            lable_title.Content = "Installing " + m_product_name + " " + this.m_product_version.Substring(1) + "...";
            lable_message.Text = "Toad Data Point provides additional support for running server automation scripts and enhances the ODBC drivers available to this server.";
          }
          else if (0 == _package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase))
          {
            m_product_name = "Toad For Oracle";
            m_product_version = m_main_window.lable_toadfororacle_v_version.Content.ToString();
            this.lable_title.Content = "Installing " + m_product_name + " " + this.m_product_version.Substring(1) + "...";
            this.lable_message.Text = "Toad for Oracle enables server automation of published Toad apps.\r\n\r\nRemember to install an appropriate Oracle® client after this installation.";
          }
        }
      }
    }

    public int progress_percentage
    {
      get { return _progress_percentage; }
      set
      {
        _progress_percentage = value;
        // For Toad Data Point the value never moves the bar itself; only the timer does. A zero
        // that arrives while a timer already runs is ignored.
        if (0 == package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase))
        {
          if (value == 0 && m_dispatcherTimer == null)
          {
            SetTimer();
          }
        }
        else if (0 == package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase))
        {
          if (0 == value && null != m_dispatcherTimer)
          {
            this.label_doing_action.Visibility = Visibility.Hidden;
            this.image_gif.Visibility = Visibility.Hidden;
            this.KillTimer();
          }
          // Offsets into the upper half, e.g. 25 shows as 125 of 200.
          this.progressbar1.Value = 100 + value;
        }
        else
        {
          // Any other id drives the bar directly with the raw value.
          this.progressbar1.Value = value;
        }
      }
    }

    private void SetTimer()
    {
      try
      {
        Log.WriteLog("InstallProgressWindow SetTimer()");
        m_dispatcherTimer = new DispatcherTimer();
        m_dispatcherTimer.Tick += new EventHandler(DispatcherTimerTick);
        // At one step per tick, the bar needs 100 ticks, about five minutes, to reach the midpoint
        // of 100.
        m_dispatcherTimer.Interval = new TimeSpan(0, 0, 3); // 3 seconds
        m_dispatcherTimer.Start();
      }
      catch (Exception ex)
      {
        // A failure is logged frame by frame and then in full, and the field may remain null.
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("InstallProgressWindow SetTimer() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("InstallProgressWindow SetTimer() catch exception:\r\n{0}", ex.ToString());
      }
    }

    public void KillTimer()
    {
      try
      {
        Log.WriteLog("InstallProgressWindow KillTimer()");
        if (null != m_dispatcherTimer)
        {
          m_dispatcherTimer.Stop();
          m_dispatcherTimer = null;
        }
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("InstallProgressWindow KillTimer() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("InstallProgressWindow KillTimer() catch exception:\r\n{0}", ex.ToString());
      }
    }

    private void DispatcherTimerTick(object sender, EventArgs e)
    {
      try
      {
        Log.WriteLog("InstallProgressWindow SetProgress() progressbar1.Value={0}", this.progressbar1.Value);
        // The bar moves one step at a time from 0, so it lands exactly on 40 once. The activity
        // label and animation appear then and are hidden again only by the Toad for Oracle branch
        // of progress_percentage.
        if (40 == this.progressbar1.Value)
        {
          this.label_doing_action.Visibility = Visibility.Visible;
          this.image_gif.Visibility = Visibility.Visible;
        }

        // Maximum / 2 is 100, so the timer stops once the bar reaches 100, whether by its own
        // steps or by an offset Oracle value.
        if (this.progressbar1.Value >= this.progressbar1.Maximum / 2)
        {
          Log.WriteLog("InstallProgressWindow SetProgress() call KillTimer()");
          KillTimer();
        }
        else
        {
          this.progressbar1.Value = this.progressbar1.Value + 1;
          // Asks WPF to re-evaluate command availability after each step.
          CommandManager.InvalidateRequerySuggested();
        }
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("InstallProgressWindow SetProgress() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("InstallProgressWindow SetProgress() catch exception:\r\n{0}", ex.ToString());
      }
    }
  }
}
