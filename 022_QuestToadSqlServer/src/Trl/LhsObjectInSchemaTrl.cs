using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// An object node that lives in a database (Schema part of its TRL) under an owner (Extra[1]).
    /// </summary>
    public abstract class LhsObjectInSchemaTrl : LhsObjectTrl, ITrlWithDatabaseAsSchema
    {
        protected LhsObjectInSchemaTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        protected LhsObjectInSchemaTrl(ITrlParser parser, IConnection conn)
            : base(parser, conn)
        {
        }

        public override bool InSchema
        {
            get { return true; }
        }

        /// <summary>The owner (schema) of the object: the second Extra part of its TRL.</summary>
        public string Owner
        {
            get { return Parser.Extra != null && Parser.Extra.Length > 1 ? Parser.Extra[1] : null; }
        }
    }
}
