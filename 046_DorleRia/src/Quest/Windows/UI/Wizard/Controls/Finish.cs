/*
 * Provides the closing page of a wizard: title, top and bottom texts, a read-only summary, an
 * optional "advanced" link and a picture on the left. The summary text lives in a borderless
 * read-only rich text box that is kept 4 pixels smaller than the memo edit in both directions. The
 * memo edit lets only navigation keys through, plus Ctrl+C and Ctrl+A. Its context menu wires up
 * only Copy and Select All. A click on the link is passed on through AdvancedLinkClicked. On the
 * first selection of the step, the picture panel's width is adjusted to match the image's aspect
 * ratio.
 */
namespace Quest.Windows.UI.Wizard.Controls
{
    using DevExpress.XtraEditors;
    using DorleRia.Schema.General.UI;
    using Quest.Windows.UI.Wizard;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Wizard step shown last; it reports no caption banner and asks to be owner drawn.
    /// </summary>
    public class Finish : WizardStepControl
    {
        protected System.Windows.Forms.Label lblTitle;
        protected System.Windows.Forms.Label lblTopText;
        protected System.Windows.Forms.Label lblSummary;
        protected System.Windows.Forms.Label lblBottom;
        protected ContextMenu contextMenu;
        protected MenuItem menuItemUndo;
        protected MenuItem menuItemCut;
        protected MenuItem menuItemCopy;
        protected MenuItem menuItem1;
        protected MenuItem menuItem2;
        protected MenuItem menuItemPaste;
        protected MenuItem menuItemDelete;
        protected MenuItem menuItemSelectAll;
        protected DevExpress.XtraEditors.MemoEdit txtSummary;
        protected LinkLabel lnkAdvanced;
        protected PictureBox leftPanel;
        protected Panel rightPanel;
        private Container components;
        private RichTextBox richTextBox1;
        private RTBLinkController m_RTBController;

        /// <summary>
        /// Raised with the LinkLabel as sender and the original link-click arguments.
        /// </summary>
        public event FinishEventHandler AdvancedLinkClicked;

