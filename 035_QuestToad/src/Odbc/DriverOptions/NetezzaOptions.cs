/*
 * Netezza driver options that add an editable login timeout, in seconds, to the connection string.
 */
using System.Text;
using System.ComponentModel;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {
    internal sealed class NetezzaOptions : BaseOptions {

        public NetezzaOptions( OdbcConnectMediator mediator ) : base( mediator ) { }

        const string CATEGORY = "Netezza";
        string _loginTimeout = "30";

        [Category( CATEGORY ), Description( "Seconds to wait before login timeout." )]
        public string LoginTimeout {
            get { return _loginTimeout; }
            set { _loginTimeout = value; }
        }

        public override string GetConnectionString() {
            StringBuilder connect = new StringBuilder( base.GetConnectionString() );
            // The text is inserted unchecked, so the default produces "LoginTimeout=30;".
            connect.Append( string.Format( "LoginTimeout={0};", _loginTimeout ) );
            return connect.ToString();
        }
    }
}
