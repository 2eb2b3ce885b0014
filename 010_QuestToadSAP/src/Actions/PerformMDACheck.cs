/*
 * Decides whether monitoring-table features may run on the current connection, and returns true
 * only when every check passes. It rejects non-Sybase connections and servers older than 12.5.0.
 * On one borrowed database connection it then checks, in order, that the monTables object exists
 * in master, that the user's roles include mon_role, and that each listed monitoring option runs
 * at or above a minimum value. CheckOption appends an sp_configure statement for each option that
 * falls short. When monitoring is off or such statements exist, the user may send the script to a
 * new editor. Every failure shows an error dialog and returns false.
 */
using System;
using System.Linq;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using System.Drawing;
using Quest.Toad.Editor;
using System.Data;
using Quest.Toad.UI;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Actions
{
    public static class PerformMDACheck
    {
        public static bool CheckMDAConfiguration()
        {
            //Check connection
            if (Global.CurrentConnection == null || !(Global.CurrentConnection.Provider is SybaseProvider))
            {
                // A null current connection also ends here, before the cast to SybaseConnection
                // below.
                ConfirmationForm.Show(ConfirmationButtons.Ok, SystemIcons.Error, Global.GetString("Invalid Connection"), Global.GetString("This operation is only available on Sybase ASE connections."));
                return false;
            }

            if (Global.CurrentConnection.Version < new DatabaseVersion(12, 5, 0))
            {
                ConfirmationForm.Show(ConfirmationButtons.Ok, SystemIcons.Error, Global.GetString("MDA tables not supported"), Global.GetString("This operation is only available on Sybase ASE version 12.5.0.3 and above."));
                return false;
            }

            //Build SQL string
            StringBuilder sb = new StringBuilder();

            bool mdaInstalled = false;
            bool roleMember = false;
            bool enableMon = false;

            SybaseConnection connection = (SybaseConnection)Global.CurrentConnection;
            // The handle from Db() is handed back with Release in the finally block, so it is
            // returned even when a query throws.
            IDbConnection conn = connection.Db();

            try
            {
                IDbCommand command = conn.CreateCommand();

                command.CommandText = "select name from master..sysobjects where name = 'monTables'";
                IDataReader myReader = command.ExecuteReader();

                // Any returned row means the monTables object exists; the row's content is not
                // read.
                while (myReader.Read())
                {
                    mdaInstalled = true;
                }
                myReader.Close();

                // Each later query runs only if the previous check passed, so a failed check
                // leaves the later flags false.
                if (mdaInstalled)
                {
                    // show_role() returns the session's active roles as a single string, which is
                    // searched for the substring mon_role; a NULL result leaves roleMember false.
                    command.CommandText = "select show_role()";
                    myReader = command.ExecuteReader();

                    while (myReader.Read())
                    {
                        if (!myReader.IsDBNull(0))
                        {
                            string roles = myReader.GetString(0);
                            if (roles.Contains("mon_role"))
                            {
                                roleMember = true;
                            }
                        }
                    }
                    myReader.Close();

                    if (roleMember)
                    {
                        // Lists every option whose parent is the Monitoring configuration group,
                        // with its configured value from sysconfigures and its running value from
                        // syscurconfigs. Status bit 4 marks a static option and bit 8 a dynamic
                        // one.
                        command.CommandText = "SELECT name, c.value ConfigValue, cc.value RunValue, unit unit, convert(bit, c.status & 4) static, convert(bit, c.status & 8) dynamic FROM master..sysconfigures c, master..syscurconfigs cc WHERE c.config = cc.config AND parent = (SELECT config FROM master..sysconfigures WHERE name = 'Monitoring')";
                        myReader = command.ExecuteReader();

                        while (myReader.Read())
                        {
                            string optionName = myReader.GetString(0);
                            // The running value in column 2 is what gets compared, and column 4
                            // carries the static flag that is passed on as requiresRestart.
                            int runValue = myReader.GetInt32(2);
                            bool isStatic = myReader.GetBoolean(4);

                            // Options not named here are ignored. On/off switches must run at 1 or
                            // more; message counts and the SQL text size must reach 1024.
                            switch (optionName)
                            {
                                case "max SQL text monitored":
                                    CheckOption("max SQL text monitored", isStatic, runValue, 1024, sb);
                                    break;

                                case "enable monitoring":
                                    // enableMon is tracked apart from the script, so a server with
                                    // no such row still counts as not enabled and gets the prompt
                                    // below.
                                    enableMon = runValue == 1;
                                    CheckOption("enable monitoring", isStatic, runValue, 1, sb);
                                    break;

                                case "sql text pipe active":
                                    CheckOption("sql text pipe active", isStatic, runValue, 1, sb);
                                    break;

                                case "sql text pipe max messages":
                                    CheckOption("sql text pipe max messages", isStatic, runValue, 1024, sb);
                                    break;

                                case "plan text pipe active":
                                    CheckOption("plan text pipe active", isStatic, runValue, 1, sb);
                                    break;

                                case "plan text pipe max messages":
                                    CheckOption("plan text pipe max messages", isStatic, runValue, 1024, sb);
                                    break;

                                case "statement pipe active":
                                    CheckOption("statement pipe active", isStatic, runValue, 1, sb);
                                    break;

                                case "statement pipe max messages":
                                    CheckOption("statement pipe max messages", isStatic, runValue, 1024, sb);
                                    break;

                                case "errorlog pipe active":
                                    CheckOption("errorlog pipe active", isStatic, runValue, 1, sb);
                                    break;

                                case "errorlog pipe max messages":
                                    CheckOption("errorlog pipe max messages", isStatic, runValue, 1024, sb);
                                    break;

                                case "deadlock pipe active":
                                    CheckOption("deadlock pipe active", isStatic, runValue, 1, sb);
                                    break;

                                case "deadlock pipe max messages":
                                    CheckOption("deadlock pipe max messages", isStatic, runValue, 1024, sb);
                                    break;

                                case "wait event timing":
                                    CheckOption("wait event timing", isStatic, runValue, 1, sb);
                                    break;

                                case "process wait events":
                                    CheckOption("process wait events", isStatic, runValue, 1, sb);
                                    break;

                                case "object lockwait timing":
                                    CheckOption("object lockwait timing", isStatic, runValue, 1, sb);
                                    break;

                                case "SQL batch capture":
                                    CheckOption("SQL batch capture", isStatic, runValue, 1, sb);
                                    break;

                                case "statement statistics active":
                                    CheckOption("statement statistics active", isStatic, runValue, 1, sb);
                                    break;

                                case "per object statistics active":
                                    CheckOption("per object statistics active", isStatic, runValue, 1, sb);
                                    break;
                            }
                        }
                        myReader.Close();
                    }
                }
            }
            finally
            {
                connection.Release(conn);
            }

            //If the MDA tables aren't installed, give the user a confirmation that they cant use SBM
            if (!mdaInstalled)
            {
                ConfirmationForm.Show(ConfirmationButtons.Ok, SystemIcons.Error, Global.GetString("MDA tables not installed"), Global.GetString("This operation requires the use of MDA tables which do not appear to be installed.  Please ask the system administrator to install."));
                return false;
            }

            //If we arent a mon_role member, give the user a confirmation that they cant use SBM
            if (!roleMember)
            {
                ConfirmationForm.Show(ConfirmationButtons.Ok, SystemIcons.Error, Global.GetString("Role permission required"), Global.GetString("This operation requires that you are a member of the \"mon_role\" role."));
                return false;
            }

            //Offer to generate a configuration script if monitoring is off or not configured as recommended
            if (!enableMon || !string.IsNullOrEmpty(sb.ToString()))
            {
                if (ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, Global.GetString("MDA table configuration needed"), Global.GetString("MDA monitoring is either not enabled or not configured with the recommended values.  Would you like to Toad to generate a script and send it to the editor?")).Equals(System.Windows.Forms.DialogResult.Yes))
                {
                    //Send string to editor
                    EditorForm editForm = new EditorForm();

                    editForm.ReceiveSql(sb.ToString());
                    // The editor is bound to the current connection so the script can be run
                    // there.
                    editForm.Connection = Global.CurrentConnection;
                    Global.MainForm.AddDocument(editForm);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds an sp_configure statement only when currentValue is below requiredValue, so higher
        /// settings are kept. For example, a run value of 256 for 'max SQL text monitored' against
        /// 1024 appends "sp_configure 'max SQL text monitored', 1024" and then the batch terminator
        /// on its own line. When the option is static, a restart warning comment comes first.
        /// </summary>
        private static void CheckOption(string name, bool requiresRestart, int currentValue, int requiredValue, StringBuilder sb)
        {
            if (currentValue < requiredValue)
            {
                if (requiresRestart)
                {
                    sb.AppendLine(Global.GetString("--This option is static and requires a server restart in order to take effect."));
                }
                sb.AppendFormat("sp_configure '{0}', {1}\n{2}\n", name, requiredValue, Global.CurrentConnection.BatchTerminator);
            }
        }
    }
}
