/*
 * Exception whose message depends on whether a template name was supplied: with none it reports
 * that the template repository is missing on the server, and with one it reports that this
 * template was not identified there.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    public class DatasetsRepositoryNotInstalled : Exception
    {
        private readonly string template;
        public DatasetsRepositoryNotInstalled(string template)
        {
            this.template = template;
        }

        public DatasetsRepositoryNotInstalled()
        {

        }
        public override string Message
        {
            get
            {
                // A null or empty template both choose the repository-missing text, and the
                // parameterless constructor leaves the template null, so an exception built that
                // way always gives this message.
                if(string.IsNullOrEmpty(this.template))
                {
                    return String.Format("Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.");
                }
                else
                {
                    return String.Format("Template '{0}' was not identified on the server. Please update your templates.", template);
                }
            }
        }

    }
}
