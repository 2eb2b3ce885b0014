using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.TablespaceZOS
{
    /// <summary>
    /// The z/OS tablespace editor, also opened by the auxiliary table wizard to write the LOB
    /// tablespace's script: the node the tablespace goes in, its default schema and connection.
    /// </summary>
    public class zosTablespaceEditorForm : DB2BaseDoeForm
    {
        public zosTablespaceEditorForm(ITrl trl, string defaultSchema, IConnection connection)
        {
            ContextTrl = trl;
            DefaultSchema = defaultSchema;
            EditorConnection = connection;
        }

        public ITrl ContextTrl { get; set; }

        public string DefaultSchema { get; private set; }

        public IConnection EditorConnection { get; private set; }

        /// <summary>Caption of the OK button (the wizard shows "Return Script").</summary>
        public string OKButtonText { get; set; }

        /// <summary>The script the editor made when it was closed with OK.</summary>
        public ScriptInfo LastScriptInfo { get; protected set; }

        /// <summary>Name of the tablespace entered.</summary>
        public string TSName { get; set; }

        /// <summary>Called when the wizard that opened the editor is closed.</summary>
        public virtual void AuxWizardClosed()
        {
            LastScriptInfo = null;
        }
    }
}
