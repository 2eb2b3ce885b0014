/*
 * Ingres driver options that always add SELECTLOOPS=N to the base connection string.
 */
using System.ComponentModel;
using Quest.Toad.Odbc;
using Quest.Toad.Util;
using System.Text;
using Quest.Toad.Odbc.DriverOptions.PropertyEditors;

namespace Quest.Toad.Odbc.DriverOptions {
    internal sealed class IngresOptions : BaseOptions {

        public IngresOptions( OdbcConnectMediator mediator ) : base( mediator ) { }

        const string CATEGORY = "Ingres";

        [Category(CATEGORY), Description("Use select loops otherwise cursor loops")]
        public string SelectLoops {
            get { return "N"; }
        }

        public override string GetConnectionString() {
            // Starts from the base string, which is empty or ends with ';', so the appended pair
            // stays well separated.
            StringBuilder connect = new StringBuilder(base.GetConnectionString());
            connect.Append("SELECTLOOPS=N;");
            return connect.ToString();
        }
    }
}
