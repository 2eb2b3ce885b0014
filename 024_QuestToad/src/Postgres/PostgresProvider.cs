/*
 * Plugs PostgreSQL in as an ODBC-based provider. It reports the PostgreSQL type, scheme and
 * display name, and supplies PostgresConnectMediator as the settings type and
 * PostgresConnectionControl as the settings panel. The runtime connection class is found through a
 * facility lookup rather than referenced directly. ConnectString extends the base ODBC string with
 * the mediator's schema.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Reflection;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
  public sealed class PostgresProvider : OdbcProvider {
    public PostgresProvider()
      : base() {
    }

    public override string ConnectString(ConnectMediator mediator) {
      string cs = base.ConnectString(mediator);
      // Casts to OdbcConnectMediator, so any ODBC mediator is accepted, not only the Postgres one.
      OdbcConnectMediator odbcMediator = (OdbcConnectMediator)mediator;
      string schema = odbcMediator.Schema;

      // A non-empty schema is appended as ";Schema=name": base "Driver=x" with schema "public"
      // gives "Driver=x;Schema=public".
      if(!string.IsNullOrEmpty(schema)) {
        cs += string.Format(";Schema={0}", schema);
      }

      return cs;
    }

    public override string Scheme {
      get {
        return TrlSchemes.PostgreSQL;
      }
    }

    public override string Type {
      get {
        return PostgresType;
      }
    }

    public static string PostgresType {
      get {
        return DbProviders.PostgreSQL;
      }
    }

    public static string MinVersion {
      get {
        return "9.5";
      }
    }

    public override string DisplayName {
      get {
        return DbProviders.PostgreSQL;
      }
    }

    public override int ImageIndex {
      get {
        return 905;
      }
    }

    public override int ImageOverlayIndex {
      get {
        return 925;
      }
    }

    protected override Connection CreateProviderConnection(ConnectMediator mediator) {
      // The implementing type comes from the facility key at run time. It needs a public
      // constructor taking this provider's type and ConnectMediatorType, in that order, for
      // GetConstructor to find it.
      Facility f = FacilityFactory.GetFacility("Database:PostgreSQL/Connection:PostgreSQL");
      Type type = f.ImplementationType;
      ConstructorInfo ci = type.GetConstructor(new Type[] { GetType(), ConnectMediatorType });
      return (Connection)ci.Invoke(new object[] { this, mediator });
    }

    /// <summary>
    /// Accessor for the ConnnectMediator type.
    /// </summary>
    public override Type ConnectMediatorType {
      get { return typeof(PostgresConnectMediator); }
    }

    public override BaseConnectionPropertiesPanel CreateConnectionPanel(Quest.Toad.Db.IProvider subProvider) {
      return new PostgresConnectionControl();
    }

    /// <summary>
    /// Null gives an empty builder; otherwise the string is parsed, and malformed input throws from
    /// the OdbcConnectionStringBuilder constructor.
    /// </summary>
    public static DbConnectionStringBuilder GetConnectionStringBuilder(string connectionString = null) {
      if(connectionString == null) return new OdbcConnectionStringBuilder();

      return new OdbcConnectionStringBuilder(connectionString);
    }
  }
}
