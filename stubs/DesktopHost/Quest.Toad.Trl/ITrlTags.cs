// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object that carries tags (and can be switched on and off).</summary>
    public interface ITrlTags
    {
        string[] Tags { get; set; }
        bool Enabled { get; set; }
    }
}
