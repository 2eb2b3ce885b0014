// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxQExplain3
{
    /// <summary>
    /// The explain plan display (an ActiveX control in the host): shows the plan XML it is given as text.
    /// </summary>
    public partial class AxExplainPlanDisplayX : TextBox, ISupportInitialize
    {
        private string xml;

        public AxExplainPlanDisplayX()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
        }

        public string XML
        {
            get { return xml; }
            set
            {
                xml = value;
                Text = value ?? "";
            }
        }

        public string ColumnsXML { get; set; }
        public string PlainLanguageXML { get; set; }
        public string UserPreferences { get; set; }
        public bool MSGraphic { get; set; }
        public bool Graphic { get; set; }
        public bool PlainLanguage { get; set; }

        /// <summary>Designer code brackets the control's set-up with BeginInit/EndInit; nothing is deferred here.</summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
