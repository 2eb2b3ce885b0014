// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.Gui
{
    /// <summary>A document that runs a query reports its start (cancellable), failure and completion.</summary>
    public partial class ActionDocument : IEngineExecute
    {
        public event EventHandler BeforeEngineExecute;
        public event EventHandler<ExceptionEventArgs> AfterEngineException;
        public event EventHandler AfterEngineCompleted;

        /// <summary>Raises BeforeEngineExecute; false when a handler cancelled.</summary>
        protected bool RaiseBeforeEngineExecuteEvent()
        {
            var e = new CancelEventArgs();
            BeforeEngineExecute?.Invoke(this, e);
            return !e.Cancel;
        }

        protected void RaiseAfterEngineCompletedEvent()
        {
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseAfterEngineExceptionEvent(Exception exception)
        {
            AfterEngineException?.Invoke(this, new ExceptionEventArgs(exception));
        }

        /// <summary>Whether the document must first be saved to a file before it can be added to a project.</summary>
        protected virtual bool MustBeSavedForProject()
        {
            return string.IsNullOrEmpty(FileName) || IsModified;
        }

        /// <summary>
        /// Publishes the document's file to the hub as its file type (GetFileType): a document not saved yet is saved
        /// first (Save As), then the file goes to the hub client's publishing wizard (loaded by name, as the plug-ins call it).
        /// </summary>
        protected virtual void DoPublish()
        {
            if (MustBeSavedForProject())
                Quest.Toad.Util.Global.MainForm.SaveFileAs(this);
            if (MustBeSavedForProject())
                return;
            System.Type wizard = Quest.Toad.Util.Global.AssemblyLoader.GetAssembly("ToadLocalDB.dll", true).GetType("Quest.Toad.CloudDB.Publishing.PublishingWizardAero");
            wizard.GetMethod("PublishToadArtifact", new[] { typeof(string), typeof(string), typeof(string), typeof(System.Collections.Generic.List<Quest.Toad.ConnectionManager.ConnectMediator>), typeof(string), typeof(EventHandler) })
                .Invoke(null, new object[] { GetFileType(), FileName, FileName, null, null, null });
        }
    }
}
