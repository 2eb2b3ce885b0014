using System.Windows.Forms;
using DorleRia.Schema.DB2.Migration.Wrapper;
using DorleRia.Schema.General.UI;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Xunit;

namespace DorleRia.Schema.DB2.Migration.Wrapper.Tests
{
    public class CompareEntryTests
    {
        /// <summary>A main window that keeps the document it is given, unshown.</summary>
        internal class Host : ToadMainForm
        {
            public Form Document;
            public override void AddDocument(Form document) { Document = document; }
        }

        /// <summary>
        /// The browser's "compare objects" entry starts the wizard in its compare mode: the document
        /// it opens carries the compare wizard's caption.
        /// </summary>
        [Fact]
        public void CompareObjects_OpensTheCompareWizard()
        {
            var host = new Host();
            Quest.Toad.Util.Global.MainForm = host;
            try
            {
                // Left open: its commands finish on their own.
                MigrationFactory.CompareObjects(null, new ITrl[0]);

                Assert.NotNull(host.Document);
                Assert.Equal(MigrationWizardDlg.Schema_UI_CompareWizard_SyncWizard, ((DocumentForm)host.Document).Caption);
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
