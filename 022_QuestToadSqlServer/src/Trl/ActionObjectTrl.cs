using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A tree node that pairs a context object with a referenced item such as a default, rule or
    /// column.
    /// </summary>
    public sealed class ActionObjectTrl : BaseTrl
    {

        Quest.Toad.Trl.ITrl contextTrl; // in MS SQL, tables, temporary tables, views, etc.
        object refObj; // in MS SQL, default value, default value ref.s, rules or table/view column.

        public ActionObjectTrl(Quest.Toad.Trl.ITrl contextTrl, object refObj, Quest.Toad.Db.Connection conn)
            : base(contextTrl.Location, conn)  // use location of parent
        {
            this.contextTrl = contextTrl;
            this.refObj = refObj;
        }


        public ActionObjectTrl(string contextTrl, Connection conn)
            : base(contextTrl, conn)
        {
            // Built from a location string alone, the context is a plain node and there is no
            // referenced item.
            this.contextTrl = new Quest.Toad.Trl.BaseTrl(contextTrl);
            this.refObj = null;
        }

        public Quest.Toad.Trl.ITrl ContextTrl
        {
            get { return contextTrl; }
        }

        public object RefObj
        {
            get { return refObj; }
        }
    }
}
