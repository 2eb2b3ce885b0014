/*
 * A digital gauge with a caption that also carries a string ID, which the setter refuses to leave
 * null or empty once it is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Dashboard;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats
{
    public class DigitalGaugeWithCaptionAndIDControl : DigitalGaugeWithCaptionControl
    {

        /// <summary>
        /// Stays null until the ID setter is first used.
        /// </summary>
        string id = null;

        private System.ComponentModel.IContainer components = null;

        public DigitalGaugeWithCaptionAndIDControl()
        {
            InitializeComponent();
        }

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                // Both null and "" raise a plain Exception, and the stored ID keeps its previous
                // value.
                if (String.IsNullOrEmpty(value))
                {
                    throw new Exception("ID is null");
                }

                id = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