        public Finish()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, because richTextBox1 is only created there.
            this.m_RTBController = new RTBLinkController(this.richTextBox1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes the inherited HasBanner property report false for this step.
        /// </summary>
        protected override bool HasCaptionBanner() => 
            false;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Finish));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblTopText = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.txtSummary = new DevExpress.XtraEditors.MemoEdit();
            this.contextMenu = new ContextMenu();
            this.menuItemUndo = new MenuItem();
            this.menuItem1 = new MenuItem();
            this.menuItemCut = new MenuItem();
            this.menuItemCopy = new MenuItem();
            this.menuItemPaste = new MenuItem();
            this.menuItemDelete = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.menuItemSelectAll = new MenuItem();
            this.lblBottom = new System.Windows.Forms.Label();
            this.lnkAdvanced = new LinkLabel();
            this.leftPanel = new PictureBox();
            this.rightPanel = new Panel();
            this.richTextBox1 = new RichTextBox();
            ((ISupportInitialize) this.leftPanel).BeginInit();
            this.rightPanel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            resources.ApplyResources(this.lblTopText, "lblTopText");
            this.lblTopText.Name = "lblTopText";
            resources.ApplyResources(this.lblSummary, "lblSummary");
            this.lblSummary.Name = "lblSummary";
            resources.ApplyResources(this.txtSummary, "txtSummary");
            this.txtSummary.ContextMenu = this.contextMenu;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.GotFocus += new EventHandler(this.txtSummary_GotFocus);
            this.txtSummary.KeyDown += new KeyEventHandler(this.txtSummary_KeyDown);
            this.txtSummary.Resize += new EventHandler(this.txtSummary_Resize);
            this.txtSummary.KeyPress += new KeyPressEventHandler(this.txtSummary_KeyPress);
            this.contextMenu.MenuItems.AddRange(new MenuItem[] { this.menuItemUndo, this.menuItem1, this.menuItemCut, this.menuItemCopy, this.menuItemPaste, this.menuItemDelete, this.menuItem2, this.menuItemSelectAll });
            resources.ApplyResources(this.menuItemUndo, "menuItemUndo");
            this.menuItemUndo.Index = 0;
            this.menuItem1.Index = 1;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            resources.ApplyResources(this.menuItemCut, "menuItemCut");
            this.menuItemCut.Index = 2;
            this.menuItemCopy.Index = 3;
            resources.ApplyResources(this.menuItemCopy, "menuItemCopy");
            this.menuItemCopy.Click += new EventHandler(this.menuItemCopy_Click);
            resources.ApplyResources(this.menuItemPaste, "menuItemPaste");
            this.menuItemPaste.Index = 4;
            resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Index = 5;
            this.menuItem2.Index = 6;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItemSelectAll.Index = 7;
            resources.ApplyResources(this.menuItemSelectAll, "menuItemSelectAll");
            this.menuItemSelectAll.Click += new EventHandler(this.menuItemSelectAll_Click);
            resources.ApplyResources(this.lblBottom, "lblBottom");
            this.lblBottom.Name = "lblBottom";
            this.lnkAdvanced.ActiveLinkColor = Color.Blue;
            resources.ApplyResources(this.lnkAdvanced, "lnkAdvanced");
            this.lnkAdvanced.Name = "lnkAdvanced";
            this.lnkAdvanced.TabStop = true;
            this.lnkAdvanced.VisitedLinkColor = Color.Blue;
            this.lnkAdvanced.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkAdvanced_LinkClicked);
            this.leftPanel.BackColor = SystemColors.Window;
            resources.ApplyResources(this.leftPanel, "leftPanel");
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.TabStop = false;
            this.rightPanel.Controls.Add(this.richTextBox1);
            this.rightPanel.Controls.Add(this.lblBottom);
            this.rightPanel.Controls.Add(this.lblSummary);
            this.rightPanel.Controls.Add(this.lblTitle);
            this.rightPanel.Controls.Add(this.lblTopText);
            this.rightPanel.Controls.Add(this.lnkAdvanced);
            this.rightPanel.Controls.Add(this.txtSummary);
            resources.ApplyResources(this.rightPanel, "rightPanel");
            this.rightPanel.Name = "rightPanel";
            this.richTextBox1.BackColor = SystemColors.Window;
            this.richTextBox1.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.BackColor = SystemColors.Window;
            base.Controls.Add(this.rightPanel);
            base.Controls.Add(this.leftPanel);
            resources.ApplyResources(this, "$this");
            base.Name = "Finish";
            ((ISupportInitialize) this.leftPanel).EndInit();
            this.rightPanel.ResumeLayout(false);
            this.rightPanel.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Makes the inherited OwnerDraw property report true for this step.
        /// </summary>
        protected override bool IsOwnerDraw() => 
            true;

        /// <summary>
        /// Re-raises the click only when someone has subscribed.
        /// </summary>
        protected void lnkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.AdvancedLinkClicked != null)
            {
                this.AdvancedLinkClicked(sender, e);
            }
        }

        /// <summary>
        /// Copies the memo edit's selection, not text selected in the rich text box.
        /// </summary>
        protected void menuItemCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetDataObject(this.txtSummary.SelectedText);
        }

        protected void menuItemSelectAll_Click(object sender, EventArgs e)
        {
            this.txtSummary.SelectAll();
        }

        /// <summary>
        /// Widens or narrows the picture panel before the base class raises FirstSelect.
        /// </summary>
        public override void OnFirstSelect()
        {
            if (this.leftPanel.Image != null)
            {
                // Example: a 200x400 image gives a ratio of 0.5, so a panel 300 pixels high
                // becomes 150 pixels wide.
                double ratio = ((double) this.leftPanel.Image.Width) / ((double) this.leftPanel.Image.Height);
                int newWidth = (int) Math.Round((double) (((double) this.leftPanel.Height) * ratio));
                if (this.leftPanel.Width != newWidth)
                {
                    this.leftPanel.Width = newWidth;
                }
            }
            base.OnFirstSelect();
        }

        protected void txtSummary_GotFocus(object sender, EventArgs e)
        {
            // Selects the whole memo text each time the editor gains focus.
            this.txtSummary.Select(0, this.txtSummary.Text.Length);
        }

        /// <summary>
        /// Ctrl+C copies and Ctrl+A selects all. Both still end up marked handled below, along with
        /// every other key that is not a navigation key.
        /// </summary>
        protected void txtSummary_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.C) && e.Control)
            {
                Clipboard.SetDataObject(this.txtSummary.SelectedText);
            }
            if ((e.KeyCode == Keys.A) && e.Control)
            {
                this.txtSummary.SelectAll();
            }
            // Arrow, Home, End, Page Up and Page Down return here unhandled, so the caret and
            // scrolling keep working.
            if (e.KeyCode == Keys.Left)
            {
                return;
            }
            if (e.KeyCode == Keys.Right)
            {
                return;
            }
            if (e.KeyCode == Keys.Up)
            {
                return;
            }
            if (e.KeyCode == Keys.Down)
            {
                return;
            }
            if (e.KeyCode == Keys.Home)
            {
                return;
            }
            if (e.KeyCode == Keys.End)
            {
                return;
            }
            if (e.KeyCode == Keys.Prior)
            {
                return;
            }
            if (e.KeyCode == Keys.Next)
            {
                return;
            }
            e.Handled = true;
        }

        protected void txtSummary_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Swallows every typed character, so the memo text can't be edited from the keyboard.
            e.Handled = true;
        }

        private void txtSummary_Resize(object sender, EventArgs e)
        {
            // Example: a 300x100 memo edit gives a 296x96 rich text box.
            this.richTextBox1.Size = this.txtSummary.Size - new Size(4, 4);
        }

        public bool AdvancedLinkShow
        {
            get => 
                this.lnkAdvanced.Visible;
            set
            {
                this.lnkAdvanced.Visible = value;
            }
        }

        public string AdvancedLinkText
        {
            get => 
                this.lnkAdvanced.Text;
            set
            {
                this.lnkAdvanced.Text = value;
            }
        }

        public string BottomText
        {
            get => 
                this.lblBottom.Text;
            set
            {
                this.lblBottom.Text = value;
            }
        }

        public System.Drawing.Image LeftBackground
        {
            get => 
                this.leftPanel.Image;
            set
            {
                this.leftPanel.Image = value;
            }
        }

        public DorleRia.Schema.General.UI.RTBLinkController RTBController =>
            this.m_RTBController;

        /// <summary>
        /// Reads and writes the rich text box; the memo edit's own text is left untouched.
        /// </summary>
        public string Summary
        {
            get => 
                this.richTextBox1.Text;
            set
            {
                this.richTextBox1.Text = value;
            }
        }

        public string SummaryLabel
        {
            get => 
                this.lblSummary.Text;
            set
            {
                this.lblSummary.Text = value;
            }
        }

        public string Title
        {
            get => 
                this.lblTitle.Text;
            set
            {
                this.lblTitle.Text = value;
            }
        }

        public string TopText
        {
            get => 
                this.lblTopText.Text;
            set
            {
                this.lblTopText.Text = value;
            }
        }
    }
}
