/*
 * Lists the recycle bin for every owner, reusing the user list TRL's query and swapping its bind
 * value for the "%" wildcard. Each result row becomes a RecycleBinTrl whose location carries the
 * two quoted and encoded name parts, the row's type, the DBA marker and one more column. That
 * layout is the one RecycleBinTrl and RecycleBinInfoTrl parse. The list reports itself as not
 * belonging to a schema and always shows the recycle bin icon.
 */
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;

using Quest.FastData;
using Quest.Toad.Cache;

using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Trl.RecycleBin
{
    public sealed class RecycleBinDbaListTrl : RecyclebinUserListTrl, ITrlImages
    {


        public RecycleBinDbaListTrl(string location,IConnection conn) 
            : base(location, conn)
        {

           TrlParser trlp = new TrlParser(this);
           // Replaces whatever parameters the base constructor set with the single value "%".
           Parameters = new object[] {"%"};
           this.Description = Global.GetString("Dba Recycle Bin {0}", new object[]{trlp.Schema});
           Name = Global.GetString("Dba Recycle Bin");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // The "/DBA/" segment becomes RecycleBinTrl's second extra segment. It selects the Dba
            // description and, through the type segment, the icon. The two dotted parts become the
            // "owner.name" pair that the flashback code splits.
            return new RecycleBinTrl(Location + "//" + 
                TrlParser.Encode(DoeUtils.QuoteSql(row[2].ToString())) + "." + 
                TrlParser.Encode(DoeUtils.QuoteSql(row[0].ToString())) + 
                "/" + TrlParser.Encode(row[1]) + "/DBA/" + 
                TrlParser.Encode(row[3].ToString()), Connection);
        }

        public override bool InSchema
        {
            get
            {
                return false; 
            }
        }

#region ITrlImages Members

        public int ImageIndex
        {
            get { return (int)ImageIndexes.RecycleBin; }
        }

        public int SelectedImageIndex
        {
            // The selected icon is the same as the normal one.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

#endregion
    }
}
