using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    //<summary>
    // Extracts Table node data from parse tree.
    //</summary>
    internal class CreateTableAdapterLUW : CreateTableAdapterBase<CNS2Table_UDB>
    {
        protected override void ProcessStatementImpl()
        {
            // The base step runs first; the partitioning is read into a local and not used.
            base.ProcessStatementImpl();
            var partitioning = Node.Partitioning;
        }
    }
}
