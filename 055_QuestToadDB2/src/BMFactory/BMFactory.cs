/*
 * Sends SQL from the active editor to an external COM application as a scalability-test workload.
 * LaunchBenchmarkFactory takes the editor's selected text, or its whole text when nothing is
 * selected, and passes it to GenerateStatementXML. That method parses the text on a temporary
 * connection and wraps each SELECT chunk in an Sql element. The launcher then creates the COM
 * object late-bound from its ProgID and embeds those elements in a Workload command XML built from
 * the current connection's database and user name. It flattens the XML to one line and invokes
 * SubmitSQLScalabilityTest with it. Empty input, parse errors, a missing registration and a failed
 * invocation are each reported through message boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Menus;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.Plugins;
using Quest.Toad.Util;
using System.Drawing;
using System.Reflection;

namespace Quest.Toad.DB2.BMFactory
{
    /// <summary>
    /// This class implements the BMFactory object
    /// </summary>
    public sealed class BMFactory
    {
        /// <summary>
        /// Takes no arguments: all input comes from Global state, meaning the active document and
        /// the current connection. If the active document is not an EditorForm, the statement
        /// checks are skipped and statementXML stays empty, so the workload is still built and
        /// submitted with an empty Sqls element.
        /// </summary>
        static public void LaunchBenchmarkFactory()
        {
            string sqlStatement = string.Empty;
            string statementXML = string.Empty;

            if(Global.MainForm.ActiveDocument is EditorForm)
            {
                EditorForm form = Global.MainForm.ActiveDocument as EditorForm;
                if(form != null)
                {
                    //Check to see if there are any selected text
                    if(form.EditorSelectedText!=string.Empty)
                        sqlStatement = form.EditorSelectedText;
                    else
                        sqlStatement = form.EditorText;

                    //If no statement found, then alert the user and return
                    if (string.IsNullOrEmpty(sqlStatement))
                    {
                        // Reached when both the selection and the whole editor text are empty;
                        // whitespace-only text passes this check and goes on to the parser.
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, 
                                                string.Format(Global.GetString("Quest {0} LUW"),
                                                Global.ApplicationTitle), 
                                                Global.GetString("You must enter a valid SQL statement in order to perform SQL scalability testing."));
                        return;
                    }

                    //Generate Command XML from passed in SQL Statement
                    statementXML = GenerateStatementXML(sqlStatement);

                    //If no statement generated, then alert the user and return
                    if (string.IsNullOrEmpty(statementXML))
                    {
                        // An empty result means the parser found no SELECT chunk, or it failed and
                        // has already shown its own error, in which case the user sees both
                        // messages.
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation,
                                                string.Format(Global.GetString("Quest {0} LUW"),
                                                Global.ApplicationTitle),
                                                Global.GetString("No valid SQL statement found.  At least one valid SELECT statement must be entered in order to peform SQL scalability testing."));
                        return;
                    }



                }
            }

            // NOTE: This code is a late-bound version. It doesn't yet exist an early-bound version
            //Create and obtain a reference to the BF4 object
            Type BFType = Type.GetTypeFromProgID("BFactory4.Application");

            // Type.GetTypeFromProgID returns null when the ProgID is not registered on this
            // machine, which leads to the not-installed message in the else branch.
            if (BFType != null)
            {
                object BF = Activator.CreateInstance(BFType);

                if (BF != null)
                {

                    // Notice keyed by Confirmations.BFQuestLaunch that offers a "don't show again"
                    // option; it is shown before the workload is built and sent.
                    ConfirmationForm.Show(Confirmations.BFQuestLaunch, ConfirmationButtons.OK,
                             Global.ApplicationTitle,
                             Global.GetString("Launching Quest Benchmark Factory SQL Scalability Test"),
                             Global.GetString("Don't show this message again"));

                    //Set up variables for the call
                    string sConnect = string.Format("\"{0}\"", Global.CurrentConnection.ConnectOptions.Database);
                    // sConnect carries its own double quotes because the Server attribute in the
                    // template below has none, while User="{1}" is quoted in the template. The
                    // user name fills both the User attribute and the User CDATA element.
                    string user = Global.CurrentConnection.ConnectOptions.UserName;

                    // Context and Mode are left empty. statementXML is inserted as-is between the
                    // Sqls tags, so it must already be a run of Sql elements as
                    // GenerateStatementXML produces.
                    string bf = string.Format("<Command Name=\"Workload\" Type=\"UDB\">\r\n"
                                                + "<WorkloadItem>\r\n"
                                                + "<Connection Server={0} User=\"{1}\" Mode=\"\"/>\r\n"
                                                + "<Context><![CDATA[]]></Context>\r\n"
                                                + "<User><![CDATA[{2}]]></User>\r\n"
                                                + "<Binds />\r\n"
                                                + "<Sqls>\r\n"
                                                + "{3}\r\n"
                                                + "</Sqls>\r\n"
                                                + "</WorkloadItem>\r\n"
                                                + "</Command>",
                                                sConnect,
                                                user,
                                                user,
                                                statementXML
                            );

                    // Each CR and each LF becomes a space, which flattens the whole command to one
                    // line, including line breaks inside the SQL in CDATA: "SELECT *\r\nFROM T"
                    // becomes "SELECT *  FROM T" with two spaces.
                    bf = bf.Replace('\r', ' ');
                    bf = bf.Replace('\n', ' ');

                    //Execute the procedure by "invoking" the CreateNewSQLScalabilityTest
                    object[] param = { bf };

                    try
                    {

                        // Late-bound call through reflection on the COM object with the single
                        // string argument; any exception is caught below and shown with its
                        // message, inner exception and stack trace.
                        BF.GetType().InvokeMember("SubmitSQLScalabilityTest", BindingFlags.InvokeMethod, default(Binder), BF, param);
                    }
                    catch (Exception e)
                    {
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                             string.Format(Global.GetString("Quest {0} LUW"), Global.ApplicationTitle),
                             Global.GetString("{0}{1}{2}{1}Stack Trace:{1}{3}", e.Message, Environment.NewLine, e.InnerException, e.StackTrace));
                    }
                }
                else
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation,
                             string.Format(Global.GetString("Quest {0} LUW"),
                             Global.ApplicationTitle),
                             Global.GetString("Unable to launch Quest Benchmark Factory for Databases - CreateInstance failed"));
                    return;
                }
            }
            else
            {
                ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation,
                                        string.Format(Global.GetString("Quest {0} LUW"),
                                        Global.ApplicationTitle),
                                        Global.GetString("Quest Benchmark Factory for Databases is not installed."));
            }
        }

        // The Workload XML must conform to the node definition as defined in the Quest Benchmark Factory Help Manual
        private static string GenerateStatementXML(string sqlStatement)
        {
            // An empty result is also the failure signal to the caller; it is returned for empty
            // input, a parser exception, or input with no SELECT chunk.
            string cmdXML = string.Empty;

            if (sqlStatement != string.Empty)
            {
                List<string> statements = new List<string>();

                //Open a new database connection
                var conn = Global.CurrentConnection.DbWithoutTransaction();

                // The connection from DbWithoutTransaction is used only so the parser can split
                // the text. The finally block rolls it back and releases it whether parsing
                // succeeds, fails or returns early.
                var ScriptEngine = new ScriptEngine(Global.CurrentConnection, conn);

                // Parse the supplied SQL and grab each Select statement and add to the collection
                using (new Busy())
                {
                    try
                    {
                        // Chunks splits the script into statements and only chunks typed Select
                        // are kept, so a script of UPDATE or DDL statements alone yields an empty
                        // list and an empty result.
                        foreach (var c in ScriptEngine.Connection.Parser.Chunks(sqlStatement))
                        {
                            if (c.ChunkType == ChunkTypes.Select)
                                statements.Add(c.Text);
                        }
                    }
                    catch (Exception e)
                    {
                        //If an error was found, then alert the user
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                                                string.Format(Global.GetString("Quest {0} LUW"),
                                                Global.ApplicationTitle),
                                                Global.GetString("Parser Failed{0}{1}{0}{2}{0}Stack Trace:{0}{3}", 
                                                                  Environment.NewLine,
                                                                  e.Message,
                                                                  e.InnerException,
                                                                  e.StackTrace));
                        // Returns the still-empty string; the finally block runs before the return
                        // and frees the connection.
                        return cmdXML;
                    }
                    finally
                    {
                        // Clean up by rolling back any uncommitted data
                        Global.CurrentConnection.RollbackConnection(conn);
                        // Then release the connection
                        Global.CurrentConnection.Release(conn);
                    }
                }


                //At this point, create a command XML
                int i = 0;
                foreach (var statement in statements)
                {
                    // Numbering starts at zero: two SELECT chunks give Sql elements named
                    // "Statement #0" and "Statement #1", joined with no separator. The statement
                    // text goes into CDATA unchanged.
                    cmdXML += string.Format("<Sql SQLName=\"Statement #{0}\"><![CDATA[{1}]]></Sql>", i, statement);
                    i++;
                }
            }

            return cmdXML;
        }
    }
}
