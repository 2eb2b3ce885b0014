/*
 * Provides the two table ends of a data flow. The source sends a table's schema, then its rows,
 * then completion through one output. The target clones the schema it receives and appends every
 * row to that copy.
 */
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.FastETL.Steps
{
    /// <summary>A source step that sends the rows of a table.</summary>
    public class FastTableInput : BaseStep
    {
        private BaseOutput output = new BaseOutput("Output");

        /// <summary>Lets a source step send a table's rows through its own output.</summary>
        internal BaseOutput OutputsTarget { set { output = value; } }

        public FastTableInput() { }
        public FastTableInput(FastTable table) { Table = table; }

        public FastTable Table { get; set; }
        public override IETLOutput[] Outputs { get { return new IETLOutput[] { output }; } }
        public override IETLInput[] Inputs { get { return new IETLInput[0]; } }
        protected override string ElementName { get { return "FastTableInput"; } }

        public override void Execute(ETLEngine engine)
        {
            // The schema is sent as a clone, so anything the consumer does to it leaves Table
            // untouched.
            if (output.Input != null) output.Input.SetSchema(engine, Table.Clone());
            foreach (FastRow row in Table)
            {
                if (engine.Cancelled) break;
                engine.SendRow(output, row.ItemArray);
            }
            // Completion is signalled even when cancellation stops the loop early.
            output.LoadCompleted(engine);
        }
    }

    /// <summary>A target step that collects the rows it gets into a table.</summary>
    public class FastTableOutput : BaseStep, IETLInput
    {
        public FastTable Table { get; private set; }
        public bool Completed { get; private set; }
        public override IETLOutput[] Outputs { get { return new IETLOutput[0]; } }
        public override IETLInput[] Inputs { get { return new IETLInput[] { this }; } }
        protected override string ElementName { get { return "FastTableOutput"; } }
        public string Caption { get { return "Input"; } }
        public int InputId { get; set; }

        /// <summary>
        /// Table stays null until a schema arrives, so SetSchema must come before ProcessRow.
        /// </summary>
        public void SetSchema(ETLEngine engine, FastTable schema) { Table = schema.Clone(); }
        public void ProcessRow(ETLEngine engine, object[] row) { Table.AddRowAccepted(row); }
        /// <summary>
        /// Subclasses such as the CSV export and profiler targets override this and call the base
        /// first so that Completed is set.
        /// </summary>
        public virtual void LoadCompleted(ETLEngine engine) { Completed = true; }
    }
}
