/*
 * Root of the Teradata object tree. Its children are the six type lists, and each list's TRL is
 * this node's Location with the type name appended, sharing this node's connection. The node
 * reports that it is not inside a schema and has no parent description or subfolder.
 */
using Quest.Toad.Db;
using Quest.Toad.Teradata.Trl.Database;
using Quest.Toad.Teradata.Trl.Functions;
using Quest.Toad.Teradata.Trl.Macros;
using Quest.Toad.Teradata.Trl.Procedures;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.Views;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl
{
    public sealed class TypeListTrl : BaseTrl, ITrlList, ITrlType
    {
        public TypeListTrl(string trl, Connection conn) : base(trl, conn)
        {
        }

        public override string Name
        {
            get { return Global.GetString("Types"); }
        }

        /// <summary>
        /// A fresh collection is built on each call. The order of the array sets the order in which
        /// the types are listed, and the PROCEDURE name is handled the same as STOREDPROC in
        /// ImplementTrl.
        /// </summary>
        public TrlCollection GetTrls()
        {
            return new TrlCollection(new ITrl[6]
            {
                new TableListTrl(Location + "TABLE", Connection),
                new ViewListTrl(Location + "VIEW", Connection),
                new MacroListTrl(Location + "MACRO", Connection),
                new ProcedureListTrl(Location + "PROCEDURE", Connection),
                new FunctionListTrl(Location + "FUNCTION", Connection),
                new DatabaseListTrl(Location + "DATABASE", Connection)
            });
        }

        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }
    }
}
