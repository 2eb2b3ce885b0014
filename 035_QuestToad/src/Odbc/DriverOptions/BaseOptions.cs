/*
 * Base option set shown in a property grid for an ODBC connection. Name and driver are read live
 * from the mediator. A free-form connection string is held locally and saved to and loaded from an
 * XmlDocument. Subclasses override GetConnectionString, SaveToXML and InitFromXml to append or
 * persist their own settings.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Quest.Toad.Util;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {
    public class BaseOptions {
        internal OdbcConnectMediator _mediator;
        private string _connectionString;

        public BaseOptions( OdbcConnectMediator mediator ) {
            _mediator = mediator;
        }

        [Category( "Information"), Description( "Name of the ODBC Datasource" )]
        public string DataSourceName {
            get { return _mediator.DataSourceName; }
        }

        [Category( "Information" ), Description( "Name of the ODBC Driver" )]
        public string Driver {
            get { return _mediator.Driver; }
        }

        [Category( "Information" ), Description( "A ODBC connection string.  Will override any duplicated dialog properties. Example: Name1=Value1;Name2=Value2;" )]
        public virtual string ConnectionString {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public virtual string GetConnectionString() {
            // A trailing ';' is guaranteed so subclasses can append pairs directly. For example,
            // "A=1" becomes "A=1;", and an empty or null string returns empty.
            if (!string.IsNullOrEmpty(_connectionString)) {
                if (_connectionString.EndsWith(";")) {
                    return _connectionString;
                }
                return _connectionString + ";";
            }
            return string.Empty;
        }

        public virtual XmlDocument SaveToXML( XmlDocument doc ) {
            if (!string.IsNullOrEmpty(_connectionString)) {
                XmlUtil.SetElement(doc.DocumentElement, "ExtraParameters", _connectionString);
            }
            return doc;
        }

        public virtual void InitFromXml( XmlDocument doc ) {
            string value = null;
            // The XPath "//ExtraParameters" matches the element at any depth. If it is absent, the
            // current value is left as it is.
            if (XmlUtil.TryGetElement(doc, "//ExtraParameters", ref value)) {
                _connectionString = value;
            }
        }

        /// <summary>
        /// Copies settings by saving the source to a scratch XML document and loading it back,
        /// through the virtual methods. A subclass's own elements therefore come across too, as far
        /// as this object's InitFromXml reads them. The connection string is cleared first, so a
        /// source without one leaves it empty.
        /// </summary>
        public virtual void CopyFrom( BaseOptions source ) {
            if (source == null) { return; }
            _connectionString = string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.AppendChild( doc.CreateElement( "root" ) );
            source.SaveToXML( doc );
            InitFromXml( doc );
        }
    }
}
