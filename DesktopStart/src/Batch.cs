using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace DesktopStart
{
    /// <summary>
    /// Command-line jobs:
    ///   -batch -provider &lt;provider type&gt; [-connect "&lt;connect string&gt;"] [-set Property=Value]...
    ///          [-list &lt;depth&gt;] [-show &lt;node name path, a/b/c&gt;] [-script &lt;node name path&gt;]
    ///          [-password &lt;password&gt;] [-edit &lt;node name path&gt;] [-createlike &lt;node name path&gt;=&lt;new name&gt;]
    ///          [-sql "&lt;statement&gt;"] [-plugins]
    /// The mediator comes from the provider's ConnectStringToMediator (-connect) or CreateMediator, and
    /// -set assigns its properties (DataSourceName, UserName, Password, ...).
    /// </summary>
    public sealed class Batch
    {
        private readonly PluginLoader loader;
        public Batch(PluginLoader loader) { this.loader = loader; }

        public int Run(string[] args)
        {
            try
            {
                string providerType = null, connect = null;
                var sets = new List<string>();
                var jobs = new List<KeyValuePair<string, string>>();
                for (int i = 0; i < args.Length; i++)
                {
                    string a = args[i].ToLowerInvariant();
                    string next = i + 1 < args.Length ? args[i + 1] : null;
                    switch (a)
                    {
                        case "-batch": break;
                        case "-provider": providerType = next; i++; break;
                        case "-connect": connect = next; i++; break;
                        case "-set": sets.Add(next); i++; break;
                        // The mediator keeps the password scrambled, as the connection panels save it.
                        case "-password": sets.Add("Password=" + Quest.Toad.Util.Encryption.Encrypt(next)); i++; break;
                        case "-plugins": jobs.Add(new KeyValuePair<string, string>(a, null)); break;
                        default: jobs.Add(new KeyValuePair<string, string>(a, next)); i++; break;
                    }
                }
                Connection conn = null;
                foreach (var job in jobs)
                {
                    if (job.Key == "-plugins") { foreach (string l in loader.Log) Console.WriteLine(l); continue; }
                    if (conn == null) conn = Connect(providerType, connect, sets);
                    switch (job.Key)
                    {
                        case "-list": List(conn.TypeTrl, 0, int.Parse(job.Value)); break;
                        case "-show": Show(Find(conn, job.Value)); break;
                        case "-script": Console.WriteLine(Script(Find(conn, job.Value))); break;
                        case "-edit": Edit(Find(conn, job.Value), false); break;
                        case "-createlike":
                            // -createlike <node path>=<new name>
                            string[] pn = job.Value.Split('=');
                            Edit(Find(conn, pn[0]), true, pn.Length > 1 ? pn[1] : null);
                            break;
                        case "-sql": Print(conn.QueryTable(job.Value)); break;
                        default: throw new ArgumentException("unknown option " + job.Key);
                    }
                }
                if (conn != null) conn.Dispose();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("batch failed: " + ex);
                return 1;
            }
        }

        public static Connection Connect(string providerType, string connect, IEnumerable<string> sets, bool keep = false)
        {
            Provider provider = Provider.Providers.FirstOrDefault(p => string.Equals(p.Type, providerType, StringComparison.OrdinalIgnoreCase)
                || string.Equals(p.DisplayName, providerType, StringComparison.OrdinalIgnoreCase) || p.GetType().Name == providerType);
            if (provider == null) throw new ArgumentException("no provider " + providerType + "; loaded: " + string.Join(", ", Provider.Providers.Select(p => p.Type)));
            ConnectMediator mediator = connect != null ? provider.ConnectStringToMediator(connect) : provider.CreateMediator();
            ApplySets(mediator, sets);
            // The mediator reads its own saved form back, as when a saved connection is opened:
            // that builds the options a mediator derives from its fields (e.g. ODBC driver options).
            // The saved form leaves the password out, so the values are applied again after it.
            mediator.FromXml(mediator.ToXml());
            ApplySets(mediator, sets);
            mediator.Provider = provider;
            // kept (the window's) among the host's connections and opened through its connection service, as the window's
            // Connect does: the publishing wizard finds the hub there; the host's connect refuses a kind the licence doesn't cover
            if (keep) ConnectionHierarchy.Instance.Add(mediator);
            Connection conn = keep ? ConnectionFacade.GetConnection(mediator, false) : Provider.Connect(mediator);
            Quest.Toad.Util.Global.CurrentConnection = conn;
            Console.WriteLine("connected: " + conn.GetType().FullName + " " + conn.TypeTrl.Location);
            return conn;
        }

        private static void ApplySets(ConnectMediator mediator, IEnumerable<string> sets)
        {
            foreach (string s in sets)
            {
                int eq = s.IndexOf('=');
                PropertyInfo p = mediator.GetType().GetProperty(s.Substring(0, eq), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null) throw new ArgumentException("the mediator " + mediator.GetType().Name + " has no property " + s.Substring(0, eq));
                string value = s.Substring(eq + 1);
                p.SetValue(mediator, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, value, true) : Convert.ChangeType(value, p.PropertyType), null);
            }
        }

        private static void List(ITrl trl, int level, int depth)
        {
            if (level >= depth) return;
            foreach (ITrl child in Nodes.Children(trl))
            {
                Console.WriteLine(new string(' ', level * 2) + child.Name + "  [" + child.GetType().Name + "] " + child.Location);
                List(child, level + 1, depth);
            }
        }

        /// <summary>The node reached from the connection's type list by names (a/b/c).</summary>
        public static ITrl Find(Connection conn, string path)
        {
            ITrl trl = conn.TypeTrl;
            foreach (string part in path.Split('/'))
            {
                ITrl found = Nodes.Children(trl).FirstOrDefault(t => string.Equals(t.Name, part, StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new ArgumentException("no node " + part + " under " + trl.Location);
                trl = found;
            }
            return trl;
        }

        /// <summary>The node's source text (its data is worked out first, as showing it would).</summary>
        public static string Script(ITrl trl)
        {
            var cached = trl as CachedTrl;
            if (cached != null) { object unused = cached.Data; }
            return ((ITrlSource)trl).Source;
        }

        private static void Show(ITrl trl)
        {
            Console.WriteLine("node " + trl.Location);
            object data = trl is CachedTrl ? ((CachedTrl)trl).Data : null;
            if (data is FastTable) Print((FastTable)data);
            foreach (ITrl tab in Nodes.Children(trl))
                {
                    Console.WriteLine("-- " + tab.Name + " [" + tab.GetType().Name + "]");
                    var cached = tab as CachedTrl;
                    if (cached != null && cached.Data is FastTable) Print((FastTable)cached.Data);
                }
        }

        /// <summary>Opens the node's editor (alter, or create-like: a new object like this one, made on the server) and prints its script.</summary>
        private void Edit(ITrl trl, bool createLike, string newName = null)
        {
            trl = PluginLoader.EditTarget(trl);
            // the first editor that handles the node, as the window's Edit opens (PostgreSQL's index editor also takes tables)
            foreach (var form in loader.EditorsFor(trl).Take(1))
            {
                form.Connection = (Connection)trl.Connection;
                form.IsCreateLike = createLike;
                form.Open(trl, !createLike);
                if (newName != null) SetNewName(form, newName);
                Console.WriteLine("-- " + form.GetType().FullName + " script for " + trl.Name + ":");
                Console.WriteLine(form.GetScriptText());
                // a create-like runs its script on the server, as the editor's OK (Execute) does
                if (createLike) Console.WriteLine(form.Execute() ? "-- executed" : "-- not executed");
                form.Dispose();
            }
        }

        /// <summary>Types a name into the editor's name field (its nameSchemaControl, as a user would).</summary>
        public static void SetNewName(Form form, string name)
        {
            FieldInfo field = null; // the field may be a base editor's (a plug-in's editor deriving from another's)
            for (Type t = form.GetType(); field == null && t != null; t = t.BaseType)
                field = t.GetField("nameSchemaControl", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            object control = field == null ? null : field.GetValue(form);
            if (control == null) throw new ArgumentException(form.GetType().Name + " has no name field");
            control.GetType().GetProperty("ObjectName").SetValue(control, name, null);
        }

        public static void Print(FastTable table)
        {
            Console.WriteLine(string.Join(" | ", table.Columns.Select(c => c.ColumnName)));
            foreach (FastRow row in table.Rows)
                Console.WriteLine(string.Join(" | ", Enumerable.Range(0, table.Columns.Count).Select(i => Convert.ToString(row[i]))));
        }
    }
}
