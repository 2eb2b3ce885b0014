/*
 * Identifies one partition of an unload object by its number.
 */
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadPartZos : DB2BaseUtilObject
   {
      public UnloadPartZos()
      {
      }

      public int PartNumber
      {
         get;
         set;
      }
   }
}
