using Quest.Toad.DB2.Trl.View;

namespace Quest.Toad.DB2.Doe.View
{
    /// <summary>A statistical view chosen in the dialog.</summary>
    public sealed class RunstatsViewProperties
    {
        public RunstatsViewProperties(ViewTrl viewTrl)
        {
            ViewTrl = viewTrl;
        }

        public ViewTrl ViewTrl { get; private set; }
    }
}
