// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Controls
{
    /// <summary>
    /// The OK/Cancel(/Apply) button row at the bottom of a dialog. The buttons close the form with
    /// their result and raise the click events.
    /// </summary>
    public partial class ButtonPanelControl : Panel
    {
        private ButtonPanelType buttonType = ButtonPanelType.OkCancel;
        private readonly SimpleButtonCollection buttons = new SimpleButtonCollection();

        public ButtonPanelControl()
        {
            Dock = DockStyle.Bottom;
            Height = 40;
            CreateButtons();
        }

        public event EventHandler OKButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler ApplyButtonClick;

        public int ButtonDistance { get; set; } = 8;
        public int ButtonMargin { get; set; } = 4;
        public bool ButtonOkExtendedSizeOn { get; set; }
        public DialogResult DefaultResult { get; set; } = DialogResult.OK;
        public bool DrawSeparator { get; set; }
        public bool Expanded { get; set; }

        public SimpleButtonCollection Buttons => buttons;

        public SimpleButton OKButton { get; private set; }
        public SimpleButton CancelButton { get; private set; }
        public SimpleButton ApplyButton { get; private set; }

        public ButtonPanelType ButtonType
        {
            get { return buttonType; }
            set
            {
                buttonType = value;
                CreateButtons();
            }
        }

        private void CreateButtons()
        {
            foreach (SimpleButton b in buttons)
            {
                Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            OKButton = CancelButton = ApplyButton = null;
            switch (buttonType)
            {
                case ButtonPanelType.Ok:
                case ButtonPanelType.Close:
                    OKButton = Add(buttonType == ButtonPanelType.Close ? "Close" : "OK", DialogResult.OK, (s, e) => OKButtonClick?.Invoke(this, e));
                    break;
                case ButtonPanelType.YesNo:
                    OKButton = Add("Yes", DialogResult.Yes, (s, e) => OKButtonClick?.Invoke(this, e));
                    CancelButton = Add("No", DialogResult.No, (s, e) => CancelButtonClick?.Invoke(this, e));
                    break;
                default:
                    OKButton = Add("OK", DialogResult.OK, (s, e) => OKButtonClick?.Invoke(this, e));
                    CancelButton = Add("Cancel", DialogResult.Cancel, (s, e) => CancelButtonClick?.Invoke(this, e));
                    if (buttonType == ButtonPanelType.OKCancelApply)
                        ApplyButton = Add("Apply", DialogResult.None, (s, e) => ApplyButtonClick?.Invoke(this, e));
                    break;
            }
            PerformLayout();
        }

        private SimpleButton Add(string text, DialogResult result, EventHandler click)
        {
            SimpleButton button = new SimpleButton { Text = text, DialogResult = result, Size = new Size(75, 25) };
            button.Click += click;
            buttons.Add(button);
            Controls.Add(button);
            return button;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form form = FindForm();
            if (form != null)
            {
                if (OKButton != null && form.AcceptButton == null) form.AcceptButton = OKButton;
                if (CancelButton != null && form.CancelButton == null) form.CancelButton = CancelButton;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = ClientSize.Width - ButtonMargin;
            for (int i = buttons.Count - 1; i >= 0; i--)
            {
                SimpleButton b = buttons[i];
                x -= b.Width;
                b.Location = new Point(x, (ClientSize.Height - b.Height) / 2);
                x -= ButtonDistance;
            }
        }
    }
}
