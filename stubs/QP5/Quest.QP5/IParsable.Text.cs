// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public partial interface IParsable
    {
        /// <summary>The statement's text.</summary>
        string Text { get; }
    }
}
