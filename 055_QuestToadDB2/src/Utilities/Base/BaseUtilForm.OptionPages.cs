using System.Windows.Forms;
using DevExpress.XtraTab;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.DB2.Utilities.Base
{
    public partial class BaseUtilForm
    {
        private UtilPageCollection objectOptionPages;
        private UtilPageCollection commandOptionPages;
        private DoePageControl pageObjectOptions;
        private DoePageControl pageCommandOptions;

        /// <summary>The tabs of options for the objects the utility runs on.</summary>
        public UtilPageCollection ObjectOptionPages
        {
            get { return objectOptionPages ?? (objectOptionPages = new UtilPageCollection(this)); }
        }

        /// <summary>The tabs of options for the utility command itself.</summary>
        public UtilPageCollection CommandOptionPages
        {
            get { return commandOptionPages ?? (commandOptionPages = new UtilPageCollection(this)); }
        }

        /// <summary>The editor page showing the object option tabs (made when first asked for).</summary>
        protected DoePageControl PageObjectOptions
        {
            get { return pageObjectOptions ?? (pageObjectOptions = CreateOptionsPage("pageObjectOptions", "Object Options", ObjectOptionPages)); }
        }

        /// <summary>The editor page showing the command option tabs (made when first asked for).</summary>
        protected DoePageControl PageCommandOptions
        {
            get { return pageCommandOptions ?? (pageCommandOptions = CreateOptionsPage("pageCommandOptions", "Command Options", CommandOptionPages)); }
        }

        /// <summary>A page holding the given option tabs, added to the editor's pages.</summary>
        private DoePageControl CreateOptionsPage(string name, string text, UtilPageCollection optionPages)
        {
            DoePageControl page = new DoePageControl();
            page.Name = name;
            page.Text = text;
            XtraTabControl tabs = new XtraTabControl();
            tabs.Dock = DockStyle.Fill;
            for (int i = 0; i < optionPages.Count; i++)
                tabs.TabPages.Add(optionPages[i]);
            page.Controls.Add(tabs);
            Pages.Add(page);
            MovePagesToTabs();
            return page;
        }
    }
}
