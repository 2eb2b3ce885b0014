/*
 * Modal dialog base that opens invisible and stays pinned to a location centred on a parent form
 * until it is shown. It then becomes fully opaque on a single 50 ms timer tick. Before Shown,
 * LocationChanged snaps the form back to the fixed point; after Shown, it only records the new
 * location. The form also raises events for Escape and F key-downs seen in key preview, carries an
 * Editable flag with an overridable change hook, and sets its icon from the global image list.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Win32;

using Quest.Toad.Gui;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.Base.Form
{
    /// <summary>
    /// Shared key event signature, also used by the grid control's key events.
    /// </summary>
    public delegate void KeyPressedEventHandler(object sender, EventArgs e);

    public class BaseFormModal : BaseDialogForm, IEditable
    {
        private bool _bEditable = true;

        public BaseFormModal()
        {
            // Opacity stays 0 until the first timer tick after Shown.
            Opacity = 0;
            // Set the minimum size of this form
            MinimumSize = new System.Drawing.Size(180, 120);
            // Without a parent, _onlyFixedLocation stays false, so this start location is only
            // recorded and later moves are not blocked.
            _fixedLocation = this.Location;
            this.LocationChanged += BaseFormModal_LocationChanged;
            this.Shown += BaseFormModal_Shown;
        }

        /// <summary>
        /// BaseFormModal constructor. 
        /// Location of new dialog is calculated based on the size of the given parent control.
        /// </summary>
        /// <param name="parentForm">Parent form of dialog to be created</param>
        public BaseFormModal(System.Windows.Forms.Control parentForm): this()
        {
            setInitialLocation(parentForm);
        }

        /// <summary>
        /// Write-only; assigning a control centres the dialog on its form, as the parent-taking
        /// constructor does.
        /// </summary>
        public System.Windows.Forms.Control MainForm
        {
            set
            {
                setInitialLocation(value);
            }
        }

        private void setInitialLocation(System.Windows.Forms.Control parentForm)
        {
            // A non-Form control is resolved to its containing form. If there is none, the
            // location rules are left unchanged, and a null argument throws on FindForm.
            System.Windows.Forms.Form mainControlAsForm = parentForm as System.Windows.Forms.Form;

            if (mainControlAsForm == null)
            {
                mainControlAsForm = parentForm.FindForm();
            }

            if (mainControlAsForm != null)
            {
                _onlyFixedLocation = true;
                _fixedLocation = GetChildLocation(mainControlAsForm, this);
            }
        }

        /// <summary>
        /// While the lock is on, any move is reverted to _fixedLocation; once it is off, the
        /// current position becomes the new fixed point.
        /// </summary>
        private void BaseFormModal_LocationChanged(object sender, EventArgs e)
        {
            if (_onlyFixedLocation)
            {
                this.Location = _fixedLocation;
            }
            else
            {
                _fixedLocation = this.Location;
            }
        }
        private void BaseFormModal_Shown(object sender, EventArgs e)
        {
            // Releases the lock so the user can move the dialog after it first appears.
            _onlyFixedLocation = false;

            _timerForSetOpacity = new Timer();
            _timerForSetOpacity.Interval = 50;
            _timerForSetOpacity.Tick += _timerForSetOpacity_Tick;
            _timerForSetOpacity.Start();
        }
        private void _timerForSetOpacity_Tick(object sender, EventArgs e)
        {
            // One-shot timer: it is stopped, detached and dropped on its first tick, so opacity is
            // set only once.
            if(_timerForSetOpacity != null)
            {
                _timerForSetOpacity.Stop();
                _timerForSetOpacity.Tick -= _timerForSetOpacity_Tick;
                _timerForSetOpacity = null;
            }

            // The form may already be closing when the tick fires; on Windows versions with major
            // number below 6, it is repainted before becoming visible.
            if (!this.Disposing && !this.IsDisposed)
            {
                if(Environment.OSVersion.Version.Major < 6)
                {
                    this.Refresh();
                }

                Opacity = 1;
            }
        }

        /// <summary>
        /// Gets or sets a property that indicates whether calling form/program 
        /// allows user to edit value or not.
        /// </summary>
        public virtual bool Editable
        {
            [DebuggerStepThrough]
            get
            {
                return (_bEditable);
            }
            set
            {
                _bEditable = value;
                // The hook runs on every set, even when the value is unchanged, and always with
                // null arguments.
                OnEditableChanged(this, null);
            }
        }

        public event KeyPressedEventHandler KeyEscapePressed;
        public event KeyPressedEventHandler KeyFindPressed;

        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Base processing runs first and its result is returned unchanged, so these events
            // never mark the key as handled.
            bool result = base.ProcessKeyPreview(ref m);

            if ((null != m) && (m.Msg == Win32.WM_KEYDOWN))
            {
                if ((m.WParam.ToInt32() == (int)Keys.Escape) && (null != KeyEscapePressed))
                {
                    KeyEscapePressed(this, null);
                }
                else if ((m.WParam.ToInt32() == (int)Keys.F) && (null != KeyFindPressed))
                {
                    KeyFindPressed(this, null);
                }
            }

            return result;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseFormModal));
            // 
            // BaseFormModal
            // 
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BaseFormModal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the form's icon
        /// </summary>
        /// <param name="iconIDs">An array of icon IDs to composite together.</param>
        public void SetIcon(int[] iconIDs)
        {
            // Turns the ID array into one image-list index and delegates to the int overload.
            int iconIndex = Quest.Toad.Controls.CompositeImageManager.CompositeImageIndex(iconIDs);
            SetIcon(iconIndex);
        }

        /// <summary>
        /// Sets a context sensitive icon for the dialog box
        /// </summary>
        /// <param name="iconID">The index of the icon to use.</param>
        public void SetIcon(int iconID)
        {
            System.Drawing.Image image = Global.ImageList.Images[iconID];

            // A missing image leaves the current icon and the default-icon setting as they were.
            if (image != null)
            {
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image);
                Icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
                UseDefaultIcon = false;
            }
        }

        protected virtual void OnEditableChanged(object oSender, EventArgs eventArgsUnused)
        {
        }


        /// <summary>
        /// Calculated position of control using center of parent control
        /// </summary>
        /// <param name="parentControl">Parent control</param>
        /// <param name="childControl">Child control</param>
        /// <returns>Child control location</returns>
        public static System.Drawing.Point GetChildLocation(System.Windows.Forms.Control parentControl, System.Windows.Forms.Control childControl)
        {
            // Centres the child on the parent's Location and size. For example, a parent at
            // (100,50) sized 800x600 with a 200x100 child gives x = 100+400-100 = 400 and y =
            // 50+300-50 = 300. Odd sizes round down through integer division.
            int x = parentControl.Location.X + parentControl.Width / 2 - childControl.Width / 2;
            int y = parentControl.Location.Y + parentControl.Height / 2 - childControl.Height / 2;

            return new System.Drawing.Point(x, y);
        }


        //---------------------------------------------------------------------
        // PRIVATE FIELDS
        //---------------------------------------------------------------------

        private System.Windows.Forms.Timer _timerForSetOpacity;
        /// <summary>
        /// The point the dialog is pinned to before Shown, and the last known position after it.
        /// </summary>
        private System.Drawing.Point _fixedLocation;
        /// <summary>
        /// True only from setInitialLocation finding a form until the Shown event.
        /// </summary>
        private bool _onlyFixedLocation;
    }
}
