/*
 * Maps a TRL string of the SQL Server browser to the node object that serves it, and quotes names
 * in bracket form. ImplementTrl parses the TRL once, then chooses a node by its Type part and, for
 * some types, by whether the Schema or DatabaseObject parts are present. List nodes come from
 * static factories and single objects from constructors, while unknown types fall back to a plain
 * BaseTrl.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Trl;
using Quest.Toad.SqlServer.Trl.Availability;
using Quest.Toad.SqlServer.Trl.Databases;
using Quest.Toad.SqlServer.Trl.Jobs;
using Quest.Toad.SqlServer.Trl.Logins;
using Quest.Toad.SqlServer.Trl.Udfs;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// The browser scheme of SQL Server ("sqlserver://user@host/TYPE/database/name/extra/owner"):
    /// turns a TRL into its node; names are quoted with brackets.
    /// </summary>
    public sealed class SqlServerScheme : TrlScheme
    {
        public override string SchemaLabel
        {
            get { return "Database"; }
        }

        public override string Quote(IConnection conn, string name, bool objectName)
        {
            // Each closing bracket is doubled so the name can't end the quoted identifier early:
            // a]b becomes [a]]b]. A null name stays null.
            return name == null ? null : "[" + name.Replace("]", "]]") + "]";
        }

        public override string Unquote(IConnection conn, string name, bool objectName)
        {
            string result;
            // If the text can't be parsed as a script name, it is returned unchanged.
            return ScriptUtils.ParseNameInScript(name, out result) ? result : name;
        }

        public override ITrl ImplementTrl(string trl, IConnection conn)
        {
            TrlParser parser = new TrlParser(trl);
            // The second Extra part holds the owner. It is null when Extra has fewer than two
            // parts, and only UDF nodes use it.
            string owner = parser.Extra != null && parser.Extra.Length > 1 ? parser.Extra[1] : null;
            // A missing Type is treated like an empty one, so a bare connection TRL opens the root
            // node.
            switch (parser.Type ?? string.Empty)
            {
                case "":
                    return new SqlServerRootTrl(trl, conn);
                case "DATABASE":
                    // Without a Schema part the TRL names the database list. With one, it names
                    // that database, built with normal status and not marked as a system database.
                    return parser.Schema == null ? (ITrl)DatabaseListTrl.GetDatabaseListTrl(conn)
                        : new DatabaseTrl(trl, conn, DatabaseStatus.Normal, false);
                case "LOGIN":
                    if (parser.Schema == null)
                        return LoginListTrl.GetLoginListTrl(conn);
                    // The SERVERROLES object part selects the server-roles tab of the login named
                    // in Schema.
                    if (parser.DatabaseObject == "SERVERROLES")
                        return LoginServerRolesTrl.GetTrl(conn, parser.Schema);
                    return LoginTrl.GetTrl(conn, parser.Schema);
                case "UDF":
                    // Schema carries the database here: with no object part, the node is the UDF
                    // list of that database.
                    return parser.DatabaseObject == null ? (ITrl)UdfListTrl.GetUdfListTrl(conn, parser.Schema)
                        : UdfTrl.GetTrl(conn, parser.Schema, owner, parser.DatabaseObject);
                case "JOB":
                    // Any TRL of type JOB opens the job list, whatever parts follow.
                    return JobListTrl.GetJobListTrl(conn);
                case "AVAILABILITYTYPE":
                    return new AvailabiltyTypeListTrl(trl, conn);
                case "AVAILABILITYGROUP":
                    return AvailabilityGroupListTrl.GetTrl(conn);
                // These labels use the TrlType constants of the node classes, so those must be
                // compile-time constants distinct from the literal labels above.
                case Trl.Tables.TableTrl.TrlType:
                    return new Trl.Tables.TableTrl(trl, conn);
                case Trl.Views.ViewTrl.TrlType:
                    return new Trl.Views.ViewTrl(trl, conn);
                case Trl.StoredProcs.StoredProcTrl.TrlType:
                    return new Trl.StoredProcs.StoredProcTrl(trl, conn);
                case Trl.Uddts.UddtTrl.TrlType:
                    return new Trl.Uddts.UddtTrl(trl, conn);
                case Trl.Rules.RuleTrl.TrlType:
                    return new Trl.Rules.RuleTrl(trl, conn);
                case Trl.Defaults.DefaultTrl.TrlType:
                    return new Trl.Defaults.DefaultTrl(trl, conn);
                case Trl.Sequences.SequenceTrl.TrlType:
                    return new Trl.Sequences.SequenceTrl(trl, conn);
                default:
                    // Unknown types still resolve to a generic node instead of failing.
                    return new BaseTrl(trl, conn);
            }
        }
    }
}
