/*
 * Logs the template info and the node's quoted schema and object names when constructed.
 * GetScriptTemplate returns an empty string, and DatabaseObject is settable only inside the class.
 */
using System.Diagnostics;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Base;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    internal sealed class TemplateZosUtil
    {
        public TemplateZosUtil(TemplateInfo info, ICNSNode node, string templateName)
        {
            Trace.TraceInformation(string.Format("z/OS template {0}, node name {1}.{2}", info, node.ParentSchema.NameQuoted, node.NameQuoted));
        }

        public string GetScriptTemplate()
        {
            return string.Empty;
        }

        public ICNSNode DatabaseObject { get; private set; }
    }
}
