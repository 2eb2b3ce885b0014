// Stand-in for DevExpress XtraWizard (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;

namespace DevExpress.XtraWizard
{
    /// <summary>Designer code brackets the wizard's set-up with BeginInit/EndInit (the hub client's publishing wizard).</summary>
    public partial class WizardControl : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// The command buttons keep to the bottom row also while hidden (Mono does not move hidden anchored controls,
        /// and the publishing wizard places its own Apply and Reset buttons where Next and Cancel are).
        /// </summary>
        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = 8;
            foreach (var b in new[] { btnPrev, btnNext, btnFinish, btnCancel }) { b.SetBounds(x, Height - 32, 80, 24); x += 88; }
            btnBack.SetBounds(8, Height - 32, 80, 24);
        }
    }
}
