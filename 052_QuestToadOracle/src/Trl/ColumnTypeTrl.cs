/*
 * Holds a fixed set of child nodes under one URI; GetTrls returns the same collection that was
 * passed to the constructor, unchanged.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl
{ 
   public sealed class ColumnTypeTrl : BaseTrl, ITrlList
   { 
      private TrlCollection trls;
      public ColumnTypeTrl(TrlCollection trls, string uri,IConnection conn) : base(uri,conn)
      {
          this.trls = trls;
      }

        public TrlCollection GetTrls()
        {
            return trls;
        }

   }
}
