// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.Util.CloudDBScriptUtilities
{
    /// <summary>Checks of the connections a file to publish uses.</summary>
    public static class SqlCheck
    {
        /// <summary>Tells the user which connections of the object cannot be published.</summary>
        public static void GenerateNotEligibleConnectionsMessage(string objectKind, Dictionary<string, List<string>> ineligible)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Global.GetString("The {0} uses connections that cannot be published:", objectKind));
            foreach (KeyValuePair<string, List<string>> pair in ineligible)
                sb.AppendLine(pair.Key + ": " + string.Join(", ", pair.Value.ToArray()));
            if (!Global.BatchMode)
                ConfirmationForm.Show(ConfirmationButtons.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, sb.ToString());
        }
    }
}
