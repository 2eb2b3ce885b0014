// Stand-in for the desktop host's pivot grid document as a workbook step drives it: reports the start and end of an update, saves its project (.tpg).
using System;
using System.ComponentModel;
using System.IO;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.PivotGrid
{
    public partial class PivotGridForm : IEngineExecute
    {
        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        /// <summary>False when a handler cancelled the update.</summary>
        private bool RaiseBeforeEngineExecute()
        {
            CancelEventArgs before = new CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, before);
            return !before.Cancel;
        }

        public void RaiseAfterEngineExceptionEvent(Exception exception)
        {
            AfterEngineException?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>The grid's layout (the stand-in grid has none beyond its source's columns).</summary>
        public override void DoFileSaveAs(string file)
        {
            File.WriteAllText(file, "<PivotGrid />");
            FileName = file;
        }

        public override void DoFileOpen(string file)
        {
            FileName = file;
            // Opening the project completes the document's load (as a run does), so a workbook step opened from a file finishes loading.
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
