// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        private bool alwaysDisableTempTablesButton;

        /// <summary>
        /// Keeps the "Use temporary tables" check box disabled for good (set when the data can only
        /// be preserved through temporary tables).
        /// </summary>
        public bool AlwaysDisableTempTablesButton
        {
            get { return alwaysDisableTempTablesButton; }
            set
            {
                alwaysDisableTempTablesButton = value;
                if (value) EnableUseTempTablesButton = false;
            }
        }

        /// <summary>The editor works on no named object (a utility such as a flush or rebind).</summary>
        public bool IsDatabaseObjectNameEmpty { get; set; }

        /// <summary>Whether the SQL page's script buttons are enabled.</summary>
        protected bool ScriptButtonsEnabled { get; private set; } = true;

        /// <summary>Enables or disables the SQL page's script buttons.</summary>
        protected void EnableScriptButtons(bool enable)
        {
            ScriptButtonsEnabled = enable;
        }

        /// <summary>The script the form runs, while it runs.</summary>
        protected ScriptInfo ExecutionScriptInfo { get; set; }

        /// <summary>The list of the form's pages (the tab strip).</summary>
        protected Control SelectPageList { get { return _tabs; } }

        /// <summary>Makes a page and adds it to the form's pages.</summary>
        protected T CreateAndAddPage<T>(bool showLabel, string pageName, string description) where T : DoePageControl, new()
        {
            T page = new T();
            page.ShowLabel = showLabel;
            page.PageName = pageName;
            page.Description = description;
            Pages.Add(page);
            return page;
        }

        /// <summary>Reports an error a statement of the form's script raised.</summary>
        protected virtual void FormExecuteExceptionHandler(Exception ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Called after the form's script ran without error, with the statements' results.</summary>
        protected virtual void ScriptSuccessfull(ScriptEngine engine, List<CommandResult> results)
        {
            ScriptSuccessfull(engine);
        }

        /// <summary>Collects a result of the script the form runs in the background.</summary>
        protected virtual void BackgroundCommandExecuted(object sender, ScriptEngineEventArgs e)
        {
            if (ExecutionResults == null) ExecutionResults = new CommandResultCollection();
            ExecutionResults.Add(e.Result);
        }

        /// <summary>
        /// Checks the object out of version control before the editor changes it; true when the
        /// editor may go on (no version control is set up here, so always).
        /// </summary>
        protected static bool CheckOut(ITrl trl, BaseDoeForm form)
        {
            return true;
        }
    }
}
