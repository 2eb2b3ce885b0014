using System.Collections;
using Quest.Toad.Db;
using Quest.Toad.ModelerDrawing.DrawingControls;
using Quest.Toad.Odbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
   [System.Serializable]
   public class PostgresSqlEngine : SqlEngineOdbc {
      public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions) {
         ArrayList list = new ArrayList();
         if (stringFunctions) {
            list.Add(Global.GetString("<none>"));
            list.Add(Global.GetString("Count"));
            list.Add(Global.GetString("Count(Distinct)"));
            list.Add(Global.GetString("Max"));
            list.Add(Global.GetString("Min"));
         } else {
            list.Add(Global.GetString("<none>"));
            list.Add(Global.GetString("Avg"));
            list.Add(Global.GetString("Count"));
            list.Add(Global.GetString("Count(Distinct)"));
            list.Add(Global.GetString("Max"));
            list.Add(Global.GetString("Min"));
            list.Add(Global.GetString("Stdev"));
            list.Add(Global.GetString("Sum"));
         }
         return list;
      }

      /// <summary>
      /// The fresh list is replaced at once, so the result is just the base list.
      /// </summary>
      public override ArrayList ScalarFunctions(IConnection connection) {
         ArrayList list = new ArrayList();
         list = base.ScalarFunctions(connection);
         return list;
      }

      public override string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme) {
         return base.BuildTableName(tableObject, quotingScheme);
      }
   }
}
