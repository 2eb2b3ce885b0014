/*
 * Treats two columns as equal when both Name and Comments match, and hashes the same two fields,
 * using 0 for null, to stay consistent.
 */
using System.Collections.Generic;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.Doe.View
{
   internal class ViewColumnsEqualityComparer : IEqualityComparer<CNS2Column> 
   {
      public bool Equals(CNS2Column x, CNS2Column y)
      {
         return ((x.Name == y.Name) && (x.Comments == y.Comments));
      }

      public int GetHashCode(CNS2Column obj)
      {
         return ((obj.Name == null) ? 0 : obj.Name.GetHashCode()) ^ ((obj.Comments == null) ? 0 : obj.Comments.GetHashCode());
      }
   }
}
