// Stand-in for the desktop application host framework (not in the repository): the members the DB2 parts call.
namespace Quest.Toad.Db
{
    public abstract partial class Provider
    {
        /// <summary>Text a provider adds to the About box (none by default).</summary>
        public virtual string AboutBoxDisclaimer { get { return string.Empty; } }
    }
}
