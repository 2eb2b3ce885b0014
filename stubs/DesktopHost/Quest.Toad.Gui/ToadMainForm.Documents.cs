// Stand-in for the desktop host's main window: its documents, the active one, tool windows.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Gui.Module;

namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        private readonly List<DocumentForm> documents = new List<DocumentForm>();

        public IList<DocumentForm> Documents { get { return documents; } }

        /// <summary>The document shown last (or activated last).</summary>
        public IDocumentForm ActiveDocument
        {
            get { return activeDocument; }
            set { SetActiveForm(value); }
        }

        private IDocumentForm activeDocument;

        public void SetActiveForm(IDocumentForm document)
        {
            if (InvokeRequired) { Invoke(new Action(() => SetActiveForm(document))); return; } // e.g. a workbook step's form, opened on the workbook's loading thread: shown on the UI thread
            activeDocument = document;
            DocumentForm form = document as DocumentForm;
            if (form != null)
            {
                if (!documents.Contains(form))
                    documents.Add(form);
                if (!form.Visible && !form.IsDisposed)
                    AddDocument(form);
                form.Activate();
            }
        }

        public void UpdateAllDocumentFormsCaptions()
        {
            foreach (DocumentForm form in documents)
                form.Invalidate();
        }

        /// <summary>An open tool window of the type, or null.</summary>
        public Control FindOpenedToolWin(Type type)
        {
            foreach (DevExpress.XtraBars.Docking.DockPanel panel in dockManager.Panels)
                foreach (Control c in panel.ControlContainer.Controls)
                    if (type.IsInstanceOfType(c) && panel.Visible)
                        return c;
            foreach (Form form in OwnedForms)
                foreach (Control c in form.Controls)
                    if (type.IsInstanceOfType(c))
                        return c;
            return null;
        }

        /// <summary>Whether the Open and Save commands are enabled (a document turns them off while it loads).</summary>
        public bool OpenSaveControlsEnabled { get; private set; } = true;

        public void EnableOpenSaveControls(bool enable)
        {
            OpenSaveControlsEnabled = enable;
        }

        /// <summary>Asks where to save the document; null when the user cancels.</summary>
        public string RequestFileName(IEditControl control)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "All files (*.*)|*.*";
                dialog.OverwritePrompt = true;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
