/*
 * Generic base adapter for any CNS2Table type. Its processing step only reads the node's column
 * count and tablespace into locals.
 */
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    //<summary>
    // Extracts Table node data from parse tree.
    //</summary>
    internal class CreateTableAdapterBase<TCNS2Table> : BaseStatementAdapter<TCNS2Table>
        where TCNS2Table : CNS2Table
    {
        protected override void ProcessStatementImpl()
        {
            int colCount = Node.Columns.Count;
            string tablespace = Node.Tablespace;
        }
    }
}
