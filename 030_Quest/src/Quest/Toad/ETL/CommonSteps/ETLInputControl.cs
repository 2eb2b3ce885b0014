using Quest.FastETL;

namespace Quest.Toad.ETL.CommonSteps
{
    /// <summary>The connector of a step input, on the top side of the step.</summary>
    public class ETLInputControl : ETLTargetControl
    {
        public ETLInputControl(IETLInput input)
            : base(DirectionEnum.Up)
        {
            Input = input;
        }

        public IETLInput Input { get; private set; }

        protected override ETLConnection CreateDraggedConnection(ETLDesignerControl designer)
        {
            return new ETLConnection(designer) { Input = this };
        }
    }
}
