/*
 * Holds process-wide installer settings in static fields: which installer variant is running, the
 * operation message used in error titles, and the version used at registration. The getters derive
 * the window title and the registration product name from the variant. Windows read the title only
 * in their constructors, so a window built before SetInstallerType keeps the suite title.
 */
namespace ToadBIInstaller
{
  internal class InstallerType
  {
    public enum INSTALLER_TYPE
    {
      ToadBISuiteInstaller = 0,
      ToadDataPointProfessionalInstaller = 1,
      ToadIntelligenceCentralServerInstaller = 2,
      ToadIntelligenceCentralWebServerInstaller = 3,
    }

    /// <summary>
    /// Defaults to the suite, so every getter returns a value before any setter has run.
    /// </summary>
    private static INSTALLER_TYPE m_InstallerType = INSTALLER_TYPE.ToadBISuiteInstaller;

    private static string m_ToadBISuiteInstallerTitle = "Toad™ Business Intelligence Suite Installer";
    private static string m_ToadDataPointProfessionalInstallerTitle = "Toad™ Data Point Professional Installer";
    private static string m_ToadIntelligenceCentralServerInstallerTitle = "Toad™ Intelligence Central Server Installer";
    private static string m_ToadIntelligenceCentralWebServerInstallerTitle = "Toad™ Intelligence Central Server Installer";

    private static string m_OperationMessage = string.Empty;

    private static string m_RegistrationProductVersion = string.Empty;

    public static void SetInstallerType(INSTALLER_TYPE InstallerType)
    {
      m_InstallerType = InstallerType;
    }

    public static INSTALLER_TYPE GetInstallerType()
    {
      return m_InstallerType;
    }

    public static string GetInstallerWindowTitle()
    {
      // Starts from the suite title, so an enum value outside the four listed still gets a title.
      string installer_title = m_ToadBISuiteInstallerTitle;

      if (INSTALLER_TYPE.ToadBISuiteInstaller == m_InstallerType)
      {
        installer_title = m_ToadBISuiteInstallerTitle;
      }
      else if (INSTALLER_TYPE.ToadDataPointProfessionalInstaller == m_InstallerType)
      {
        installer_title = m_ToadDataPointProfessionalInstallerTitle;
      }
      else if (INSTALLER_TYPE.ToadIntelligenceCentralServerInstaller == m_InstallerType)
      {
        installer_title = m_ToadIntelligenceCentralServerInstallerTitle;
      }
      else if (INSTALLER_TYPE.ToadIntelligenceCentralWebServerInstaller == m_InstallerType)
      {
        installer_title = m_ToadIntelligenceCentralWebServerInstallerTitle;
      }

      return installer_title;
    }

    public static void SetOperationMessage(string msg)
    {
      m_OperationMessage = msg;
      // Both the setter and the getter write the current value to the log. The value is empty
      // until it is set.
      Log.WriteLog("InstallerType.SetOperationMessage()={0}", m_OperationMessage);
    }

    public static string GetOperationMessage()
    {
      Log.WriteLog("InstallerType.GetOperationMessage()={0}", m_OperationMessage);
      return m_OperationMessage;
    }

    public static string GetRegistrationProductName()
    {
      string registrationProductName = string.Empty;

      // Only the Data Point Professional variant has its own name. Every other variant, the suite
      // included, registers as Toad Intelligence Central.
      if (INSTALLER_TYPE.ToadDataPointProfessionalInstaller == m_InstallerType)
      {
        registrationProductName = "Toad Data Point Professional";
      }
      else
      {
        registrationProductName = "Toad Intelligence Central";
      }

      return registrationProductName;
    }

    public static string GetRegistrationProductVersion()
    {
      // Empty until SetRegistrationProductVersion is called.
      return m_RegistrationProductVersion;
    }

    public static void SetRegistrationProductVersion(string registrationProductVersion)
    {
      m_RegistrationProductVersion = registrationProductVersion;
    }
  }
}
