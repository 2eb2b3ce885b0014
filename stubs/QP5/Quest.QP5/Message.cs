// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    /// <summary>A parser problem found in a statement.</summary>
    public class Message
    {
        public Message(Severity severity, string text) { Severity = severity; Text = text; }
        public Severity Severity { get; private set; }
        public string Text { get; private set; }
    }
}
