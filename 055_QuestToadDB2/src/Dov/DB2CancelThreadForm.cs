using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Confirms and cancels z/OS threads: each thread node (THREAD/schema/token/luwid) is cancelled
    /// with -CANCEL THREAD(token), or with -CANCEL DDF THREAD(luwid) when it has no token.
    /// </summary>
    public class DB2CancelThreadForm : Form
    {
        private readonly ListBox threadList = new ListBox { Dock = DockStyle.Fill };
        private TrlCollection trlList;

        public DB2CancelThreadForm()
        {
            Text = Global.GetString("Cancel Threads");
            Size = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            Label question = new Label { Dock = DockStyle.Top, Height = 24, Text = Global.GetString("Cancel these threads?") };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = Global.GetString("Close"), DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = Global.GetString("Cancel Threads") , Width = 110 };
            ok.Click += (s, e) => CancelThreads();
            cancel.Click += (s, e) => Close();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(threadList);
            Controls.Add(question);
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>The connection the threads run on.</summary>
        public IConnection Connection { get; set; }

        /// <summary>The thread nodes to cancel.</summary>
        public TrlCollection TrlList
        {
            get { return trlList; }
            set
            {
                trlList = value;
                threadList.Items.Clear();
                if (value != null)
                    foreach (ITrl trl in value)
                        threadList.Items.Add(CommandFor(trl));
            }
        }

        /// <summary>The cancel command of a thread node.</summary>
        private static string CommandFor(ITrl trl)
        {
            string[] parts = trl.Location.TrimEnd('/').Split('/');
            string luwid = parts.Length > 0 ? TrlParser.Decode(parts[parts.Length - 1]) : string.Empty;
            string token = parts.Length > 1 ? TrlParser.Decode(parts[parts.Length - 2]) : string.Empty;
            if (!string.IsNullOrEmpty(token.Trim('0')))
                return "-CANCEL THREAD(" + token.Trim() + ")";
            return "-CANCEL DDF THREAD(" + luwid.Trim() + ")";
        }

        /// <summary>Runs the cancel command of each thread and reports what the subsystem answered.</summary>
        private void CancelThreads()
        {
            if (trlList == null || Connection == null)
                return;
            StringBuilder answers = new StringBuilder();
            foreach (ITrl trl in trlList)
            {
                string command = CommandFor(trl);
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
