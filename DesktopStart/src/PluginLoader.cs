using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Loading;
using Quest.Toad.Util;

namespace DesktopStart
{
    /// <summary>
    /// Reads plugins.txt: loads the plug-in assemblies, runs their start steps (IAssemblyInit steps and
    /// [InitStep] methods of all assemblies together, by InitPriority, list order within a priority),
    /// and registers the facilities, TRL schemes, providers and editors named there.
    /// </summary>
    public sealed class PluginLoader
    {
        public List<Assembly> Assemblies { get; } = new List<Assembly>();
        public List<Type> EditorTypes { get; } = new List<Type>();
        public List<string> Log { get; } = new List<string>();
        public List<KeyValuePair<string, MethodInfo>> Commands { get; } = new List<KeyValuePair<string, MethodInfo>>();
        /// <summary>The host's toolbar entries ("toolbar" lines): bar name / caption, and the handler its button runs.</summary>
        public List<KeyValuePair<string, MethodInfo>> Toolbars { get; } = new List<KeyValuePair<string, MethodInfo>>();
        /// <summary>The plug-ins' pages of the host's Options window ("options" lines): caption, and the page's type (a ConfigControl).</summary>
        public List<KeyValuePair<string, Type>> OptionPages { get; } = new List<KeyValuePair<string, Type>>();

        /// <summary>The conditions of "editor ... when Path=Value ..." lines, by editor type.</summary>
        private readonly Dictionary<Type, string[]> editorConditions = new Dictionary<Type, string[]>();

        private void Note(string text) { Log.Add(text); }

        public void Load(string listFile)
        {
            var facilities = new List<KeyValuePair<string, string>>();
            var providers = new List<string>();
            var editors = new List<string>();
            var commands = new List<KeyValuePair<string, string>>();
            var toolbars = new List<KeyValuePair<string, string>>();
            foreach (string raw in File.ReadAllLines(listFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int sp = line.IndexOf(' ');
                string verb = sp < 0 ? line : line.Substring(0, sp);
                string rest = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
                switch (verb)
                {
                    case "assembly": Assemblies.Add(LoadAssembly(rest)); break;
                    case "facility":
                        int eq = rest.IndexOf('=');
                        facilities.Add(new KeyValuePair<string, string>(rest.Substring(0, eq).Trim(), rest.Substring(eq + 1).Trim()));
                        break;
                    case "provider": providers.Add(rest); break;
                    case "editor": editors.Add(rest); break;
                    case "scheme":
                        int seq = rest.IndexOf('=');
                        Quest.Toad.Trl.TrlScheme.RegisterSchemeHandler(rest.Substring(0, seq).Trim(), (Quest.Toad.Trl.TrlScheme)Activator.CreateInstance(ResolveType(rest.Substring(seq + 1).Trim())));
                        break;
                    case "action":
                        int ae = rest.IndexOf('=');
                        Quest.Toad.ActionManagement.ActionManager.Register(new Quest.Toad.ActionManagement.ActionEntry(rest.Substring(0, ae).Trim(),
                            new Quest.Toad.ActionManagement.ActionInvoker(ResolveType(rest.Substring(ae + 1).Trim()))) { Guid = Guid.NewGuid() });
                        break;
                    case "toolbar":
                        int teq = rest.IndexOf('=');
                        toolbars.Add(new KeyValuePair<string, string>(rest.Substring(0, teq).Trim(), rest.Substring(teq + 1).Trim()));
                        break;
                    case "options":
                        int oeq = rest.IndexOf('=');
                        OptionPages.Add(new KeyValuePair<string, Type>(rest.Substring(0, oeq).Trim(), ResolveType(rest.Substring(oeq + 1).Trim())));
                        break;
                    case "command":
                        int ceq = rest.IndexOf('=');
                        commands.Add(new KeyValuePair<string, string>(rest.Substring(0, ceq).Trim(), rest.Substring(ceq + 1).Trim()));
                        break;
                    default: throw new InvalidDataException("plugins.txt: unknown directive " + verb);
                }
            }

            foreach (var f in facilities)
                FacilityFactory.Register(f.Key, ResolveType(f.Value));
            Note("facilities registered: " + facilities.Count);

            RunInitSteps();

            foreach (string p in providers)
            {
                var provider = (Provider)Activator.CreateInstance(ResolveType(p));
                Provider.Register(provider);
                Note("provider: " + provider.Type + " (" + provider.GetType().FullName + ")");
            }
            foreach (string e in editors)
            {
                int when = e.IndexOf(" when ");
                EditorTypes.Add(ResolveType(when < 0 ? e : e.Substring(0, when)));
                if (when >= 0) editorConditions[EditorTypes.Last()] = e.Substring(when + 6).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            foreach (var c in commands)
            {
                int comma = c.Value.IndexOf(','), dot = c.Value.LastIndexOf('.', comma);
                Commands.Add(new KeyValuePair<string, MethodInfo>(c.Key, ResolveType(c.Value.Substring(0, dot) + c.Value.Substring(comma)).GetMethod(c.Value.Substring(dot + 1, comma - dot - 1))));
            }
            foreach (var t in toolbars)
            {
                int comma = t.Value.IndexOf(','), dot = t.Value.LastIndexOf('.', comma);
                Toolbars.Add(new KeyValuePair<string, MethodInfo>(t.Key, ResolveType(t.Value.Substring(0, dot) + t.Value.Substring(comma)).GetMethod(t.Value.Substring(dot + 1, comma - dot - 1), Type.EmptyTypes)));
            }
        }

        private Assembly LoadAssembly(string name)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in new[] { Path.Combine(baseDir, name + ".dll"), Path.Combine(baseDir, "plugins", name, name + ".dll") })
                if (File.Exists(file))
                {
                    Note("assembly: " + file);
                    return Assembly.LoadFrom(file);
                }
            Note("assembly: " + name);
            return Assembly.Load(name);
        }

