// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node that names its own version control file.</summary>
    public interface ITrlVCName
    {
        /// <summary>Whether GetFileName replaces the default file name.</summary>
        bool OverrideFileName { get; }

        string GetFileName(string fileFormat);
    }
}
