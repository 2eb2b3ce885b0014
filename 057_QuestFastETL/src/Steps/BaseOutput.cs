/*
 * A plain output endpoint with a caption and an optional attached input. It does no work of its
 * own: Execute is empty and ProcessStep and AvailableInput return false. Its only action is to
 * pass LoadCompleted on to the input it is connected to.
 */
using Quest.FastData;




namespace Quest.FastETL.Steps
{
    public class BaseOutput : IETLOutput
    {
        public BaseOutput(string caption)
        {
            Caption = caption;
        }
        public string Caption { get; private set; }
        public IETLInput Input { get; set; }
        public int OutputId { get; set; }
        public void Execute(ETLEngine engine)
        {
        }
        public bool ProcessStep(ETLEngine engine)
        {
            return false;
        }
        public bool AvailableInput(ETLEngine engine)
        {
            return false;
        }

        public void LoadCompleted(ETLEngine engine)
        {
            if (Input != null) Input.LoadCompleted(engine);
        }
    }
}
