/*
 * Gathers everything about one object to unload: its columns, general options, table space, row
 * length and partitions.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Unload
{
   public sealed class UnloadObjPropZos : DB2BaseUtilObject
   {
      /// <summary>
      /// Starts with empty lists and zero counts until MakePartitions fills the partitions.
      /// </summary>
      public UnloadObjPropZos()
      {
         Columns = new List<UnloadColumnPropZos>();
         GeneralObjectProperties = new UnloadOOGeneralPropZos();
         NumParts = 0;
         LogicalRowLength = 0;

         Partitions = new List<UnloadPartZos>();
      }

      /// <summary>
      /// Sets NumParts and appends one selected partition per number, from 1 to numParts, to the
      /// existing list without clearing it. For 3 it adds parts 1, 2 and 3, and zero or less adds
      /// none.
      /// </summary>
      internal void MakePartitions(int numParts)
      {
         NumParts = numParts;
         for (int i = 0; i < NumParts; i++)
         {
            UnloadPartZos dbp = new UnloadPartZos();
            dbp.PartNumber = i + 1;
            dbp.Selected = true;
            Partitions.Add(dbp);
         }
      }

      public List<UnloadColumnPropZos> Columns
      {
         get;
         set;
      }

      public UnloadOOGeneralPropZos GeneralObjectProperties
      {
         get;
         set;
      }

      public string Tablespace
      {
         get;
         set;
      }

      public long LogicalRowLength
      {
         get;
         set;
      }

      public int NumParts
      {
         get;
         set;
      }

      public List<UnloadPartZos> Partitions
      {
         get;
         set;
      }
   }
}
