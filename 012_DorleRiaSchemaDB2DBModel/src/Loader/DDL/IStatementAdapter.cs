/*
 * Holds a reader context and a parse item, and exposes one processing step.
 */
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public interface IStatementAdapter
    {
        ReaderContext Context { get; set; }
        PiItem ParseInfo { get; set; }
        void ProcessStatement();
    }
}
