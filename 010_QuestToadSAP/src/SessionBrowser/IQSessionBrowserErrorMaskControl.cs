using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.SessionBrowser
{
    /// <summary>
    /// Covers a monitoring page whose statistics could not be read (e.g. missing IQ privileges or
    /// procedures) with the reason, instead of an empty grid.
    /// </summary>
    public class IQSessionBrowserErrorMaskControl : UserControl
    {
        private readonly Label labelMessage;

        public IQSessionBrowserErrorMaskControl(Control parentControl)
        {
            this.labelMessage = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = Global.GetString("The information could not be read from the server.")
            };
            this.Controls.Add(this.labelMessage);
            this.Dock = DockStyle.Fill;
            if (parentControl != null)
            {
                parentControl.Controls.Add(this);
                this.BringToFront();
            }
        }

        public IQSessionBrowserErrorMaskControl(Control parentControl, Exception error)
            : this(parentControl)
        {
            if (error != null)
                this.CustomErrorMessage = error.Message;
        }

        /// <summary>The text shown on the mask.</summary>
        public string CustomErrorMessage
        {
            get { return this.labelMessage.Text; }
            set { this.labelMessage.Text = value; }
        }
    }
}
