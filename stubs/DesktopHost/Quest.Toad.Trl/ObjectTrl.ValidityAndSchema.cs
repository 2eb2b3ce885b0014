// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>Whether the catalog reports the object invalid (its list marks it so).</summary>
        public virtual bool Invalid { get; set; }

        /// <summary>The schema the object is in (from its location).</summary>
        public virtual string GetSchema() { return Parser == null ? null : Parser.Schema; }
    }
}
