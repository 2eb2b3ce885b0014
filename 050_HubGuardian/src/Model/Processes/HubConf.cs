/*
 * Runs the hub_information_schema setup against the running mysqld. It first copies the source
 * .xml files to ConfDir/hub_information_schema. Then createHubSchema.sql runs on a connection
 * without a default database. A second connection to hub_information_schema runs
 * set_character_set.sql, every sp_*.sql, optionally updateHubSchema.sql, and last
 * createHubViews.sql. Connection settings are read from the Context once at construction.
 */
using System;
using System.IO;
using System.Data;
using HubGuardian.Util;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HubGuardian.Model.Processes
{
    public class HubConf
    {
        private readonly Context ctx;
        private readonly Logger logger;
        /// <summary>
        /// Snapshot of the connection settings taken in the constructor, so a HubConf must be
        /// created after Hub.Run has stored the port.
        /// </summary>
        private readonly Dictionary<string, string> args;
        public HubConf(Context ctx, Logger logger)
        {
            this.ctx = ctx;
            this.logger = logger;
            this.args = new Dictionary<string, string>()
            {
                { "source_dir", ctx.Opts.SourceConfDir },
                { "conf_dir", ctx.Opts.ConfDir },
                { "mysql_host", ctx.MysqlHost },
                { "mysql_port", ctx.MysqlPort.ToString() },
                { "mysql_user", ctx.Opts.MysqlUser },
                { "mysql_password", ctx.Opts.MysqlPassword },
            };

            // Copy of the settings with the password masked, used only for the debug log.
            var logArgs = new Dictionary<string, string>(args) { ["mysql_password"] = "******" };
            var json = JsonConvert.SerializeObject(logArgs, Formatting.Indented);
            logger.Debug("init HubConf " + json);
        }

        /// <summary>
        /// Copies only top-level files with a .xml extension in any case, overwriting existing
        /// copies.
        /// </summary>
        private void CopySchemaFiles(string src_dir, string dest_dir)
        {
            var destFolder = Path.Combine(dest_dir, "hub_information_schema");
            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            var files = Directory.GetFiles(src_dir);
            foreach (var f in files)
            {
                if (File.Exists(f) && String.Equals(Path.GetExtension(f).ToLower(), ".xml"))
                {
                    logger.Debug("copy file " + f);
                    var dest = Path.Combine(destFolder, Path.GetFileName(f));
                    File.Copy(f, dest, true);
                }
            }
        }

        private MySqlConnection GetConnect(string schema = null)
        {
            return Connect(args["mysql_host"], int.Parse(args["mysql_port"]), args["mysql_user"], args["mysql_password"], schema);
        }

        private MySqlConnection Connect(string host, int port, string username, string password, string schema = null)
        {
            // AllowUserVariables lets the scripts use @variables. A database part is added only
            // when a schema name is given.
            string connAddress = string.Format("server={0};user={1};password={2};port={3};CheckParameters=false;AllowUserVariables=true;",
                    host, username, password, port);

            if (!string.IsNullOrEmpty(schema))
            {
                connAddress += "database=" + schema + ";";
            }
            logger.Debug("connection string: " + connAddress.Replace("password=" + password + ";", "password=******;"));

            return new MySqlConnection(connAddress);
        }

        /// <summary>
        /// A missing script file is skipped, leaving only the debug start line.
        /// </summary>
        private void ExecScript(MySqlConnection conn, string script_name)
        {
            var slash = Path.GetFileName(script_name);
            logger.Debug(new string('=', 120));
            logger.Debug("start exec script: " + slash);

            if (File.Exists(script_name))
            {
                string script = File.ReadAllText(script_name);
                // Removes each "--" comment that ends in a newline, along with the whitespace
                // before it; a comment on a last line without a newline stays.
                var comm_regex = new Regex("\\s*--.*\\n");
                script = comm_regex.Replace(script, "");

                // Only the first DELIMITER's single character is used, and every DELIMITER
                // directive is removed. For example, "DELIMITER $$" gives "$"; splitting on it
                // leaves empty pieces between the two "$" signs, which RemoveEmptyEntries drops.
                // Semicolons inside procedure bodies stay within one statement.
                var regex = new Regex("DELIMITER\\s+(.)", RegexOptions.IgnoreCase);
                string delimitor = ";";
                var ma = regex.Match(script);
                if (ma.Success)
                {
                    delimitor = ma.Groups[1].Value;
                    script = regex.Replace(script, "");
                }
                // Case-sensitive: only uppercase "CONNECT" followed by whitespace becomes "USE ".
                script = Regex.Replace(script, "CONNECT\\s", "USE "); //temp for v8.0 mysql
                var scripts = script.Split(new string[] { delimitor }, StringSplitOptions.RemoveEmptyEntries);

                logger.Debug(string.Format("check connection state: {0}", conn.State));
                // The connection is opened only if needed, so one connection serves several
                // scripts in turn.
                if (!"OPEN".Equals(conn.State.ToString().ToUpper()))
                {
                    conn.Open();
                }

                // Statements run in file order. The first failure is logged to the file and the
                // console with the script name and the statement's first line, then rethrown, so
                // no later statement or script runs.
                for (int i = 0; i < scripts.Length; i++)
                {
                    var q = scripts[i];
                    if (!string.IsNullOrWhiteSpace(q))
                    {
                        q = q.Trim();
                        try
                        {
                            MySqlCommand cmd = new MySqlCommand(q, conn)
                            {
                                CommandText = q,
                                Connection = conn,
                                CommandType = CommandType.Text
                            };
                            cmd.ExecuteNonQuery();
                        }
                        catch (MySqlException e)
                        {
                            logger.Log(string.Format("Fail to execute `{0}` --> `{1}`\n{2}: {3}", slash, GetFirstLine(q), e.Number, e.Message), true);
                            throw e;
                        }
                        catch (Exception e)
                        {
                            logger.Log("Fail to execute `" + slash + "` --> `" + GetFirstLine(q) + "`\n" + e.Message, true);
                            throw e;
                        }
                    }
                }

                logger.Log("complete: `" + slash + "`", true);
                logger.Debug(new string('=', 120));
            }

        }

        /// <summary>
        /// Returns null or empty input as is; otherwise the text before the first newline, without
        /// a trailing carriage return.
        /// </summary>
        private static string GetFirstLine(string query)
        {
            if (string.IsNullOrEmpty(query)) { return query; }

            var lines = query.Split('\n');
            var firstLine = lines[0];

            return firstLine.TrimEnd('\r');
        }

        private void CreateSchema(MySqlConnection conn, string src_dir)
        {
            var script = Path.Combine(src_dir, "createHubSchema.sql");
            ExecScript(conn, script);
        }

        private void CreateProcedures(MySqlConnection conn, string src_dir)
        {
            // Matched against the full path, so any path ending in "sp_" text plus ".sql"
            // qualifies. Files run in the order Directory.GetFiles returns, which is not
            // guaranteed to be sorted.
            var regex = new Regex("sp_.*\\.sql$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var files = Directory.GetFiles(src_dir);
            foreach (var f in files)
            {
                if (File.Exists(f) && regex.IsMatch(f))
                {
                    ExecScript(conn, f);
                }
            }
        }

        private void CreateViews(MySqlConnection conn, string src_dir)
        {
            var script = Path.Combine(src_dir, "createHubViews.sql");
            ExecScript(conn, script);
        }

        private void UpdateSchema(MySqlConnection conn, string src_dir)
        {
            var script = Path.Combine(src_dir, "updateHubSchema.sql");
            ExecScript(conn, script);
        }

        private void SetCharacterSet(MySqlConnection conn, string src_dir)
        {
            var script = Path.Combine(src_dir, "set_character_set.sql");
            ExecScript(conn, script);
        }

        /// <summary>
        /// Does nothing when the source folder is missing. updateSchema only decides whether
        /// updateHubSchema.sql runs, between the procedures and the views.
        /// </summary>
        private void DoCreateConf(bool updateSchema)
        {
            var src_dir = args["source_dir"];
            if (!Directory.Exists(src_dir))
            {
                return;
            }

            //copy schema files to DestFolder
            //conf/hub_information_schema
            CopySchemaFiles(src_dir, args["conf_dir"]);

            // No default database here, because createHubSchema.sql runs before
            // hub_information_schema can be assumed to exist.
            var conn = GetConnect();

            //create schema
            CreateSchema(conn, src_dir);

            conn.Close();

            conn = GetConnect("hub_information_schema");
            SetCharacterSet(conn, src_dir);

            //create procedures
            CreateProcedures(conn, src_dir);

            if (updateSchema)
            {
                UpdateSchema(conn, src_dir);
            }

            //createView
            CreateViews(conn, src_dir);

            conn.Close();
        }

        public void CreateConf()
        {
            DoCreateConf(false);
        }

        public void UpdateConf()
        {
            DoCreateConf(true);
        }
    }
}
