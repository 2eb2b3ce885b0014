using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of an index: its catalog statistics, one row per statistics entry.</summary>
    public class IndexzStatsViewControl : SqlTrlViewControl
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            IndexzStatsViewControl control = oldControl as IndexzStatsViewControl;
            if (control == null)
                control = new IndexzStatsViewControl();
            control.Trl = trl;
            return control;
        }

        /// <summary>Statistics rows are not objects of their own: no child node.</summary>
        public static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            return null;
        }
    }
}
