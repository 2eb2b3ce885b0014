/*
 * Accepts a context and parse tree like any statement adapter, but processing does nothing, so the
 * chunk adds no node.
 */
using Quest.QP5;
namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public class DashCommentAdapter : IStatementAdapter
    {
        public ReaderContext Context { get; set; }
        public PiItem ParseInfo { get; set; }

        public void ProcessStatement()
        {
            // IGNORE!!!
        }
    }
}
