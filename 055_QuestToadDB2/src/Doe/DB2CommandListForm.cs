using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Base of the small dialogs that list the chosen objects (one line each) above a Close button
    /// and one action button; the action runs on the connection, DB2 commands through the
    /// connection's command processing.
    /// </summary>
    public abstract class DB2CommandListForm : Form
    {
        /// <summary>The list of the chosen objects.</summary>
        protected readonly ListBox itemList = new ListBox { Dock = DockStyle.Fill };

        /// <summary>The bottom row: Close, the action button, then what a dialog adds.</summary>
        protected readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };

        protected DB2CommandListForm(string title, string actionText, int actionWidth)
        {
            Text = Global.GetString(title);
            Size = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            Button close = new Button { Text = Global.GetString("Close"), DialogResult = DialogResult.Cancel };
            Button action = new Button { Text = Global.GetString(actionText), Width = actionWidth };
            action.Click += (s, e) => RunAction();
            close.Click += (s, e) => Close();
            buttons.Controls.Add(close);
            buttons.Controls.Add(action);
            Controls.Add(itemList);
            Controls.Add(buttons);
            CancelButton = close;
        }

        /// <summary>The connection the action runs on.</summary>
        public IConnection Connection { get; set; }

        /// <summary>Shows one line per item in the list (none when items is null).</summary>
        protected void ListItems<T>(IEnumerable<T> items, Func<T, string> line)
        {
            itemList.Items.Clear();
            if (items != null)
                foreach (T item in items)
                    itemList.Items.Add(line(item));
        }

        /// <summary>What the action button does.</summary>
        protected abstract void RunAction();

        /// <summary>
        /// Runs each command and shows what the subsystem answered (a failed command: its error),
        /// then closes the dialog; first calls afterRun, when given.
        /// </summary>
        protected void RunCommands(IEnumerable<string> commands, Action afterRun)
        {
            StringBuilder answers = new StringBuilder();
            foreach (string command in commands)
            {
                try
                {
                    foreach (string line in Run(Connection, command))
                        answers.AppendLine(line);
                }
                catch (Exception ex)
                {
                    answers.AppendLine(command + ": " + ex.Message);
                }
            }
            if (afterRun != null)
                afterRun();
            MessageBox.Show(this, answers.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        /// <summary>Runs a DB2 command through the connection's command processing; the lines of its answer.</summary>
        internal static IEnumerable<string> Run(IConnection connection, string command)
        {
            List<string> lines = new List<string>();
            System.Data.IDbConnection db = connection.Db();
            try
            {
                SpecialExecuteContext context = new SpecialExecuteContext((Quest.Toad.Db.Connection)connection);
                context.DbConnection = db;
                context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Discrete;
                context.AllowProcessing = true;
                foreach (IParserChunk chunk in ((DB2ToadConnection)connection).Parser.Chunks(command))
                {
                    context.Chunk = ParserShell.ToChunk(chunk);
                    context.SetSql(chunk.Text);
                    ((Quest.Toad.Db.Connection)connection).SpecialExecute(context);
                    List<FastTable> tables = context.Result as List<FastTable>;
                    FastTable table = tables != null && tables.Count > 0 ? tables[0] : context.Result as FastTable;
                    if (table != null)
                        foreach (FastRow row in table.Rows)
                            lines.Add(string.Join(" ", Array.ConvertAll(row.ItemArray, v => Convert.ToString(v))).Trim());
                    break;
                }
            }
            finally
            {
                connection.Release(db);
            }
            return lines;
        }
    }
}
