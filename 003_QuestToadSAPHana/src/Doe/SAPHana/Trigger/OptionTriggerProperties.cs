using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// The trigger editor's option grid. Except lists the columns whose update does not fire an
    /// UPDATE trigger (EXCEPT OF col1, col2).
    /// </summary>
    public class OptionTriggerProperties : GlobalizedObject
    {
        public OptionTriggerProperties(ITrl trl)
        {
            Trl = trl;
        }

        [System.ComponentModel.Browsable(false)]
        public ITrl Trl { get; private set; }

        [GlobalizedName("Except of columns"), GlobalizedCategory("Options"), GlobalizedDescription("Columns whose update does not fire an UPDATE trigger, separated by commas")]
        public string Except { get; set; }
    }
}
