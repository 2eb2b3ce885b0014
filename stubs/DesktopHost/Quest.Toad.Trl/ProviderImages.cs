// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of provider node images in the global image list.</summary>
    public enum ProviderImages
    {
        Databases = 100, Device = 101
    }
}
