// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>A row read by the adapter, before it goes into the table: its values (which a handler may change, or set to null to drop the row) and the table.</summary>
        public class PrePostProcessArgs : PrePostProcessEventArgs
        {
            public PrePostProcessArgs(object[] data, FastTable table)
                : base(data)
            {
                Table = table;
            }

            public new object[] Data
            {
                get { return (object[])base.Data; }
                set { base.Data = value; }
            }

            public FastTable Table { get; private set; }
        }
    }
}
