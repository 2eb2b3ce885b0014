/*
 * Base for steps that take one stream of rows and send one on. The step serves as both its own
 * input and its own output, and keeps the downstream consumer in the input field. An arriving
 * schema is remembered for naming expression parameters and is handed on unless a subclass returns
 * null. Each row is then evaluated and passed with its result to the subclass's ProcessRow, and
 * completion is forwarded downstream.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using Quest.FastData;

namespace Quest.FastETL.Steps
{
    /// <summary>
    /// A one-input, one-output step that evaluates an expression on each row; the step is its own
    /// input and output. Column values are the expression's parameters ([Column Name]).
    /// A failing evaluation hands the exception on as the result.
    /// </summary>
    public abstract class ExpressionRowStep : BaseStep, IETLInput, IETLOutput
    {
        /// <summary>
        /// Holds the input attached to this step's output, set through IETLOutput.Input; the schema
        /// and completion are forwarded to it.
        /// </summary>
        private IETLInput input;
        private FastTable inputSchema;

        public string Expression { get; set; }

        public override IETLOutput[] Outputs { get { return new IETLOutput[] { this }; } }
        public override IETLInput[] Inputs { get { return new IETLInput[] { this }; } }

        string IETLInput.Caption { get { return "Input"; } }
        string IETLOutput.Caption { get { return "Output"; } }
        public int InputId { get; set; }
        public int OutputId { get; set; }
        IETLInput IETLOutput.Input { get { return input; } set { input = value; } }

        protected override void CopyState(IETLStep ret, bool forExecution)
        {
            base.CopyState(ret, forExecution);
            ((ExpressionRowStep)ret).Expression = Expression;
        }

        /// <summary>The schema handed on; null when the step sets it later itself.</summary>
        protected virtual FastTable CreateOutputSchema(ETLEngine engine, FastTable table)
        {
            return table;
        }

        protected abstract void ProcessRow(ETLEngine engine, object result, object[] row);

        protected virtual void LoadCompleted(ETLEngine engine)
        {
            if (input != null) input.LoadCompleted(engine);
        }

        protected void SendRow(ETLEngine engine, object[] row)
        {
            engine.SendRow(this, row);
        }

        protected virtual object Evaluate(object[] row)
        {
            try
            {
                // A new expression is parsed for every row, without NCalc's cache. Parameters are
                // keyed by column name, DBNull is passed as null, and columns beyond the row's
                // length are skipped.
                var expr = new NCalc.Expression(Expression, NCalc.ExpressionOptions.NoCache);
                for (int i = 0; i < inputSchema.Columns.Count && i < row.Length; i++)
                    expr.Parameters[inputSchema.Columns[i].ColumnName] = row[i] is DBNull ? null : row[i];
                return expr.Evaluate();
            }
            catch (Exception ex)
            {
                // Any failure, such as an unknown function, becomes the result itself, so
                // ProcessRow receives an Exception instead of a value.
                return ex;
            }
        }

        void IETLInput.SetSchema(ETLEngine engine, FastTable schema)
        {
            inputSchema = schema;
            var output = CreateOutputSchema(engine, schema);
            // Nothing is forwarded when no consumer is attached to the output.
            if (output != null && input != null) input.SetSchema(engine, output);
        }

        void IETLInput.ProcessRow(ETLEngine engine, object[] row)
        {
            ProcessRow(engine, Evaluate(row), row);
        }

        void IETLInput.LoadCompleted(ETLEngine engine) { LoadCompleted(engine); }
        void IETLOutput.LoadCompleted(ETLEngine engine) { LoadCompleted(engine); }

        public override XElement ToXml()
        {
            var ret = base.ToXml();
            // The attribute is left out when Expression is null, and FromXml then reads null back.
            if (Expression != null) ret.Add(new XAttribute("expression", Expression));
            return ret;
        }

        public override void FromXml(XElement xml)
        {
            base.FromXml(xml);
            Expression = (string)xml.Attribute("expression");
        }
    }
}
