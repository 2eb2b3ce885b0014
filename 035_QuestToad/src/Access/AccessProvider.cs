/*
 * Adapts the generic ODBC provider to Access database files. It turns a connection mediator into
 * an ODBC connection string and parses such strings back into a mediator. It also registers a
 * bundled sample database in the connection hierarchy. ConnectString picks an installed Access
 * driver from the file's extension; if none is found, it shows an install prompt (skipped under
 * unit tests) and throws IgnoredException. ConnectToHiddenDatabase and ConnectToBundledDatabase
 * both start from the same sample-file mediator. The bundled path purges stale entries on a new
 * version's first run, adds the entry if it is absent or its file is gone, then copies report
 * templates.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Quest.Toad;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Access
{
  public sealed class AccessProvider : OdbcProvider
  {
    public const string SampleDatabaseName = "Toad Sample Database";
    /// <summary>
    /// Name given to the invisible mediator built by ConnectToHiddenDatabase, which points at the
    /// same sample file under a different name.
    /// </summary>
    public const string HiddenDatabaseName = "Heterogeneous Query Connection";

    public override string Scheme
    {
      get { return "access"; }
    }

    public override string ConnectionCategory { get { return Toad.Db.Provider.FileConnectionCategory; } }

    /// <summary>
    /// The data source name carries the database file path for Access (ConnectStringToMediator
    /// fills it from Dbq), so the TRL holds path, user and the access scheme; the cast throws
    /// InvalidCastException for a mediator that is not an OdbcConnectMediator.
    /// </summary>
    public override string Trl(ConnectMediator connOptions)
    {
      OdbcConnectMediator options = (OdbcConnectMediator)connOptions;
      OdbcTrlParser p = new OdbcTrlParser()
      {
        HostName = options.DataSourceName,
        User = options.UserName,
        SCHEME_TYPE = Scheme
      };
      return p.Trl;
    }

    public override string Type
    {
      get { return "Access"; }
    }

    public override string DisplayName
    {
      get { return "Microsoft Access"; }
    }

    public override int ImageIndex
    {
      get { return 507; }
    }

    public override int ImageOverlayIndex
    {
      get { return 529; }
    }

    public override System.Type ConnectMediatorType
    {
      get { return typeof (AccessConnectMediator); }
    }

    /// <summary>
    /// DataSourceName is first taken from the DSN key and then overwritten by Dbq when present, so
    /// 'Driver={X};Dbq=C:\db.mdb;Uid=Admin' yields C:\db.mdb. StringDictionary ignores key case, so
    /// 'dbq' or 'DBQ' also match. PWD is stored exactly as written, whereas ConnectString treats
    /// Password as encrypted and decrypts it.
    /// </summary>
    public override ConnectMediator ConnectStringToMediator(string connectString)
    {
      System.Data.Odbc.OdbcConnectionStringBuilder builder = new System.Data.Odbc.OdbcConnectionStringBuilder(connectString);
      AccessConnectMediator mediator = new AccessConnectMediator();
      mediator.DataSourceName = builder.Dsn;

      System.Collections.Specialized.StringDictionary items = OdbcProvider.ConnectStringToStringDictionary(connectString);

      if (items.ContainsKey("UID"))
      {
        mediator.UserName = items["UID"];
      }
      if (items.ContainsKey("PWD"))
      {
        mediator.Password = items["PWD"];
      }
      if (items.ContainsKey("Dbq"))
      {
        mediator.DataSourceName = items["Dbq"];
      }
      if (items.ContainsKey("SystemDB"))
      {
        mediator.MDWFile = items["SystemDB"];
      }

      return mediator;
    }

    public override string ConnectString(ConnectMediator mediator)
    {
      AccessConnectMediator connInfo = (AccessConnectMediator)mediator;
      // Only the extension, such as .mdb or .accdb, is used to choose a driver; FileInfo throws if
      // DataSourceName is null or empty.
      FileInfo fi = new FileInfo(connInfo.DataSourceName);
      // look for the right driver for the given database version.  Falls back to a close approximation.
      string driverInfo = OdbcDriverManager.GetBestDriverInstalled("Access Driver", fi.Extension, true);
      // With no driver the connect is aborted by IgnoredException in every case; the dialog with
      // the download link is shown only outside unit tests.
      if (String.IsNullOrEmpty(driverInfo))
      {
        if (!Global.UnitTesting)
        {
          LinkLabel linkLabel = new LinkLabel();
          linkLabel.DisabledLinkColor = Color.Silver;
          linkLabel.VisitedLinkColor = Color.Blue;
          linkLabel.LinkColor = Color.Navy;
          linkLabel.TabIndex = 0;
          linkLabel.TabStop = true;
          // The clickable part of the label is its first 20 characters.
          linkLabel.LinkArea = new LinkArea(0, 20);
          linkLabel.Links[0].Visited = true;
          linkLabel.Height = 26;
          linkLabel.Width = 260;
          linkLabel.BackColor = Color.Transparent;

          linkLabel.Text = Global.GetString("Microsoft Downloads");
          linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
          linkLabel.Links[0].LinkData = @"https://www.microsoft.com/en-us/download/details.aspx?id=13255";

          StringBuilder message = new StringBuilder();
          // IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one, so the message asks for
          // the engine matching the running process, not the operating system.
          string bitNess = Marshal.SizeOf(typeof(IntPtr)) == 8 ? "64" : "32";
          message.Append(Global.GetString("You will need to install {0}-bit version of MS Access Database Engine to connect. Please use the following link and try connecting again.", bitNess));

					ConfirmationForm.Show(Confirmations.InformationOk, ConfirmationButtons.OK, SystemIcons.Information, 
                                Global.GetString("Microsoft Access Connection"), Convert.ToString(message), null, linkLabel);
        }

        throw new IgnoredException();
      }

      // Doubled braces escape to literal braces, so driver name X gives 'Driver={X};'.
      string connString = String.Format("Driver={{{0}}};", driverInfo);

      connString += "ExtendedAnsiSQL=1;";

      // The password is held encrypted in the mediator and decrypted only while building the
      // string; with none set the result ends in 'Pwd=' with no value.
      string passwd = string.Empty;

      if (!string.IsNullOrEmpty(connInfo.Password))
      {
        passwd = Encryption.Decrypt(connInfo.Password);
      }

      string uid = string.Empty;

      if (!string.IsNullOrEmpty(connInfo.UserName))
      {
        uid = connInfo.UserName;
      }

      // wide odds that the user has the standard user db.
      if (string.IsNullOrEmpty(connInfo.MDWFile))
        return connString + string.Format("Dbq={0};Uid=Admin;Pwd={1}", connInfo.DataSourceName, passwd);

      // Reached only with a workgroup file; without one the return above fixes Uid to Admin and
      // ignores UserName. Example: Dbq C:\a.mdb, MDWFile C:\s.mdw and user u1 give
      // '...Dbq=C:\a.mdb;SystemDB=C:\s.mdw;Uid=u1;Pwd=...'.
      return connString + string.Format("Dbq={0};SystemDB={1};Uid={2};Pwd={3}", connInfo.DataSourceName, connInfo.MDWFile, uid, passwd);
    }

    /// <summary>
    /// Starts the link's LinkData through the shell; non-string data is ignored and any exception
    /// from starting the process is discarded.
    /// </summary>
    static void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      string destination = e.Link.LinkData as string;
      if (destination != null)
      {
        try
        {
          System.Diagnostics.Process.Start(destination);
        }
        catch { }
      }
    }

    public override BaseConnectionPropertiesPanel CreateConnectionPanel(Quest.Toad.Db.IProvider subProvider)
    {
      return new AccessConnectionControl();
    }

    /// <summary>
    /// Database and DataSourceName both resolve to the same sample file under the application
    /// folder; AutoConnect is off and the custom name is used.
    /// </summary>
    private static AccessConnectMediator GetSampleDatabaseMediator(bool sendNotification)
    {
      AccessConnectMediator options = new AccessConnectMediator
      {
        AutoConnect = false,
        DataSourceName = Global.ResolveAppPath(@"Plugins\Odbc\Sample Database\Quest_Stage.mdb"),
        Database = Global.ResolveAppPath(@"Plugins\Odbc\Sample Database\Quest_Stage.mdb"),
        Name = SampleDatabaseName,
        UseCustomName = true,
        Notification = sendNotification
      };
      return options;
    }

    /// <summary>
    /// The returned mediator is neither added to the hierarchy nor announced to listeners here.
    /// </summary>
    public override ConnectMediator ConnectToHiddenDatabase()
    {
      AccessConnectMediator options = GetSampleDatabaseMediator(false);
      options.Visible = false;
      options.Name = HiddenDatabaseName;

      return options;
    }

    public override ConnectMediator ConnectToBundledDatabase(bool sendNotification)
    {
      AccessConnectMediator options = GetSampleDatabaseMediator(sendNotification);

      // Cover different edge cases depending on whether or not this is the first run.
      ClearConnectionInfo(options);

      // If an entry exists but its Database file does not, it is removed and re-added with the
      // freshly resolved path.
      AccessConnectMediator found = ConnectionHierarchy.Instance.Find(options, true) as AccessConnectMediator;
      if (found == null)
      {
        // Sample connection not in registry, just add it.
        AddSampleDatabase(options);
      }
      else if (!File.Exists(found.Database))
      {
        // Connection is there but mdb file is missing, possibly because we moved the Toad install directory around.
        DeletePreviousSampleDatabase(found);
        AddSampleDatabase(options);
      }

      // Copy over our updated .tdr files every time we upgrade.
      if (Global.FirstRunOnNewVersion)
      {
        // Any failure while creating the folder or copying templates is swallowed, so the sample
        // mediator is still returned.
        try
        {
          string sourceDir = Global.ResolveAppPath(@"Plugins\Odbc\Sample Database\");
          string destDir = Global.ResolveAppPath(@"Templates\Reports\Reports (ODBC)\");

          if (!Directory.Exists(destDir))
            Directory.CreateDirectory(destDir);

          CopyFile(sourceDir, destDir, "CustomerOrders.tdr");
          CopyFile(sourceDir, destDir, "ItemsPerWareHouse.tdr");
          CopyFile(sourceDir, destDir, "CustomerList.tdr");
        }
        catch { }
      }
      return options;
    }

    /// <summary>
    /// A missing source file is skipped; an existing destination file is overwritten.
    /// </summary>
    private static void CopyFile(string sourcePath, string destPath, string fileName)
    {
      string from = Path.Combine(sourcePath, fileName);
      if (!File.Exists(from))
        return;
      
      File.Copy(from, Path.Combine(destPath, fileName), true);
    }

    /// <summary>
    /// Only on the first run of a new version, removes every entry Find returns for the sample
    /// mediator, looking up again after each removal until none remains. The loop ends only because
    /// each DeletePreviousSampleDatabase call removes the node Find just returned.
    /// </summary>
    private static void ClearConnectionInfo(AccessConnectMediator mediator)
    {
      if (!Global.FirstRunOnNewVersion)
        return;

      AccessConnectMediator found = ConnectionHierarchy.Instance.Find(mediator, true) as AccessConnectMediator;
      while (found != null)
      {
        AccessConnectMediator previousMediator = (AccessConnectMediator)found;
        DeletePreviousSampleDatabase(previousMediator);
        found = ConnectionHierarchy.Instance.Find(mediator, true) as AccessConnectMediator;
      }
    }

    /// <summary>
    /// Removes the hierarchy node that Global.ConnHierarchy.Find returns for this mediator.
    /// </summary>
    private static void DeletePreviousSampleDatabase(ConnectMediator mediator)
    {
      Grouping.Node previousConnection = Global.ConnHierarchy.Find(mediator);
      Global.ConnHierarchy.Remove(previousConnection);
    }

    /// <summary>
    /// Adds a host node under the group FindGroup returns for the mediator and signals listeners
    /// only when Notification is set, which follows the sendNotification argument of
    /// ConnectToBundledDatabase.
    /// </summary>
    private static void AddSampleDatabase(ConnectMediator mediator)
    {
      Grouping.ConnGroupNode odbcGroup = Global.ConnHierarchy.FindGroup(mediator);
      Grouping.Node connection = new Grouping.ConnHostNode(mediator);
      odbcGroup.Add(connection);

      if (mediator.Notification)
        Global.ConnHierarchy.SignalAdded(connection);
    }
  }
}
