/*
 * Excel driver options. Read-only mode and the IMEX import mode can be edited and are persisted to
 * XML. The connection string always ends with ReadOnly, IMEX in Extended Properties, and
 * Exclusive=0.
 */
using System.ComponentModel;
using Quest.Toad.Util;
using System.Xml;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {
    internal sealed class ExcelOptions : BaseOptions {

        public ExcelOptions( OdbcConnectMediator mediator ) : base( mediator ) { }

        const string CATEGORY = "Microsoft Excel";
        private string _readOnly = "False";
        private int _imex = 1;

        [Category( CATEGORY ), Description( "Designates the database as read-only." )]
        public string ReadOnly {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        [Category( CATEGORY ), Description( "Allow ODBC to import mixed types from Excel. (Import Mode)" )]
        public int IMEX {
            get { return _imex; }
            set { _imex = value; }
        }

        [Category( CATEGORY ), Description( "If the Exclusive box is selected, the database will be opened in Exclusive mode and can be accessed by only one user at a time. Performance is enhanced when running in Exclusive mode.  Note: Toad will not work in exclusive mode." )]
        public string Exclusive {
            get { return "0"; }
        }

        /// <summary>
        /// With no extra string and the defaults, the result is "ReadOnly=False;Extended
        /// Properties='IMEX=1';Exclusive=0;". The values are appended as they are, without
        /// validation.
        /// </summary>
        public override string GetConnectionString() {
            string connect = base.GetConnectionString();
            connect = connect + "ReadOnly=" + _readOnly + ";";
            connect = connect + "Extended Properties='IMEX=" + _imex.ToString() + "';";
            // Exclusive is always 0, matching the read-only Exclusive property.
            connect += "Exclusive=0;";
            return connect;
        }

        public override XmlDocument SaveToXML( XmlDocument doc ) {
            // Its own elements are written before the base adds ExtraParameters, all under the
            // document element.
            XmlUtil.SetElement( doc.DocumentElement, "IMEX", _imex.ToString() );
            XmlUtil.SetElement( doc.DocumentElement, "ReadOnly", _readOnly );
            return base.SaveToXML( doc );
        }

        public override void InitFromXml( XmlDocument doc ) {
            base.InitFromXml( doc );
            string value = null;
            if (XmlUtil.TryGetElement( doc, "//IMEX", ref value )) {
                // int.Parse throws a FormatException if the stored IMEX text is not a whole
                // number.
                _imex = int.Parse( value );
            }
            if (XmlUtil.TryGetElement( doc, "//ReadOnly", ref value )) {
                _readOnly = value;
            }
        }
    }
}
