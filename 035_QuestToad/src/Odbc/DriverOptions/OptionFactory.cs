/*
 * Chooses which option class goes with an ODBC driver name, matching on case-insensitive
 * substrings.
 */
using System;
using Quest.Toad.Odbc.DriverOptions;

namespace Quest.Toad.Odbc.DriverOptions {
    public static class OptionFactory {

        public static BaseOptions CreateInstance( string DriverName, OdbcConnectMediator mediator ) {
            if (!string.IsNullOrEmpty( DriverName )) {
                // The checks run in order and the first match wins, so a name containing both
                // "Ingres" and "Oracle" gets IngresOptions.
                if (DriverName.IndexOf( "microsoft access driver", StringComparison.InvariantCultureIgnoreCase ) >= 0) {
                    // For Access, Excel and the plain fallback, an existing ExtraOptions object of
                    // the same type is reused through the final return, which keeps values the
                    // user has already entered. Ingres, Teradata, Netezza and Oracle always get a
                    // new object.
                    if (mediator.ExtraOptions == null || !mediator.ExtraOptions.GetType().Equals( typeof( AccessOptions ) )) {
                        return new AccessOptions( mediator );
                    }
                }
                else if (DriverName.IndexOf("microsoft excel driver", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    if (mediator.ExtraOptions == null || !mediator.ExtraOptions.GetType().Equals(typeof(ExcelOptions))) {
                        return new ExcelOptions(mediator);
                    }
                }
                else if (DriverName.IndexOf("Ingres", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    return new IngresOptions( mediator );
                }
                else if (DriverName.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    return new TeradataOptions( mediator );
                }
                else if (DriverName.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    return new NetezzaOptions( mediator );
                }
                else if (!DriverName.Equals("Microsoft ODBC for Oracle", StringComparison.InvariantCultureIgnoreCase) && DriverName.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0) {
                    return new OracleOptions( mediator );
                }
                else if (mediator.ExtraOptions == null || !mediator.ExtraOptions.GetType().Equals(typeof(BaseOptions))) {
                    return new BaseOptions(mediator);
                }
            }
            else {
                return new BaseOptions( mediator );
            }
            return mediator.ExtraOptions;
        }
    }
}