        private static Type ResolveType(string name)
        {
            Type t = Type.GetType(name, false);
            if (t != null) return t;
            int comma = name.IndexOf(',');
            string typeName = comma < 0 ? name : name.Substring(0, comma).Trim();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(typeName, false);
                if (t != null) return t;
            }
            throw new TypeLoadException("plugins.txt: type not found: " + name);
        }

        private static IEnumerable<Type> TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Collects the start steps of every loaded plug-in and runs them by priority (stable within a priority).</summary>
        private void RunInitSteps()
        {
            var steps = new List<IInitStep>();
            foreach (Assembly a in Assemblies)
            {
                foreach (Type t in TypesOf(a))
                {
                    // A type this runtime cannot load (a WPF-hosting control under Mono) is reported and passed over.
                    try { t.IsAssignableFrom(typeof(object)); }
                    catch (TypeLoadException ex) { Note("type not loaded: " + t.FullName + ": " + ex.Message); continue; }
                    if (!t.IsAbstract && typeof(IAssemblyInit).IsAssignableFrom(t))
                    {
                        var init = (IAssemblyInit)Activator.CreateInstance(t, true);
                        steps.AddRange(init.GetInitializationSteps);
                        Note("init: " + t.FullName);
                    }
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object attr = m.GetCustomAttributes(false).FirstOrDefault(x => x.GetType().Name == "InitStepAttribute");
                        if (attr == null || m.GetParameters().Length != 0) continue;
                        var prop = attr.GetType().GetProperty("Priority");
                        var priority = prop == null ? InitPriority.Normal : (InitPriority)prop.GetValue(attr, null);
                        MethodInfo method = m;
                        steps.Add(new InitStep(priority, () => method.Invoke(null, null)));
                        Note("init step method: " + t.FullName + "." + m.Name);
                    }
                }
            }
            int i = 0;
            foreach (IInitStep step in steps.Select(s => new { s, n = i++ }).OrderBy(x => x.s.Priority).ThenBy(x => x.n).Select(x => x.s))
            {
                // A failing step is reported and the start goes on (one plug-in does not stop the others).
                try { step.Run(); Note("ran: " + step); }
                catch (Exception ex)
                {
                    Note("step failed: " + step + ": " + ex.GetBaseException().Message);
                    Console.Error.WriteLine("init step " + step + " failed: " + ex.GetBaseException().Message);
                }
            }
        }

        /// <summary>The node an editor opens: the connection's own node for the location (as opening by TRL gives), else the node itself.</summary>
        public static Quest.Toad.Trl.ITrl EditTarget(Quest.Toad.Trl.ITrl trl)
        {
            try { return Quest.Toad.Trl.TrlScheme.CreateTrl(trl.Location, trl.Connection) ?? trl; }
            catch (Exception) { return trl; }
        }

        /// <summary>
        /// The editors that can open the node: those of the plug-in of the node's connection (or of the nearest base
        /// connection type's plug-in that has editors), as the host offers a connection's editors; its drop dialog aside.
        /// </summary>
        public IEnumerable<BaseDoeForm> EditorsFor(Quest.Toad.Trl.ITrl trl)
        {
            Type owner = EditorOwner(trl);
            foreach (Type t in EditorTypes.Where(x => owner != null && x.Assembly == owner.Assembly && !typeof(DropEditForm).IsAssignableFrom(x)))
            {
                BaseDoeForm form = null;
                try { form = (BaseDoeForm)Activator.CreateInstance(t); }
                catch (Exception ex) { Note("editor " + t.FullName + " failed: " + ex.GetBaseException()); }
                if (form == null) continue;
                form.Connection = trl.Connection as Connection;
                if (form.CanHandle(trl) && Meets(trl, t)) yield return form; else form.Dispose();
            }
        }

        /// <summary>
        /// Whether the node reads as its editor line's "when" conditions say: each Path=Value a property path from the node
        /// (SubroutineType=Function, Connection.Type=DB2ZOS), its value as text; true for a line without conditions.
        /// </summary>
        private bool Meets(Quest.Toad.Trl.ITrl trl, Type editor)
        {
            string[] conditions;
            return !editorConditions.TryGetValue(editor, out conditions) || conditions.All(c => c.Substring(c.IndexOf('=') + 1) ==
                Convert.ToString(c.Substring(0, c.IndexOf('=')).Split('.').Aggregate((object)trl, (v, p) => v.GetType().GetProperty(p).GetValue(v, null))));
        }

        /// <summary>The connection type whose plug-in's editors a node is offered (EditorsFor), null when none has editors.</summary>
        private Type EditorOwner(Quest.Toad.Trl.ITrl trl)
        {
            Type owner = trl.Connection == null ? null : trl.Connection.GetType();
            while (owner != null && !EditorTypes.Any(x => x.Assembly == owner.Assembly)) owner = owner.BaseType;
            return owner;
        }

        /// <summary>
        /// The drop dialog of that plug-in (its "editor" line naming a DropEditForm), for the node's Drop, as the host drops
        /// through the connection's own drop dialog; null when the plug-in has none.
        /// </summary>
        public DropEditForm DropDialogFor(Quest.Toad.Trl.ITrl trl)
        {
            Type owner = EditorOwner(trl);
            Type t = EditorTypes.FirstOrDefault(x => owner != null && x.Assembly == owner.Assembly && typeof(DropEditForm).IsAssignableFrom(x));
            if (t == null) return null;
            var form = (DropEditForm)Activator.CreateInstance(t);
            form.Connection = trl.Connection as Connection;
            return form;
        }
    }
}
