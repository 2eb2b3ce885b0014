// Own code: the script builder the model's pairs write their DDL into.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>
    /// Every Append and AppendLine variant returns the builder, so calls can be chained; the
    /// ScriptBuilder below returns itself.
    /// </summary>
    public interface IScriptBuilder
    {
        bool Direction { get; set; }
        bool SchemaDirection { get; set; }
        ScriptGenerationMode GenerationMode { get; set; }
        ScriptBuildMode BuildMode { get; set; }
        string BuiltScript { get; }
        List<string> BuiltScriptList { get; }
        List<string> MessagesList { get; }
        string Messages { get; }
        int Length { get; }
        string NewLine { get; }
        IScriptBuilder Append(string text);
        IScriptBuilder Append(object value);
        IScriptBuilder Append(object blockLabel, string text);
        ICNSOffsetBlocks Blocks { get; set; }
        IScriptBuilder AppendLine();
        IScriptBuilder AppendLine(string text);
        /// <summary>Appends a formatted part of the script under a block label (the label may be null).</summary>
        IScriptBuilder AppendFormat(object blockLabel, string format, params object[] args);
        void InitBuilder();
        /// <summary>
        /// Checkpoint and the two Rollback overloads work on character positions in the built text,
        /// and these positions are also what BuiltScriptList cuts at.
        /// </summary>
        int Checkpoint();
        void Rollback();
        void Rollback(int checkpoint);
        void ClearText();
        void AddMessage(string message);
        void SetModifier(ScriptModifier modifier);
        void SetModifier(ScriptModifier modifier, object value);
        object GetModifier(ScriptModifier modifier);
        bool IsModifierPresent(ScriptModifier modifier);
        void ClearModifier(ScriptModifier modifier);
        void SetNewBuildMode(ScriptBuildMode mode);
        void RestoreOldBuildMode();
        IScriptBuilder CopyProperties();
    }

    /// <summary>
    /// Collects the statements of one script. InitBuilder starts afresh unless a build mode is
    /// pushed (a nested call then adds to the outer script); Checkpoint closes the current
    /// statement group and returns a position Rollback can return to.
    /// </summary>
    public class ScriptBuilder : IScriptBuilder
    {
        /// <summary>
        /// m_text holds the whole script. m_checkpoints holds positions in it in ascending order,
        /// because Checkpoint only adds the current length and Rollback drops every position past
        /// the one it cuts to.
        /// </summary>
        private readonly StringBuilder m_text = new StringBuilder();
        private readonly List<int> m_checkpoints = new List<int>();
        /// <summary>
        /// A key set without a value maps to true. IsModifierPresent checks only whether the key
        /// exists, so a modifier set to false or null still counts as present.
        /// </summary>
        private readonly Dictionary<ScriptModifier, object> m_modifiers = new Dictionary<ScriptModifier, object>();
        /// <summary>
        /// Each SetNewBuildMode call pushes the mode it replaces here; a non-empty stack is what
        /// makes InitBuilder keep the text.
        /// </summary>
        private readonly Stack<ScriptBuildMode> m_modes = new Stack<ScriptBuildMode>();
        private readonly List<string> m_messages = new List<string>();

        /// <summary>
        /// The parameterless builder scripts in the true direction for both Direction and
        /// SchemaDirection.
        /// </summary>
        public ScriptBuilder() : this(true) { }
        public ScriptBuilder(bool direction) { Direction = direction; SchemaDirection = direction; }

        public bool Direction { get; set; }
        public bool SchemaDirection { get; set; }
        public ScriptGenerationMode GenerationMode { get; set; }
        public ScriptBuildMode BuildMode { get; set; }
        public string NewLine { get { return Environment.NewLine; } }
        public int Length { get { return m_text.Length; } }
        public string BuiltScript { get { return m_text.ToString(); } }
        public List<string> MessagesList { get { return m_messages; } }
        public string Messages { get { return FormatMessageList(m_messages); } }

        /// <summary>The script cut at its checkpoints, without empty pieces.</summary>
        public List<string> BuiltScriptList
        {
            get
            {
                var pieces = new List<string>();
                int start = 0;
                // The text's length is appended as a final cut, so the text after the last
                // checkpoint forms the last piece. For text "A;\nB;\n" (length 6) with checkpoints
                // [3], the pieces are "A;\n" and "B;\n".
                foreach (var cp in m_checkpoints.Concat(new[] { m_text.Length }))
                {
                    // A position before start or past the text's end is skipped, and start does
                    // not move.
                    if (cp < start || cp > m_text.Length) continue;
                    var piece = m_text.ToString(start, cp - start);
                    // A whitespace-only piece is dropped, but start still advances past it.
                    if (piece.Trim().Length > 0) pieces.Add(piece);
                    start = cp;
                }
                return pieces;
            }
        }

        public static string FormatMessageList(IEnumerable<string> messages)
        {
            // Null and empty messages are dropped and repeated ones kept once before joining with
            // newlines.
            return string.Join(Environment.NewLine, messages.Where(m => !string.IsNullOrEmpty(m)).Distinct());
        }

        public IScriptBuilder Append(string text) { m_text.Append(text); return this; }
        public IScriptBuilder Append(object value) { m_text.Append(value); return this; }
        /// <summary>Appends a labelled block of the script (the label names the part, e.g. a clause, for the compare view).</summary>
        public IScriptBuilder Append(object blockLabel, string text)
        {
            // In Blocks mode each labelled part is also kept under its label for the compare view.
            if (BuildMode == ScriptBuildMode.Blocks && Blocks != null && blockLabel != null)
            {
                string key = blockLabel.ToString();
                // When the label already holds text, the new text is added after it, so
                // Append("WHERE", "a") then Append("WHERE", "b") leaves "ab". A missing or
                // non-string entry counts as empty, because `as string` gives null and null
                // concatenates as nothing.
                Blocks[key] = (Blocks[key] as string) + text;
            }
            m_text.Append(text);
            return this;
        }

        /// <summary>The labelled parts of the script (set by who wants them, or made in Blocks mode).</summary>
        public ICNSOffsetBlocks Blocks
        {
            // Outside Blocks mode this stays null unless a caller sets it, and Append then records
            // no blocks.
            get { if (m_blocks == null && BuildMode == ScriptBuildMode.Blocks) m_blocks = new CNSOffsetBlocks(); return m_blocks; }
            set { m_blocks = value; }
        }
        private ICNSOffsetBlocks m_blocks;
        public IScriptBuilder AppendLine() { m_text.AppendLine(); return this; }
        public IScriptBuilder AppendLine(string text) { m_text.AppendLine(text); return this; }
        public IScriptBuilder AppendFormat(object blockLabel, string format, params object[] args)
        {
            // With no args the format is used verbatim, so literal braces such as "{" pass through
            // instead of making string.Format throw FormatException.
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            // Going through the labelled Append means formatted text is recorded in Blocks too.
            return Append(blockLabel, text);
        }

        public void InitBuilder()
        {
            if (m_modes.Count > 0) return;
            ClearText();
        }

        public int Checkpoint()
        {
            // A second Checkpoint at the same length adds no duplicate position but still returns
            // that length.
            if (m_checkpoints.Count == 0 || m_checkpoints[m_checkpoints.Count - 1] != m_text.Length)
                m_checkpoints.Add(m_text.Length);
            return m_text.Length;
        }

        /// <summary>
        /// This rolls back to the last checkpoint, or to an empty text when there is none. The
        /// checkpoint itself stays, because only positions past it are removed.
        /// </summary>
        public void Rollback() { Rollback(m_checkpoints.Count == 0 ? 0 : m_checkpoints[m_checkpoints.Count - 1]); }

        public void Rollback(int checkpoint)
        {
            if (checkpoint < 0) checkpoint = 0;
            // A position at or past the current length leaves the text as it is.
            if (checkpoint < m_text.Length) m_text.Length = checkpoint;
            m_checkpoints.RemoveAll(c => c > checkpoint);
        }

        /// <summary>
        /// Messages, modifiers, Blocks and the build-mode stack survive; only the text and its
        /// checkpoints are reset.
        /// </summary>
        public void ClearText() { m_text.Length = 0; m_checkpoints.Clear(); }
        public void AddMessage(string message) { m_messages.Add(message); }

        public void SetModifier(ScriptModifier modifier) { m_modifiers[modifier] = true; }
        public void SetModifier(ScriptModifier modifier, object value) { m_modifiers[modifier] = value; }
        public object GetModifier(ScriptModifier modifier) { object v; return m_modifiers.TryGetValue(modifier, out v) ? v : null; }
        public bool IsModifierPresent(ScriptModifier modifier) { return m_modifiers.ContainsKey(modifier); }
        public void ClearModifier(ScriptModifier modifier) { m_modifiers.Remove(modifier); }

        public void SetNewBuildMode(ScriptBuildMode mode) { m_modes.Push(BuildMode); BuildMode = mode; }
        /// <summary>
        /// With nothing pushed, the current mode stays.
        /// </summary>
        public void RestoreOldBuildMode() { if (m_modes.Count > 0) BuildMode = m_modes.Pop(); }

        /// <summary>A new, empty builder with this one's direction, mode and modifiers.</summary>
        public IScriptBuilder CopyProperties()
        {
            var copy = new ScriptBuilder(Direction) { SchemaDirection = SchemaDirection, GenerationMode = GenerationMode, BuildMode = BuildMode };
            // The modifier entries are copied into the new dictionary, while their values are the
            // same objects as before. Text, checkpoints, messages, Blocks and the mode stack are
            // not carried over.
            foreach (var kv in m_modifiers) copy.m_modifiers[kv.Key] = kv.Value;
            return copy;
        }

        /// <summary>
        /// ToString returns the whole built text, the same string as BuiltScript.
        /// </summary>
        public override string ToString() { return BuiltScript; }
    }
}
