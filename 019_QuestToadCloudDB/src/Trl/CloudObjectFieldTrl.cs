/*
 * Holds one remote field's data type, size and scale, which the creating list fills in, and trims
 * NUL characters from both ends of its name.
 */
using System;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudObjectFieldTrl : Toad.Trl.BaseTrl
   {
      public CloudObjectFieldTrl(string trl, Toad.Db.IConnection conn) : base(trl, conn)
      {
      }

      public string RemoteDataType { get; set; }
      public int Size { get; set; }
      public int Scale { get; set; }
      public override string Name 
      { 
         get => base.Name.Trim('\0');
         set => base.Name = value; 
      }
   }
}
