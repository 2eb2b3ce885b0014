// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Controls.Wizard
{
    /// <summary>
    /// Shows one WizardPage at a time with Back, Next, Finish and Cancel buttons. Leaving a page
    /// raises its CloseFromNext/CloseFromBack (the handler may change the target page), entering
    /// one raises ShowFromNext/ShowFromBack. Finish and Cancel close the form with OK or Cancel.
    /// </summary>
    public partial class Wizard : UserControl
    {
        private readonly Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Button back = new Button { Text = "< Back", Width = 80 };
        private readonly Button next = new Button { Text = "Next >", Width = 80 };
        private readonly Button finish = new Button { Text = "Finish", Width = 80 };
        private readonly Button cancel = new Button { Text = "Cancel", Width = 80 };
        private readonly Button help = new Button { Text = "Help", Width = 80 };
        private WizardPage current;
        private bool nextEnabled = true;

        public Wizard()
        {
            Pages = new WizardPageCollection();
            Dock = DockStyle.Fill;
            back.Location = new Point(8, 8);
            help.Location = new Point(96, 8);
            next.Anchor = finish.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Controls.AddRange(new Control[] { back, help, next, finish, cancel });
            buttons.Resize += delegate
            {
                cancel.Location = new Point(buttons.Width - 88, 8);
                finish.Location = new Point(buttons.Width - 176, 8);
                next.Location = new Point(buttons.Width - 264, 8);
            };
            back.Click += delegate { Back(); };
            next.Click += delegate { Next(); };
            help.Click += delegate { if (current != null) current.OnShowHelp(); };
            finish.Click += delegate { OnCloseFromFinish(); CloseForm(DialogResult.OK); };
            cancel.Click += delegate { CloseForm(DialogResult.Cancel); };
            Controls.Add(buttons);
            Controls.Add(title);
        }

        public WizardPageCollection Pages { get; private set; }
        public int StartPageIndex { get; set; }
        public WizardPage Page { get { return current; } }

        public bool NextEnabled
        {
            get { return nextEnabled; }
            set { nextEnabled = value; next.Enabled = value && current != null && Pages.IndexOf(current) < Pages.Count - 1; }
        }

        public bool BackEnabled { get { return back.Enabled; } set { back.Enabled = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Pages.Count > 0)
                ActivatePage(Pages[Math.Max(0, Math.Min(StartPageIndex, Pages.Count - 1))], true);
        }

        /// <summary>Leaves the current page forward, to the page the CloseFromNext handler chooses (the next one unless changed).</summary>
        public void Next()
        {
            int index = current == null ? -1 : Pages.IndexOf(current);
            WizardPage target = index + 1 < Pages.Count ? Pages[index + 1] : null;
            NextTo(target);
        }

        public void NextTo(WizardPage page)
        {
            if (current != null)
            {
                var args = new PageEventArgs(page, page == null ? -1 : Pages.IndexOf(page));
                current.OnCloseFromNext(args);
                page = args.Page;
            }
            if (page != null && page != current)
                ActivatePage(page, true);
        }

        public void Back()
        {
            int index = current == null ? 0 : Pages.IndexOf(current);
            WizardPage target = index > 0 ? Pages[index - 1] : null;
            if (current != null)
            {
                var args = new PageEventArgs(target, target == null ? -1 : Pages.IndexOf(target));
                current.OnCloseFromBack(args);
                target = args.Page;
            }
            if (target != null && target != current)
                ActivatePage(target, false);
        }

        private void ActivatePage(WizardPage page, bool forward)
        {
            if (current != null)
                current.Visible = false;
            current = page;
            if (!Controls.Contains(page))
                Controls.Add(page);
            page.Dock = DockStyle.Fill;
            page.Visible = true;
            page.BringToFront();
            title.Text = page.PageTitle + (string.IsNullOrEmpty(page.Description) ? string.Empty : Environment.NewLine + page.Description);
            int index = Pages.IndexOf(page);
            back.Enabled = index > 0;
            next.Enabled = nextEnabled && index < Pages.Count - 1;
            if (forward) page.OnShowFromNext();
            else page.OnShowFromBack();
            OnPageChanged();
        }

        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}
