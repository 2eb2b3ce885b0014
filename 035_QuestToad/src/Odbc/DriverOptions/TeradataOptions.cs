/*
 * Teradata driver options that always add RunInQuietMode=Yes to the base connection string.
 */
using System.Text;
using System.ComponentModel;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {

    internal sealed class TeradataOptions : BaseOptions {

        public TeradataOptions( OdbcConnectMediator mediator ) : base( mediator ) { }

        const string CATEGORY = "Teradata";

        [Category( CATEGORY ), Description( "Display ODBC error dialogs" )]
        public string RunInQuietMode {
            get { return "Yes"; }
        }

        public override string GetConnectionString() {
            StringBuilder connect = new StringBuilder( base.GetConnectionString() );
            // Added after any user-supplied pairs, which the base string ends with ';' before this
            // text.
            connect.Append( "RunInQuietMode=Yes;" );
            return connect.ToString();
        }
    }
}
