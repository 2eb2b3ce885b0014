/*
 * Shows the state of a long operation: header and message labels, either a percentage bar or an
 * animated picture for work of unknown length, a logo icon, a cancel button and a collapsible
 * read-only error memo. The constructor builds the controls and then sets the initial state. The
 * detail properties resize the control between the top panel's height and twice that height, which
 * reveals or hides the error panel below. Pressing cancel disables the button and raises Abort;
 * appending an error message enables the button again and gives it the close caption.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DorleRia.General.SysInterfaces;
using DorleRia.General.SysInterfaces.Progress;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorleRia.General.UI.Progress
{
	public class ProgressExControl : UserControlStyled, ISynchronizeInvokeAdv, System.ComponentModel.ISynchronizeInvoke, IButtonControl
	{
		public static readonly string res_ProgressExControl_ViewDetail = DorleRia.General.UI.Properties.Resources.ProgressExControl_ViewDetail;
		public static readonly string res_ProgressExControl_HideDetail = DorleRia.General.UI.Properties.Resources.ProgressExControl_HideDetail;
		public static readonly string res_ProgressExControl_CloseOnCancel = DorleRia.General.UI.Properties.Resources.ProgressExControl_CloseOnCancel;
		public static readonly string res_ProgressExControl_CancelOnCancel = DorleRia.General.UI.Properties.Resources.ProgressExControl_CancelOnCancel;

		// Fields
		private static readonly string TextViewDetail = res_ProgressExControl_ViewDetail;
		private static readonly string TextHideDetail = res_ProgressExControl_HideDetail;
		private static readonly string CloseOnCancel = res_ProgressExControl_CloseOnCancel;
		private static readonly string CancelOnCancel = res_ProgressExControl_CancelOnCancel;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelMain;
		public System.Windows.Forms.Label labelHeader;
		public DevExpress.XtraEditors.ProgressBarControl ProgressDeterm;
		public DevExpress.XtraEditors.SimpleButton btn_cancel;
		public System.Windows.Forms.Label label_message;
		public System.Windows.Forms.PictureBox ProgressNotDeterm;
		public System.Windows.Forms.PictureBox pictureBox_logo;
		private System.Windows.Forms.Panel panelErr;
		public DevExpress.XtraEditors.MemoEdit memoEditErr;
		private bool isDetermined;
		private DevExpress.XtraEditors.SimpleButton btn_View;
		private System.Windows.Forms.ImageList ilLogos;
		private bool isMessageWindowOpened;
		private IProgressHelper m_ImageHelper;
		private DialogResult m_dlgres;
		private bool m_bIsDefault;

		public event System.EventHandler Abort;

		// Constructors
		public ProgressExControl()
		{
			// MyInitialize changes controls that InitializeComponent creates, so the two calls
			// cannot be swapped.
			this.InitializeComponent();
			this.MyInitialize();
		}

		// Methods

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressExControl));
			this.panelMain = new System.Windows.Forms.Panel();
			this.pictureBox_logo = new System.Windows.Forms.PictureBox();
			this.btn_View = new DevExpress.XtraEditors.SimpleButton();
			this.labelHeader = new System.Windows.Forms.Label();
			this.ProgressDeterm = new DevExpress.XtraEditors.ProgressBarControl();
			this.btn_cancel = new DevExpress.XtraEditors.SimpleButton();
			this.label_message = new System.Windows.Forms.Label();
			this.ProgressNotDeterm = new System.Windows.Forms.PictureBox();
			this.panelErr = new System.Windows.Forms.Panel();
			this.memoEditErr = new DevExpress.XtraEditors.MemoEdit();
			this.ilLogos = new System.Windows.Forms.ImageList(this.components);
			this.panelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).BeginInit();
			this.panelErr.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoEditErr.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.pictureBox_logo);
			this.panelMain.Controls.Add(this.btn_View);
			this.panelMain.Controls.Add(this.labelHeader);
			this.panelMain.Controls.Add(this.ProgressDeterm);
			this.panelMain.Controls.Add(this.btn_cancel);
			this.panelMain.Controls.Add(this.label_message);
			this.panelMain.Controls.Add(this.ProgressNotDeterm);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(392, 90);
			this.panelMain.TabIndex = 10;
			// 
			// pictureBox_logo
			// 
			this.pictureBox_logo.BackColor = Color.Transparent;
			this.pictureBox_logo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox_logo.BackgroundImage")));
			this.pictureBox_logo.Location = new System.Drawing.Point(12, 20);
			this.pictureBox_logo.Name = "pictureBox_logo";
			this.pictureBox_logo.Size = new System.Drawing.Size(16, 16);
			this.pictureBox_logo.TabIndex = 7;
			this.pictureBox_logo.TabStop = false;
			// 
			// btn_View
			// 
			this.btn_View.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_View.Location = new System.Drawing.Point(218, 64);
			this.btn_View.Name = "btn_View";
			this.btn_View.Size = new System.Drawing.Size(78, 22);
			this.btn_View.TabIndex = 13;
			this.btn_View.Text = "&View details";
			this.btn_View.Click += new System.EventHandler(this.btn_View_Click);
			// 
			// labelHeader
			// 
			this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.labelHeader.BackColor = Color.Transparent;
			this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.labelHeader.Location = new System.Drawing.Point(28, 8);
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Size = new System.Drawing.Size(360, 13);
			this.labelHeader.TabIndex = 12;
			this.labelHeader.Text = "Initializing";
			// 
			// ProgressDeterm
			// 
			this.ProgressDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressDeterm.Location = new System.Drawing.Point(8, 64);
			this.ProgressDeterm.Name = "ProgressDeterm";
			this.ProgressDeterm.Size = new System.Drawing.Size(72, 16);
			this.ProgressDeterm.TabIndex = 11;
			this.ProgressDeterm.TabStop = false;
			// 
			// btn_cancel
			// 
			this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(306, 64);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(78, 22);
			this.btn_cancel.TabIndex = 10;
			this.btn_cancel.Text = "&Close";
			this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			// 
			// label_message
			// 
			this.label_message.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.label_message.BackColor = Color.Transparent;
			this.label_message.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.label_message.Location = new System.Drawing.Point(28, 24);
			this.label_message.Name = "label_message";
			this.label_message.Size = new System.Drawing.Size(360, 13);
			this.label_message.TabIndex = 9;
			// 
			// ProgressNotDeterm
			// 
			this.ProgressNotDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressNotDeterm.Image = ((System.Drawing.Image)(resources.GetObject("ProgressNotDeterm.Image")));
			this.ProgressNotDeterm.Location = new System.Drawing.Point(8, 44);
			this.ProgressNotDeterm.Name = "ProgressNotDeterm";
			this.ProgressNotDeterm.Size = new System.Drawing.Size(375, 14);
			this.ProgressNotDeterm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.ProgressNotDeterm.TabIndex = 8;
			this.ProgressNotDeterm.TabStop = false;
			// 
			// panelErr
			// 
			this.panelErr.Controls.Add(this.memoEditErr);
			this.panelErr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelErr.Location = new System.Drawing.Point(0, 90);
			this.panelErr.Name = "panelErr";
			this.panelErr.Size = new System.Drawing.Size(392, 128);
			this.panelErr.TabIndex = 11;
			// 
			// memoEditErr
			// 
			this.memoEditErr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoEditErr.EditValue = "";
			this.memoEditErr.Location = new System.Drawing.Point(0, 0);
			this.memoEditErr.Name = "memoEditErr";
			this.memoEditErr.Properties.ReadOnly = true;
			this.memoEditErr.Size = new System.Drawing.Size(392, 128);
			this.memoEditErr.TabIndex = 0;
			// 
			// ilLogos
			// 
			this.ilLogos.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.ilLogos.ImageSize = new System.Drawing.Size(16, 16);
			this.ilLogos.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLogos.ImageStream"));
			this.ilLogos.TransparentColor = System.Drawing.Color.Teal;
			// 
			// ProgressExControl
			// 
			this.Controls.Add(this.panelErr);
			this.Controls.Add(this.panelMain);
			this.Name = "ProgressExControl";
			this.Size = new System.Drawing.Size(392, 218);
			this.panelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).EndInit();
			this.panelErr.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoEditErr.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Puts the percentage bar exactly over the animated picture, so IsDetermined swaps one for
		/// the other in place. It also replaces the designer's Close caption with the cancel
		/// caption.
		/// </summary>
		private void MyInitialize()
		{
			this.btn_cancel.Text = CancelOnCancel;
			this.ProgressDeterm.Location = this.ProgressNotDeterm.Location;
			this.ProgressDeterm.Size = this.ProgressNotDeterm.Size;
			this.ProgressDeterm.Visible = this.isDetermined;
			this.ProgressNotDeterm.Visible = !this.isDetermined;
			// The view button starts visible, so this passes the change check in
			// ViewDetailVisible, hides the button and collapses the control to the top panel's
			// height of 90.
			this.ViewDetailVisible = false;
			this.memoEditErr.Text = String.Empty;
			// Indexing throws if the logo list holds no image.
			this.pictureBox_logo.BackgroundImage = this.ilLogos.Images[0];
		}

		private void btn_View_Click(object sender, EventArgs e)
		{
			this.OpenMessageWindow = !this.OpenMessageWindow;
		}

		private void btn_cancel_Click(object sender, EventArgs e)
		{
			// Disabled before Abort is raised so repeated clicks raise it once; only the
			// ErrMessage setter enables it again.
			this.btn_cancel.Enabled = false;

			if (this.Abort != null)
			{
				this.Abort(sender, e);
			}
		}


		#region Implementation of IButtonControl
		public virtual bool IsDefault
		{
			get
			{
				return m_bIsDefault;
			}

			set
			{
				m_bIsDefault = value;
			}
		}

		public virtual DialogResult DialogResult
		{
			get
			{
				return m_dlgres;
			}

			set
			{
				// Values outside the DialogResult enumeration are ignored, and the previous value
				// is kept.
				if (Enum.IsDefined(typeof(DialogResult), value))
				{
					m_dlgres = value;
				}
			}
		}

		public virtual void NotifyDefault(bool value)
		{
			if (this.IsDefault != value)
				this.IsDefault = value;
		}

		public virtual void PerformClick()
		{
			if (this.CanSelect)
			{
				this.OnClick(EventArgs.Empty);
			}
		}
		#endregion

		/// <summary>
		/// Clicks on the control itself, including PerformClick, are forwarded to the cancel button
		/// while it is shown, so they end in btn_cancel_Click and Abort.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (this.CancelButtonVisible)
			{
				this.btn_cancel.PerformClick();
			}
		}


		public bool IsInvokeAccepted
		{
			// Control.Invoke needs a window handle, so callers can check this before marshaling a
			// call.
			get{ return this.IsHandleCreated; }
		}

		public bool IsDetermined
		{
			get
			{
				return this.isDetermined;
			}
			set
			{
				this.isDetermined = value;
				this.ProgressDeterm.Visible = this.isDetermined;
				this.ProgressNotDeterm.Visible = !this.isDetermined;
			}
		}


		[DefaultValue("")]
		public string ErrMessage
		{
			get
			{
				return this.memoEditErr.Text;
			}
			set
			{
				// Appends rather than replaces: setting "a" and then "b" leaves "ab", and the
				// getter returns all of it.
				this.memoEditErr.Text += value;
				// After an error the button becomes a close button and can be clicked again, so
				// Abort can be raised once more.
				this.btn_cancel.Text = CloseOnCancel;
				this.btn_cancel.Enabled = true;
			}
		}

		public bool OpenMessageWindow
		{
			get
			{
				return this.isMessageWindowOpened;
			}

			set
			{
				this.isMessageWindowOpened = value;
				if (value)
				{
					// With the top panel at 90 pixels, opening gives a height of 180 and leaves 90
					// for the docked error panel; closing shrinks the control to 90 and hides that
					// panel.
					this.Height = 2 * this.panelMain.Size.Height;
					this.btn_View.Text = TextHideDetail;
					// Opening also shows a hidden view button, so the panel can be closed again.
					if (!this.ViewDetailVisible)
					{
						this.btn_View.Visible = value;
					}

				}
				else
				{
					this.Height = this.panelMain.Size.Height;
					this.btn_View.Text = TextViewDetail;
				}
			}
		}
		public bool ViewDetailVisible
		{
			get
			{
				return this.btn_View.Visible;
			}
			set
			{
				if (value != this.ViewDetailVisible)
				{ // изменени€ будут только если прошла€ величина меняетс€
					this.btn_View.Visible = value;
					// Collapses the detail panel whenever the button's visibility changes.
					this.OpenMessageWindow = false;
					this.btn_View.Visible = value;
				};

				// выделить, если нет событи€ 
				if (value)
				{
					// This runs on every true assignment, changed or not. Subscribers get the
					// event with Tag set to true; with no subscriber the logo switches to the
					// second image, which must exist in the list.
					if (this.OnViewDetail != null)
					{
						EventArgsAdv e = new EventArgsAdv();
						e.Tag = value;
						this.OnViewDetail(this, e);
					}
					else
					{
						this.pictureBox_logo.BackgroundImage = this.ilLogos.Images[1];
					}
				}


			}
		}
		/// <summary>
		/// Returns to the no-error state: empty memo, collapsed panel, hidden view button and the
		/// cancel caption restored.
		/// </summary>
		public void ClearErrors()
		{
			this.memoEditErr.Text = String.Empty;

			this.btn_View.Text = TextViewDetail;

			this.OpenMessageWindow = false;
			this.btn_View.Visible = false;

			this.btn_cancel.Text = CancelOnCancel;
		}
		public virtual bool CancelButtonVisible
		{
			get
			{
				return this.btn_cancel.Visible;
			}
			set
			{
				this.btn_cancel.Visible = value;
			}
		}

		public ImageList LogoImages
		{
			get
			{
				return this.ilLogos;
			}
			set
			{
				// A new list is read only at later logo changes, such as the second-image switch
				// in ViewDetailVisible.
				this.ilLogos = value;
			}
		}

		#region Implementation of IProgressStatus

		public IProgressHelper ImageHelper
		{
			get
			{
				return m_ImageHelper;
			}
			set
			{
				this.m_ImageHelper = value;
				// A null helper is stored, but the current logo list is kept.
				if (value != null)
					this.ilLogos = value.ProgressIL;
			}
		}

		#endregion

		public event EventHandlerAdv OnViewDetail;

	}

}
