// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// A wizard: its pages fill the control one at a time, with Back, Next, Finish and Cancel buttons at the bottom.
    /// Next asks SelectedPageChanging (which may pick another page or cancel); Back returns to the page shown before;
    /// Finish raises FinishClick. The Aero style's back button is its own, apart from the bottom row's previous button.
    /// </summary>
    public partial class WizardControl : Panel
    {
        private readonly WizardButton btnBack = new WizardButton();
        private readonly WizardButton btnPrev = new WizardButton();
        private readonly WizardButton btnNext = new WizardButton();
        private readonly WizardButton btnFinish = new WizardButton();
        private readonly WizardButton btnCancel = new WizardButton();
        private BaseWizardPage selectedPage;
        private readonly Stack<BaseWizardPage> shownBefore = new Stack<BaseWizardPage>();
        private int updating;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            Padding = new Padding(0, 0, 0, 40); // the buttons' row, below the pages
            btnBack.Text = btnPrev.Text = "< Back"; btnNext.Text = "Next >"; btnFinish.Text = "Finish"; btnCancel.Text = "Cancel";
            int x = 8;
            foreach (var b in new[] { btnPrev, btnNext, btnFinish, btnCancel })
            {
                b.SetBounds(x, Height - 32, 80, 24);
                b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                x += 88;
                Controls.Add(b); // the wizard's own children, Controls[0..3]
            }
            btnBack.SetBounds(8, Height - 32, 80, 24); // the Aero style's back button, where the previous button is in the other style
            btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(btnBack);
            btnBack.Click += (s, e) => Move(Direction.Backward);
            btnPrev.Click += (s, e) => Move(Direction.Backward);
            btnNext.Click += (s, e) => Move(Direction.Forward);
            btnFinish.Click += (s, e) =>
            {
                var args = new CancelEventArgs();
                FinishClick?.Invoke(this, args);
                // a modal wizard's Finish closes its window with OK (its callers test ShowDialog() == OK)
                if (!args.Cancel) { Form f = FindForm(); if (f != null && f.Modal) f.DialogResult = DialogResult.OK; else f?.Close(); }
            };
            btnCancel.Click += (s, e) =>
            {
                var args = new CancelEventArgs();
                CancelClick?.Invoke(this, args);
                if (!args.Cancel) FindForm()?.Close();
            };
        }

        public WizardPageCollection Pages { get; private set; }
        /// <summary>The look of the wizard's parts (its pages).</summary>
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        public WizardStyle WizardStyle { get; set; }
        /// <summary>
        /// UseAcceptButton and UseCancelButton are only stored in this stub and nothing reads them;
        /// in DevExpress they make the Next or Finish button the form's accept button and the
        /// Cancel button its cancel button.
        /// </summary>
        public bool UseAcceptButton { get; set; }
        public bool UseCancelButton { get; set; }
        public string FinishText { get { return btnFinish.Text; } set { btnFinish.Text = value; } }
        public string NextText { get { return btnNext.Text; } set { btnNext.Text = value; } }
        public string PreviousText { get { return btnPrev.Text; } set { btnBack.Text = btnPrev.Text = value; } }
        public string CancelText { get { return btnCancel.Text; } set { btnCancel.Text = value; } }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;

        public BaseWizardPage SelectedPage
        {
            get { return selectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set { ShowPage(value); }
        }

        public int SelectedPageIndex
        {
            get { return Pages.IndexOf(SelectedPage); }
            set { SelectedPage = Pages[value]; }
        }

        public void BeginUpdate() { updating++; SuspendLayout(); }
        public void EndUpdate() { if (updating > 0) updating--; ResumeLayout(); }

        private void Move(Direction direction)
        {
            int i = SelectedPageIndex + (direction == Direction.Forward ? 1 : -1);
            BaseWizardPage next = i >= 0 && i < Pages.Count ? Pages[i] : null;
            if (direction == Direction.Backward && shownBefore.Count > 0) next = shownBefore.Peek();
            var args = new WizardPageChangingEventArgs(SelectedPage, next, direction);
            SelectedPageChanging?.Invoke(this, args);
            if (args.Cancel || args.Page == null) return;
            if (direction == Direction.Backward && shownBefore.Count > 0 && args.Page == shownBefore.Peek()) shownBefore.Pop();
            ShowPage(args.Page, direction);
        }

        private void ShowPage(BaseWizardPage page, Direction direction = Direction.Forward)
        {
            BaseWizardPage prev = selectedPage;
            selectedPage = page;
            if (direction == Direction.Forward && prev != null && prev != page) shownBefore.Push(prev);
            foreach (BaseWizardPage p in Pages) p.Visible = p == page;
            if (page != null) { page.Dock = DockStyle.Fill; page.BringToFront(); }
            if (prev != page && page != null)
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, page, direction));
            UpdateButtons();
        }

        internal void UpdateButtons()
        {
            BaseWizardPage page = SelectedPage;
            btnNext.Visible = btnFinish.Visible = btnCancel.Visible = true;
            btnPrev.Visible = WizardStyle != WizardStyle.WizardAero;
            btnBack.Visible = WizardStyle == WizardStyle.WizardAero;
            btnFinish.Enabled = page == null || page.AllowFinish || SelectedPageIndex == Pages.Count - 1;
            CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(
                btnPrev, btnNext, btnCancel, btnFinish, page));
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (BaseWizardPage p in Pages) if (!Controls.Contains(p)) Controls.Add(p);
            ShowPage(SelectedPage);
        }

        internal void PageAdded(BaseWizardPage page)
        {
            if (!Controls.Contains(page)) Controls.Add(page);
            page.Visible = page == SelectedPage;
        }
    }
}
