using System.Linq;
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

        /// <summary>A main window that shows the document it is given and makes it the active one, as the desktop start does.</summary>
        internal class ShowingHost : ToadMainForm
        {
            public Form Document;
            public override void AddDocument(Form document) { Document = document; base.AddDocument(document); ActiveDocument = (Quest.Toad.Gui.Module.IDocumentForm)document; }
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

        /// <summary>The compare wizard, once shown, is on its first page: the banner reads that page's caption and text.</summary>
        [Fact]
        public void CompareObjects_FirstPageBannerReadsThePage()
        {
            var host = new ShowingHost();
            Quest.Toad.Util.Global.MainForm = host;
            try
            {
                MigrationFactory.CompareObjects(null, new ITrl[0]);

                Assert.Equal("Connections", host.Document.Controls.Find("BannerName", true).Single().Text);
                Assert.Equal("Choose the source and the target to compare.", host.Document.Controls.Find("BannerText", true).Single().Text);
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
