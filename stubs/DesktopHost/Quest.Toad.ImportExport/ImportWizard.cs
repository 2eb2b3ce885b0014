// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ImportExport
{
    /// <summary>The desktop program's Import Wizard (its import engine is not here).</summary>
    public static class ImportWizard
    {
        /// <summary>Opens the wizard to make or edit a template; returns the saved template file, or null when cancelled.</summary>
        public static string ImportForAutomation(string templateFile, object owner)
        {
            return null;
        }

        /// <summary>The template with its queries kept inside it (templates here already hold them).</summary>
        public static string EmbedQueryInTemplate(string templateXml)
        {
            return templateXml;
        }

        /// <summary>Runs an import template over the connection; returns the rows imported.</summary>
        public static int RunTemplate(string templateXml, Quest.Toad.Db.Connection connection)
        {
            throw new NotSupportedException("The Import Wizard engine of the desktop program is not available.");
        }
    }
}
