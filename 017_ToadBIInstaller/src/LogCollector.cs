/*
 * Copies installer logs and Visual C++ redistributable setup logs from temporary folders into the
 * logs folder of the Toad Intelligence Central data directory. Run finds that directory by
 * locating the ToadIntelligenceCentral service, cutting its install folder out of the service
 * executable path, and reading the datadir entry of DataHub.cnf there. Each step returns an empty
 * string on failure and logs any exception instead of throwing. SafeTokenHandle is a separate
 * wrapper that closes a Win32 handle through CloseHandle.
 */
namespace ToadBIInstaller
{
  using Microsoft.Win32;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Management;
  using System.Runtime.InteropServices;
  using System.ServiceProcess;
  using System.Windows;

  /// <summary>
  /// Class of log collector
  /// </summary>
  class LogCollector
  {
    /// <summary>
    /// Both folder paths are static. Run sets them, and GetInstallLogFilesFromTempPath reads them,
    /// so Run must fill them in first.
    /// </summary>
    private static string m_tempFolderPath = string.Empty;
    private static string m_logfolderPath = string.Empty;
    public void Run()
    {
      try
      {
        // The per-user temp folder is built from the profile path; Path.GetTempPath is searched
        // separately for vcredist logs.
        m_tempFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData\\Local\\Temp");
        // When no data path is found, this is just "logs", a path relative to the current
        // directory.
        m_logfolderPath = Path.Combine(GetRALLEREXDataPath(), "logs");
        GetInstallLogFilesFromTempPath();
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("LogCollector Run() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("LogCollector Run() catch exception:\r\n{0}", ex.ToString());
      }
    }

    /// <summary>
    /// Copy install log files form Temp path to logfolderPath
    /// </summary>
    private void GetInstallLogFilesFromTempPath()
    {
      List<string> sourFullPath = new List<string>();
      List<string> installerLogs = new List<string>();
      List<string> vcredistLogs = new List<string>();
      List<string> vcredistLogsTemp = new List<string>();

      try
      {
        //Bundle_20160327_15_07_35.log
        installerLogs = Directory.GetFiles(m_tempFolderPath, "Toad_Intelligence_Central_Server_Installer_*.log").ToList<string>();
        vcredistLogs = Directory.GetFiles(m_tempFolderPath, "dd_vcredist_*.log").ToList<string>();
        // The profile temp folder and Path.GetTempPath can be the same folder. In that case the
        // vcredist logs are listed twice, and the second copy overwrites the first.
        vcredistLogsTemp = Directory.GetFiles(Path.GetTempPath(), "dd_vcredist_*.log").ToList<string>();

        sourFullPath.AddRange(installerLogs);
        sourFullPath.AddRange(vcredistLogs);
        sourFullPath.AddRange(vcredistLogsTemp);

        // One try covers the whole loop, so the first failing copy stops the rest and is only
        // logged.
        foreach (var item in sourFullPath)
        {
          string directory_name = Path.GetDirectoryName(item);
          string file_name = Path.GetFileName(item);
          // Only installer logs are renamed, e.g.
          // "Toad_Intelligence_Central_Server_Installer_x.log" becomes "Bundle_x.log". Vcredist
          // logs keep their names, and existing targets are overwritten.
          string logfileName = file_name.Replace("Toad_Intelligence_Central_Server_Installer_", "Bundle_");
          File.Copy(Path.Combine(directory_name, file_name), Path.Combine(m_logfolderPath, logfileName), true);
        }
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("LogCollector GetInstallLogFilesFromTempPath() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("LogCollector GetInstallLogFilesFromTempPath() catch exception:\r\n{0}", ex.ToString());
      }
    }

    /// <summary>
    /// Get Toad Intelligence Central install path
    /// </summary>
    /// <returns> Toad Intelligence Central install path </returns>
    private string GetRALLEREXInstallPath()
    {
      string path = string.Empty;

      try
      {
        //first , check if the ToadIntelligenceCentral service existed.
        string serviceImagePath = string.Empty;
        string SERVICENAMEOFDATAPOINT = "ToadIntelligenceCentral";
        // The service name comparison is exact and case-sensitive. WMI then supplies the full
        // PathName command line of the matching service.
        foreach (var service in ServiceController.GetServices())
        {
          if (service.ServiceName.Equals(SERVICENAMEOFDATAPOINT))
          {
            using (ManagementObject wmiService = new ManagementObject("Win32_Service.Name='" + service.ServiceName + "'"))
            {
              wmiService.Get();
              serviceImagePath = wmiService["PathName"].ToString();
              break;
            }
          }
        }

        if (string.IsNullOrEmpty(serviceImagePath))
        {
          Log.WriteLog("\nService {0} not found.", SERVICENAMEOFDATAPOINT);
          return "";
        }

        path = string.Empty;
        // Requires a drive colon after at least one character and the \bin\mysqld.exe part after
        // the start; otherwise the result is empty.
        int indexDisk = serviceImagePath.IndexOf(":");
        if (indexDisk <= 0)
        {
          return "";
        }

        int indexBin = serviceImagePath.IndexOf("\\bin\\mysqld.exe");
        if (indexBin <= 0)
        {
          return "";
        }

        // The start is one character before the colon, i.e. the drive letter. For
        // C:\RALLEREX\bin\mysqld.exe this is Substring(0, 6) = "C:\RALLEREX". For a quoted path the colon
        // index is 2, so it becomes Substring(1, 7) = "C:\RALLEREX\", which keeps a trailing backslash.
        path = serviceImagePath.Substring(indexDisk - 1, indexBin);
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("LogCollector GetRALLEREXInstallPath() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("LogCollector GetRALLEREXInstallPath() catch exception:\r\n{0}", ex.ToString());
      }

      // An exception leaves path empty, so callers see either an empty string or the cut install
      // folder.
      return path;
    }

    /// <summary>
    /// Get Toad Intelligence Central data path
    /// </summary>
    /// <returns> Toad Intelligence Central data path </returns>
    private string GetRALLEREXDataPath()
    {
      try
      {
        string installpath = GetRALLEREXInstallPath();
        if (string.IsNullOrEmpty(installpath))
        {
          return "";
        }

        // The configuration file is read from the install folder. A missing file throws, is
        // logged, and gives an empty result.
        string[] lines = File.ReadAllLines(Path.Combine(installpath, "DataHub.cnf"));
        foreach (string line in lines)
        {
          // Only the first line that has datadir= and a /data part past that offset yields a
          // result. Substring skips the key's length from the line start, so the value comes out
          // right when the key begins the line.
          int dataDirPos = line.IndexOf("datadir=");
          if (dataDirPos >= 0)
          {
            string dataPath = line.Substring("datadir=".Length);
            int foundPos = dataPath.IndexOf("/data");
            // The cut is accepted only when "/data" lies past the line's datadir= offset, e.g.
            // "datadir=C:/ProgramData/RALLEREX/data" gives "C:/ProgramData/RALLEREX".
            if (foundPos > dataDirPos)
            {
              dataPath = dataPath.Substring(0, foundPos);
              return dataPath;
            }
          }
        }
      }
      catch (Exception ex)
      {
        StackTrace st = new StackTrace(ex, true);
        for (int i = 0; i < st.FrameCount; i++)
        {
          StackFrame sf = st.GetFrame(i);
          Log.WriteLog("LogCollector GetRALLEREXDataPath() catch exception: " + (null == sf ? "null" : sf.ToString()));
        }
        Log.WriteLog("LogCollector GetRALLEREXDataPath() catch exception:\r\n{0}", ex.ToString());
      }

      // Reached when no line qualifies or when an exception was logged.
      return "";
    }
  }

  /// <summary>
  /// Safe token handle
  /// </summary>
  class SafeTokenHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
  {
    /// <summary>
    /// Wraps an owned Win32 handle that is closed through CloseHandle when released. Zero and -1
    /// count as invalid and are not released.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", CharSet = CharSet.Auto, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool CloseHandle(IntPtr handle);

    /// <summary>
    /// The parameterless constructor lets the interop marshaller create the wrapper when a P/Invoke
    /// returns this type.
    /// </summary>
    private SafeTokenHandle()
      : base(true)
    {
    }

    internal SafeTokenHandle(IntPtr handle)
      : base(true)
    {
      this.SetHandle(handle);
    }

    /// <summary>
    /// SafeHandle calls this at most once, from Dispose or finalization. Returning the CloseHandle
    /// result reports whether the release succeeded.
    /// </summary>
    protected override bool ReleaseHandle()
    {
      return CloseHandle(handle);
    }
  }
}
