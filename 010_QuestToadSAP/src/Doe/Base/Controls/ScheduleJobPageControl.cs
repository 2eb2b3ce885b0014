/*
 * Wraps a schedule-job page around an inner control that is built in code rather than by the
 * designer. It relays the inner control's SpecifyScheduleEvent to its own subscribers, passes Trl
 * down, and reads IsExecuteImmediately live from the inner control. Its caption comes from
 * Global.GetString.
 */
#region Using Directives

using System;

using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

#endregion 

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class ScheduleJobPageControl : DoePageControl
    {
        private ScheduleJobPageInternalControl scheduleJobPageInternalControl;

        private ITrl trl;

        private System.ComponentModel.IContainer components;


        #region Event handler

        public event System.EventHandler SpecifyScheduleEvent;

        #endregion

        #region Constructor

        public ScheduleJobPageControl()
        {
            InitializeComponent();

            // This call must follow InitializeComponent, and it must run before Trl or
            // IsExecuteImmediately is used, because both depend on the inner control.
            InitializeComponentOwn();

            this.Text = Global.GetString("Schedule Job");
        }
        #endregion
        #region Private Function

        private void InitializeComponentOwn()
        {
            this.scheduleJobPageInternalControl = new Quest.Toad.SAP.Doe.Base.Controls.ScheduleJobPageInternalControl();
            this.scheduleJobPageInternalControl.Name = "scheduleJobPageInternalControl";
            this.scheduleJobPageInternalControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Any schedule request raised by the inner control is relayed outward through
            // SpecifyScheduling.
            this.scheduleJobPageInternalControl.SpecifyScheduleEvent += new System.EventHandler(this.SpecifyScheduling);


            this.Controls.Add(this.scheduleJobPageInternalControl);
        }

        private void SpecifyScheduling(object sender, System.EventArgs e)
        {
            // With no subscribers the request is dropped. The original sender is passed on, so
            // listeners see the inner control as the sender, not this page.
            if (SpecifyScheduleEvent != null)
            {
                this.SpecifyScheduleEvent(sender, e);
            }

        }




        #endregion 

        #region Public Properties

        public ITrl Trl
        {
            set
            {
                this.trl = value;
                // The value is read back through the getter, so the inner control receives exactly
                // what was just stored.
                this.scheduleJobPageInternalControl.Trl = this.Trl;
            }
            get
            {
                return this.trl;
            }
        }

        public bool IsExecuteImmediately
        {
            get
            {
                return this.scheduleJobPageInternalControl.IsExecuteImmediately;
            }

        }
        #endregion 

        #region Component Designer generated code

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
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
