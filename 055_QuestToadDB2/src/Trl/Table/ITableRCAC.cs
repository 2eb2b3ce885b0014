/*
 * Exposes two settable flags, RACActivated and CACActivated, on a table.
 */
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Trl.Table
{
   public interface ITableRCAC
   {
      bool RACActivated { get; set; }

      bool CACActivated { get; set; }
   }
}
