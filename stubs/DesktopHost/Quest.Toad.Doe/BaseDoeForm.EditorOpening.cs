// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>What the action that opened the editor asks of it (a plug-in's own argument object).</summary>
        public object CustomModeTag { get; set; }

        /// <summary>Whether the editor works on several selected objects at once.</summary>
        protected virtual bool HandleMultipleTrls { get { return false; } }

        /// <summary>Called when the editor's script, run in the background, has ended.</summary>
        protected virtual void BackgroundExecutionFinished(object sender, Quest.Toad.Db.ScriptEngineDoneArgs e) { }

        /// <summary>Opens the editor that handles the first node for altering it (an action's "Alter" command).</summary>
        public static BaseDoeForm Alter(object sender, object entry, ITrl[] trls, object customTag)
        {
            return OpenEditor(trls == null ? null : trls.FirstOrDefault(), true, customTag);
        }

        /// <summary>Opens the editor that creates an object of the list node's kind (an action's "Create" command).</summary>
        public static BaseDoeForm Create(object action, ITrl listTrl, object customTag)
        {
            return OpenEditor(listTrl, false, customTag);
        }

        /// <summary>The first editor type of the loaded assemblies that handles the node, opened and shown; null when none does.</summary>
        private static BaseDoeForm OpenEditor(ITrl trl, bool alter, object customTag)
        {
            if (trl == null) return null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    if (!typeof(BaseDoeForm).IsAssignableFrom(t) || t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) continue;
                    BaseDoeForm form;
                    try { form = (BaseDoeForm)Activator.CreateInstance(t); } catch (Exception) { continue; }
                    form.Connection = trl.Connection as Quest.Toad.Db.Connection;
                    if (!form.CanHandle(trl)) { form.Dispose(); continue; }
                    form.CustomModeTag = customTag;
                    form.Open(trl, alter);
                    form.Show();
                    return form;
                }
            }
            return null;
        }
    }
}
