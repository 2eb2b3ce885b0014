using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.DimensionalBrowser
{
    public class MultiButtonEditableControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ButtonEdit btnEditControl;
        private DevExpress.XtraEditors.DateEdit dtEdit;

        public MultiButtonEditableControl()
        {
            this.InitializeComponent();
            this.DateFormat = "dd-MMM-yyyy HH:mm:ss";
        }

        private void MultiButtonEditableControl_Load(object sender, EventArgs e)
        {
            this.dtEdit.Properties.DisplayFormat.FormatString = "dd-MMM-yyyy HH:mm:ss";
            this.dtEdit.Properties.EditFormat.FormatString = "dd-MMM-yyyy HH:mm:ss";
            this.dtEdit.Properties.VistaTimeProperties.EditMask = "HH:mm:ss";
        }

        public bool AddHashToDates { get; set; }

        public bool BtnExpressionVisible
        {
            get => this.btnEditControl.Properties.Buttons[0].Visible;

            set => this.btnEditControl.Properties.Buttons[0].Visible = value;
        }

        public bool BtnExpressionEnabled
        {
            get => this.btnEditControl.Properties.Buttons[0].Enabled;

            set => this.btnEditControl.Properties.Buttons[0].Enabled = value;
        }

        public bool BtnGlobalVisible
        {
            get => this.btnEditControl.Properties.Buttons[1].Visible;

            set => this.btnEditControl.Properties.Buttons[1].Visible = value;
        }

        public bool BtnGlobalEnabled
        {
            get => this.btnEditControl.Properties.Buttons[1].Enabled;

            set => this.btnEditControl.Properties.Buttons[1].Enabled = value;
        }

        public bool BtnValueListVisible
        {
            get => this.btnEditControl.Properties.Buttons[2].Visible;

            set => this.btnEditControl.Properties.Buttons[2].Visible = value;
        }

        public bool BtnValueListEnabled
        {
            get => this.btnEditControl.Properties.Buttons[2].Enabled;

            set => this.btnEditControl.Properties.Buttons[2].Enabled = value;
        }

        public bool BtnDateVisible
        {
            get => this.btnEditControl.Properties.Buttons[3].Visible;

            set => this.btnEditControl.Properties.Buttons[3].Visible = value;
        }

        public bool BtnDateEnabled
        {
            get => this.btnEditControl.Properties.Buttons[3].Enabled;

            set => this.btnEditControl.Properties.Buttons[3].Enabled = value;
        }

        public override string Text
        {
            get => this.btnEditControl.Text;

            set => this.btnEditControl.Text = value;
        }

        public string DateFormat { get; set; }

        public event ButtonclickEvent OnExpressionButtonClicked;

        public event ButtonclickEvent OnValueListButtonClicked;

        public event ButtonclickEvent OnDateButtonClicked;

        public event EditvalueChanged OnEditValueChanged;

        public event ButtonclickEvent OnGlobalButtonClicked;

        public event KeyChange OnKeyStroke;

        void btnEditControl_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag.ToString() == "E")
            {
                this.dtEdit.ClosePopup();
                if (this.OnExpressionButtonClicked != null)
                {
                    this.dtEdit.Visible = false;
                    this.OnExpressionButtonClicked.Invoke(sender, e);
                }
            }
            else if (e.Button.Tag.ToString() == "V")
            {
                this.dtEdit.ClosePopup();
                if (this.OnValueListButtonClicked != null)
                {
                    this.OnValueListButtonClicked.Invoke(sender, e);
                }
            }
            else if (e.Button.Tag.ToString() == "D")
            {
                this.dtEdit.Visible = true;
                this.dtEdit.ShowPopup();
                if (this.OnDateButtonClicked != null)
                {
                    this.btnEditControl.Visible = true;
                    this.OnDateButtonClicked.Invoke(sender, e);
                }
            }
            else if (e.Button.Tag.ToString() == "G")
            {
                this.dtEdit.ClosePopup();
                if (this.OnGlobalButtonClicked != null)
                {
                    this.OnGlobalButtonClicked.Invoke(sender, e);
                }
            }
        }

        void btnEditControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && this.OnExpressionButtonClicked != null)
            {
                this.OnExpressionButtonClicked.Invoke(sender, new ButtonPressedEventArgs(sender as EditorButton));
            }
        }

        void btnEditControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.OnKeyStroke != null)
            {
                this.OnKeyStroke.Invoke(sender, e);
            }
        }

        void dtEdit_EditValueChanged(object sender, EventArgs e)
        {
            this.dtEdit.Visible = false;
            this.btnEditControl.Visible = true;
            if (this.dtEdit.EditValue != null)
            {
                DateTime dt = Convert.ToDateTime(this.dtEdit.EditValue);
                this.btnEditControl.Text = dt.ToString("yyyy-MM-dd HH:mm:ss");
                if (this.AddHashToDates)
                {
                    this.btnEditControl.Text = "#" + this.btnEditControl.Text + "#";
                }
            }
        }

        void btnEditControl_EditValueChanged(object sender, EventArgs e)
        {
            if (this.OnEditValueChanged != null)
            {
                this.OnEditValueChanged.Invoke(this, e);
            }

            var btn = (ButtonEdit)sender;
            if (btn != null && btn.EditValue != null)
            {
                btn.ToolTip = btn.EditValue.ToString();
            }
        }

        void MultiButtonEditableControl_Leave(object sender, EventArgs e)
        {
            this.dtEdit.ClosePopup();
        }

        void dtEdit_Closed(object sender, ClosedEventArgs e)
        {
            if (e.CloseMode == PopupCloseMode.Normal && string.IsNullOrEmpty(this.btnEditControl.Text) && this.dtEdit.EditValue != null)
            {
                DateTime dt = Convert.ToDateTime(this.dtEdit.EditValue);
                this.btnEditControl.Text = dt.ToString("yyyy-MM-dd HH:mm:ss");
                if (this.AddHashToDates)
                {
                    this.btnEditControl.Text = "#" + this.btnEditControl.Text + "#";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnEditControl = new ButtonEdit();
            this.dtEdit = new DateEdit();
            ((System.ComponentModel.ISupportInitialize)this.btnEditControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtEdit.Properties.VistaTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtEdit.Properties).BeginInit();
            this.SuspendLayout();

            // 
            // btnEditControl
            // 
            this.btnEditControl.Properties.Buttons.AddRange(new[]
            {
                new EditorButton(ButtonPredefines.Glyph, "E", -1, true, false, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), new SerializableAppearanceObject(), "Expression", "E", null, true),
                new EditorButton(ButtonPredefines.Glyph, "G", -1, true,  true, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), new SerializableAppearanceObject(), "Global Variable", "G", null, true),
                new EditorButton(ButtonPredefines.Glyph, "V", -1, true, false, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), new SerializableAppearanceObject(), "Value List", "V", null, true),
                new EditorButton(ButtonPredefines.Glyph, "D", -1, true, false, false, ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), new SerializableAppearanceObject(),    "Date", "D", null, true)
            });
            this.btnEditControl.Dock = DockStyle.Top;
            this.btnEditControl.Location = new Point(0, 0);
            this.btnEditControl.Name = "btnEditControl";
            this.btnEditControl.Properties.LookAndFeel.Style = LookAndFeelStyle.Style3D;
            this.btnEditControl.Size = new Size(515, 20);
            this.btnEditControl.TabIndex = 0;
            this.btnEditControl.ButtonClick += this.btnEditControl_ButtonClick;
            this.btnEditControl.EditValueChanged += this.btnEditControl_EditValueChanged;
            this.btnEditControl.KeyDown += this.btnEditControl_KeyDown;
            this.btnEditControl.KeyPress += this.btnEditControl_KeyPress;

            // 
            // dtEdit
            // 
            this.dtEdit.EditValue = null;
            this.dtEdit.Location = new Point(40, 0);
            this.dtEdit.Name = "dtEdit";
            this.dtEdit.Properties.Buttons.AddRange(new[] {
                new EditorButton(ButtonPredefines.Combo)
            });
            this.dtEdit.Properties.VistaDisplayMode = DefaultBoolean.True;
            this.dtEdit.Properties.VistaEditTime = DefaultBoolean.True;
            this.dtEdit.Properties.VistaTimeProperties.Buttons.AddRange(new[] {
                new EditorButton()}
            );
            this.dtEdit.Size = new Size(160, 20);
            this.dtEdit.TabIndex = 2;
            this.dtEdit.Visible = false;
            this.dtEdit.Closed += this.dtEdit_Closed;
            this.dtEdit.EditValueChanged += this.dtEdit_EditValueChanged;


            // 
            // MultiButtonEditableControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dtEdit);
            this.Controls.Add(this.btnEditControl);
            this.Name = "MultiButtonEditableControl";
            this.Size = new Size(515, 26);
            this.Load += this.MultiButtonEditableControl_Load;
            this.Leave += this.MultiButtonEditableControl_Leave;
            ((System.ComponentModel.ISupportInitialize)this.btnEditControl.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtEdit.Properties.VistaTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtEdit.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
