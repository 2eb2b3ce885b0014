/*
 * Copies the identifier from a parsed SET SCHEMA or SET PATH statement into the reader context's
 * current schema or current path.
 */
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public class SetAdapter : IStatementAdapter
    {
        private ReaderContext _context;

        public ReaderContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public Quest.QP5.PiItem ParseInfo { get; set; }

        public void ProcessStatement()
        {
            string schema = ParseInfo.SelectSingleItem("//SET_SCHEMA/RHS/QNAME/IDENTIFIER/@dbvalue").Value.WithDefault();
            // WithDefault returns null for blank or whitespace text, so such a value leaves the
            // context unchanged; each field is checked on its own.
            if (schema != null)
            {
                Context.CurrentSchema = schema;
            }
            string path = ParseInfo.SelectSingleItem("//SET_PATH/RHS/QNAME/IDENTIFIER/@dbvalue").Value.WithDefault();
            if (path != null)
            {
                Context.CurrentPath = path;
            }
        }
    }
}
