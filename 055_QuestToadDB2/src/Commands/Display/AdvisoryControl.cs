/*
 * A two-list selection control, built on SelectObjects, for choosing advisory limits. The
 * constructor sets both list captions and fills a private list with four limit entries.
 * SetAvailableLimits then passes that list to the base class's available list, so a caller must
 * invoke it before the entries appear.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Commands.Display
{
    public class AdvisoryControl : SelectObjects
    {

        private readonly ArrayList m_availableRestrictions = new ArrayList();
        private ArrayList m_selectedRestrictions = new ArrayList();

        public AdvisoryControl()
        {
            TextAvailable = "Available Advisory Limits";
            TextSelected = "Selected Advisory Limits";

            // The entries are only stored here; nothing reaches the visible list until
            // SetAvailableLimits runs.
            m_availableRestrictions.AddRange(new object[]
                                             {
                                                 "ICOPY"
                                                 , "AUXW"
                                                 , "ARBDP"
                                                 , "AREO*"
                                             });
        }

        public void SetAvailableLimits()
        {
            ListAvailable = m_availableRestrictions;
        }


        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(listSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(listAvailable)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDeselectAll
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonDeselectAll, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDeselectAll, "");
            this.buttonDeselectAll.Location = new System.Drawing.Point(260, 111);
            // 
            // buttonDeselect
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonDeselect, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDeselect, "");
            this.buttonDeselect.Location = new System.Drawing.Point(260, 87);
            // 
            // buttonSelectAll
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonSelectAll, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSelectAll, "");
            this.buttonSelectAll.Location = new System.Drawing.Point(260, 57);
            // 
            // buttonSelect
            // 
            this.helpTopicProvider.SetHelpFile(this.buttonSelect, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSelect, "");
            this.buttonSelect.Location = new System.Drawing.Point(260, 33);
            // 
            // LabelSelected
            // 
            this.helpTopicProvider.SetHelpFile(this.LabelSelected, "");
            this.helpTopicProvider.SetHelpTopic(this.LabelSelected, "");
            this.LabelSelected.Location = new System.Drawing.Point(304, -1);
            // 
            // LabelAvailable
            // 
            this.helpTopicProvider.SetHelpFile(this.LabelAvailable, "");
            this.helpTopicProvider.SetHelpTopic(this.LabelAvailable, "");
            this.LabelAvailable.Location = new System.Drawing.Point(15, -1);
            // 
            // listSelected
            // 
            this.helpTopicProvider.SetHelpFile(this.listSelected, "");
            this.helpTopicProvider.SetHelpTopic(this.listSelected, "");
            this.listSelected.Location = new System.Drawing.Point(306, 16);
            // 
            // listAvailable
            // 
            this.helpTopicProvider.SetHelpFile(this.listAvailable, "");
            this.helpTopicProvider.SetHelpTopic(this.listAvailable, "");
            this.listAvailable.Location = new System.Drawing.Point(17, 16);
            // 
            // AdvisoryControl
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "RestrictControl";
            this.Size = new System.Drawing.Size(560, 216);
            ((System.ComponentModel.ISupportInitialize)(listSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listAvailable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }

}
