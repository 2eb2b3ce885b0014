/*
 * Selection control for display restrictions, built on a two-list chooser whose available side is
 * meant to hold a fixed set of restriction codes. The constructor sets the captions of both lists
 * and fills a private list with those codes. SetAvailableRestrictions then passes that list to the
 * base control. InitializeComponent applies the localized resources and empty help settings to the
 * inherited buttons, labels and lists.
 */
using System.Collections;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Commands.Display
{
    public class RestrictControl : Doe.SelectObjects
    {
        /// <summary>
        /// Filled once in the constructor; the base control only receives it when
        /// SetAvailableRestrictions is called.
        /// </summary>
        private readonly ArrayList m_availableRestrictions = new ArrayList();
        private ArrayList m_selectedRestrictions = new ArrayList();

        public RestrictControl()
        {
            // text defaults
            TextAvailable = "Available Restrictions";
            TextSelected = "Selected Restrictions";

            // avaialble restrictions not translated
            m_availableRestrictions.AddRange(new object[]
                                                 {
                                                     "ACHKP",
                                                     "CHKP",
                                                     "COPY",
                                                     "GRECP",
                                                     "LPL",
                                                     "RBDP",
                                                     "RECP",
                                                     "REORP",
                                                     "RO",
                                                     "STOP",
                                                     "UT",
                                                     "UTRO",
                                                     "UTRW",
                                                     "UTUT",
                                                     "UT*",
                                                     "WEPR"
                                                 });
        }

        /// <summary>
        /// The constructor does not make this call itself, so the available side gets these codes
        /// only after a caller invokes this method.
        /// </summary>
        public void SetAvailableRestrictions()
        {
            ListAvailable = m_availableRestrictions;
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (RestrictControl));
            ((System.ComponentModel.ISupportInitialize) (listSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (listAvailable)).BeginInit();
            SuspendLayout();
            // 
            // buttonDeselectAll
            // 
            helpTopicProvider.SetHelpFile(buttonDeselectAll, "");
            helpTopicProvider.SetHelpTopic(buttonDeselectAll, "");
            resources.ApplyResources(buttonDeselectAll, "buttonDeselectAll");
            // 
            // buttonDeselect
            // 
            helpTopicProvider.SetHelpFile(buttonDeselect, "");
            helpTopicProvider.SetHelpTopic(buttonDeselect, "");
            resources.ApplyResources(buttonDeselect, "buttonDeselect");
            // 
            // buttonSelectAll
            // 
            helpTopicProvider.SetHelpFile(buttonSelectAll, "");
            helpTopicProvider.SetHelpTopic(buttonSelectAll, "");
            resources.ApplyResources(buttonSelectAll, "buttonSelectAll");
            // 
            // buttonSelect
            // 
            helpTopicProvider.SetHelpFile(buttonSelect, "");
            helpTopicProvider.SetHelpTopic(buttonSelect, "");
            resources.ApplyResources(buttonSelect, "buttonSelect");
            // 
            // LabelSelected
            // 
            helpTopicProvider.SetHelpFile(LabelSelected, "");
            helpTopicProvider.SetHelpTopic(LabelSelected, "");
            resources.ApplyResources(LabelSelected, "LabelSelected");
            // 
            // LabelAvailable
            // 
            helpTopicProvider.SetHelpFile(LabelAvailable, "");
            helpTopicProvider.SetHelpTopic(LabelAvailable, "");
            resources.ApplyResources(LabelAvailable, "LabelAvailable");
            // 
            // listSelected
            // 
            helpTopicProvider.SetHelpFile(listSelected, "");
            helpTopicProvider.SetHelpTopic(listSelected, "");
            resources.ApplyResources(listSelected, "listSelected");
            // 
            // listAvailable
            // 
            helpTopicProvider.SetHelpFile(listAvailable, "");
            helpTopicProvider.SetHelpTopic(listAvailable, "");
            resources.ApplyResources(listAvailable, "listAvailable");
            // 
            // RestrictControl
            // 
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "RestrictControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize) (listSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (listAvailable)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
