/*
 * Describes one column offered for unload, with its type and length. The three-argument
 * constructor also fills the inherited Name and marks the column Selected.
 */
using System;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadColumnPropZos : DB2BaseUtilObject
   {
      public UnloadColumnPropZos()
      {
      }

      public UnloadColumnPropZos(String name, String type, int length) : this()
      {
         Name = name;
         Type = type;
         LogicalLength = length;
         Selected = true;
      }

      [GlobalizedName("Column Type")]
      public String Type
      {
         get;
         set;
      }
      [GlobalizedName("Length")]
      public int LogicalLength
      {
         get;
         set;
      }
   }
}
