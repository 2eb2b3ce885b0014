// Stand-in for the desktop host's Transform and Cleanse window as a workbook step drives it: runs the steps over the source, keeps the result, saves and opens its steps (.tct).
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Quest.FastData;
using Quest.FastETL;
using Quest.FastETL.Steps;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.ETL.ETLTransformCleanse
{
    public partial class ETLForm : IEngineExecute
    {
        private FastTable result;

        /// <summary>The rows the steps gave in the last run.</summary>
        public override FastTable Data { get { return result; } }

        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        private void Run(ETLEngine engine, FastTableOutput output)
        {
            CancelEventArgs before = new CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, before);
            if (before.Cancel)
                return;
            try
            {
                engine.Execute();
                result = output.Table;
                AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                RaiseAfterEngineExceptionEvent(ex);
            }
        }

        public void RaiseAfterEngineExceptionEvent(Exception exception)
        {
            AfterEngineException?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>The steps, each under its type.</summary>
        public override void DoFileSaveAs(string file)
        {
            new XElement("TransformCleanse", Steps.Select(s => new XElement("Step", new XAttribute("type", s.GetType().AssemblyQualifiedName), s.ToXml()))).Save(file);
            FileName = file;
        }

        public override void DoFileOpen(string file)
        {
            Steps = XElement.Load(file).Elements("Step").Select(e =>
            {
                IETLStep step = (IETLStep)Activator.CreateInstance(Type.GetType((string)e.Attribute("type"), true));
                step.FromXml(e.Elements().First());
                return step;
            }).ToArray();
            FileName = file;
            // Opening the project completes the document's load (as a run does), so a workbook step opened from a file finishes loading.
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
