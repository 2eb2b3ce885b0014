/*
 * Postgres SQL engine that supplies localized aggregate-function names and otherwise defers to the
 * ODBC engine for scalar functions and table names.
 */
using System.Collections;
using Quest.Toad.Db;
using Quest.Toad.ModelerDrawing.DrawingControls;
using Quest.Toad.Odbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
   [System.Serializable]
   public class PostgresSqlEngine : SqlEngineOdbc {
      /// <summary>
      /// Both lists start with the none entry. The list for string columns leaves out Avg, Stdev
      /// and Sum, so it has 5 entries against 8. A new list is built on each call.
      /// </summary>
      public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions) {
         ArrayList functions = new ArrayList();
         if (stringFunctions) {
            functions.Add(Global.GetString("<none>"));
            functions.Add(Global.GetString("Count"));
            functions.Add(Global.GetString("Count(Distinct)"));
            functions.Add(Global.GetString("Max"));
            functions.Add(Global.GetString("Min"));
         } else {
            functions.Add(Global.GetString("<none>"));
            functions.Add(Global.GetString("Avg"));
            functions.Add(Global.GetString("Count"));
            functions.Add(Global.GetString("Count(Distinct)"));
            functions.Add(Global.GetString("Max"));
            functions.Add(Global.GetString("Min"));
            functions.Add(Global.GetString("Stdev"));
            functions.Add(Global.GetString("Sum"));
         }
         return functions;
      }

      public override ArrayList ScalarFunctions(IConnection connection) {
         ArrayList functions = new ArrayList();
         // The empty list made above is replaced by the base result, which is returned as it is.
         functions = base.ScalarFunctions(connection);
         return functions;
      }

      public override string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme) {
         return base.BuildTableName(tableObject, quotingScheme);
      }
   }
}
