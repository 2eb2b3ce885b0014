/*
 * Keeps the saved settings of a PostgreSQL connection on top of the ODBC mediator: the schema plus
 * a keep-alive flag and idle value. Settings round-trip through XML. GenerateXmlDocument appends
 * three elements to the base document, and InitFromXmlDocument reads them back after first
 * retagging documents saved with the Odbc type. IsEqualInternal and CopyInternal extend the base
 * comparison and copy with the same three fields, so a new field has to be added to all four
 * methods to survive save, load, copy and comparison.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Quest.Toad.ConnectionManager;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
  public sealed class PostgresConnectMediator : OdbcConnectMediator {
    private const string POSTGRES_VARCHAR = "varchar";

    /// <summary>
    /// The constructor sets keep-alive on with an idle value of 300, matching the DefaultValue
    /// attributes below; those attributes only describe the default and assign nothing.
    /// </summary>
    public PostgresConnectMediator()
      : base() {
      IsEnabledKeepAlive = true;
      KeepAliveIdle = 300;

    }

    public override string ProviderType {
      get {
        return PostgresProvider.PostgresType;
      }
    }

    public override string VarcharTypeName {
      get {
        return POSTGRES_VARCHAR;
      }
    }

    [DefaultValue(300)]
    public int KeepAliveIdle{ get; set; }

    [DefaultValue(true)]
    public bool IsEnabledKeepAlive { get; set; }

    protected override void InitFromXmlDocument(XmlDocument doc) {
      // this needed for inheritance scenario: OdbcConnect -> PostgresConnect
      // in this code connection type hardcoded as "Odbc"
      if(doc.HasChildNodes) {
        // Only the first child node is inspected. A type attribute that is exactly "Odbc" becomes
        // "PostgreSQL" before the base reads the document, and any other value is left as it is.
        XmlNode element = doc.ChildNodes[0];
        if(element.Attributes != null) {
          XmlAttribute typeAttr = element.Attributes["type"];
          if(typeAttr != null) {
            if(typeAttr.Value == DbProviders.Odbc) {
              typeAttr.Value = DbProviders.PostgreSQL;
            }
          }
        }
      }

      string schema = null;
      // Schema is assigned only when TryGetElement reports success; otherwise the current value is
      // kept.
      bool result = XmlUtil.TryGetElement(doc, "//Schema", ref schema);
      if(result) {
        Schema = schema;
      }

      base.InitFromXmlDocument(doc);

      // The result flag is not used for the keep-alive elements. A value is applied only when the
      // text is non-empty and parses, so missing or malformed text such as "yes" or "5m" keeps the
      // current value.
      schema = null;
      result = XmlUtil.TryGetElement(doc, "//IsEnabledKeepAlive", ref schema);
      bool boolValue;
      if(!string.IsNullOrEmpty(schema) && bool.TryParse(schema, out boolValue)) {
        IsEnabledKeepAlive = boolValue;
      }
      schema = null;
      result = XmlUtil.TryGetElement(doc, "//KeepAliveIdle", ref schema);
      int intValue;
      if(!string.IsNullOrEmpty(schema) && int.TryParse(schema, out intValue)) {
        KeepAliveIdle = intValue;
      }
    }

    /// <summary>
    /// The three elements are written under the root of the base document, where the //Name XPath
    /// lookups in InitFromXmlDocument find them. bool.ToString writes "True" or "False", which
    /// bool.TryParse accepts when reading back.
    /// </summary>
    protected override XmlDocument GenerateXmlDocument() {
      XmlDocument doc = base.GenerateXmlDocument();
      XmlUtil.SetElement(doc.DocumentElement, "Schema", Schema);
      XmlUtil.SetElement(doc.DocumentElement, "IsEnabledKeepAlive", IsEnabledKeepAlive.ToString());
      XmlUtil.SetElement(doc.DocumentElement, "KeepAliveIdle", KeepAliveIdle.ToString());
      return doc;
    }

    /// <summary>
    /// When base.CopyEmpty yields a PostgresConnectMediator, the DSN flag, DSN name and driver of
    /// this instance are carried over to it; a result of any other type is returned unchanged.
    /// </summary>
    public override ConnectMediator CopyEmpty() {
      var ret = base.CopyEmpty();
      var connectMediator = ret as PostgresConnectMediator;
      if(connectMediator != null) {
        connectMediator.UsesDataSourceName = base.UsesDataSourceName;
        connectMediator.DataSourceName = base.DataSourceName;
        connectMediator.Driver = base.Driver;
        return connectMediator;
      }
      return ret;
    }

    /// <summary>
    /// The direct cast requires a PostgresConnectMediator and throws InvalidCastException for any
    /// other mediator.
    /// </summary>
    protected override bool IsEqualInternal(ConnectMediator mediator) {
      var odbcMediator = (PostgresConnectMediator)mediator;

      // Schemas count as equal when both are null or empty, or when both are non-empty and match
      // by case-sensitive ordinal comparison. For example, null and "" are equal, but "public" and
      // "Public" are not.
      bool isEqualSchemas = (string.IsNullOrEmpty(odbcMediator.Schema) && string.IsNullOrEmpty(Schema))
        || (!string.IsNullOrEmpty(odbcMediator.Schema) && !string.IsNullOrEmpty(Schema) && odbcMediator.Schema.Equals(Schema));

      // The idle value matters only while keep-alive is on. Two mediators that are both disabled,
      // one with 300 and one with 60, compare equal.
      bool isEqualKeepAlive = (odbcMediator.IsEnabledKeepAlive == IsEnabledKeepAlive) 
        && (!IsEnabledKeepAlive || (IsEnabledKeepAlive && odbcMediator.KeepAliveIdle == KeepAliveIdle));

      var isEqual = base.IsEqualInternal(mediator) && isEqualSchemas && isEqualKeepAlive;

      return isEqual;
    }

    /// <summary>
    /// The base copies first, then the three Postgres fields follow; the source must be a
    /// PostgresConnectMediator or the cast throws.
    /// </summary>
    protected override void CopyInternal(ConnectMediator source) {
      base.CopyInternal(source);
      PostgresConnectMediator mediator = (PostgresConnectMediator)source;
      Schema = mediator.Schema;
      IsEnabledKeepAlive = mediator.IsEnabledKeepAlive;
      KeepAliveIdle = mediator.KeepAliveIdle;
    }    
  }
}
