/*
 * Turns one compared pair into a single script step: each subclass picks which of the pair's
 * scripting methods writes into the builder, and the base class runs it, puts the optional header
 * in front and keeps the result. GetScript does the work only on its first call; later calls
 * return the same list even if the pair has changed since. The builder is cleared before writing,
 * so a builder shared between steps holds only the text of the step written last.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// A step of the script for one pair: the pair writes its statements into the builder (after
    /// the header, when there is one). The statements are written once and then kept.
    /// </summary>
    public abstract class ScriptActionPairBase : IScriptAction
    {
        private readonly ICNSPair m_pair;
        private readonly IScriptBuilder m_builder;
        private readonly string m_header;
        /// <summary>
        /// Null until the first GetScript call; afterwards the cached result, an empty list when
        /// the pair wrote nothing.
        /// </summary>
        private IList<string> m_script;

        protected ScriptActionPairBase(ICNSPair pair, IScriptBuilder builder, string header, ScriptActionType type)
        {
            m_pair = pair;
            m_builder = builder;
            m_header = header;
            ActionType = type;
        }

        public ICNSPair Pair { get { return m_pair; } }
        public ScriptActionType ActionType { get; private set; }

        protected abstract void Write(ICNSPair pair, IScriptBuilder builder);

        public IList<string> GetScript()
        {
            if (m_script == null)
            {
                m_builder.ClearText();
                // Length is taken after clearing, so any growth during Write means the pair
                // produced text.
                int start = m_builder.Length;
                Write(m_pair, m_builder);
                bool written = m_builder.Length > start;
                // The header is added only when something was written, so a pair with nothing to
                // do yields no lone header.
                if (written && !string.IsNullOrEmpty(m_header))
                {
                    // The header has to come first, so the written text is taken out, the builder
                    // cleared, and header and text appended in that order.
                    string text = m_builder.BuiltScript;
                    m_builder.ClearText();
                    m_builder.Append(m_header);
                    m_builder.Append(text);
                }
                // The whole text becomes one list entry; a header followed by several statements
                // still gives a list with a count of 1.
                m_script = written ? new List<string> { m_builder.BuiltScript } : new List<string>();
            }
            return m_script;
        }

        /// <summary>
        /// Combines the pair's friendly name with the action kind, for example a name followed by "
        /// - DropObject".
        /// </summary>
        public override string ToString() { return m_pair.GetFriendlyName() + " - " + ActionType; }
    }

    /// <summary>
    /// Each subclass differs only in the action type it reports and the pair method its Write
    /// calls.
    /// </summary>
    public class ScriptActionCreate : ScriptActionPairBase
    {
        public ScriptActionCreate(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.CreateObject) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptCreate(builder); }
    }

    public class ScriptActionAlter : ScriptActionPairBase
    {
        public ScriptActionAlter(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.AlterObject) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptAlter(builder); }
    }

    public class ScriptActionSync : ScriptActionPairBase
    {
        public ScriptActionSync(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.SyncObject) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.Script(builder); }
    }

    public class ScriptActionRefresh : ScriptActionPairBase
    {
        public ScriptActionRefresh(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.RefreshObject) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptRefresh(builder); }
    }

    public class ScriptActionRestoreSource : ScriptActionPairBase
    {
        public ScriptActionRestoreSource(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.RestoreSourceSchema) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptRestoreSource(builder); }
    }

    public class ScriptActionRecreateSource : ScriptActionPairBase
    {
        public ScriptActionRecreateSource(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.RecreateSourceColumn) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptRecreateSource(builder); }
    }

    public class ScriptActionDrop : ScriptActionPairBase
    {
        public ScriptActionDrop(ICNSPair pair, IScriptBuilder builder, string header) : base(pair, builder, header, ScriptActionType.DropObject) { }
        protected override void Write(ICNSPair pair, IScriptBuilder builder) { pair.ScriptDrop(builder); }
    }
}
