/*
 * A user control that shows a recycle bin TRL. It stacks a header control, a Label unless a
 * subclass supplies another, above a panel that holds the view. Setting Trl asks ViewFactory for a
 * TrlShow view of the RecycleBinTrl and docks it in the panel. The old view is passed in when the
 * view supports ITrlShowExtended, and is disposed only if a different control replaces it. The
 * header label then takes the TRL's Description.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.Trl;

using Quest.Toad.Oracle.Trl.Tables;

namespace Quest.Toad.Oracle.Trl.RecycleBin
{
    public class RecycleBinControl : BaseUserControl
    {
        private Label label;
        private Panel panel;
        private Control lastControl;
        private Control control;
        private RecycleBinTrl trl;
        public RecycleBinControl() 
        {
            InitializeComponent();
            // The header is created and docked to the top before the panel, so the two do not
            // overlap.
            control = CreateRecycleBinSpecificControl();
            control.Parent = this;
            control.Parent = this;
            control.Dock = DockStyle.Top;
            
            this.panel = new Panel();
            panel.Parent = this;
            panel.Dock = DockStyle.Fill;
            // In WinForms docking, the control at the front of the z-order is laid out last.
            // Bringing the fill panel forward makes it take only the space left below the
            // top-docked header.
            panel.BringToFront();
        }

        /// <summary>
        /// The base version stores the Label in the label field. An override that returns another
        /// control leaves label null, so the Trl setter skips setting its text.
        /// </summary>
        protected virtual Control CreateRecycleBinSpecificControl()
        {
            return label = new Label();
        }

        public virtual Control RecycleBinSpecificControl
        {
            get
            {
                return control;
            }
            
        }

        private void TrlUpdated(object sender, EventArgs e)
        {
            object data = new object();
            if (trl != null)
            {
                data = trl.Data;
            }
        }
        /// <summary>
        /// Accepts any ITrl, but only a RecycleBinTrl produces a view. Anything else leaves control
        /// null and gets the error control instead.
        /// </summary>
        public virtual ITrl Trl 
        {

            set
            {
                trl = value as RecycleBinTrl;
                Control control = null;
                if (trl != null)
                {
                    trl.Updated -= TrlUpdated;
                    trl = value as RecycleBinTrl;
                    if (trl != null)
                    {
                        trl.Updated += TrlUpdated;
                        TrlUpdated(this, null);
                    }
                    // The view comes from ViewFactory for this TRL, not from the TRL's own Show
                    // method.
                    ITrlShow trlShow = (ITrlShow)ViewFactory.CreateView(ViewTypes.TrlShow, trl, null);

                    ITrlShowExtended trlsExtended = trlShow as ITrlShowExtended;
                    if (trlsExtended != null)
                    {
                        // Passing lastControl lets an extended view reuse the control it built
                        // before rather than build a new one.
                        control = trlsExtended.Show(lastControl);
                    }
                    else if (trlShow != null)
                    {
                        control = trlShow.Show();
                    }
                }
                // Covers every case where no view was produced: a non-recycle-bin value, a null
                // view, or a Show call that returned null.
                if (control == null)
                {
                    control = new Exceptions.ExceptionControl(Global.GetString("Couldn't retrieve information about referenced object"));
                }
                control.Parent = this.panel;
                control.Dock = DockStyle.Fill;
                // A reused view is the same object as lastControl. Disposing it here would destroy
                // the control that was just docked.
                if (control != lastControl && lastControl != null)
                {
                    lastControl.Dispose();
                }
                lastControl = control;

                // Skipped when a subclass header replaced the Label.
                if (label != null) label.Text = value.Description;
           }
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose; base.Dispose runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;

        #endregion

    }
}
