/*
 * Oracle driver options that always add FWC=T to the connection string. The grid shows this as a
 * fixed "True".
 */
using System.ComponentModel;
using System.Text;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {

    internal sealed class OracleOptions : BaseOptions {

        public OracleOptions( OdbcConnectMediator mediator ) : base( mediator ) { }

        const string CATEGORY = "Oracle";

        [Category( CATEGORY ), Description( "Force SQL_WCHAR support" )]
        public string ForceWCHARSupport {
            get { return "True"; }
        }

        public override string GetConnectionString() {
            StringBuilder connect = new StringBuilder( base.GetConnectionString() );
            // Appended whatever the base string holds, so FWC=T is present on every connection
            // built from these options.
            connect.Append( "FWC=T;" );
            return connect.ToString();
        }
    }
}
