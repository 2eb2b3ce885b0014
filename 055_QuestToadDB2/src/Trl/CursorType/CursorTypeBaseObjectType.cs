/*
 * Kinds of base object for a cursor type, each with a GlobalizedName display text; values run from
 * Alias at 0 to GlobalVariable at 6.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.CursorType
{
   public enum CursorTypeBaseObjectType
   {
      [GlobalizedName("Alias")]
      Alias,
      
      [GlobalizedName("Row Type")]
      RowType,
      
      [GlobalizedName("Table")]
      Table,
      
      [GlobalizedName("Typed table")]
      TypedTable,
      
      [GlobalizedName("View")]
      View,
      
      [GlobalizedName("Typed view")]
      TypedView,
      
      [GlobalizedName("Global variable")]
      GlobalVariable
   }
}
