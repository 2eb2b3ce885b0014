using Quest.FastETL;

namespace Quest.Toad.ETL.CommonSteps
{
    /// <summary>The connector of a step output, on the bottom side of the step.</summary>
    public class ETLOutputControl : ETLTargetControl
    {
        public ETLOutputControl(IETLOutput output)
            : base(DirectionEnum.Down)
        {
            Output = output;
        }

        public IETLOutput Output { get; private set; }

        protected override ETLConnection CreateDraggedConnection(ETLDesignerControl designer)
        {
            return new ETLConnection(designer) { Output = this };
        }
    }
}
