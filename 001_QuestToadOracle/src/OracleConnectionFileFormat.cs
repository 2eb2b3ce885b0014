/*
 * Imports Oracle logins from a classic INI-style connection file into the connection hierarchy.
 * Read locates the file by checking, in order, a settings file's APPDATA entries, per-user
 * registry installations, a machine registry client path and finally the application folder. A
 * character-level parser then splits the file into bracketed sections. Each section whose label
 * starts with LOGIN becomes a Login that turns into an OracleConnectMediator. PruneConnectionList
 * and Import then filter those mediators and add them under the Oracle group. The
 * userFilesDirExists flag, set while locating the file, is passed into every parsed section and
 * decides whether Oracle home paths are matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using DevExpress.XtraEditors;

using Microsoft.Win32;

using Devart.Data.Oracle;

using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Grouping;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle
{
  /// <summary>
  /// Callers are expected to run Read, then optionally PruneConnectionList, then Import, all
  /// sharing the inherited foundMediators list.
  /// </summary>
  public sealed class OracleConnectionImporter : ConnectionImporter
  {
    /// <summary>
    /// currChar is the one-character lookahead that every Read* helper inspects before consuming;
    /// it is '\0' at end of stream.
    /// </summary>
    private char currChar;
    private bool eof;
    /// <summary>
    /// Set by GetToadClassicDirectory and copied into each Section, so it must be set before
    /// ParseSettings runs.
    /// </summary>
    private bool userFilesDirExists;

    public OracleConnectionImporter(ConnectMediator connectMediator)
      : base(connectMediator)
    {
      currChar = '\0';
      // eof starts true, so ParseStream does nothing unless NextChar has first primed the reader.
      eof = true;
    }

    /// <summary>
    /// Reads the Oracle connections from the connection in file.
    /// </summary>
    public override void Read()
    {
      // Only an Oracle mediator triggers loading; otherwise foundMediators keeps whatever value it
      // had.
      if (connectMediator == null || !(connectMediator is OracleConnectMediator))
        return;

      foundMediators = LoadConnections();
    }

    public override void PruneConnectionList()
    {
      if (foundMediators == null || foundMediators.Count == 0)
        return;

      // The index only advances when an item is kept, because Remove shifts the next item into
      // slot i.
      int i = 0;
      while (i < foundMediators.Count)
      {
        ConnectMediator mediator = foundMediators[i];
        OracleConnectMediator oracleMediator = mediator as OracleConnectMediator;
        if (oracleMediator == null)
        {
          foundMediators.Remove(mediator);
          continue;
        }
        // Mediators that are not Oracle, already have a similar entry in the hierarchy, or cannot
        // connect are dropped.
        bool alreadyExistsInHierarchy = Global.ConnHierarchy.FindSimilar(oracleMediator);
        if (alreadyExistsInHierarchy || !oracleMediator.CanConnect)
          foundMediators.Remove(mediator);
        else
          i++;
      }
    }

    public override void Import()
    {
      ConnGroupNode oracleParent = Global.ConnHierarchy.FindGroup("Oracle", "Oracle");
      try
      {
        // Any exception is discarded, so nodes added before the failure stay in the hierarchy and
        // later ones are skipped.
        AddMediators(foundMediators, oracleParent);
      }
      catch
      {
        ;
      }
    }

    private void AddMediators(List<ConnectMediator> mediators, ConnGroupNode parent)
    {
      if (parent == null || mediators.Count == 0)
        return;

      // lastMediator ends as the added mediator with the latest LastConnectionDate. The strict
      // comparison keeps the earlier one on ties, and a login without a lastconnect value has
      // DateTime.MinValue and so ranks oldest.
      this.lastMediator = null;

      foreach (ConnectMediator item in mediators)
      {
        OracleConnectMediator o = item as OracleConnectMediator;
        if (o != null)
        {
          // The existence check is repeated here, so Import also works when PruneConnectionList
          // was not called.
          bool alreadyExists = Global.ConnHierarchy.Find(o, true) != null;
          if (o.CanConnect && !alreadyExists)
          {
            Node node = new ConnHostNode(o);
            parent.Add(node);
            Global.ConnHierarchy.SignalAdded(node);
            if (lastMediator == null || item.LastConnectionDate > lastMediator.LastConnectionDate)
              lastMediator = item;
          }
        }
      }
    }

    private List<ConnectMediator> LoadConnections()
    {
      List<ConnectMediator> connections = new List<ConnectMediator>(0);
      string toadDirectory = this.GetToadClassicDirectory();
      if (string.IsNullOrEmpty(toadDirectory))
        return connections;

      // The variable is reused to hold the full file path; a missing directory or file yields an
      // empty list rather than an error.
      toadDirectory = Path.Combine(toadDirectory, "CONNECTIONS.INI");
      if (!File.Exists(toadDirectory))
        return connections;

      using (FileStream fsFile = new FileStream(toadDirectory, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        if (fsFile == null)
          return connections;

        // The reader detects encoding from a byte order mark when one is present.
        connectionStream = new StreamReader(fsFile, true);
        if (connectionStream == null)
          return connections;

        // Primes currChar and clears eof before parsing, since every parser step looks at currChar
        // before it reads.
        NextChar();
        connections = this.ParseStream();
      }
      return connections;
    }

    private string GetToadClassicUserDirectory_97AndAbove()
    {
      // allow to find installation in the registry.
      // the current version of database is to be used.
      string path = null;
      // Scans values named "Version…" and keeps the highest version. For a name such as
      // "Version3", only the final character "3" is taken as the index, and "AppData3" is then
      // read. A returned path always ends in "User Files". It is null when no Version value
      // exists.
      RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\LorleFen\Toad for Oracle\Installations");
      if (key != null)
      {
        DatabaseVersion latest = new DatabaseVersion(0, 0);
        string latestIndex = null;
        foreach (string keyName in key.GetValueNames())
        {
          if (keyName.StartsWith("Version"))
          {
            string ver = key.GetValue(keyName).ToString();
            DatabaseVersion version = new DatabaseVersion(ver);
            if (version > latest)
            {
              latest = version;
              latestIndex = keyName.Substring(keyName.Length - 1, 1);
            }
          }
        }
        if (!string.IsNullOrEmpty(latestIndex))
        {
          path = key.GetValue("AppData" + latestIndex).ToString();
          path = System.IO.Path.Combine(path, "User Files");
        }
        key.Close();
      }
      // end allow
      return path;
    }

    private string GetToadClassicDirectory()
    {
      // The startup folder is the fallback when no other source gives a directory.
      string toadDirectory = System.Windows.Forms.Application.StartupPath;
      string appDataFilesDirectory = this.GetToadAppDataDirectory();
      string userFilesDirectory = this.GetToadClassicUserDirectory_97AndAbove();
      // The settings-file location wins over the per-user registry entry, which in turn wins over
      // the machine registry CLIENT value.
      if (string.IsNullOrEmpty(appDataFilesDirectory))
      {
        if (string.IsNullOrEmpty(userFilesDirectory))
        {
          using (RegistryKey hive = Registry.LocalMachine)
          {
            RegistryKey toadKey = hive.OpenSubKey(@"SOFTWARE\LorleFen\Toad", false);
            if (toadKey == null)
              return toadDirectory;
            // A missing CLIENT value defaults to the startup folder, so that folder is returned
            // unless a User Files subfolder or the client folder exists.
            string clientPath = toadKey.GetValue("CLIENT", toadDirectory).ToString();
            if (string.IsNullOrEmpty(clientPath))
              return toadDirectory;
            string userFilesPath = System.IO.Path.Combine(clientPath, "User Files");
            // The assignment is intended. It records whether User Files exists, and
            // LookupOracleHomeName relies on that flag. The other branches set it too.
            if (userFilesDirExists = Directory.Exists(userFilesPath))
              toadDirectory = userFilesPath;
            else if (Directory.Exists(clientPath))
              toadDirectory = clientPath;
          }
        }
        else
        {
          toadDirectory = userFilesDirectory;
          userFilesDirExists = Directory.Exists(userFilesDirectory);
        }
      }
      else
      {
        toadDirectory = appDataFilesDirectory;
        // The settings-file path was already checked to contain User Files, so the flag is set
        // without another Directory.Exists call.
        userFilesDirExists = true;
      }
      return toadDirectory;
    }
    private string GetToadAppDataDirectory()
    {
      string appData = null;
      DatabaseVersion bestVersion = new DatabaseVersion(0, 0);
      bool lockAppData = false;
      string userFilesPath = null;

      // The settings file is looked for in one folder under roaming application data, and a second
      // folder is tried if the first has none.
      string settingsLoc = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
      settingsLoc += @"\Dell\Toad for Oracle";
      System.IO.FileInfo fi = new System.IO.FileInfo(string.Format(@"{0}\SettingsLocations.ini", settingsLoc));
      if (!fi.Exists)
      {
        settingsLoc = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"LorleFen\Toad for Oracle");
        fi = new System.IO.FileInfo(string.Format(@"{0}\SettingsLocations.ini", settingsLoc));
      }
      if (fi.Exists)
      {
        using (StreamReader reader = new StreamReader(fi.FullName))
        {
          string lastSection = "[]"; //make sure never save to the lastSection
          string line = null;
          while ((line = reader.ReadLine()) != null)
          {
            // Lines are upper-cased, so the section and key checks ignore case and any returned
            // path is upper-case.
            line = line.ToUpper();
            if (line.StartsWith("[") && line.EndsWith("]") && line != lastSection)
            {
              //initialize new section
              lastSection = line;
              string section = lastSection.Replace("]", string.Empty);
              string[] sections = section.Split(' ');
              // A header is expected to hold a space followed by a version, e.g. "[NAME 12.1]"
              // gives "12.1"; sections[1] is the text after the first space.
              DatabaseVersion ver = new DatabaseVersion(sections[1]);
              if (ver > bestVersion && !lastSection.Contains("BETA"))
              {
                bestVersion = ver;
                // lockAppData opens a window for one APPDATA line under the newest non-BETA
                // header. After that line it closes, so a section contributes at most one path.
                lockAppData = true;
              }
            }
            else if (line.StartsWith("APPDATA=") && line.Length > 8 && lockAppData)
            {
              //found new appData for de last known section
              appData = line.Substring(8);//remove the name of APPDATA
              string testPath = System.IO.Path.Combine(appData, "User Files");
              // A newer section whose User Files folder is missing still raises bestVersion. Older
              // sections after it cannot win, so an earlier accepted path, or null, is returned.
              if (Directory.Exists(testPath) && !testPath.Contains("BETA"))
              {
                if (lockAppData)
                {
                  //the user files is at correct location
                  userFilesPath = testPath;
                }
              }
              lockAppData = false;
            }
          }
        }
      }
      return userFilesPath;
    }

    private List<Quest.Toad.ConnectionManager.ConnectMediator> ParseStream()
    {
      List<Quest.Toad.ConnectionManager.ConnectMediator> mediators = new List<Quest.Toad.ConnectionManager.ConnectMediator>();
      try
      {
        // Each pass consumes exactly one section. Any exception, such as int.Parse or DateTime
        // failing on a bad value, ends parsing and returns the mediators gathered so far.
        while (!eof)
        {
          Section NewSection = ParseSettings();
          // AsLogin returns null for sections whose label does not start with LOGIN, so those
          // sections are skipped.
          Login aLogin = NewSection.AsLogin;
          if (aLogin != null)
            mediators.Add(aLogin.CreateMediator());
        }
      }
      catch
      {
        ;
      }
      return (mediators);
    }

    private Section ParseSettings()
    {
      Section aSection = new Section(this.userFilesDirExists);
      aSection.Label = ReadSectionHeader();
      aSection.aSectionType = SectionType.Settings;
      aSection.RawSettings = ReadSectionSettings();
      return (aSection);
    }

    private string ReadSectionHeader()
    {
      string sectionName = "";
      EatWhitespace();
      ReadLBracket();
      // The label keeps only letters and digits, so "[LOGIN1]" gives "LOGIN1". In "[LOGIN 1]" the
      // scan stops at the space, and "1]" is left for the settings text.
      sectionName = ReadIdent();
      ReadRBracket();
      return (sectionName);
    }

    private string ReadSectionSettings()
    {
      StringBuilder sectionSettings = new StringBuilder();
      EatWhitespace();
      // Any '[' character, including one inside a value, ends the current section's text and is
      // taken as the next header.
      while (!currChar.Equals('[') && !eof)
      {
        sectionSettings.Append(currChar);
        NextChar();
      }
      return (sectionSettings.ToString());
    }

    private void ReadRBracket()
    {
      EatWhitespace();
      // The bracket is consumed only if present, so a malformed header does not throw.
      if (currChar.Equals(']'))
        NextChar();
    }

    private string ReadIdent()
    {
      StringBuilder result = new StringBuilder();
      EatWhitespace();
      while (char.IsLetterOrDigit(currChar))
      {
        result.Append(currChar);
        NextChar();
      }
      return (result.ToString());
    }

    private void ReadLBracket()
    {
      EatWhitespace();
      if (Object.Equals(currChar, '['))
        NextChar();
    }

    private void EatWhitespace()
    {
      while (char.IsWhiteSpace(currChar))
        NextChar();
    }

    private char NextChar()
    {
      // EndOfStream is checked before reading. A Read result of -1, and also a NUL character (0),
      // is treated as end of stream.
      eof = connectionStream.EndOfStream;
      if (eof)
      {
        currChar = '\0';
        return (currChar);
      }

      int readRes = connectionStream.Read();
      eof = readRes <= 0;
      if (eof)
      {
        currChar = '\0';
        return (currChar);
      }

      currChar = System.Convert.ToChar(readRes);
      return (currChar);
    }
  }
  /// <summary>
  /// Carries the User Files flag down to Section and Login so that Login can decide how to resolve
  /// Oracle homes.
  /// </summary>
  public class ClassicConnectionFile
  {
    protected bool userFilesDirExists;

    public ClassicConnectionFile(bool userFilesDirExists)
    {
      this.userFilesDirExists = userFilesDirExists;
    }
  }
  public class Section : ClassicConnectionFile
  {
    protected string label;
    protected string settings;
    protected SectionType sectionType;

    public Section(bool userFilesDirExists)
      : base(userFilesDirExists)
    {
      label = "";
      settings = "";
      sectionType = SectionType.Unknown;
    }

    /// <summary>
    /// This constructor leaves settings null. BreakSettingsIntoLines tolerates that through its
    /// IsNullOrEmpty check.
    /// </summary>
    public Section(bool userFilesDirExists, string Label, SectionType aSectionType)
      : base(userFilesDirExists)
    {
      label = Label;
      sectionType = aSectionType;
    }

    protected Login ConvertToLogin()
    {
      // The prefix test ignores case, so "login3" and "LOGIN3" both convert.
      if (!label.StartsWith("LOGIN", System.StringComparison.OrdinalIgnoreCase))
        return null;
      // Every call builds and parses a fresh Login, so each read of AsLogin repeats the parse.
      Login aLogin = new Login(userFilesDirExists);
      aLogin.label = label;
      aLogin.RawSettings = RawSettings;
      aLogin.aSectionType = SectionType.Login;
      aLogin.ParseRaw();
      return aLogin;
    }

    public string Label
    {
      get
      {
        return label;
      }
      set
      {
        label = value;
      }
    }

    public SectionType aSectionType
    {
      get
      {
        return sectionType;
      }
      set
      {
        sectionType = value;
      }
    }

    public string RawSettings
    {
      get
      {
        return settings;
      }
      set
      {
        settings = value;
      }
    }

    public Login AsLogin
    {
      get
      {
        return ConvertToLogin();
      }
    }
  }
  /// <summary>
  /// Holds the key=value settings of one LOGIN section; every field keeps its constructor default
  /// unless the section sets it.
  /// </summary>
  public sealed class Login : Section
  {
    private string server;
    private string user;
    private string protocol;
    private System.DateTime lastConnect;
    private string connectAs;
    private int color;
    private bool autoConnect;
    private bool savePassword;
    private bool favorite;
    private string oracleHomePath;
    private string alias;
    private string host;
    private string serviceName;
    private string sid;
    private int port;
    private string ldap;
    private int method;

    public Login(bool userFileDirExists)
      : base(userFileDirExists)
    {
      server = "";
      user = "";
      protocol = "";
      lastConnect = System.DateTime.MinValue;
      connectAs = "";
      color = 0;
      autoConnect = false;
      savePassword = false;
      favorite = false;
      oracleHomePath = "";
      alias = "";
      host = "";
      serviceName = "";
      sid = "";
      // Port defaults to 1521, the standard Oracle listener port, when the section has no port
      // line.
      port = 1521;
      ldap = "";
      method = 0;
    }

    public void ParseRaw()
    {
      string[] settingLines = BreakSettingsIntoLines();
      AssignSettings(settingLines);
    }

    private string[] BreakSettingsIntoLines()
    {
      List<string> lines = new List<string>();

      if (string.IsNullOrEmpty(settings))
        return new string[0];

      // Runs of CR and LF are collapsed, so "a=1\r\n\r\nb=2" yields the lines "a=1" and "b=2". A
      // trailing line break adds no empty line.
      int i = 0;
      char ch = settings[i];
      while (i < settings.Length)
      {
        StringBuilder aLine = new StringBuilder();
        while (!ch.Equals('\r') && !ch.Equals('\n') && (i < settings.Length))
        {
          aLine.Append(ch);
          // ch is only advanced while i stays in range, so the last character is not read past the
          // end.
          if (++i < settings.Length)
            ch = settings[i];
        }
        lines.Add(aLine.ToString());

        // Need to skip the CRLF
        while ((ch.Equals('\r') || ch.Equals('\n')) && ((++i) < settings.Length))
          ch = settings[i];
      }
      return lines.ToArray();
    }

    private void AssignSettings(string[] settings)
    {
      string sKey, sVal;
      foreach (string aLine in settings)
      {
        // The line is split at the first '=', so a value may itself contain '='. A line starting
        // with '=' or with nothing after '=' is skipped and keeps its default.
        int equalsPos = aLine.IndexOf('=');
        if (equalsPos > 0)
        {
          sKey = aLine.Substring(0, equalsPos);
          int lenVal = aLine.Length - equalsPos - 1;
          sVal = "";
          if (lenVal > 0)
          {
            sVal = aLine.Substring(equalsPos + 1, lenVal);
            AssignSetting(sKey, sVal);
          }
        }
      }
    }
    private void AssignSetting(string key, string value)
    {
      // Keys are matched case-insensitively, and unknown keys are ignored. The numeric and flag
      // keys go through int.Parse, so non-digit text throws. Convert.ToBoolean treats any non-zero
      // integer as true.
      switch (key.ToLower())
      {
        case "server":
          server = value;
          break;
        case "user":
          user = value;
          break;
        case "protocol":
          protocol = value;
          break;
        case "lastconnect":
          lastConnect = SettingToDate(value);
          break;
        case "connectas":
          connectAs = value;
          break;
        case "color":
          color = int.Parse(value);
          break;
        case "autoconnect":
          autoConnect = System.Convert.ToBoolean(int.Parse(value));
          break;
        case "savepassword":
          savePassword = System.Convert.ToBoolean(int.Parse(value));
          break;
        case "favorite":
          favorite = System.Convert.ToBoolean(int.Parse(value));
          break;
        case "oraclehome":
          oracleHomePath = value;
          break;
        case "alias":
          alias = value;
          break;
        case "host":
          host = value;
          break;
        case "servicename":
          serviceName = value;
          break;
        case "sid":
          sid = value;
          break;
        case "port":
          port = int.Parse(value);
          break;
        case "ldap":
          ldap = value;
          break;
        case "method":
          method = int.Parse(value);
          break;
      }
    }
    private System.DateTime SettingToDate(string value)
    {
      // A '.' marks a fractional day-count value. Any other value is read as a fixed-width digit
      // string.
      int pos = value.IndexOf('.');
      if (pos < 0)
        return StringToDate(value);
      return DelphiDateTime.ToDateTime(value);
    }
    private System.DateTime StringToDate(string value)
    {
      string year, month, day, hour, min;
      string sec = "";

      // The value must hold at least 14 characters: four for the year and two each for month, day,
      // hour, minute and second. Otherwise Substring throws.
      year = value.Substring(0, 4);
      month = value.Substring(4, 2);
      day = value.Substring(6, 2);
      hour = value.Substring(8, 2);
      min = value.Substring(10, 2);
      sec = value.Substring(12, 2);
      //Check if the strings are numerical, otherwise int.Parse will throw an exception
      if (!StringsAreNumeric(year, month, day, hour, min, sec))
        return System.DateTime.Now;
      int iYear, iMonth, iDay, iHour, iMin;
      int iSec = 0;
      iYear = int.Parse(year);
      iMonth = int.Parse(month);
      iDay = int.Parse(day);
      iHour = int.Parse(hour);
      iMin = int.Parse(min);
      iSec = int.Parse(sec);
      // Digits that are out of range, such as month 13, make the DateTime constructor throw.
      return new System.DateTime(iYear, iMonth, iDay, iHour, iMin, iSec);
    }
    private bool StringsAreNumeric(params string[] values)
    {
      // An empty argument list counts as not numeric.
      if (values.Length == 0)
        return false;
      foreach (string s in values)
      {
        if (!StringIsNumeric(s))
          return false;
      }
      return true;
    }
    private bool StringIsNumeric(string value)
    {
      if (string.IsNullOrEmpty(value))
        return false;

      foreach (char c in value)
      {
        if (!char.IsNumber(c))
          return false;
      }
      return true;
    }

    public OracleConnectMediator CreateMediator()
    {
      OracleConnectMediator m = new OracleConnectMediator();
      // "sysop" maps to SysOper; "normal", an empty value or any other text gives the default
      // mode.
      switch (connectAs.ToLower())
      {
        case "normal":
          m.ConnectionMode = OracleConnectionMode.Default;
          break;
        case "sysdba":
          m.ConnectionMode = OracleConnectionMode.SysDba;
          break;
        case "sysop":
          m.ConnectionMode = OracleConnectionMode.SysOper;
          break;
        default:
          m.ConnectionMode = OracleConnectionMode.Default;
          break;
      }
      // AutoConnect is always false here, whatever autoconnect value the file held.
      m.AutoConnect = false;
      m.ConnectionType = OracleConnectionType.Client;
      m.Database = string.Empty;
      // Home must be set before the method switch, because LookupServerName lists servers for
      // m.Home.
      m.Home = LookupOracleHomeName(oracleHomePath);
      m.LastConnectionDate = lastConnect;
      m.Port = port;
      m.Sid = string.Empty;
      m.UserName = user;
      switch (method)
      {
        case 0: // LDAP or TNSNAMES
        default:
          m.HostName = LookupServerName(server, m.Home);
          break;
        case 1: // direct connect
          m.ConnectionType = OracleConnectionType.Direct;
          // Direct connect uses host and sid, and falls back to serviceName when sid is empty.
          m.HostName = host;
          m.Sid = sid;
          if (string.IsNullOrEmpty(sid))
            m.Sid = serviceName;
          break;
        case 2: // easy connect
          m.HostName = ldap;
          break;
      }
      return m;
    }
    private string LookupOracleHomeName(string homePath)
    {
      // The field oracleHomePath is tested, while the parameter is compared; CreateMediator passes
      // the same value for both. A path matching a known home, ignoring case, gives that home's
      // name. A path matching none, an empty path or an unset flag gives the default home's name.
      if (userFilesDirExists && !string.IsNullOrEmpty(oracleHomePath))
      {
        foreach (OracleHome home in OraConnection.Homes)
        {
          if (home.Path.Equals(homePath, StringComparison.CurrentCultureIgnoreCase))
            return home.Name;
        }
        return OraConnection.Homes.DefaultHome.Name;
      }
      return OraConnection.Homes.DefaultHome.Name;
    }
    private string LookupServerName(string serverName, string homeName)
    {
      // An exact case-insensitive match returns the list's own spelling, e.g. "orcl" against
      // "ORCL" gives "ORCL".
      string[] servers = OraConnection.GetServerList(homeName);
      foreach (string aServer in servers)
      {
        if (serverName.Equals(aServer, StringComparison.OrdinalIgnoreCase))
          return aServer;
      }
      //we did not find the server/home in server list
      //we look for an alias that has the name starting with our server name

      int serverCount = 0;
      string aliasedServer = string.Empty;
      foreach (string aServer in servers)
      {
        // Counts the servers whose name starts with serverName, and the first match is the one
        // taken.
        if (aServer.StartsWith(serverName, StringComparison.OrdinalIgnoreCase))
        {
          serverCount++;
          if (serverCount == 1)//only assign the first we find - we do not want to pass trough every row
            aliasedServer = aServer;
        }
      }
      // For server "ORCL", one prefix match "ORCL.A" returns "ORCL.A", while two matches return
      // serviceName. An empty server name is a prefix of every entry, so a list with two or more
      // servers returns serviceName.
      if (serverCount > 0)
      {
        if (serverCount > 1)
          return serviceName;//serviceName should not be empty here
        return aliasedServer;
      }
      //if we could not find the name, return the server name 
      return serverName;
    }
  }
  /// <summary>
  /// Converts day-count doubles whose whole part is days since the 1899-12-30 zero point and whose
  /// fraction is the time of day.
  /// </summary>
  internal sealed class DelphiDateTime
  {
    /// <summary>
    /// The private constructor stops instances being made; the class only has static members.
    /// </summary>
    private DelphiDateTime()
    { }

    /// <summary>
    /// Converts the Delphi referenced double value to the appropriate .NET DateTime
    /// </summary>
    internal static System.DateTime ToDateTime(string delphiDateTime)
    {
      double tmpDouble;
      // Parsing uses the current culture's number format. On failure the current time is returned
      // instead of throwing.
      bool parsed = double.TryParse(delphiDateTime, out tmpDouble);
      if (!parsed)
        return System.DateTime.Now;
      return ToDateTime(tmpDouble);
    }

    /// <summary>
    /// Converts the Delphi referenced double value to the appropriate .NET DateTime
    /// </summary>
    internal static System.DateTime ToDateTime(double delphiDateTime)
    {
      System.DateTime zeroTime = new System.DateTime(1899, 12, 30, 0, 0, 0, System.DateTimeKind.Unspecified);
      double tmpDate;
      // Each unit is the truncated whole part, and the remaining fraction is scaled to the next
      // unit. For 2.75: days 2, then 0.75×24 = 18 hours, with 0 minutes, seconds and milliseconds,
      // giving two days and 18 hours past the zero point.
      int days = System.Convert.ToInt32(System.Math.Truncate(delphiDateTime));
      tmpDate = 24 * (delphiDateTime - days);
      int hours = System.Convert.ToInt32(System.Math.Truncate(tmpDate));
      tmpDate = 60 * (tmpDate - hours);
      int minutes = System.Convert.ToInt32(System.Math.Truncate(tmpDate));
      tmpDate = 60 * (tmpDate - minutes);
      int seconds = System.Convert.ToInt32(System.Math.Truncate(tmpDate));
      tmpDate = 1000 * (tmpDate - seconds);
      int milliseconds = System.Convert.ToInt32(System.Math.Truncate(tmpDate));
      System.TimeSpan elapsedTime = new System.TimeSpan(days, hours, minutes, seconds, milliseconds);
      zeroTime = zeroTime + elapsedTime;
      return zeroTime;
    }
  }
}
