using System.Text;
using Quest.WorkflowUI.Gui;
using Quest.Toad.Loading;

namespace Quest.WorkflowImplementation
{
    public class ToadPluginImplementation
    {

        /// <summary>
        /// Vrati popisku pluginu (při loadingu aplikace)
        /// </summary>
        public string Description
        {
            // The text is passed through the global string lookup so it can be localized.
            get { return Toad.Util.Global.GetString("Plugin implementation"); }
        }

        /// <summary>
        /// Metoda, která je provedena při loadingu aplikace
        /// </summary>
        public void PerformStep()
        {

        }

        /// <summary>
        /// Priorita této inicializace
        /// </summary>
        public InitPriority Priority
        {
            // This matches the Medium priority used by the initialization step in
            // ImplementationInit.
            get { return InitPriority.Medium; }
        }

        

    }//end of class ToadPluginImplementation
}
