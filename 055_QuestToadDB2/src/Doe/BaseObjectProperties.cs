/*
 * Holds the connection and version metadata that travels with DB2 object property sets. Each
 * metadata getter reports the current value from the connection or the running assembly. Each
 * setter stores into a field that only the matching Template property returns, which keeps
 * assigned values apart from current ones.
 */
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe
{
  public class BaseObjectProperties : FilteredObject
  {
    private string m_databaseType;
    private string m_databaseVersion;
    private string m_toadVersion;

    public BaseObjectProperties()
    {
    }

    public BaseObjectProperties(Toad.Db.Connection connection)
    {
      this.Connection = (IConnection) connection;
    }

    /// <summary>
    /// Excluded from XmlSerializer output; DatabaseType and DatabaseVersion carry what the
    /// connection supplies.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public IConnection Connection { get; set; }

    [Browsable(false)]
    public string DatabaseType
    {
      get
      {
        // With no connection this returns an empty string, while the assigned value is only
        // visible through TemplateDatabaseType.
        if (this.Connection != null)
          return this.Connection.Type;
        return string.Empty;
      }
      set
      {
        this.m_databaseType = value;
      }
    }

    [Browsable(false)]
    public string DatabaseVersion
    {
      get
      {
        // Without a connection this falls back to the stored value, unlike DatabaseType, which
        // returns empty.
        if (this.Connection != null)
          return this.Connection.Version.Version;
        return this.m_databaseVersion;
      }
      set
      {
        this.m_databaseVersion = value;
      }
    }

    [Browsable(false)]
    public string ToadVersion
    {
      get
      {
        // Always the version of the assembly containing this code; a value assigned here surfaces
        // only through TemplateToadVersion.
        return Assembly.GetExecutingAssembly().GetName().Version.ToString();
      }
      set
      {
        this.m_toadVersion = value;
      }
    }

    [Browsable(false)]
    public string TemplateToadVersion
    {
      get
      {
        return this.m_toadVersion;
      }
    }

    [Browsable(false)]
    public string TemplateDatabaseType
    {
      get
      {
        return this.m_databaseType;
      }
    }

    [Browsable(false)]
    public string TemplateDatabaseVersion
    {
      get
      {
        return this.m_databaseVersion;
      }
    }
  }
}
